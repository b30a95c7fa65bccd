/*
 * Unity component that reads the saved player name into a private field when Awake runs.
 */
using System;
using UnityEngine;

[Serializable]
public class httpPost : MonoBehaviour
{
	private string currentPlayer;

	public virtual void Awake()
	{
		// Falls back to an empty string if no "currentPlayer" key was saved.
		currentPlayer = PlayerPrefs.GetString("currentPlayer", String.Empty);
	}

	public virtual void betaPost(string postType, string postData)
	{
	}

	public virtual void Main()
	{
	}
}
