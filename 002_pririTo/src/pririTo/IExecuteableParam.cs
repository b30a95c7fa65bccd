/*
 * Contract for an action run with one untyped argument.
 */
namespace pririTo {
	public interface IExecuteableParam {
		void Execute(object value);
	}
}
