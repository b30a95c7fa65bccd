/*
 * Builds the game's dialog boxes. Each public method creates a fresh dBoxData record, fills it
 * with the shared defaults from setDefaultValues, then overrides the headline, image, sizes,
 * button mode and box type. It passes the record to dBoxManager.create and returns the GameObject
 * that call yields. Headlines come from the langManager singleton's "dbox" text group, looked up
 * by a key, and images are loaded from Resources under "dBoxTex/" paths. Awake publishes the
 * component through the static instance field and can start a coroutine that previews every
 * English label key as a hint box. The funcName a builder receives goes to dBoxManager.create as
 * given, while the parameterless builders and thinkBox and arenaBox2 pass an empty name instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class dBoxCreate : MonoBehaviour
{
	/// <summary>
	/// Points at the most recently awakened dBoxCreate. It stays null until one has run Awake, so
	/// code that reaches the builders through it must not run earlier.
	/// </summary>
	public static dBoxCreate instance;
	/// <summary>
	/// Read only inside Awake. Setting it after Awake has run does not start the preview.
	/// </summary>
	public bool textTest;
	/// <summary>
	/// Static, so every dBoxCreate shares one value. Each builder refreshes it from
	/// langManager.getLangID() before filling its record, so it holds the language id seen by the
	/// latest box request.
	/// </summary>
	private static int langID;
	/// <summary>
	/// Empty constructor. Unity creates MonoBehaviours itself, so setup work lives in Awake.
	/// </summary>
	public dBoxCreate()
	{
		return;
	}

	/// <summary>
	/// Registers this component as the shared instance and, when textTest is set, starts the label
	/// preview. The DiagnosticManager calls bracket that work with begin and end markers for this
	/// object.
	/// </summary>
	private void Awake()
	{
		DiagnosticManager.AwakeBegin(this);
		// Assigned before the coroutine is started, so anything that reads dBoxCreate.instance
		// while the preview runs finds this component.
		dBoxCreate.instance = this;
		if (this.textTest)
		{
			base.StartCoroutine(this.testBox());
		}
		DiagnosticManager.AwakeEnd(this);
		return;
	}

	/// <summary>
	/// For every key of dBoxText.labelTexts_en, shows a hint box headlined by that key for 1.5
	/// seconds, destroys it, then waits 0.25 seconds. Each label therefore takes 1.75 seconds, and
	/// twenty keys take 35 seconds. Hashtable key order is not defined, so the sequence need not
	/// match the order in which the labels were added.
	/// </summary>
	private IEnumerator testBox()
	{
		GameObject mGObj;
		// Replaces whatever table dBoxData.textReplacer held before with one containing only the
		// three sample entries below.
		dBoxData.textReplacer = new Hashtable();
		// Sample values keyed by bracketed tokens. They are available to any code that reads
		// dBoxData.textReplacer while the preview runs.
		dBoxData.textReplacer.Add("[gems]", "25000");
		dBoxData.textReplacer.Add("[coins]", "5");
		dBoxData.textReplacer.Add("[reward]", "125000");
		// The key enumerator is driven by hand, so the finally block has to dispose it when the
		// loop ends or the iterator itself is disposed.
		IEnumerator enumerator = dBoxText.labelTexts_en.Keys.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				// The label key becomes headlineId, which hintBox looks up in the "dbox" group.
				// The empty imagePath skips texture loading. The null host is stored as given, and
				// 185 becomes the image scale (185, 0, 1).
				mGObj = this.hintBox(string.Empty, null, string.Empty, (string)enumerator.Current, 185f);
				yield return new WaitForSeconds(1.5f);
				// Removes the box before the next key is shown, so only one preview box exists at
				// a time.
				UnityEngine.Object.Destroy(mGObj);
				yield return new WaitForSeconds(0.25f);
			}
		}
		finally
		{
			// The cast yields null for enumerators that do not implement IDisposable, and then
			// nothing is disposed.
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		yield break;
	}

	/// <summary>
	/// Resets a record to the shared layout: empty headline and text, and unit window, headline and
	/// text scales. It places the headline at (0.5, 0.685, 3), the text at (0.5, 0.695, 2) and the
	/// image at (0.5, 0.35, 1), with this GameObject as parent, pop-up on and box type "stdBox". It
	/// does not touch image, imgScale, host, btnMode, ignorePosition or internetRequired, so those
	/// keep what the new dBoxData started with unless a builder sets them. It returns the same
	/// object it was given. Builders must call it before their overrides, or these defaults would
	/// overwrite their custom values.
	/// </summary>
	private dBoxData setDefaultValues(dBoxData data)
	{
		data.headline = string.Empty;
		data.text = string.Empty;
		data.winSize = new Vector3(1f, 1f, 1f);
		data.headlinePos = new Vector3(0.5f, 0.685f, 3f);
		data.headlineScale = new Vector3(1f, 1f, 1f);
		data.headlineAlign = 4;
		data.textPos = new Vector3(0.5f, 0.695f, 2f);
		data.textScale = new Vector3(1f, 1f, 1f);
		data.textAlign = 4;
		data.imgPos = new Vector3(0.5f, 0.35f, 1f);
		data.imgAlign = 4;
		data.parent = base.gameObject;
		data.popUp = true;
		data.boxType = "stdBox";
		return data;
	}

	/// <summary>
	/// The caller chooses the look entirely through boxType. The headline stays empty from the
	/// defaults, btnMode is -1 and pop-up is turned off. Unlike most builders, the parameters come
	/// as boxType, host, funcName.
	/// </summary>
	public GameObject customBox(string boxType, GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		// The language id is stored in the shared static only; it is not written into the record
		// handed to dBoxManager.
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = boxType;
		_dBoxDatum.popUp = false;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Question box with a caller-chosen headline key, an optional image and btnMode 2. Only the
	/// image's x scale comes from imageSize: 150 gives (150, 0, 1), whereas most builders scale a
	/// fixed ratio by a constant.
	/// </summary>
	public GameObject askBox(string funcName, GameObject host, string imagePath, string headlineId, float imageSize)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		// The headline is the looked-up text for headlineId, not the id itself.
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", headlineId, string.Empty);
		// An empty path skips Resources.Load and leaves image at the new record's initial value.
		// When a load does happen, the as cast gives null if the asset is missing or is not a
		// Texture2D.
		if (imagePath != string.Empty)
		{
			_dBoxDatum.image = Resources.Load(imagePath, typeof(Texture2D)) as Texture2D;
		}
		// y is fixed at 0 and z at 1 whatever imageSize is.
		_dBoxDatum.imgScale = new Vector3(imageSize, 0f, 1f);
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same as askBox, but it also sets internetRequired on the record; no other builder here sets
	/// that flag.
	/// </summary>
	public GameObject askBox_inetRequired(string funcName, GameObject host, string imagePath, string headlineId, float imageSize)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", headlineId, string.Empty);
		// Set before create is called, because the record is consumed there.
		_dBoxDatum.internetRequired = true;
		if (imagePath != string.Empty)
		{
			_dBoxDatum.image = Resources.Load(imagePath, typeof(Texture2D)) as Texture2D;
		}
		_dBoxDatum.imgScale = new Vector3(imageSize, 0f, 1f);
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same as askBox except btnMode 1. testBox drives this method with each label key and an
	/// imageSize of 185.
	/// </summary>
	public GameObject hintBox(string funcName, GameObject host, string imagePath, string headlineId, float imageSize)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", headlineId, string.Empty);
		if (imagePath != string.Empty)
		{
			_dBoxDatum.image = Resources.Load(imagePath, typeof(Texture2D)) as Texture2D;
		}
		_dBoxDatum.imgScale = new Vector3(imageSize, 0f, 1f);
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Loads the optional image like hintBox, but its image scale is fixed at (125, 45, 1) since
	/// the method takes no size argument.
	/// </summary>
	public GameObject coinBox(string funcName, GameObject host, string imagePath, string headlineId)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", headlineId, string.Empty);
		if (imagePath != string.Empty)
		{
			_dBoxDatum.image = Resources.Load(imagePath, typeof(Texture2D)) as Texture2D;
		}
		_dBoxDatum.imgScale = new Vector3(125f, 45f, 1f);
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Hosted on this component's GameObject, with the fixed key "achievementHint2" and the
	/// "dBoxTex/achIcon" texture at 85 by 85. The headline is raised to y 0.75 to leave room above
	/// the image.
	/// </summary>
	public GameObject achHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.75f, 3f);
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "achievementHint2", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/achIcon", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(85f, 85f, 1f);
		_dBoxDatum.imgPos = new Vector3(0.5f, 0.35f, 1f);
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Loads no image, yet still sets imgScale: (1, 0.33, 1) * 200 gives (200, 66, 200).
	/// </summary>
	public GameObject purchaseFailed(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "purchaseFailed", string.Empty);
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the coins texture scaled (1, 0.25, 1) * 200, that is (200, 50, 200), with btnMode 1.
	/// </summary>
	public GameObject coinAward(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "coinAward", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/coins", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same layout as coinAward, but with the gems texture and the "gemAward" key.
	/// </summary>
	public GameObject gemAward(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "gemAward", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the gems texture at (1, 0.5, 1) * 185, that is (185, 92.5, 185). saveMeAward,
	/// gemDoublerAward and premiumAward below share this layout and differ only in headline key.
	/// </summary>
	public GameObject megaAward(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "megaAward", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 185f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same layout as megaAward, with the "saveMeAward" key.
	/// </summary>
	public GameObject saveMeAward(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "saveMeAward", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 185f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same layout as megaAward, with the "gemDoublerAward" key.
	/// </summary>
	public GameObject gemDoublerAward(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "gemDoublerAward", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 185f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same layout as megaAward, with the "premiumAward" key.
	/// </summary>
	public GameObject premiumAward(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "premiumAward", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 185f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Sets no headline and no image and uses btnMode -1. Pop-up and the "stdBox" type stay as the
	/// defaults left them.
	/// </summary>
	public GameObject saveMePurchase(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.btnMode = -1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Coins texture at (200, 66, 200) with btnMode 1, matching firstCoinHint apart from the key
	/// and host.
	/// </summary>
	public GameObject miniGamesLocked(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "miniGamesLocked", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/coins", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Moves the headline to (1, 0.5, 3) and sets boxType "stickBox", no image, btnMode 0, pop-up
	/// off and ignorePosition on. gasLeftBox and gasLeftBoxBack follow the same pattern with their
	/// own key and box type.
	/// </summary>
	public GameObject stickBox(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "stickSlide", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(1f, 0.5f, 3f);
		_dBoxDatum.boxType = "stickBox";
		// Nulled explicitly so the box shows no texture whatever the new record held.
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = 0;
		_dBoxDatum.popUp = false;
		_dBoxDatum.ignorePosition = true;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same pattern as stickBox, with the "gasSlideLeft" key and the "gasLeftBox" type.
	/// </summary>
	public GameObject gasLeftBox(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "gasSlideLeft", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(1f, 0.5f, 3f);
		_dBoxDatum.boxType = "gasLeftBox";
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = 0;
		_dBoxDatum.popUp = false;
		_dBoxDatum.ignorePosition = true;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same pattern as stickBox, with the "gasSlideLeftBack" key and the "gasLeftBoxBack" type.
	/// </summary>
	public GameObject gasLeftBoxBack(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "gasSlideLeftBack", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(1f, 0.5f, 3f);
		_dBoxDatum.boxType = "gasLeftBoxBack";
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = 0;
		_dBoxDatum.popUp = false;
		_dBoxDatum.ignorePosition = true;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same pattern as stickBox, but with btnMode 1 and box type "jumpBoxButtonsTutor".
	/// </summary>
	public GameObject showPunchArea(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "punchButton", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(1f, 0.5f, 3f);
		_dBoxDatum.boxType = "jumpBoxButtonsTutor";
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = 1;
		_dBoxDatum.popUp = false;
		_dBoxDatum.ignorePosition = true;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Unlike the stick and gas boxes, it keeps the default headline position. Box type is
	/// "areaBoxRight", btnMode 1, pop-up off and ignorePosition on.
	/// </summary>
	public GameObject showJumpArea(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "jumpRight", string.Empty);
		_dBoxDatum.boxType = "areaBoxRight";
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = 1;
		_dBoxDatum.popUp = false;
		_dBoxDatum.ignorePosition = true;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Takes host before funcName, the reverse of most builders; the differing types make a swapped
	/// call fail to compile. The headline is raised to y 0.8 and the image scaled to (200, 110,
	/// 200).
	/// </summary>
	public GameObject buyGrabUpgrade(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "buyGrabUpgrade", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.8f, 3f);
		_dBoxDatum.image = Resources.Load("dBoxTex/grabAttack", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.55f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Has box type "rateBox_small", with the image raised to (0.5, 0.55, 1) and scaled to (225,
	/// 112.5, 225). The one-argument rateBox overload further down is a different box, with key
	/// "rateBox", this GameObject as host and btnMode 2.
	/// </summary>
	public GameObject rateBox(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "rate", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.8f, 3f);
		_dBoxDatum.boxType = "rateBox_small";
		_dBoxDatum.image = Resources.Load("dBoxTex/rateInfo_small", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgPos = new Vector3(0.5f, 0.55f, 1f);
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 225f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Hosted on this GameObject, with no image, btnMode -1, box type "calBox" and ignorePosition
	/// on. Pop-up stays on.
	/// </summary>
	public GameObject calBox(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "calBox", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "calBox";
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same shape as calBox, with the "checkPoint" key and the "checkPointBox" type.
	/// </summary>
	public GameObject checkPointBox(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "checkPoint", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "checkPointBox";
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// content is a text key looked up in "dbox", not the text shown. The box is created with an
	/// empty funcName.
	/// </summary>
	public GameObject thinkBox(string content)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", content, string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "thinkBox";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Touch-area box with pop-up off, ignorePosition on, btnMode -1 and an empty funcName.
	/// shootTouchArea and aimTouchArea_tilt repeat this with their own key and type.
	/// </summary>
	public GameObject grabDownArea_trans()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "grabDownArea_trans", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.popUp = false;
		_dBoxDatum.boxType = "grabDownArea_trans";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Same shape as grabDownArea_trans, with key and box type "shootTouchArea".
	/// </summary>
	public GameObject shootTouchArea()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "shootTouchArea", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.popUp = false;
		_dBoxDatum.boxType = "shootTouchArea";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Same shape as grabDownArea_trans, with key and box type "aimTouchArea_tilt".
	/// </summary>
	public GameObject aimTouchArea_tilt()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "aimTouchArea_tilt", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.popUp = false;
		_dBoxDatum.boxType = "aimTouchArea_tilt";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Slide-area box like the touch areas, but pop-up keeps its default of on. slideRightArea and
	/// slideUppercutArea differ only in key and box type.
	/// </summary>
	public GameObject slideLeftArea()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "slideLeftArea", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "slideLeftArea";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Same shape as slideLeftArea, with key and box type "slideRightArea".
	/// </summary>
	public GameObject slideRightArea()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "slideRightArea", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "slideRightArea";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Same shape as slideLeftArea, with key and box type "slideUppercutArea".
	/// </summary>
	public GameObject slideUppercutArea()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "slideUppercutArea", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "slideUppercutArea";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Builds the headline from the "round" text, ": " and the number. If that text were "Round"
	/// and roundNumber 3, the result would be "Round: 3"; string.Concat formats the int through
	/// ToString.
	/// </summary>
	public GameObject arenaBox(int roundNumber)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = string.Concat(pririTo.Singleton<langManager>.instance.getText("dbox", "round", string.Empty), ": ", roundNumber);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "arenaBox";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Like arenaBox, but the whole headline is looked up from the content key and the box type is
	/// "arenaBox2".
	/// </summary>
	public GameObject arenaBox2(string content)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", content, string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		_dBoxDatum.boxType = "arenaBox2";
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Gems texture at (200, 50, 200) with btnMode 2, the same look as unlockLevel and checkGems
	/// apart from the key. It takes host before funcName.
	/// </summary>
	public GameObject levelLockedByProgress(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "levelLockedByProgress", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Coins texture at (200, 66, 200) with btnMode 2, matching checkCoins apart from the key.
	/// </summary>
	public GameObject levelLockedByCoins(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "levelLockedByCoins", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/coins", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same look as levelLockedByProgress, with the "unlockLevel" key.
	/// </summary>
	public GameObject unlockLevel(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "unlockLevel", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Key "shopCoins", coins texture and btnMode 2.
	/// </summary>
	public GameObject checkCoins(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "shopCoins", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/coins", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Key "shopGems", gems texture and btnMode 2.
	/// </summary>
	public GameObject checkGems(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "shopGems", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Sets image to null yet still sets the (200, 50, 200) scale, and uses btnMode 2.
	/// </summary>
	public GameObject askForUpgrade(GameObject host, string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "askForUpgrade", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the "gems_crate" texture scaled (1, 0.25, 1) * 210, that is (210, 52.5, 210).
	/// </summary>
	public GameObject firstGemHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "firstGemHint", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems_crate", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 210f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the "apples" texture at (200, 66, 200) with btnMode 1.
	/// </summary>
	public GameObject firstAppleHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "firstAppleHint", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/apples", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint: image null and btnMode 1. The scale is set but has no texture to apply to.
	/// </summary>
	public GameObject trampHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "trampHint", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Coins texture at (200, 66, 200), hosted on this GameObject.
	/// </summary>
	public GameObject firstCoinHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "firstCoinHint", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/coins", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "firstSpankoHint".
	/// </summary>
	public GameObject firstSpankoHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "firstSpankoHint", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the "crazyPotion" texture at (200, 66, 200).
	/// </summary>
	public GameObject crazyPotionHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "crazyPotionHint", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/crazyPotion", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the "spankos" texture at (1, 0.5, 1) * 200, that is (200, 100, 200), the same image and
	/// scale as dummy.
	/// </summary>
	public GameObject barrierHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "barrierHint", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/spankos", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "tntBarrelHint".
	/// </summary>
	public GameObject tntBarrelHint(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "tntBarrelHint", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Builds the texture path from the index, so tiltIndex 2 loads "dBoxTex/tilt2". An index with
	/// no matching asset leaves image null. The caller picks btnMode, pop-up is off, the headline
	/// sits at y 0.75, and the image sits at (0.5, 0.4, 1) with scale (200, 200, 200).
	/// </summary>
	public GameObject tilt(string funcName, int tiltIndex, int btnMode)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.75f, 3f);
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "tilt", string.Empty);
		// tiltIndex.ToString() is written in full, so negative numbers keep their sign in the
		// path.
		_dBoxDatum.image = Resources.Load(string.Concat("dBoxTex/tilt", tiltIndex.ToString()), typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 1f, 1f) * 200f;
		_dBoxDatum.imgPos = new Vector3(0.5f, 0.4f, 1f);
		_dBoxDatum.btnMode = btnMode;
		_dBoxDatum.popUp = false;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same layout as tilt, but with the "stickSteer" key and the "dBoxTex/smartphone_tilt" prefix.
	/// Index 1 gives "dBoxTex/smartphone_tilt1".
	/// </summary>
	public GameObject rotation(string funcName, int tiltIndex, int btnMode)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.75f, 3f);
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "stickSteer", string.Empty);
		_dBoxDatum.image = Resources.Load(string.Concat("dBoxTex/smartphone_tilt", tiltIndex.ToString()), typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 1f, 1f) * 200f;
		_dBoxDatum.imgPos = new Vector3(0.5f, 0.4f, 1f);
		_dBoxDatum.btnMode = btnMode;
		_dBoxDatum.popUp = false;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Shows the calibration texture at (1, 0.25, 1) * 250, that is (250, 62.5, 250), with pop-up
	/// off.
	/// </summary>
	public GameObject resetTiltTip(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "resetTiltTip", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/CallibratingPixelated_512", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 250f;
		_dBoxDatum.btnMode = 1;
		_dBoxDatum.popUp = false;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the "wayPoints" texture at (200, 66, 200) with btnMode 1.
	/// </summary>
	public GameObject wayPoints(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "wayPoints", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/wayPoints", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same texture and scale as barrierHint, with the "dummy" key.
	/// </summary>
	public GameObject dummy(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "dummy", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/spankos", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "tutorialFin".
	/// </summary>
	public GameObject tutorialFin(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "tutorialFin", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "doubleJump". The scale (200, 100, 200) is set with no image.
	/// </summary>
	public GameObject doubleJump(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "doubleJump", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Box type "headBox", headline lowered to y 0.55, no image and btnMode 0. Pop-up stays on.
	/// </summary>
	public GameObject welcome(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "welcome", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.55f, 3f);
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = 0;
		_dBoxDatum.boxType = "headBox";
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Gems texture at (200, 50, 200) with btnMode 1.
	/// </summary>
	public GameObject collectGems(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "collectGems", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/gems", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Headline at y 0.75 above the "grabStuff" texture at (200, 100, 200).
	/// </summary>
	public GameObject grabTutor(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "grabTutor", string.Empty);
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.75f, 3f);
		_dBoxDatum.image = Resources.Load("dBoxTex/grabStuff", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.5f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only follow-up to grabTutor, keyed "grabTutorTry".
	/// </summary>
	public GameObject grabTutorTry(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "grabTutorTry", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "slideTutor".
	/// </summary>
	public GameObject slideTutor(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "slideTutor", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "slideTutorTry".
	/// </summary>
	public GameObject slideTutorTry(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "slideTutorTry", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "uppercutTutor".
	/// </summary>
	public GameObject uppercutTutor(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "uppercutTutor", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only hint keyed "uppercutTutorTry".
	/// </summary>
	public GameObject uppercutTutorTry(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "uppercutTutorTry", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// The only builder that fills the body text, and it shows copyText as given rather than
	/// looking it up. The headline moves up to y 0.8 and the text down to (0.5, 0.38, 3). It is
	/// also the only builder here with btnMode 3.
	/// </summary>
	public GameObject scocialPost(string funcName, string copyText)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "doPost", string.Empty);
		_dBoxDatum.text = copyText;
		_dBoxDatum.headlinePos = new Vector3(0.5f, 0.8f, 3f);
		_dBoxDatum.textPos = new Vector3(0.5f, 0.38f, 3f);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 3;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only box keyed "noInt" with btnMode 1.
	/// </summary>
	public GameObject noInt(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "noInt", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Text-only box keyed "postDone" with btnMode 1.
	/// </summary>
	public GameObject postDone(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "postDone", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// resetGame1, resetGame2 and resetGame3 are identical apart from their headline key.
	/// </summary>
	public GameObject resetGame1(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "resetGame1", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same as resetGame1, with the "resetGame2" key.
	/// </summary>
	public GameObject resetGame2(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "resetGame2", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Same as resetGame1, with the "resetGame3" key.
	/// </summary>
	public GameObject resetGame3(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "resetGame3", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Caller-hosted, text-only box with btnMode 2, keyed "askForReset".
	/// </summary>
	public GameObject askForResetBox(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "askForReset", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Overload chosen when only funcName is passed. It is hosted on this GameObject and shows the
	/// "grabTutor" texture at (200, 50, 200) with btnMode 2.
	/// </summary>
	public GameObject rateBox(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "rateBox", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/grabTutor", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.25f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Uses the "boosters" texture at (1, 0.33, 1) * 185, that is (185, 61.05, 185).
	/// </summary>
	public GameObject enemyStrong(string funcName)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "enemyStrong", string.Empty);
		_dBoxDatum.image = Resources.Load("dBoxTex/boosters", typeof(Texture2D)) as Texture2D;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 185f;
		_dBoxDatum.btnMode = 1;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Caller-hosted, text-only box with btnMode 2 and the scale (200, 66, 200).
	/// </summary>
	public GameObject restartArcade(string funcName, GameObject host)
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = host;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "restartArcade", string.Empty);
		_dBoxDatum.image = null;
		_dBoxDatum.imgScale = new Vector3(1f, 0.33f, 1f) * 200f;
		_dBoxDatum.btnMode = 2;
		return dBoxManager.create(_dBoxDatum, funcName);
	}

	/// <summary>
	/// Like calBox, but it keeps the default "stdBox" type. It has ignorePosition on, btnMode -1
	/// and an empty funcName.
	/// </summary>
	public GameObject downloadBox()
	{
		dBoxData _dBoxDatum = new dBoxData();
		_dBoxDatum = this.setDefaultValues(_dBoxDatum);
		_dBoxDatum.host = base.gameObject;
		dBoxCreate.langID = langManager.getLangID();
		_dBoxDatum.headline = pririTo.Singleton<langManager>.instance.getText("dbox", "downloadInfo", string.Empty);
		_dBoxDatum.ignorePosition = true;
		_dBoxDatum.image = null;
		_dBoxDatum.btnMode = -1;
		return dBoxManager.create(_dBoxDatum, string.Empty);
	}

	/// <summary>
	/// Destroys the first GameObject in param.paramGameObj. An empty collection would make the
	/// index access throw before anything is destroyed.
	/// </summary>
	private void destroyWindow(forwardFuncDef param)
	{
		UnityEngine.Object.Destroy(param.paramGameObj[0]);
		return;
	}
}
