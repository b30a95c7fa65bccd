/*
 * Drives a boat ride along a fixed line. playerEntered runs as a coroutine: it hands the player to
 * the boat and takes the entry trigger's forward and right vectors as the travel and dodge
 * directions. After a short input pause it turns on movement, effects and sound. While the ride is
 * active, Update pushes the mover forward, moves it sideways with the slide stick, tilts it and
 * keeps its local x inside the line's width. playerExit and mineEntered stop the ride and release
 * the player, and resetObject restores the starting pose.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;


[Serializable]
public class OnaBoat : MonoBehaviour
{
    private globals global;
    public Transform moverTransform;
    private Vector3 moveDir;
    private Vector3 dodgeDir;
    private bool boatActive;
    private float boatSpeed;
    private float dodgeSpeed;
    private float maxDistanceFromLine;
    private float currentRotationZ;
    private float rFriction;
    private autoPingPongY pingPongScript;
    private Vector3 startPosition;
    private Quaternion startRotation;
    private Vector3 finalDirectionBuffer;
    private float boatGravity;
    private bool boatGrounded;

    public virtual void Start ()
    {
        GameObject go = GameObject.FindWithTag ("globals");
        global = go.GetComponent ("globals") as globals;

        boatActive = false;
        boatSpeed = 12.0f;
        dodgeSpeed = 22.0f;
        maxDistanceFromLine = 6.0f;
        currentRotationZ = 0;
        rFriction = 4.0f;
        // The local pose is saved here so that resetObject can put the mover back where it
        // started.
        startPosition = moverTransform.localPosition;
        startRotation = moverTransform.localRotation;
        pingPongScript = (
            moverTransform.gameObject.GetComponent ("autoPingPongY") as
            autoPingPongY);
        boatGravity = 30;
        boatGrounded = true;
        // Child components start switched off and are only turned on once a player boards.
        BroadcastMessage ("deactivate");
    }

    public virtual void resetObject ()
    {
        moverTransform.localPosition = startPosition;
        moverTransform.localRotation = startRotation;
        boatActive = false;
        BroadcastMessage ("emitOff", "boatWater");
        BroadcastMessage ("deactivate");
        pingPongScript.enabled = false;
        audio.Stop ();
    }

    public virtual void applyGravity (
    )
    {
        finalDirectionBuffer.y -= boatGravity * Time.deltaTime;
    }

    public virtual IEnumerator playerEntered (GameObject triggerCollider)
    {
        global.inputPause = true;
        global.playerCtrl.boatTriggered (triggerCollider.transform,
        moverTransform);

        moveDir = triggerCollider.transform.forward;
        dodgeDir = triggerCollider.transform.right;
        // Input stays paused for 0.15 s, and the boat starts moving only after that.
        yield return new WaitForSeconds (0.15f);
        global.inputPause = false;
        boatActive = true;
        pingPongScript.enabled = true;
        BroadcastMessage ("activate");
        BroadcastMessage ("emitOn", "boatWater");
        audio.Play ();
    }

    public virtual void playerExit ()
    {
        StartCoroutine (global.playerCtrl.boatRelease (moveDir));
        boatActive = false;
        pingPongScript.enabled = false;
        BroadcastMessage ("deactivate");
        BroadcastMessage ("emitOff", "boatWater");
        audio.Stop ();
    }

    public virtual void mineEntered (GameObject triggerCollider)
    {
        // The mine's own object receives triggerObject, then the ride stops as it does in
        // playerExit, but without a deactivate broadcast.
        triggerCollider.gameObject.SendMessage ("triggerObject");
        boatActive = false;
        pingPongScript.enabled = false;
        BroadcastMessage ("emitOff", "boatWater");
        StartCoroutine (global.playerCtrl.boatRelease (moveDir));
        audio.Stop ();
    }

    public virtual void Update ()
    {
        bool result1 = true;

        // Nothing moves while the ride is off or the game is paused.
        if (boatActive == result1 && !global.gamePause)
        {
            if (!boatGrounded)
            {
                applyGravity ();
            }

            moverTransform.position += moveDir * Time.deltaTime * boatSpeed;
            Vector3 slideStickInput =
            global.playerCtrl.getPlayerInput_SlideStick ();
            moverTransform.position += dodgeDir * slideStickInput.x *
            Time.deltaTime * dodgeSpeed;
            // Roll grows by 150 degrees per second at full stick and decays at eight times its
            // current value per second. With the stick held at 1, it settles where 150 = 8·z, so z
            // = 18.75 degrees of roll and 37.5 degrees of yaw.
            currentRotationZ += slideStickInput.x * Time.deltaTime * 150;
            currentRotationZ -= rFriction * currentRotationZ * Time.deltaTime *
            2;
            moverTransform.localEulerAngles = new Vector3 (5, currentRotationZ
                * 2, currentRotationZ);

            // The children's velocity is only updated on frames where global.delay25 is set, and
            // the current roll goes in as x.
            if (global.delay25 == result1)
            {
                Vector3 velocity2 = new Vector3 (currentRotationZ, 4, 6);

                BroadcastMessage ("setLocalVelocity", velocity2);
            }

            // Vector3 is a struct, so the position is copied, clamped and written back. For
            // example, a local x of 7.2 becomes 6 and -6.5 becomes -6.
            if (moverTransform.localPosition.x < -maxDistanceFromLine)
            {
                Vector3 _localPosition = moverTransform.localPosition;

                _localPosition.x = -maxDistanceFromLine;

                moverTransform.localPosition = _localPosition;
            }

            if (moverTransform.localPosition.x > maxDistanceFromLine)
            {
                Vector3 _localPosition2 = moverTransform.localPosition;

                _localPosition2.x = maxDistanceFromLine;

                moverTransform.localPosition = _localPosition2;
            }
        }
    }
}
