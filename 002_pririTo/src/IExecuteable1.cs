/// <summary>
/// A single parameterless Execute, the same shape as pririTo.IExecuteable but outside that
/// namespace.
/// </summary>
public interface IExecuteable1 {
	void Execute();
}
