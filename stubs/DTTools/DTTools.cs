// Stand-in for the DTTools plugin: the virtual currency is kept in PlayerPrefs; ads, game services and more games
// only report what was asked. It sells nothing: no purchase completes here, so InappController.InAppPurchased
// runs only from a test's own call.
using UnityEngine;

namespace DTTools {

	public static class Billing {
		public static int GetCurrencyAmount(string currency){ return PlayerPrefs.GetInt(currency); }
		public static void AddCurrencyAmount(string currency, int amount){ PlayerPrefs.SetInt(currency, GetCurrencyAmount(currency) + amount); }
		public static void ExpendCurrencyAmount(string currency, int amount){ AddCurrencyAmount(currency, -amount); }
	}

	public static class Ads {
		public static void ShowInterstitial(){ Engine.Report("ad interstitial"); }
		public static void ShowBanner(){ Engine.Report("ad banner"); }
		public static void HideBanner(){ Engine.Report("ad banner hidden"); }
		public static void ShowVideo(){ Engine.Report("ad video"); }
		public static void ShowDashboard(){ Engine.Report("ad dashboard"); }
	}

	public static class GameServices {
		public static void IncrementLeaderboard(string id, int value){ Engine.Report("game service leaderboard " + id + " " + value); }
		public static void UnlockAchievement(string id){ Engine.Report("game service achievement " + id); }
		public static void ToAchievements(){ Engine.Report("game service shows the achievements"); }
		public static void ToLeaderboard(){ Engine.Report("game service shows the leaderboard"); }
	}

	public static class MoreGames {
		public static void ShowMoreGames(){ Engine.Report("more games"); }
	}
}
