/*
 * Copies ten award values, each read by key from the award manager, into the global value store as
 * strings under the same keys.
 */
using UnityEngine;
using pririTo;

public class AwardValueStrings : MonoBehaviour {
    
    /// <summary>
    /// Runs once when the component starts, so values changed later in the award manager are not
    /// copied again. Both singleton instances must already be set by this point, or the first call
    /// throws a null reference exception.
    /// </summary>
    private void Start()
    {
        GlobalValueManager.instance.SetData("recAwardGem", AwardManager.instance.GetAwardValue("recAwardGem").ToString());
        GlobalValueManager.instance.SetData("videoGems", AwardManager.instance.GetAwardValue("videoGems").ToString());
        GlobalValueManager.instance.SetData("videoCoin", AwardManager.instance.GetAwardValue("videoCoin").ToString());
        GlobalValueManager.instance.SetData("videoUpload", AwardManager.instance.GetAwardValue("videoUpload").ToString());
        GlobalValueManager.instance.SetData("socialLike", AwardManager.instance.GetAwardValue("socialLike").ToString());
        GlobalValueManager.instance.SetData("webView", AwardManager.instance.GetAwardValue("webView").ToString());
        GlobalValueManager.instance.SetData("videoGemsOffer", AwardManager.instance.GetAwardValue("videoGemsOffer").ToString());
        GlobalValueManager.instance.SetData("videoCoinOffer", AwardManager.instance.GetAwardValue("videoCoinOffer").ToString());
        GlobalValueManager.instance.SetData("fbStoryAward", AwardManager.instance.GetAwardValue("fbStoryAward").ToString());
        GlobalValueManager.instance.SetData("fbLoginAward", AwardManager.instance.GetAwardValue("fbLoginAward").ToString());
    }
}
