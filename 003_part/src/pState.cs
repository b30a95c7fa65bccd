/*
 * Declares a serializable five-member enum whose default value is ROLLING.
 */
using System;

[Serializable]
public enum pState { ROLLING, TRAMPJUMPED, SBJUMPED, CRATEJUMPED, GRABBING }
