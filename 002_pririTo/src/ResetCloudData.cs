/*
 * As soon as this component awakes, deletes all PlayerPrefs keys and writes the emptied store to
 * disk.
 */
using UnityEngine;

public class ResetCloudData : MonoBehaviour
{       
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
			Debug.Log("ClearAllData Awake");

			Debug.Log("ClearAllData 1");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.Save ();
			Debug.Log("ClearAllData 3");

    }
}
