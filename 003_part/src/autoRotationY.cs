/*
 * Spins this object about y in self or world space, optionally with a random speed and sign, and
 * deactivate/activate pause and resume it. When a watched renderer is set, it spins only while
 * that renderer, or a child renderer found by name, is active and enabled.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class autoRotationY : MonoBehaviour
{
	public float rotationSpeed;
	public Space rotationSpace = Space.Self;
	public bool randomSpeed;
	public Vector2 speedRange;
	public bool activated = true;
	public Renderer activeByRenderer;
	private Renderer activeBlendRenderer;
	public string findBlendRendererByName;

	public virtual void Start()
	{
		Transform blendTransform;
		DiagnosticManager.StartBegin(this);
		if (this.randomSpeed)
		{
			// Picks a speed from 0 to rotationSpeed, then clamps it into speedRange; rotationSpeed
			// 100 with range (20,60) gives 20–60, then the sign flips with even odds.
			this.rotationSpeed = Random.Range(0, this.rotationSpeed);
			this.rotationSpeed = Mathf.Clamp(this.rotationSpeed, this.speedRange.x, this.speedRange.y);
			if (!(Random.value <= 0.5f)) this.rotationSpeed *= -1;
		}
		blendTransform = this.transform.Find(this.findBlendRendererByName);
		if (blendTransform && blendTransform.renderer) this.activeBlendRenderer = blendTransform.renderer;
		// Without a matching child, both checks fall back to the same activeByRenderer.
		if (this.activeBlendRenderer == null) this.activeBlendRenderer = this.activeByRenderer;
		DiagnosticManager.StartEnd(this);
	}

	public virtual void deactivate()
	{
		this.activated = false;
	}

	public virtual void activate()
	{
		this.activated = true;
	}

	public virtual void Update()
	{
		if (this.activated)
		{
			// If either renderer is missing it spins unconditionally; otherwise it spins when
			// either renderer is active and either is enabled.
			if (this.activeByRenderer && this.activeBlendRenderer)
			{
				if (this.activeByRenderer.gameObject.active || this.activeBlendRenderer.gameObject.active)
				{
					if (!(!this.activeByRenderer.enabled) || !(!this.activeBlendRenderer.enabled))
					{
						this.transform.Rotate(new Vector3(0, Time.deltaTime * this.rotationSpeed, 0), this.rotationSpace);
					}
				}
			}
			else this.transform.Rotate(new Vector3(0, Time.deltaTime * this.rotationSpeed, 0), this.rotationSpace);
		}
	}

	public virtual void Main()
	{
	}

}
