/*
 * Makes a breakable object. Punches lower hitCount, and once it falls below 1, triggerObject
 * breaks the object apart. Breaking removes the intact base, physics body and collider, plays a
 * random clip, then activates rbObject and blasts the rbObjects fragments outward. After 1.5
 * seconds the coroutine sets fadeAway, and from then on FixedUpdate sinks and fades the fragments
 * before destroying them and the object itself. The destroyed flag keeps the break from running
 * twice, and fadeAway is the only link between the coroutine and FixedUpdate.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class destroyObject : MonoBehaviour
{
    public AudioClip[] audioClips;

    public GameObject baseObject;
    public GameObject exTrigger;

    public GameObject rbObject;
    public GameObject[] rbObjects;

    public float rbPower;
    public float rbPowerUp;
    public float rbRadius;

    public ParticleEmitter particle;
    public Texture2D[] textures;

    bool fadeAway;
    public int hitCount;
    public bool summonObject;

    bool destroyed;


    private bool hitImmun;
    private globals global;


    private float lastVelocitySqr = 0.0f;
    private float currentVelocitySqr = 0.0f;
    private bool impactSoundActive;
    private float lastImpactSoundTime = 0.0f;

    public new void Start()
    {
        GameObject globalObject = GameObject.FindWithTag("globals");
        global = (globals)globalObject.GetComponent("globals");

        fadeAway = false;

        // Fragments stay hidden until triggerObject switches them on.
        rbObject.SetActiveRecursively(false);

        transform.localScale = new Vector3(1, 1, 1);

        // An unset power becomes a random integer from 30 to 64 with an upward modifier of 0.25. A
        // power set in the inspector gets no upward modifier.
        if (rbPower == 0)
        {
            rbPower = UnityEngine.Random.Range(30, 65);
            rbPowerUp = 0.25f;
        }
        else
        {
            rbPowerUp = 0;
        }

        if (rbRadius == 0)
        {
            rbRadius = 5;
        }

    }

    /// <summary>
    /// Sets a 0.1-second window in which hitObject ignores hits; hitHardObject does not check it.
    /// </summary>
    public IEnumerator setHitImmun()
    {
        hitImmun = true;
        yield return new WaitForSeconds(0.1f);
        hitImmun = false;
    }

    public void hitObject()
    {
        if (hitImmun == true)
            return;

        hitCount--;
        global.sController.playSound("punch");

        if (hitCount < 1)
            StartCoroutine(triggerObject());
    }

    /// <summary>
    /// The hit counts toward breaking only when the fist level is at least 3, but the push and
    /// sound happen on every call. The punch direction keeps its x and z, its y is set to 0.25, and
    /// it is scaled by 16; for example, (1,0,0) becomes an impulse of (16,4,0).
    /// </summary>
    public void hitHardObject()
    {
        if (global.levelG.fistStatus >= 3)
        {

            hitCount--;

            if (hitCount < 1)
                StartCoroutine(triggerObject());
        }


        if (rigidbody)
        {
            Vector3 fVector = global.currentPunchDir;
            fVector.y = 0.25f;

            rigidbody.AddForce(fVector * 16, ForceMode.Impulse);
        }

        global.sController.playSound("punch");
    }

    public void soundObject()
    {
        global.sController.playSound("punch");
    }

    public void destroyObjectLater()
    {
        Destroy(gameObject, 3);
    }

    public System.Collections.IEnumerator triggerObject()
    {
        // The player releases its grab before the destroyed check, so this also happens on
        // repeated calls.
        if (this.transform.parent != null && this.transform.parent.gameObject.tag == "Player")
            this.transform.parent.gameObject.SendMessage("releaseGrabbedObject");


        if (destroyed == true)
            yield break;


        pririTo.Singleton<AchievementManager>.instance.addCount("crateDestroyer");
        pririTo.Singleton<AchievementManager>.instance.addCount("crateDestroyer2");
        pririTo.Singleton<AchievementManager>.instance.addCount("crateDestroyer3");

        destroyed = true;

        if (lodInfo.isFillRateBound() == false)
        {
            // Random.Range with integers excludes the maximum, so 10 to 15 particles are emitted.
            // Emission is skipped when rendering is fill-rate bound.
            int amount = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(10, 16));
            particle.Emit(amount);
        }

        global.showDustParticle(transform.position);

        Destroy(baseObject);
        Destroy(rigidbody);
        Destroy(collider);

        if (exTrigger)
            Destroy(exTrigger);

        gameObject.tag = "Untagged";

        // The integer Range picks any index from 0 to Length-1.
        audio.clip = audioClips[UnityEngine.Random.Range(0, audioClips.Length)];
        audio.Play();

        rbObject.SetActiveRecursively(true);

        Vector3 pos = transform.position;
        float rbPowerTmp = rbPower;

        // Crazy mode multiplies the force; for example, 40 becomes 106.
        if (global.crazyModus == true)
            rbPowerTmp *= 2.65f;

        for (int i = 0; i < rbObjects.Length; i++)
        {
            if (rbObjects[i].rigidbody)
            {

                // Unparenting lets each fragment move on its own instead of following this
                // transform, and ignoring the player's controller stops the pieces from blocking
                // the player.
                rbObjects[i].gameObject.transform.parent = null;

                Physics.IgnoreCollision(rbObjects[i].collider, global.playerCtrl.chController);
                rbObjects[i].rigidbody.AddExplosionForce(rbPowerTmp, pos, rbRadius, rbPowerUp);
            }
        }

        if (summonObject == true)
            gameObject.BroadcastMessage("summonObject");

        yield return new WaitForSeconds(1.5f);

        fadeAway = true;

        for (int i = 0; i < rbObjects.Length; i++)
        {
            if (rbObjects[i].rigidbody)
            {
                // Making fragments kinematic and removing their colliders stops the physics
                // simulation, so FixedUpdate can move them down by hand.
                rbObjects[i].rigidbody.isKinematic = true;
                Destroy(rbObjects[i].collider);
            }
        }
    }

    public new void FixedUpdate()
    {
        if (fadeAway == true)
        {
            for (int i = 0; i < rbObjects.Length; i++)
            {
                // Alpha drops 0.1 and height 0.005 each fixed step, so from full opacity the
                // fragments vanish after ten steps.
                Color tmpCol = rbObjects[i].renderer.material.color;
                tmpCol.a = rbObjects[i].renderer.material.color.a - 0.1f;
                rbObjects[i].renderer.material.color = tmpCol;

                Vector3 tmpPos = rbObjects[i].transform.position;
                tmpPos.y = rbObjects[i].transform.position.y - 0.005f;

                rbObjects[i].transform.position = tmpPos;
            }

            // Only the first fragment's alpha decides when all fragments and this object are
            // destroyed.
            if (rbObjects[0].renderer.material.color.a <= 0)
            {
                for (int i = 0; i < rbObjects.Length; i++)
                {
                    Destroy(rbObjects[i]);
                }

                if (this.transform.parent != null && this.transform.parent.gameObject.tag == "Player")
                    this.transform.parent.gameObject.SendMessage("releaseGrabbedObject");


                Destroy(gameObject);
            }
        }
    }
}
