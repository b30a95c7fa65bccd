/*
 * Contract for a condition that answers true or false when checked.
 */
namespace pririTo {
	public interface ICondition {
		bool Check();
	}
}
