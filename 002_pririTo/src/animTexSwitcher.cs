/*
 * Plays flipbook animations by swapping textures on a UITexture's material, a renderer's material,
 * or both. Start sorts each animation's frames by texture name and begins playback. Update shows
 * the current frame and advances it once timer passes delayTime. When an animation ends it can
 * notify a target, and playback alternates between animation 0 and another one.
 */
using UnityEngine;
using System.Collections;

public class animTexSwitcher : MonoBehaviour {
	
	[System.Serializable]
	public class animTextures{
		public string animName;
		public bool loop;
		public string loadFromName;
		public int startIndex;
		public Texture2D[] textures;
		
		public int soundFrame;
		public AudioSource sound;	
		public GameObject messageTarget;
		public string functionName;

		public string setCustomTexture;
	}
	
	public animTextures[] animTex;
	
	public UITexture targetTexture;
	public new Renderer renderer;
	
	Material targetMaterial;
	
	public float delayTime;
	
	bool switcherActive;
	
	float timer;
	
	int animIndex;
	int texIndex;
	
	bool firstIteration;
	
	void Start () {
		DiagnosticManager.StartBegin(this); 
		
		animIndex = 0;
		texIndex = 0;
		timer = 0f;
		
		if (targetTexture == null) {
			targetTexture = gameObject.GetComponent<UITexture>();		
		}
		
		if (renderer != null) {
			targetMaterial = renderer.material;
		}
		
		sortTexArray();
		
		show();
		
		DiagnosticManager.StartEnd(this);
	}
	
	void Update () {
		if (switcherActive) {
			if (targetTexture != null) {
				if (animTex[animIndex].setCustomTexture.notNullOrEmpty()) {
					targetTexture.material.SetTexture(animTex[animIndex].setCustomTexture, animTex[animIndex].textures[texIndex]);
				}
				else
				{
					targetTexture.material.mainTexture = animTex[animIndex].textures[texIndex];
				}
			}
			
			if (renderer != null) {
				if (animTex[animIndex].setCustomTexture.notNullOrEmpty()) {
					targetMaterial.SetTexture(animTex[animIndex].setCustomTexture, animTex[animIndex].textures[texIndex]);
				}
				else
				{
					targetMaterial.mainTexture = animTex[animIndex].textures[texIndex];
				}
			}
						
			// The check runs before timer grows, so intervals round up to whole frames: at 60 fps
			// with delayTime 0.1, a new frame starts every 7 frames.
			if (timer > delayTime) {
				texIndex++;
				
				// soundFrame is compared after the increment, so it matches frame indices from 1
				// upward.
				if (animTex[animIndex].sound && animTex[animIndex].soundFrame == texIndex) {
					animTex[animIndex].sound.Play();
				}	
							
				if (texIndex >= animTex[animIndex].textures.Length) {
					if (animTex[animIndex].messageTarget) {
						animTex[animIndex].messageTarget.SendMessage(animTex[animIndex].functionName);
					}
				
					texIndex = 0;

					// After animation 0 the next is picked at random among all entries, 0
					// included, unless firstIteration forces 1. Every other animation returns to
					// 0.
					if (animIndex == 0) {	

						if(firstIteration) {
							animIndex = 1;
							firstIteration = false;
						}else {
							animIndex = Random.Range(0, animTex.Length);
						}
					} else {

						animIndex = 0;
					}		

					// Playback stops only when there is a single animation and it is not set to
					// loop.
					if (animTex.Length == 1 && !animTex[animIndex].loop) {
						switcherActive = false;
					}
				}

				
				timer = 0f;
			}
			
			timer += Time.deltaTime;
		}
	}
	
	public void show() {
		switcherActive = true;
		if (targetTexture != null) {
			targetTexture.enabled = true;
		}
	}
	
	public void hide() {
		switcherActive = false;
		if (targetTexture != null) {
			targetTexture.enabled = false;
		}
	}
	
	
	void sortTexArray() {
		for (int k = 0; k < animTex.Length; k ++) {	
			int arrayLength = animTex[k].textures.Length;
			ArrayList tempSort = new ArrayList();
			Texture2D[] tempTexArray = new Texture2D[arrayLength];
			
			for (int i = 0; i < arrayLength; i ++) {
				tempSort.Add(animTex[k].textures[i].name);
				tempTexArray[i] = animTex[k].textures[i];
			}
			tempSort.Sort();	
			
			// Each texture goes to the position of its name in the sorted list, so names c, a, b
			// become a, b, c. Textures sharing a name fill all slots of that name, and the last
			// one wins.
			for (int i = 0; i < arrayLength; i ++) {
				for (int t = 0; t < arrayLength; t ++) {
					if (tempTexArray[i].name == tempSort[t].ToString()) {
						animTex[k].textures[t] = tempTexArray[i];
					}
				}
			}
		}
    }
}
