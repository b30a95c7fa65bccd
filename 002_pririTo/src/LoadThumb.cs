/*
 * Sets this object's UITexture to a Texture2D loaded through the asset bundle manager after
 * waiting val seconds (no wait when val is null), then sends "activate" upward.
 */
using UnityEngine;
using System.Collections;
using pririTo;

public class LoadThumb : AssetString
{
    public void setThumb()
    {
        if (val != null)
        {
            StartCoroutine(setT((float)val));
        }
        else
        {
            StartCoroutine(setT(0f));
        }
    }

    IEnumerator setT(float delay)
    {        
        yield return new WaitForSeconds(delay);
        UITexture uiTex = gameObject.GetComponent<UITexture>();
        uiTex.mainTexture = Singleton<AssetBundleManager>.instance.loadResource( path, finalAssetName, finalAssetBundleName, typeof( Texture2D )) as Texture2D;
        // Parents with no activate handler cause no error.
        gameObject.SendMessageUpwards("activate", SendMessageOptions.DontRequireReceiver);
    }
}
