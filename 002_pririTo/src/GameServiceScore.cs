/// <summary>
/// A score record: id, alias, numeric value and its preformatted text.
/// </summary>
public class GameServiceScore {
	public string id;
	public string alias;
	public long value;
	public string formattedValue;
}
