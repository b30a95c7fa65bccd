/*
 * Fills a loading screen with one tip and then loads the next level. The tip index and the level
 * to load come from the "sval" save. The texture comes from an asset bundle or from Resources
 * depending on the platform, and the text comes from langManager. The index is then advanced and
 * saved, so the next visit shows the following tip.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class tipp : MonoBehaviour
{
	
	[Serializable]
	public class tippClass
	{
		public string tippTexName ;
	}

	public tippClass[] tipps ;
	
	public UILabel tippLabel ;
	public UITexture tippTexture ;
	
	IEnumerator Start()
	{
		DiagnosticManager.StartBegin(this);
		cGlobals.hideActivityView() ;
		int nTipp = 0 ;
		Hashtable hTable = gCodec.load("sval") ;
		
		// load saved Tipp-Num
		if ( hTable != null && hTable.Contains("nTipp") )
		{
			// A saved index past the end of a shortened tipps array starts again at the first tip.
			nTipp = (int)hTable["nTipp"] ;
			if ( nTipp >= tipps.Length ) nTipp = 0 ;
		}
		
		// load tipp Texture
		if ( cGlobals.isPlatformAndroidPlayer() )
		{
			// On Android the texture always comes from the Resources2 bundle; platforms other than
			// Android and iPhone get no texture here.
			tippTexture.material.mainTexture = pririTo.Singleton<AssetBundleManager>.instance.loadResource("tippTex/" , tipps[nTipp].tippTexName , "Resources2" ) as Texture2D ;
		}
		
		if ( cGlobals.isPlatformIPhonePlayer() )
		{
			if ( !pririTo.Singleton<AssetBundleManager>.instance.isAssetBundleCached("Resources2") )
			{
				tippTexture.material.mainTexture = Resources.Load( "tippTex/" + tipps[nTipp].tippTexName ) as Texture2D ;
				
				// A missing texture falls back to the first tip, whose text is then shown as well.
				if ( tippTexture.material.mainTexture == null )
				{
					nTipp = 0 ;
					tippTexture.material.mainTexture = Resources.Load( "tippTex/" + tipps[nTipp].tippTexName ) as Texture2D ;
				}
			}
			else
			{
				tippTexture.material.mainTexture = pririTo.Singleton<AssetBundleManager>.instance.loadResource("tippTex/" , tipps[nTipp].tippTexName , "Resources2" ) as Texture2D ;
			}
		}
		
		int langId = langManager.getLangID() ;
		
		tippLabel.text = pririTo.Singleton<langManager>.instance.getText( "tippText" , tipps[nTipp].tippTexName , string.Empty ) ;
		
		pririTo.Singleton<langManager>.instance.swapFonts();
		
		// save next Tipp-Num
		nTipp ++ ;
		// With three tips, showing tip 2 saves 0.
		if ( nTipp >= tipps.Length ) nTipp = 0 ;
		
		// save merges "nTipp" into "sval"; the other keys stay.
		gCodec.createNewTable() ;
		gCodec.addValue( "nTipp" , nTipp ) ;
		gCodec.save("sval") ;
		
		
		if ( hTable != null && hTable.Contains("nextLevel") )
		{
			int nLevel = (int)hTable["nextLevel"] ;
			// Waits a short moment before loading the level.
			yield return new WaitForSeconds( 0.1f ) ;
			
			string lName = pririTo.Singleton<LevelIndexManager>.instance.getLevelNameByIndex( nLevel ) ;
			Application.LoadLevel( lName ) ;
		}
		DiagnosticManager.StartEnd(this);
	}
}
