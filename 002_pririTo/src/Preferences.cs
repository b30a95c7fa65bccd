/*
 * Holds build and feature settings as public Inspector fields on a singleton. The shown code only
 * keeps the object alive; other code reads the values. Init is private and is called once from
 * Awake.
 */
using UnityEngine;
using pririTo;

public class Preferences : Singleton<Preferences>
{

    public string hint1;
    public string hint2;
    public string hint3;

    public bool isChineseBuild;
    public bool isRatingActivated;
    public bool isOfferActivated;
    public bool isMegaOfferActivated;
    public bool isInAppPurchaseActivated;
    public bool isDebugManagerActivated;
    public string serverBundlePath_iOS;
    public string serverBundlePath_Android;
    public string serverBundlePath_Chinese;
    public bool isGameConsoleActivated;
    public bool isEveryPlayActivated;

    public string LevelsPackageName;
    public string appVersion;
    public bool isAmazonBuild;

    public bool showFps;
    public bool showVariablesConsole;
    public bool isFacebookActivated;

    public bool allLevelsUnlocked;

    public string appRedirectLink;
    public bool freeSuffix;

    public Shader androidGuiShader;
    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Passing the component keeps its whole GameObject alive across scene loads, so the
        // settings stay available in every scene.
        DontDestroyOnLoad(this);
    }

}
