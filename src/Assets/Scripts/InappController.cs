/*
 * Connects rewarded video, ads and purchases to the game's menus. Start finds the menu, game and
 * chips controllers, then polls every five seconds whether the "rewardedVideo" placement is ready,
 * to toggle the watch button. ShowRewarded plays that video and routes its result to
 * RewardedCompleted, which unlocks the lucky wheel spin, or to RewardedCanceled. InAppPurchased
 * applies a bought bundle and refreshes chip displays in all three controllers, while CheckAds
 * marks ad removal as owned from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class InappController : MonoBehaviour {

	MenuController menuController;
	GameController gameController;
	ChipsController chipsController;
	public Text rewardText;
	public GameObject btnSpin;
	public GameObject btnWatchVideo;
    public Sprite[] iconValues;
    public Image panelAds;
    public Text txtNoAdsPrice;
    public Image panelAdsGame;
    public Text txtNoAdsPriceGame;

	void Start(){
		menuController = FindObjectOfType<MenuController>();
		gameController = FindObjectOfType<GameController>();
		chipsController = FindObjectOfType<ChipsController>();

		// Caps rendering at 15 frames per second for the whole app.
		Application.targetFrameRate = 15;
		InvokeRepeating("CheckVideo",1.0f,5.0f);
        CheckAds();
	}

	void CheckVideo(){
		if (Advertisement.IsReady("rewardedVideo")) {
			btnWatchVideo.SetActive(true);
		}else{
			btnWatchVideo.SetActive(false);
		}
	}

    public void OpenMoreGames(){
		DTTools.MoreGames.ShowMoreGames();
    }

	public void TestShowBanner(){
		DTTools.Ads.ShowBanner();
	}

	public void TestShowVideo(){
		DTTools.Ads.ShowVideo();
	}

	public void TestShowInterstitial(){
		DTTools.Ads.ShowInterstitial();
	}

	public void TestShowDashboard(){
		DTTools.Ads.ShowDashboard();
	}

	public void RewardedCompleted(){
		rewardText.text = "Spin lucky wheel!";
		menuController.videoWatched = true;
		btnSpin.GetComponent<Animator>().enabled = true;
	}

	/// <summary>
	/// A skip or failure resets the prompt only when no video has finished yet, so an earlier
	/// completed view keeps the spin unlocked.
	/// </summary>
	public void RewardedCanceled(){
		if(!menuController.videoWatched){
			rewardText.text = "Watch video to spin.";
			menuController.videoWatched = false;
			btnSpin.GetComponent<Animator>().enabled = false;
		}
	}

	public void GoogleRanking(){
		DTTools.GameServices.ToLeaderboard();
	}

	public void GoogleAchievements(){
		DTTools.GameServices.ToAchievements();
	}

	/// <summary>
	/// When the placement is not ready nothing is shown and no callback runs.
	/// </summary>
	public void ShowRewarded() {
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

    void HandleShowResult(ShowResult result){
        switch (result){
            case ShowResult.Finished:
                RewardedCompleted();
                break;
            case ShowResult.Skipped:
                RewardedCanceled();
                break;
            case ShowResult.Failed:
                RewardedCanceled();
                break;
        }
    }

    /// <summary>
    /// Runs at start and after a removal purchase; a flag value of 1 tints both ad panels and hides
    /// their price labels.
    /// </summary>
    void CheckAds(){
        if (PlayerPrefs.GetInt("PURCHASED_REMOVE_ADS") == 1){
            panelAds.color = new Color(0.35686275f, 0.8666667f, 0.41568628f);
            txtNoAdsPrice.gameObject.SetActive(false);
            panelAdsGame.color = new Color(0.35686275f, 0.8666667f, 0.41568628f);
            txtNoAdsPriceGame.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Bundle "removeads" sets the flag and hides the banner; a chip bundle whose id is a number
    /// adds that many chips. Any other id adds nothing, yet the displays still refresh and the
    /// no-chips panel closes.
    /// </summary>
    public void InAppPurchased(string bundle){
        if (bundle == "removeads"){
            Debug.Log("comprou");
            PlayerPrefs.SetInt("PURCHASED_REMOVE_ADS", 1);
			DTTools.Ads.HideBanner();
            CheckAds();
        }
        if (bundle == "25000"){
            DTTools.Billing.AddCurrencyAmount("money", 25000);
        }
		else if (bundle == "50000"){
			DTTools.Billing.AddCurrencyAmount("money", 50000);
		}
		else if (bundle == "100000"){
			DTTools.Billing.AddCurrencyAmount("money", 100000);
		}
		else if (bundle == "250000"){
			DTTools.Billing.AddCurrencyAmount("money", 250000);
		}
		else if (bundle == "500000"){
			DTTools.Billing.AddCurrencyAmount("money", 500000);
		}
		menuController.LoadChips();
		menuController.LoadChips();
		gameController.CheckTextChips();
		gameController.panelNoMoreChips.SetActive(false);
		chipsController.CheckButtonChips();	
    }

	/// <summary>
	/// Returns two strings for a product id, both empty for unknown ids; for chip ids the second
	/// can differ, e.g. "chips25000" gives "25K" and "30K".
	/// </summary>
	public string[] titles(string id){	
		string[] texts = new string[2] {string.Empty,string.Empty};
        if (id == "removeads"){
            texts[0] = "Premium Club - no more Ads!";
            texts[1] = "Join now our Premium Club and remove all in-game ads!";
        }else if (id == "chips10000"){
			texts[0] = "10K";
			texts[1] = "10K";
		}else if (id == "chips25000"){
			texts[0] = "25K";
			texts[1] = "30K";
		}else if (id == "chips50000"){
			texts[0] = "50K";
			texts[1] = "75K";
		}else if (id == "chips100000"){
			texts[0] = "100K";
			texts[1] = "175K";
		}else if (id == "chips250000"){
			texts[0] = "250K";
			texts[1] = "500K";
		}
		return texts;
	}
}
