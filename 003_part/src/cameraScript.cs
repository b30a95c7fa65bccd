/*
 * Drives a third-person follow camera from LateUpdate: each frame it either orbits behind a
 * target, eases toward a respawn viewpoint, or stops positioning itself while parented to another
 * object. Most public setters only change goals for distance, height, damping, field of view and
 * pitch. LateUpdate then moves the live values toward those goals at fixed rates, so callers
 * change framing by setting goals rather than positions. camActive and respawnActive pick the
 * mode, and setParentController, clearParentController and respawnCam switch between them. An
 * optional earthquake shake and an eased change of height damping run after positioning.
 */
using UnityEngine;
[System.Serializable]
public class cameraScript : MonoBehaviour
{
    private globals global;
    public float distance;
    public float camHeight;
    public float minCamHeight;
    /// <summary>
    /// When set, the camera height is also kept at least minCamHeight above this object's y
    /// position, on top of the absolute minCamHeight floor.
    /// </summary>
    public Transform minCamHeightFromObject;
    public bool camActive;
    public bool respawnActive;
    public bool followActive;
    private bool eqOn;
    private Transform target;
    /// <summary>
    /// Target field of view in degrees, stored as int, so setZoomFactor truncates: 60.9 becomes 60.
    /// LateUpdate steps Camera.main.fieldOfView toward it at zoomSpeed degrees per second.
    /// </summary>
    private int zoomFactor;
    private float zoomSpeed;
    /// <summary>
    /// Lerp factor per second for height following. Mathf.Lerp clamps t to 1, so 100 at 60 fps (t =
    /// 1.67) tracks height instantly, while 1 or 2 lags behind jumps.
    /// </summary>
    private float heightDamping;
    private float heightDampingTarget;
    private float rotationDamping;
    private Vector3 camRespawnPos;
    private Vector3 playerRespawnPos;
    private Vector3 respawnTarget;
    private Vector3 moveDir;
    /// <summary>
    /// Ramps from 0 to 1 during respawn and scales all respawn movement, so the glide starts
    /// slowly.
    /// </summary>
    private float smoothBegin;
    private float camRespawnSpeed;
    private float targetAddPitch;
    /// <summary>
    /// Live pitch offset; the camera is rotated about its local x axis by -addPitch degrees after
    /// LookAt, and this value moves toward targetAddPitch at 50 degrees per second.
    /// </summary>
    private float addPitch;
    private Quaternion localRotationBase;
    private Vector3 localPositionBase;
    private Vector3 tUp;
    private Vector3 tFor;
    /// <summary>
    /// Shake amplitude multiplier that grows by 0.5 per second while eqOn and is clamped to
    /// eqPowerMax. earthQuakeOff does not reset it, so a later quake resumes at the strength
    /// already reached.
    /// </summary>
    private float eqPower;
    private float eqPowerMax;
    /// <summary>
    /// While true, LateUpdate moves heightDamping toward heightDampingTarget at 100 per second and
    /// clears this flag on arrival.
    /// </summary>
    private bool interpolateHeightDamping;

    /// <summary>
    /// When true, LateUpdate publishes the camera position, raised by 1 on y, to the global shader
    /// vector _OcclusionPos1.
    /// </summary>
    private bool isCinematic;
    
    public virtual void Awake() { resetCamValues(); }
    
    public virtual void Start () 
    {
        // Requires an object tagged globals that carries a globals component; if none exists, go
        // is null and the next line throws.
        GameObject go = GameObject.FindWithTag("globals");
        global = (globals)go.GetComponent("globals");
        
        camActive = true;
        respawnActive = false;
        followActive = true;
        
        // Replaces the heightDamping of 100 that Awake set through resetCamValues, so following
        // starts with damping 5.
        heightDamping = 5;
        zoomFactor = 60;
        smoothBegin = 0.0f;
        
        camRespawnSpeed = 10.0f;
        
        eqPower = 0.0f;
        eqPowerMax = 2.0f;
        zoomSpeed = 100;
        
        // Levels below 12 use a floor of -2 and levels 26 to 35 use -10; other levels keep the
        // inspector value.
        if(LevelIndexManager.loadedLevel < 12) minCamHeight = -2.0f;
        if(LevelIndexManager.loadedLevel > 25 && LevelIndexManager.loadedLevel < 36) minCamHeight = -10.0f;
    }
    
