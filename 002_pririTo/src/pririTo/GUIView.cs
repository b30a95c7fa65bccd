/*
 * Caches the labels, sprites, textures and buttons under this view's hierarchy in dictionaries at
 * Awake, then lets callers change them by key. Every method checks its dictionary first, so an
 * unknown key is ignored rather than throwing. Children added later need another
 * UpdateViewComponents call before they can be looked up.
 */
using System.Collections.Generic;
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class GUIView : View
	{
		/// <summary>
		/// Lookup tables filled by UpdateViewComponents; each is keyed the way
		/// ComponentArrayToDictionary chooses and read with the name arguments below.
		/// </summary>
		private Dictionary<string, UILabel>         textObjects                 = new Dictionary<string, UILabel>();
		private Dictionary<string, UISprite>        spriteObjects               = new Dictionary<string, UISprite>();
		private Dictionary<string, UITexture>       textureObjects              = new Dictionary<string, UITexture>();
		private Dictionary<string, ButtonBase>      buttonObjects               = new Dictionary<string, ButtonBase>();
		
		public override void Awake()
		{
			base.Awake();
			UpdateViewComponents();
		}
		
		public void UpdateViewComponents()
		{
			// Passing true includes inactive children, so elements hidden at Awake are still
			// cached and can be filled before they are shown.
			UILabel[]             labels     = GetComponentsInChildren<UILabel>(true);
			UISprite[]            sprites    = GetComponentsInChildren<UISprite>(true);
			UITexture[]           textures   = GetComponentsInChildren<UITexture>(true);
			
			ButtonBase[]          buttons    = GetComponentsInChildren<ButtonBase>(true);
			
			hlpManager.list.ComponentArrayToDictionary<UILabel>(textObjects, labels);
			hlpManager.list.ComponentArrayToDictionary<UISprite>(spriteObjects, sprites);
			hlpManager.list.ComponentArrayToDictionary<UITexture>(textureObjects, textures);
			
			hlpManager.list.ComponentArrayToDictionary<ButtonBase>(buttonObjects, buttons);
		}
		
		// Texts
		
		public void SetText(string textFieldName, string value)
		{
			if(textObjects.ContainsKey(textFieldName))
				textObjects[textFieldName].text = value;
		}
		
		public void SetLocalizedText(string textFieldName, string textId, string textCategory = null)
		{
			if(textObjects.ContainsKey(textFieldName))
			{
				
				// A null or empty category, the default, falls back to
				// Preferences.strings.textCategory, so most callers pass only a field name and
				// text id.
				if(textCategory.isNullOrEmpty())
					textCategory = Singleton<Preferences>.instance.strings.textCategory;
				
				textObjects[textFieldName].text = Singleton<langManager>.instance.getText(textCategory, textId);
			}
		}	
		
		public string GetText(string textFieldName)
		{
			// Returns null for an unknown field name, so callers must check before using the
			// result.
			if(textObjects.ContainsKey(textFieldName))
				return textObjects[textFieldName].text;
			else
				return null;
		}
		
		// Images
		
		public void SetImage(string imageName, Texture2D value, Vector3 sizeRatio = new Vector3())
		{
			// The same key may exist in both the sprite and texture tables; both are then updated.
			// Enabling the element makes a hidden image visible once it has content.
			if(spriteObjects.ContainsKey(imageName))
			{
				spriteObjects[imageName].mainTexture = value;
				spriteObjects[imageName].enabled = true;
				
				// The default sizeRatio is the zero vector, which keeps the current scale; any
				// other ratio goes with the new texture to setImageSize to compute localScale.
				if(sizeRatio != Vector3.zero)
					spriteObjects[imageName].transform.localScale = hlpManager.image.setImageSize(sizeRatio, spriteObjects[imageName].mainTexture as Texture2D);
			}
			
			if(textureObjects.ContainsKey(imageName))
			{
				textureObjects[imageName].mainTexture = value;
				textureObjects[imageName].enabled = true;
				
				if(sizeRatio != Vector3.zero)
					textureObjects[imageName].transform.localScale = hlpManager.image.setImageSize(sizeRatio, textureObjects[imageName].mainTexture as Texture2D);
			}
		}
		
		public void SetImage(string imageName, string imagePath, Vector3 sizeRatio = new Vector3())
		{
			
			if(spriteObjects.ContainsKey(imageName))
			{
				// Resources.Load resolves imagePath under a Resources folder and yields null when
				// nothing is found; the texture is loaded separately for each matching table.
				spriteObjects[imageName].mainTexture = Resources.Load<Texture2D>(imagePath);
				spriteObjects[imageName].enabled = true;

				if(sizeRatio != Vector3.zero)
					spriteObjects[imageName].transform.localScale = hlpManager.image.setImageSize(sizeRatio, spriteObjects[imageName].mainTexture as Texture2D);
				
			}
			
			if(textureObjects.ContainsKey(imageName))
			{
				textureObjects[imageName].mainTexture = Resources.Load<Texture2D>(imagePath);
				textureObjects[imageName].enabled = true;

				if(sizeRatio != Vector3.zero)
					textureObjects[imageName].transform.localScale = hlpManager.image.setImageSize(sizeRatio, textureObjects[imageName].mainTexture as Texture2D);
			}
		}
		
		// Element Status
		
		public void ActivateElement(string elementName)
		{
			// Only buttons that also implement IActivateable respond; a known key whose button
			// lacks the interface is skipped silently.
			if(buttonObjects.ContainsKey(elementName))
			{
				IActivateable activateable = buttonObjects[elementName] as IActivateable;
				
				if(activateable != null)
					activateable.Activate();
			}
		}
		
		public void DeactivateElement(string elementName)
		{
			if(buttonObjects.ContainsKey(elementName))
			{
				IActivateable activateable = buttonObjects[elementName] as IActivateable;
				
				if(activateable != null)
					activateable.Deactivate();
			}
		}
	}
}
