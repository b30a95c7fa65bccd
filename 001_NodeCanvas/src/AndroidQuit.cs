/*
 * Keeps a single persistent component that opens a quit confirmation box on Escape and quits the
 * application when the box answers accept.
 */
using UnityEngine;

public class AndroidQuit : MonoBehaviour
{
	private bool alertBoxOpen;
	private static AndroidQuit instance;


	void Awake()
	{
		if (instance != null && instance != this)
		{
			// A later copy removes only this component, not its GameObject.
			Destroy (this);
			return;
		}
		instance = this;
		DontDestroyOnLoad (this);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			// The flag stops repeat presses from stacking boxes until a result clears it.
			if(!alertBoxOpen)
			{
				alertBoxOpen = true;
				dBoxCreate.instance.customBox("quitBox", gameObject, "quitBoxResult");
			}
		}
	}

	void quitBoxResult(string result)
	{
		if (result == "accept")
			Accept();
		
		else if (result == "cancel")
			Cancel();
	}

	private void Accept()
	{
		alertBoxOpen = false;

		Application.Quit ();
	}

	private void Cancel()
	{
		alertBoxOpen = false;
	}
}
