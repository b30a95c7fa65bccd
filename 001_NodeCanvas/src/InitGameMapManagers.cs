/*
 * When the game map object wakes, initializes the timer, life, time, award and daily gift
 * singletons in that order.
 */
using UnityEngine;
using pririTo;

public class InitGameMapManagers : MonoBehaviour
{
	private void Awake()
	{
		Singleton<TimerController>.instance.Init();
		Singleton<LifeManager>.instance.Init();
		Singleton<TimeManager>.instance.Init();
		Singleton<AwardManager>.instance.Init();
		Singleton<DailyGiftManager>.instance.Init();
	}
}