    public virtual void setCinematic(bool val) {isCinematic = val;}
    
    /// <summary>
    /// The glow methods assume a BloomAndLensFlares component on this same object.
    /// </summary>
    public virtual void glowOn() 
    {
        (gameObject.GetComponent(typeof(BloomAndLensFlares))as BloomAndLensFlares).enabled = true;
    }
    
    public virtual void glowOff() 
    {
        (gameObject.GetComponent(typeof(BloomAndLensFlares))as BloomAndLensFlares).enabled = false;
    }
    
    public virtual void setNormalGlow() 
    {
        (gameObject.GetComponent(typeof(BloomAndLensFlares))as BloomAndLensFlares).bloomIntensity = 1.15f;
        (gameObject.GetComponent(typeof(BloomAndLensFlares))as BloomAndLensFlares).bloomThreshhold = 0.45f;
    }
    
    public virtual void setAnimaticGlow() 
    {
        (gameObject.GetComponent(typeof(BloomAndLensFlares))as BloomAndLensFlares).bloomIntensity = 1.55f;
        (gameObject.GetComponent(typeof(BloomAndLensFlares))as BloomAndLensFlares).bloomThreshhold = 0.4f;
    }
    
    /// <summary>
    /// Acts on Camera.main, which need not be the camera this script is attached to.
    /// </summary>
    public virtual void setReplacementShader(Shader shd, string t) { Camera.main.SetReplacementShader(shd, t);}
    public virtual void resetReplacementShader() { Camera.main.ResetReplacementShader();}
    
    public virtual void setParent(Transform newParent) { transform.parent = newParent;}

    /// <summary>
    /// The camera keeps its current pose when detached, and LateUpdate's damping then pulls it back
    /// behind the target.
    /// </summary>
    public virtual void clearParentController()
    {
        clearParent();
        camActive = true;
        followActive = true;
    }

    /// <summary>
    /// Active and follow modes are turned off, so LateUpdate stops positioning the camera. It is
    /// placed at the parent's origin, turned -90 degrees about y.
    /// </summary>
    public virtual void setParentController(Transform newParent)
    {
        transform.parent = newParent;
        camActive = false;
        followActive = false;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = new Vector3(0,-90,0);
    }
    
    public virtual void clearParent() { transform.parent = null;}
    
    public virtual void setTarget(Transform newTarget) { target = newTarget;}
    public virtual void setZoomSpeed(float zSpeed) {zoomSpeed = zSpeed;}
    public virtual void setZoomFactor(float zoom) { zoomFactor = (int)zoom;}
    public virtual void setAddPitch(float aPitch) { targetAddPitch = aPitch;}
    
    /// <summary>
    /// Default framing; also snaps heightDamping to 100, so height follows at once.
    /// </summary>
    public virtual void resetCamValues()
    {
        distance = 2.2f;
        camHeight = 2.0f;
        rotationDamping = 30;
        addPitch = 10;
        targetAddPitch = 10;
        
        disableHeightDamping();
    }
    
    /// <summary>
    /// Same framing as resetCamValues, but heightDamping eases to 100 through LateUpdate instead of
    /// jumping.
    /// </summary>
    public virtual void resetCamValuesSoft()
    {
        distance = 2.2f;
        camHeight = 2.0f;
        rotationDamping = 30;
        addPitch = 10;
        targetAddPitch = 10;
        
        interpolateHeightDamping = true;
        heightDampingTarget = 100;
    }

    public virtual void setSpeedValues()
    {
        distance = 2.5f;
        camHeight = 1.8f;
    }

    public virtual void setCloseUpValues()
    {
        distance = 2.0f;
        camHeight = 1.25f;
    }
    
