using UnityEngine;

// A uniform cubic B-spline over the positions of its control points, t running from 0 to 1.
// calcSegment samples it at t, t + step and t + 2 * step for the trail extruder.
[System.Serializable]
public class UniformBSpline : MonoBehaviour
{
	public Transform[] controlPoints;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private Vector3 nextPoint;

	public void calcSegment(float t, float step)
	{
		startPoint = getPoint(t);
		endPoint = getPoint(t + step);
		nextPoint = getPoint(t + 2 * step);
	}

	public Vector3 getStartPoint() { return startPoint; }
	public Vector3 getEndPoint() { return endPoint; }
	public Vector3 getNextPoint() { return nextPoint; }

	private Vector3 getPoint(float t)
	{
		int segments = controlPoints.Length - 3;
		float s = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min((int)s, segments - 1);
		float u = s - i, u2 = u * u, u3 = u2 * u;
		return ((1 - u) * (1 - u) * (1 - u) * controlPoints[i].position
			+ (3 * u3 - 6 * u2 + 4) * controlPoints[i + 1].position
			+ (-3 * u3 + 3 * u2 + 3 * u + 1) * controlPoints[i + 2].position
			+ u3 * controlPoints[i + 3].position) / 6f;
	}
}
