using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadFriendPic : MonoBehaviour
{
    public GameObject[] friendPics;     // holds a list of gameobjects with a changable material


    void Start()
    {
    }

    /// <summary>
    /// loads a list of pictures
    /// </summary>
    public void loadPics(List<string> links)
    {
        for (int i = 0; i < links.Count; i++)
        {
            // The index pairs each link with friendPics at the same position, so there must be at
            // least as many friendPics as links.
            StartCoroutine(loadPic(links[i], i));
        }
    }

    IEnumerator loadPic(string link, int index)
    {
        WWW www = new WWW(link);
        yield return www;
        // On failure, the picture keeps its previous texture.
        if (www.error == null)
        {
            friendPics[index].renderer.material.mainTexture = www.texture;
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }
}
