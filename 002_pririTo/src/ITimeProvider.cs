/// <summary>
/// Contract for saving and loading a time stamp and reporting offline time.
/// </summary>
public interface ITimeProvider {
	void SaveTime();
	void LoadLastTime();
	long GetTime();
	float GetOfflineTime();
}
