/*
 * Contract for objects that can put themselves back into a reset state.
 */
namespace pririTo {
	public interface IResetable {
		void ResetObject();
	}
}