    public virtual void setLoopingValues()
    {
        distance = 1.75f;
        camHeight = 1.35f;
    }

    public virtual void setSplineSpeedValues()
    {
        distance = 2.55f;
        camHeight = 1.85f;
    }
    
    public virtual void disableHeightDamping() { heightDamping = 100f;}
    
    /// <summary>
    /// Setting both to the same value stops a running interpolation from pulling heightDamping
    /// away, because neither branch in LateUpdate fires once they match.
    /// </summary>
    public virtual void setSlowValues()
    {
        heightDampingTarget = 2.0f;
        heightDamping = 2.0f;
    }
    
    /// <summary>
    /// Leaves heightDampingTarget untouched, so a soft reset still in progress will keep moving
    /// heightDamping.
    /// </summary>
    public virtual void setJumpValues() { heightDamping = 1;}

    public virtual void setHeightValues()
    {
        distance = 3.0f;
        camHeight = 3.5f;
    }
    
    public virtual void setLowValues()
    {
        distance = 2.2f;
        camHeight = 1.0f;
        heightDamping = 5;
    }

    public virtual void setLowFarValues()
    {
        distance = 3.0f;
        camHeight = 1.0f;
        heightDamping = 5;
    }
    
    public virtual void setFlightValues()
    {
        distance = 4.0f;
        camHeight = 2.0f;
    }
    
    public virtual void setSpeedTransValues()
    {
        distance = 2.4f;
        camHeight = 0.525f;
        heightDamping = 5;
    }
    
    public virtual void zoomToPlayer()
    {
        distance = 2.2f;
        camHeight = 2.0f;
    }
    
    /// <summary>
    /// The camera glides to a point 2.2 up and 2.2 behind the respawn point, rotated by targetRot,
    /// while the look point slides from lastPlayerPos to the respawn point. With identity targetRot
    /// and respawn at (5,0,5), the camera heads for (5,2.2,2.8).
    /// </summary>
    public virtual void respawnCam(Vector3 lastPlayerPos, Vector3 pRespawnPos, Quaternion targetRot)
    {
        respawnActive = true;
        camActive = false;

        Vector3 set = new Vector3(0.0f, 2.2f, -2.2f);
        set = targetRot * set;

        camRespawnPos = pRespawnPos + set;
        
        respawnTarget = lastPlayerPos;
        playerRespawnPos = pRespawnPos;
        // Restarting the ramp at 0 makes the first respawn frames almost still.
        smoothBegin = 0;
    }

    public virtual void earthQuakeOn() { eqOn = true;}
    public virtual void earthQuakeOff() { eqOn = false;}

