/*
 * Declares a component with a public constructor and a setTarget method taking a position and a
 * speed.
 */
using UnityEngine;

public class Mover : MonoBehaviour {
	
	public Mover() {}

	public void setTarget(Vector3 _target, float _speed) {
	}	
}
