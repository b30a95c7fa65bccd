/*
 * Shows a count badge: setCount hides the button for 0 and otherwise shows it with the number.
 * OnEnable reapplies the last count, which starts at 0.
 */
using UnityEngine;

using pririTo;

public class IosCount : MonoBehaviour {

	public GameObject iosCountButton;
	public UILabel label;

    private int lastVal;

    void OnEnable()
    {
        setCount(lastVal);
    }

    public void setCount(int count)
    {
        DebugManager.Log(this, "setCount(int " + count + ")  name: " + this.gameObject.name);

        lastVal = count;

		if (count == 0)
		{
			iosCountButton.SetActive(false);
		}else
		{
			iosCountButton.SetActive(true);
			label.text = count.ToString();
		}
	}
	
}
