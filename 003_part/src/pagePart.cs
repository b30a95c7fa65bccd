/*
 * Builds page panels: create instantiates the pPartType prefab at the origin, gives it this
 * object's parent, then calls setSize, setText and setImage on the copy's own pagePart component
 * and returns the copy.
 */
using System;
using UnityEngine;
[Serializable]
public class pagePart : MonoBehaviour
{
	public GameObject pPartType;
	public hudTransform hudTrans;
	public GUIText hl;
	public GUIText txt;
	public GUIText nbr;
	public GUITexture bg;
	public GUITexture img;
	private Rect arenaButtonRect;
	private GameObject currentPagePart;
	private pagePart currentPagePartScript;

	public virtual GameObject create(float wRatio, float hRatio, float posX, float posY, string h, string t, float n, Texture2D tex)
	{
		currentPagePart = (GameObject)UnityEngine.Object.Instantiate(pPartType);
		currentPagePart.transform.position = Vector3.zero;
		currentPagePart.transform.parent = transform.parent;
		// Setup goes to the copy's component, so the copy's bg, hl, txt and img change, not this
		// object's.
		currentPagePartScript = (pagePart)currentPagePart.GetComponent(typeof(pagePart));
		currentPagePartScript.setSize(wRatio, hRatio, posX, posY);
		currentPagePartScript.setText(h, t, n);
		currentPagePartScript.setImage(tex);
		return currentPagePart;
	}
	public virtual void setImage(Texture2D tex)
	{
	}
	public virtual void setSize(float wRatio, float hRatio, float posX, float posY)
	{
		// Only x and y are replaced, so the parent keeps its local z depth.
		Vector3 parentPos = bg.transform.parent.localPosition;
		parentPos.x = posX;
		parentPos.y = posY;
		bg.transform.parent.localPosition = parentPos;
		hudTrans.setScale((hl).gameObject.transform, 0.26f);
		hudTrans.setScale((txt).gameObject.transform, 0.225f);
		hudTrans.setScale((nbr).gameObject.transform, 0.3f);
		img = hudTrans.setSize(img, 16, 1);
	}
	public virtual void setText(string h, string t, float n)
	{
		hl.text = h;
		txt.text = t;
		// n is shown through float ToString, so 3f displays as "3" and 2.5f as "2.5".
		nbr.text = n.ToString();
	}
	public virtual void Main()
	{
	}
}
