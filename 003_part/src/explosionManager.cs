/*
 * Spawns copies of explosionType at the explosionPoints in turn while active: startExplosion
 * switches it on from the first point and endExplosion stops it. Each Update past the current
 * delay skips a point with a 25% chance. Otherwise it spawns a randomly scaled copy and draws a
 * new delay. A skip leaves the timer unchanged, so the next frame tries the next point.
 */
using UnityEngine;

[System.Serializable]
public class explosionManager : MonoBehaviour {
 
 public GameObject explosionType;
 public Transform[] explosionPoints;
 public float explosionDelayMax;
 public float explosionScale;
 private bool activate = false;
 private int explosionIndex = 0;
 private float lastExplosionTime = 0.0f;
 private float explosionDelay = 0.0f;
 
    public void startExplosion () {
    	activate = true;
    	explosionIndex = 0;
    }


    public void endExplosion () {
    	activate = false;
    }
 
 
    public void Update () {
    if(activate == true) {
      if(Time.time > (lastExplosionTime + explosionDelay)) {
        if(Random.value > 0.25) {
          Transform currentTransform = explosionPoints[explosionIndex];
          GameObject newObject = (GameObject)Instantiate(explosionType, currentTransform.position, Quaternion.identity);
          // explosionScale is a float, so this draws a float; with 3 the uniform scale falls
          // between 1 and 3.
          float newScale = Random.Range(1,explosionScale);
          newObject.transform.localScale = new Vector3(newScale, newScale, newScale);
          lastExplosionTime = Time.time;
          explosionDelay = Random.Range(0.1f,explosionDelayMax);
        }
        explosionIndex += 1;
        if (explosionIndex >= explosionPoints.Length) explosionIndex = 0;
      }
    }
    }
}
