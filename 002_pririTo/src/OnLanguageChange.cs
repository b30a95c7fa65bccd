/*
 * Dispatches its message each time langManager reports a language change while this component is
 * enabled.
 */
using pririTo;
using UnityEngine;

public class OnLanguageChange : MessageDispatcher
{

	void OnEnable()
	{
		langManager.languageDidChangeEvent += langugeDidChange;
	}

	void OnDisable()
	{
		langManager.languageDidChangeEvent -= langugeDidChange;
	}

	void langugeDidChange()
	{
		dispatchMessage();
	}
}
