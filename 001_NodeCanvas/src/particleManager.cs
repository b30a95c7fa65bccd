/*
 * Scales the emitter's min and max emission by the multiplier chosen for the device's render
 * detail, rounded to whole particles.
 */
using UnityEngine;

public class particleManager : MonoBehaviour {
	
	public ParticleEmitter pEmitter;
	public float[] multParticleCountByDevice;
	
	// Use this for initialization
	void Start () {
		
		// Falls back to this object's own emitter when none is assigned.
		if(pEmitter == null && particleEmitter != null) {
			pEmitter = particleEmitter;
		}
		
		if(multParticleCountByDevice.Length > 0) {
			
			//get current device renderDetail number
		  	int rd = lodInfo.getRenderDetail(multParticleCountByDevice.Length);
			
			pEmitter.minEmission = Mathf.Round(pEmitter.minEmission * multParticleCountByDevice[rd]);
			pEmitter.maxEmission = Mathf.Round(pEmitter.maxEmission * multParticleCountByDevice[rd]);
		}
	}
}
