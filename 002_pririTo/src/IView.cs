/// <summary>
/// An empty marker interface; it declares no members.
/// </summary>
public interface IView {
}
