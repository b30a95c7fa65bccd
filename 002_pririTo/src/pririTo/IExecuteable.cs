/*
 * Contract for a parameterless action run through Execute.
 */
namespace pririTo {
	public interface IExecuteable {
		void Execute();
	}
}
