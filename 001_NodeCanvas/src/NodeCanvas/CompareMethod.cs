/*
 * Three comparison choices with fixed integer values 0, 1 and 2.
 */
namespace NodeCanvas{

	public enum CompareMethod{
		EqualTo = 0,
		GreaterThan = 1,
		LessThan = 2
	}
}
