/*
 * Fades a renderer's alpha from 1 down to 0 at fadeSpeed per second, optionally rising by moveY
 * and growing by addScale per second. Once the alpha reaches 0, it hides the renderer and destroys
 * the object after destroyDelay. The fade starts in Start when initOnStart is set, or when
 * destroyObject is called.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fadeAwayAndDestroy : MonoBehaviour
{
    public Renderer meshRenderer;
    public float fadeSpeed;
    public float destroyDelay;
    public float moveY;

    public Vector3 addScale;

    public bool initOnStart;
    public float initDelay;


    private bool fadeAway;
    private float alpha;

    public fadeAwayAndDestroy()
    {
        // With this default, a full fade takes 1 / 2.5 = 0.4 seconds.
        fadeSpeed = 2.5f;
    }

    public IEnumerator Start()
    {
        if (meshRenderer == null)
            meshRenderer = GetComponent<Renderer>();

        alpha = 1;

        // If destroyObject is called before Start and initOnStart is false, Start clears fadeAway
        // again and the fade does not begin.
        if (initOnStart == true)
        {
            if (initDelay != 0)
                yield return new WaitForSeconds(initDelay);

            fadeAway = true;
        }
        else
            fadeAway = false;
    }

    public void destroyObject()
    {
        fadeAway = true;
    }

    public new void Update()
    {
        if (fadeAway == true)
        {
            if (meshRenderer)
            {
                Color tmpCol = meshRenderer.material.color;
                // The current alpha is applied before it is lowered, so the first faded frame is
                // still fully opaque.
                tmpCol.a = alpha;

                meshRenderer.material.color = tmpCol;
            }

            if (moveY != 0)
            {
                float yPos = transform.position.y + moveY * Time.deltaTime;
                Vector3 tmpPos = transform.position;
                tmpPos.y = yPos;

                transform.position = tmpPos;
            }

            transform.localScale = transform.localScale + addScale * Time.deltaTime;


            alpha -= fadeSpeed * Time.deltaTime;

            if (alpha <= 0)
            {
                // Clearing the flag makes Destroy get scheduled only once instead of every frame.
                fadeAway = false;

                if (meshRenderer)
                    meshRenderer.enabled = false;

                Destroy(gameObject, destroyDelay);
            }
        }
    }
}
