using UnityEngine;
using System;

/*This "class" contains all the data which is needed when someone buys a new upgrade. Data, gathered from here is used to add visual updates to the shop
for the strength bars. */

[Serializable]
public class strengthBarAddData {
	public int nameID; //The ID of the bar which needs to be updated
	/// <summary>
	/// One entry per added amount, all applied to the bar named by nameID.
	/// </summary>
	public int[] addStrength; //The collected strength which needs to be updated and added to the strength bar
}

/*This "class" contains all data which is important for the strength bars and also needs to be savable afterwards. */
[Serializable]
public class strengthBarData {
	public string name; //Name, of course
	public int maxStrength; //Maximum strength, so we now how big the maximum can be
	public int curStrength; //Current strength, saveable and to be updated with the behaviour
	/// <summary>
	/// Kept apart from curStrength so the shown bar size can differ from the stored strength.
	/// </summary>
	public int addStrength; //Added strength, to be able to save this separately and to give us different value when we want to differ between current visual size and real size of the bar
}
