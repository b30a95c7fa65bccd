/*
 * Declares three serializable enums that hold state and type values.
 */
using System;

[Serializable]
public enum eState { DEAD, IDLE, LOOKAT, FOLLOW, ATTACK, HIT, STONED, WAIT, KO, SLIDE, PANIK, BLIND, GRABBED, GRABBING }

[Serializable]
public enum rType
{
	NORMAL,
	BOMB,
	ENEMYBOMB,
	GIFT,
	GEM,
	COIN,
	HARD,
	SPECIALGEM,
	/// <summary>
	/// NONE is declared last, so its underlying value is 8.
	/// </summary>
	NONE
}

[Serializable]
public enum pType { PREPARE, DESC, START, END }
