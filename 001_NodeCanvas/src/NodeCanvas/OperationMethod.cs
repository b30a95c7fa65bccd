/*
 * Five choices: set a value, or apply one arithmetic operation.
 */
namespace NodeCanvas{

    public enum OperationMethod{Set, Add, Subtract, Multiply, Divide}
}
