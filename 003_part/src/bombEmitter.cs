using UnityEngine;

/// <summary>
/// Drops a bomb each time the timer reaches a delay, showing the target marker and obstacle while a
/// bomb exists.
/// </summary>
public class bombEmitter : MonoBehaviour {
 private globals global;
 public     GameObject bombTarget;
 public  GameObject bombObstacle;
 public  GameObject bombType;
 public  float bombDelayBase;
 private float bombDelay;
 /// <summary>
 /// 256 is bit 8, which is layer 8.
 /// </summary>
 private int groundMask = 256;

 private RaycastHit hit;
 private float timer;
 private GameObject newBomb;
 private float minDelay;
 private float maxDelay;


 public virtual void Start () {
  GameObject gObj = GameObject.FindWithTag("globals");
  global = (globals)gObj.GetComponent("globals");

  this.bombTarget.renderer.enabled = false;
  this.bombObstacle.active = false;

  bombDelayBase = 6.0f;
  minDelay = 4.0f;
  maxDelay = 8.0f;
 }

 public virtual void OnEnable () {
  /*
   * Setup our bomb delay
   */
  bombDelay = Random.Range(1.0f, 16.0f);
  if(Random.value > 0.965f)
   bombDelay = 2.0f;
 }

 public virtual void stop() {
  if(newBomb != null)
   Object.Destroy(newBomb);
  
  timer = 0;
 }

 public virtual void setBombDelay(Vector2 minMax) {
  minDelay = minMax.x;
  maxDelay = minMax.y;
 }
     
 private void createBomb() {
  /*
   * Initialize a bomb from a prefabbed version
   */
  newBomb = (GameObject)Object.Instantiate(bombType, transform.position, Quaternion.identity);

  /*
   * Turn on our target destination renderer and our obstacle avoidance object
   */
  bombTarget.renderer.enabled = true;
  bombObstacle.active = true;

  /*
   * Setup the next time we'll create a bomb object based off of the bombDelay
   */
  bombDelay = Random.Range(minDelay, maxDelay);
 }
 
 public virtual void Update () {
  bool boolPass = true;
  if(!global.gamePause) {
   // When the bomb is gone, the marker and obstacle are hidden again.
   if(this.bombTarget.renderer.enabled == boolPass && newBomb == null) {
    this.bombTarget.renderer.enabled = false;
    this.bombObstacle.active = false;
   }

   // Time only advances while the game is not paused.
   if(timer >= bombDelay ) {
    createBomb();
    timer = 0;
   }

   timer += Time.deltaTime;
  }
 }
 
 public virtual void Main () {
  
 }
}
