/*
 * Dispatches its message when onChineseBuild is set and the preferences report that build; the
 * check runs in Awake if enabled, or when called.
 */
using pririTo;
using UnityEngine;

public class OnBuildState : MessageDispatcher
{

	public bool onChineseBuild;
	public bool checkConditionOnAwake = false;
	protected override void Awake()
	{
		base.Awake();

		if (checkConditionOnAwake)
			checkConditions();
	}

	public void checkConditions()
	{
		if (onChineseBuild && Singleton<Preferences>.instance.isChineseBuild)
			dispatchMessage();
	}
}
