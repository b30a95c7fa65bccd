/*
 * Mouse-look flying camera: each LateUpdate adds the mouse deltas to an accumulated Euler
 * rotation, then moves along its own local axes by the movement axes, scaled by speed and frame
 * time.
 */
using UnityEngine;

[System.Serializable]
public class Fly : MonoBehaviour {

	public float speed = 10.0f;
	public float hoverDistance = 5.0f;
	public float rotateSpeed = 10.0f;
	private Vector3 rotation = Vector3.zero;
	public int div = 2;
	// Update is called once per frame
	public virtual void LateUpdate () {
		rotation.y += Input.GetAxis ("Mouse X") * rotateSpeed / div;
		rotation.x -= Input.GetAxis ("Mouse Y") * rotateSpeed / div;
		transform.eulerAngles = rotation;
		
		transform.Translate (Input.GetAxis ("Horizontal") * Time.deltaTime * speed, 0, Input.GetAxis("Vertical") * Time.deltaTime * speed);
	}
}
