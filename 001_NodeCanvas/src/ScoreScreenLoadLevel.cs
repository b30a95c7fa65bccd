using UnityEngine;

// Sits on the score screen: the screen counts as open while this component is enabled.
public class ScoreScreenLoadLevel : MonoBehaviour
{
	public static bool isOpen = false;

	private void OnEnable()
	{
		isOpen = true;
	}

	private void OnDisable()
	{
		isOpen = false;
	}
}
