/*
 * Raises this object each unpaused frame at a rate scaled by how far the player is above it. Once
 * it is more than half a unit above the player, it kills the player. It stops at maxY when maxY is
 * nonzero. resetObject returns it to the height recorded in Start and restarts movement.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class waterMover : UnityEngine.MonoBehaviour
{
    private globals global;
    private bool moverActive;
    public float moveSpeed;
    public float maxY;
    private float timer;
    private float startY;
    private bool playSound;
    public UnityEngine.Transform playerPos;
    
    public waterMover()
    {
        moveSpeed = 0.5f;
    }
    
    public virtual void Start()
    {
        UnityEngine.GameObject gGameObject;
        gGameObject = UnityEngine.GameObject.FindWithTag("globals");
        global    = ((globals)(gGameObject.GetComponent("globals")));
        moverActive = true;
        playSound = false;
        startY = transform.position.y;
    }
    
    public virtual void resetObject()
    {
        UnityEngine.Vector3 resetPos;
        resetPos = transform.position;
        resetPos.y = startY;
        transform.position = resetPos;
        moverActive = true;
    }
    
    public virtual void Update()
    {
        if (!(global.gamePause) && moverActive == true)
        {
            float playerWorldY;
            playerWorldY = playerPos.position.y - transform.position.y;
            // The gap is clamped to 1.65..5, so at the default moveSpeed of 0.5 the rise is 0.825
            // to 2.5 units per second; a player 10 units above gets the 2.5 rate.
            playerWorldY = UnityEngine.Mathf.Clamp(playerWorldY, 1.65f, 5);
            UnityEngine.Vector3 newPos;
            newPos = transform.position;
            newPos.y = transform.position.y + (moveSpeed * playerWorldY) * UnityEngine.Time.deltaTime;
            transform.position = newPos;
            if (transform.position.y - 0.5f > playerPos.position.y)
            {
                UnityEngine.Collider waterCollider = ((UnityEngine.BoxCollider) GetComponent(typeof(UnityEngine.BoxCollider)));
                StartCoroutine(global.playerCtrl.killPlayer(waterCollider));
                // Clearing moverActive starts the kill coroutine only once, until resetObject
                // turns movement back on.
                moverActive = false;
            }
            // A maxY of 0 means no ceiling.
            if (maxY != 0 && transform.position.y >= maxY)
            {
                UnityEngine.Vector3 clampedPos;
                clampedPos = transform.position;
                clampedPos.y = maxY;
                transform.position = clampedPos;
                moverActive = false;
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