    public virtual void LateUpdate ()
    {     
        if(isCinematic)
        Shader.SetGlobalVector("_OcclusionPos1", new Vector4(transform.position.x, transform.position.y+1, transform.position.z, 1.0f)); 

        // Zoom, pitch, shake and damping easing are all skipped while there is no enabled main
        // camera.
        if(Camera.main == null) return;
        if(!Camera.main.enabled) return;
        
        if(camActive == true)
        {
            if(followActive == true)
            {
                // Returning here also skips zoom, pitch, shake and damping easing for this frame.
                if(!target) return;

                float wantedAngle = target.eulerAngles.y; 
                float wantedHeight = target.position.y + camHeight;

                float currentAngle = transform.eulerAngles.y; 
                float currentHeight = transform.position.y;

                // LerpAngle takes the short way round, so 350 toward 10 passes through 0. With
                // rotationDamping 30 at 60 fps, t is 0.5, which halves the gap each frame.
                currentAngle = Mathf.LerpAngle(currentAngle, wantedAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
                
                Quaternion currentRotation = Quaternion.Euler(0, currentAngle, 0);
                // The horizontal position is rebuilt every frame from the target and the damped
                // yaw, so distance is exact and only height lags.
                transform.position = target.position;
                transform.position -= currentRotation * Vector3.forward * distance; 
                
                // The absolute floor is applied first, then the object-relative one. With
                // minCamHeight -2 and an object at y 1, the floors are -2 and -1, so a damped
                // height of -3 ends as -1.
                if(currentHeight < minCamHeight) currentHeight = minCamHeight;
                if(minCamHeightFromObject)
                if(currentHeight < (minCamHeightFromObject.position.y + minCamHeight)) currentHeight = minCamHeightFromObject.position.y + minCamHeight;
                
                Vector3 followPos = transform.position;
                followPos.y = currentHeight;
                transform.position = followPos;
            }
            
            // Also runs when followActive is false, so the camera keeps aiming at target from
            // wherever it is.
            transform.LookAt(target);
            transform.Rotate(-Vector3.right * addPitch);
        }
        else if(respawnActive == true)
        {
            // Each frame covers a share of the remaining gap; at 60 fps with smoothBegin 1 that
            // share is 10/60, about 17 percent.
            moveDir = (camRespawnPos - transform.position);
            transform.Translate(moveDir *Time.deltaTime * camRespawnSpeed * smoothBegin, Space.World);

            respawnTarget += (playerRespawnPos - respawnTarget) * Time.deltaTime * camRespawnSpeed * smoothBegin;
            
            transform.LookAt(respawnTarget);
            transform.Rotate(-Vector3.right * 6);
            // The ramp reaches 1 after about 0.67 s (1 / 1.5).
            smoothBegin += Time.deltaTime * 1.5f;
            if(smoothBegin > 1) smoothBegin = 1;
        }
        
        // FOV moves at zoomSpeed degrees per second and snaps to zoomFactor once it passes within
        // 0.25, so it does not oscillate around the goal.
        if(zoomFactor < Camera.main.fieldOfView)
        {
            Camera.main.fieldOfView -= zoomSpeed * Time.deltaTime;
            if(Camera.main.fieldOfView < zoomFactor+0.25f) Camera.main.fieldOfView = zoomFactor;
        }
        
        if(zoomFactor > Camera.main.fieldOfView)
        {
            Camera.main.fieldOfView += zoomSpeed * Time.deltaTime;
            if(Camera.main.fieldOfView > zoomFactor-0.25f) Camera.main.fieldOfView = zoomFactor;
        }
        
        if(targetAddPitch < addPitch)
        {
            addPitch -= 50 * Time.deltaTime;
            if(addPitch < targetAddPitch+0.25f) addPitch = targetAddPitch;
        }
        
        if(targetAddPitch > addPitch)
        {
            addPitch += 50 * Time.deltaTime;
            if(addPitch > targetAddPitch-0.25f) addPitch = targetAddPitch;
        }
        
        // Each axis is jittered separately, with the y range larger than the x and z ranges; at
        // eqPower 2 the y offset reaches ±0.1. The jitter is applied after LookAt, so aim is not
        // corrected.
        if(eqOn == true)
        {
            Vector3 shakePos = transform.position;
            shakePos.y = transform.position.y + Random.Range(-0.05f, 0.05f)*eqPower;
            transform.position = shakePos;
            shakePos = transform.position;
            shakePos.x = transform.position.x + Random.Range(-0.02f, 0.02f)*eqPower;
            transform.position = shakePos;
            shakePos = transform.position;
            shakePos.z = transform.position.z + Random.Range(-0.02f, 0.02f)*eqPower;
            transform.position = shakePos;
            
            eqPower += Time.deltaTime/2;
            eqPower = Mathf.Clamp(eqPower, 0, eqPowerMax);
        }

        // Steps of 100 per second with a snap within 1, so going from 2 to 100 takes about a
        // second.
        if(interpolateHeightDamping)
        {
            if(heightDampingTarget < heightDamping) 
            {
                heightDamping -= 100 * Time.deltaTime;
                if(heightDamping < heightDampingTarget+1){ heightDamping = heightDampingTarget; interpolateHeightDamping = false;}
            }
            
            if(heightDampingTarget > heightDamping)
            {
                heightDamping += 100 * Time.deltaTime;
                if(heightDamping > heightDampingTarget-1){ heightDamping = heightDampingTarget; interpolateHeightDamping = false;}
            }
        }
    }
}
