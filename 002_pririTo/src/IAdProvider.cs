/// <summary>
/// Contract for an ad source: setup, event hookup, reward key, and caching, checking and showing
/// image or video ads per ad space.
/// </summary>
public interface IAdProvider {
	void InitProvider();
	void SetFallbackProvider(IAdProvider imageAdProvider, IAdProvider videoAdProvider);
	void AddEvents();
	void RemoveEvents();
	void SetRewardKey(string rewardKey);
	void CacheAd(string adSpace);
	bool HasAd(string adSpace);
	void ShowAd(string adSpace);
	void ShowVideoAd(string adSpace);
	bool HasVideoAd(string adSpace);
}
