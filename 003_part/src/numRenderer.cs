/*
 * Draws a number as a row of digit meshes. createNumber makes one renderType copy per character
 * under a parent, spaced by offsetX, and updateNumber slides each copy's UVs by digit times
 * offsetU along a digit strip. createNumber saves its layout so updateNumber can rebuild the row
 * when the length changes, so createNumber must run first.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;
[Serializable]
public class numRenderer : MonoBehaviour
{
	public GameObject renderType;
	private GameObject[] numObj;
	private GameObject sRenderType;
	private Transform sParentObject;
	private Vector3 sPos;
	private float sOffsetX;
	private float sOffsetU;
	private Vector2[] baseUV;
	private bool firstInit;

	public virtual void hide()
	{
		for (int i = 0; i < Extensions.get_length(numObj); i++)
		{
			numObj[i].renderer.enabled = false;
		}
	}
	public virtual void show()
	{
		for (int i = 0; i < Extensions.get_length(numObj); i++)
		{
			numObj[i].renderer.enabled = true;
		}
	}
	public virtual void createNumber(string strNum, Transform parentObj, Vector3 pos, float offsetX, float offsetU)
	{
		sParentObject = parentObj;
		sPos = pos;
		sOffsetX = offsetX;
		sOffsetU = offsetU;
		// Old digits are destroyed before new ones are made, so repeated calls don't pile up
		// copies.
		if (!RuntimeServices.EqualityOperator(numObj, null))
		{
			GameObject[] oldNumbers = numObj;
			int i = 0;
			int length = ((Array)oldNumbers).Length;
			while (i < length)
			{
				UnityEngine.Object.Destroy(oldNumbers[i]);
				i++;
			}
		}
		numObj = new GameObject[Extensions.get_length(strNum)];
		// Character i sits at offsetX*i but is stored in slot length-i-1; for "42", slot 0 sits at
		// offsetX and slot 1 at pos.
		for (int i = Extensions.get_length(strNum) - 1; i >= 0; i--)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(renderType);
			obj.transform.parent = parentObj;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localPosition = pos;
			Vector3 localPos = obj.transform.localPosition;
			localPos.x = localPos.x + offsetX * i;
			obj.transform.localPosition = localPos;
			numObj[Extensions.get_length(strNum) - i - 1] = obj;
			if (!firstInit)
			{
				MeshFilter filter = (MeshFilter)obj.GetComponent(typeof(MeshFilter));
				Mesh mesh = filter.mesh;
				// baseUV, read from a fresh copy, is the origin every UV shift is measured from,
				// so shifts never add up across calls.
				baseUV = mesh.uv;
				firstInit = false;
			}
		}
	}
	public virtual void updateNumber(string strNum)
	{
		if (Extensions.get_length(strNum) != Extensions.get_length(numObj))
		{
			createNumber(strNum, sParentObject, sPos, sOffsetX, sOffsetU);
		}

		for (int i = 0; i < Extensions.get_length(strNum); i++)
		{
			GameObject go = null;
			go = numObj[i];
			Vector2[] uvs = null;
			MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
			Mesh mesh = filter.mesh;
			uvs = mesh.uv;

			for (int j = 0; j < Extensions.get_length(uvs); j++)
			{
				// A "-" leaves that copy's UVs as they are; otherwise the digit is parsed, so '7'
				// with offsetU 0.1 moves each x by 0.7.
				if (strNum[i].ToString() != "-")
				{
					uvs[j].x = baseUV[j].x + sOffsetU * UnityBuiltins.parseInt(strNum[i].ToString());
				}
			}
			mesh.uv = uvs;
		}
	}
	public virtual void Main()
	{
	}
}
