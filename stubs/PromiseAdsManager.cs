// Stand-in for the ad service (PromiseAdsManager and its GameState): it shows no ad.
public enum GameState { MENU }

public class PromiseAdsManager
{
	public static readonly PromiseAdsManager Instance = new PromiseAdsManager();

	public void ShowAd(GameState _state)
	{
	}
}
