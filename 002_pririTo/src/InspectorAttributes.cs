using System;

/// <summary>
/// You should use this to select the field of a TextAsset to load values from to show in the dropdown menu.
/// </summary>
[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
public class PopupFromTextAsset : System.Attribute
{
	private string fieldName;
	/// <summary>
	/// Stores the name of the TextAsset field whose values feed the dropdown.
	/// </summary>
	public PopupFromTextAsset(string fieldName)
	{
		this.fieldName = fieldName;
	}

	public string getFieldName()
	{
		return this.fieldName;
	}
}

/// <summary>
/// Marker attribute with no data; only its presence on a member matters.
/// </summary>
public class IsID : System.Attribute
{

}
