// Stand-in for Unity's Standard Assets image effect BloomAndLensFlares: keeps its settings; nothing is drawn.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomIntensity = 1.0f;
	public float bloomThreshhold = 0.5f;
}
