/*
 * Launches a projectile that flies along its forward axis at 8 units per second and removes itself
 * after 3.5 seconds. On its first trigger contact it spawns bParticle once. When explode is set,
 * it messages its own object and hides its renderer; otherwise it releases areaAttack as a brief
 * area hit and destroys itself.
 */
using UnityEngine;

public class balloonRocket : MonoBehaviour {
 public  GameObject areaAttack;
 public  GameObject bParticle;
 public  Renderer render;
 
 private float destroyAfter = 0;
 private float destroyTimer = 0;
 public bool explode = false;
 private bool triggered = false;

 public virtual void Awake () {
  // Kept off until a non-exploding hit, so it can't strike during flight.
  areaAttack.active = false;
 }

 public virtual void Start () {
  destroyAfter = 3.5f;
  destroyTimer = 0;
 }

 public virtual void OnTriggerEnter ( Collider more ) {
  bool boolPass = true;
  if(triggered == false) {
   GameObject thisBP = (GameObject)Object.Instantiate(bParticle, this.transform.position, this.transform.rotation);
 
   if(explode == boolPass) {
    gameObject.SendMessage("triggerObject");
    render.enabled = false;
   }
   else
   {
    areaAttack.active = true;
    // Detaching lets areaAttack outlive the projectile destroyed below for its 0.2 second life.
    areaAttack.transform.parent = null;
    Object.Destroy(areaAttack, 0.2f);
    Object.Destroy(gameObject);
   }
  
   // Later contacts are ignored and Update stops moving or timing the projectile.
   triggered = true;
  }
 }

 public virtual void Update () {
  if(triggered == false)
  {
   this.transform.position += this.transform.forward * Time.deltaTime * 8f;
    
   // The timer is tested before it is increased, so removal comes on the frame after 3.5 seconds
   // has been passed.
   if(destroyTimer > destroyAfter)
   {
    GameObject thisBP = (GameObject)Object.Instantiate(bParticle, this.transform.position, this.transform.rotation);
    Object.Destroy(gameObject);
   }
    
   destroyTimer += Time.deltaTime;
  }
 }
 
 public virtual void Main () {
  
 }
}
