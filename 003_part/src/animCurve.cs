using UnityEngine;

// A curve set in the inspector, e.g. the flight height over the distance flown.
[System.Serializable]
public class animCurve : MonoBehaviour
{
	public AnimationCurve curve;

	public float Evaluate(float time)
	{
		return curve.Evaluate(time);
	}
}
