/// <summary>
/// Contract for a source that can show an offer wall.
/// </summary>
public interface IAdOfferWallProvider {
	void ShowOfferWall();
}
