/*
 * While enabled, it listens for the video-uploaded event. Each event grants the award named by
 * awardId, fills the notification's [reward] placeholder with that award's value, and shows the
 * coin-award notification for 3.5 seconds.
 */
using UnityEngine;
using pririTo;

public class EveryPlayReward : MonoBehaviour {

	public string awardId;
	
	void OnEnable() {
		Messenger.AddListener(EventName.EveryPlayManager.VideoUploaded, VideoUploaded);
    }
    void OnDisable() {
		Messenger.RemoveListener(EventName.EveryPlayManager.VideoUploaded, VideoUploaded);
    }
	
	void VideoUploaded(){
		pririTo.Singleton<AwardManager>.instance.awardById(awardId);
		NotificationManager.textParser.Clear();
		NotificationManager.textParser.AddKeyValue("[reward]", pririTo.Singleton<AwardManager>.instance.GetAwardValue(awardId).ToString());
		NotificationManager.showNotification("coinIcon", "coinAward", 3.5f);
	}
}
