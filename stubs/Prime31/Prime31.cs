// Stand-in for Prime31's shared types: P31Error (an error handed to plug-in callbacks) and MonoBehaviourGUI
// (the base of Prime31's demo GUI scripts).
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
	}

	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
