/*
 * Shrinks, lifts and optionally spins an item, dimming its halo light, until it disappears. Awake
 * picks a random spin, records the start position and light values, finds the collider and
 * renderer, and disables the component. activateFade moves the collider out of reach and sets
 * fadeActive, and Update animates only while the component is enabled. resetObject restores the
 * position, scale, collider and light.
 */
using UnityEngine;

[System.Serializable]
public class fadeItem : MonoBehaviour
{
    // dropdown parameters
    public bool rotate;
    public bool destroyObject;
    public Renderer childRenderer;
    public Light haloLight;


    // parameters
    private float rotYSpeed;
    private float fadeSpeed;
    private Vector3 scaleVector;

    private float ySpeed;

    private Vector3 startPos;
    private float startIntensity;
    private float startRange;

    private bool fadeActive;

    private SphereCollider sCollider;
    private Renderer renderComp;


    public new void Awake()
    {
        // The integer Range returns -1 or 0, and Mathf.Sign(0) is 1, so the spin direction is a
        // coin flip at 2000 to 2999 degrees per second.
        int dir = UnityEngine.Random.Range(-1, 1);
        int speed = UnityEngine.Random.Range(2000, 3000);

        rotYSpeed = speed * Mathf.Sign(dir);

        fadeSpeed = 5.5f;

        ySpeed = 1.5f;

        scaleVector = new Vector3(3, 3, 3);

        startPos = transform.position;

        if (haloLight)
        {
            startIntensity = haloLight.intensity;
            startRange = haloLight.range;
        }

        fadeActive = false;

        sCollider = (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));
        renderComp = (Renderer)gameObject.GetComponent(typeof(Renderer));


        if (renderComp == null)
            renderComp = childRenderer;

        // activateFade does not set enabled again, so the fade animates only once something else
        // re-enables this component.
        enabled = false;
    }


    public void activateFade()
    {
        if (sCollider)
        {
            Vector3 tmpCollider = sCollider.center;
            // Raising the collider center by 100 units moves the trigger away from the item
            // without removing it, and resetObject sets it back to 0.
            tmpCollider.y = 100;
            sCollider.center = tmpCollider;
        }

        fadeActive = true;
    }

    public void resetObject()
    {
        transform.position = startPos;
        transform.localScale = new Vector3(1, 1, 1);

        if (sCollider)
        {
            Vector3 tmpCollider = sCollider.center;
            tmpCollider.y = 0;
            sCollider.center = tmpCollider;
        }

        if (haloLight)
        {
            haloLight.intensity = startIntensity;
            haloLight.range = startRange;
        }

        fadeActive = false;
    }

    public new void Update()
    {
        if (fadeActive == true)
        {
            // Scale drops 3 per second on each axis, so from 1 it passes below 0.1 after about 0.3
            // seconds.
            transform.localScale = transform.localScale - scaleVector * Time.deltaTime;

            float yPos = transform.position.y + ySpeed * Time.deltaTime;
            Vector3 tmpPos = transform.position;
            tmpPos.y = yPos;

            transform.position = tmpPos;

            if (rotate == true)
                transform.Rotate(0, rotYSpeed * Time.deltaTime, 0, Space.World);


            if (haloLight)
            {
                haloLight.intensity = haloLight.intensity - Time.deltaTime * 4;
                haloLight.range = haloLight.range - Time.deltaTime;
            }


            // The object is then destroyed or only deactivated, the latter allowing resetObject to
            // reuse it.
            if (transform.localScale.x < 0.1f)
            {
                if (this.destroyObject == true)
                    Destroy(gameObject);
                else
                    gameObject.SetActiveRecursively(false);
            }
        }
    }
}
