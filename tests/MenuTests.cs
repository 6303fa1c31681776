using System.Linq;
using DTTools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void NewPlayerGetsChipsOnce(){
		Assert.Equal(1000, Money);
		Assert.Equal("1000", Menu.txtChips.text);
		Assert.Equal("1", Menu.txtLevel.text);
		Assert.Equal("0/5000", Menu.txtNextLevel.text);
		Assert.True(Menu.panelHome.activeSelf);
		Assert.NotEqual("", Find<TextTips>().txtTips.text);
		Assert.Equal(new[] { 1f, 1f }, new[] { PlayerPrefs.GetFloat("music"), PlayerPrefs.GetFloat("sfx") });
		Assert.Equal(1, PlayerPrefs.GetInt("decks"));
		// Reloading the scene with a balance already stored must not grant the starting chips
		// again, so the balance is still 1000 and not 2000.
		Engine.Load();
		Engine.Frame();
		Assert.Equal(1000, Money);
	}

	[Fact]
	public void PanelsOneAtATimeAndEscape(){
		// Panel 3 is the shopping panel; opening it must hide home, since only one panel shows at
		// a time.
		Menu.OpenPanel(3);
		Assert.True(Menu.panelShopping.activeSelf);
		Assert.False(Menu.panelHome.activeSelf);
		Assert.Equal("Welcome to the best Shopping of the world!", Menu.txtFootHelp.text);
		// Escape backs out one level: from the shop to home, then from home to the exit prompt.
		Press(KeyCode.Escape);
		Assert.True(Menu.panelHome.activeSelf);
		Assert.False(Menu.panelShopping.activeSelf);
		Press(KeyCode.Escape);
		Assert.True(Menu.panelExitGame.activeSelf);
		Menu.OpenPanel(0);
		Play();
		// Two Escapes at the table leave the settings panel open, and a third closes it.
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		Assert.True(Game.panelSettings.activeSelf);
		Press(KeyCode.Escape);
		Assert.False(Game.panelSettings.activeSelf);
		// ExitGame must set Engine.quit, the flag that stops Program.Main's command loop.
		Menu.ExitGame();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TipsChangeOnlyAtHome(){
		Text tips = Find<TextTips>().txtTips;
		// Blanking the text shows whether a new tip was written: 21 s at home must bring one,
		// while 40 s on the shop panel must leave it blank.
		tips.text = "";
		Wait(21);
		Assert.NotEqual("", tips.text);
		Menu.OpenPanel(3);
		tips.text = "";
		Wait(40);
		Assert.Equal("", tips.text);
	}

	[Fact]
	public void LuckyWheelPaysTheSegmentUnderThePointer(){
		Menu.OpenPanel(1);
		Menu.SpinWheel();
		Assert.True(Logged("ad rewardedVideo"));
		Assert.Equal("Spin lucky wheel!", Find<InappController>().rewardText.text);
		Menu.SpinWheel();
		Wait(2);
		Assert.NotEqual(0, Menu.luckyWheel.GetComponent<Rigidbody2D>().angularVelocity);
		Wait(13);
		// After 13 more seconds the wheel has stopped. The prize is the non-trigger collider
		// nearest the pointer, and its object name is parsed as the chips won.
		Transform pointer = Find<CheckWheel>().transform;
		string under = Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().Where(c => !c.isTrigger)
			.OrderBy(c => (c.transform.position - pointer.position).magnitude).First().gameObject.name;
		Assert.Equal("You win \n" + under, Menu.txtPrizeReward.text);
		Assert.Equal(1000 + int.Parse(under), Money);
		Assert.Equal("Watch video!", Find<InappController>().rewardText.text);
	}

	[Fact]
	public void ShopSellsAndUsesTableItems(){
		Menu.OpenPanel(3);
		Engine.Frame();
		ShoppingController shop = Find<ShoppingController>();
		ItemButton[] buttons = Object.FindObjectsOfType(typeof(ItemButton)).Cast<ItemButton>().ToArray();
		// The Yacht, third in the list, costs more than a new player's 1000, so buying it only
		// changes the price label.
		Assert.Equal(new[] { "Trophy", "Lamp", "Yacht" }, buttons.Select(b => b.txtName.text));
		buttons[2].OnButtonClicked();
		shop.BuyItem();
		Assert.Equal("YOU DON'T HAVE MONEY", shop.txtPrice.text);
		buttons[0].OnButtonClicked();
		Assert.Equal("Trophy", shop.spawnPos.GetChild(0).gameObject.name);
		Assert.Equal("BUY: 500 CHIPS", shop.txtPrice.text);
		Assert.Equal("A golden trophy that shows who rules the table.", Menu.txtFootHelp.text);
		// Buying the 500-chip trophy leaves 1000 - 500 = 500. A second BuyItem on an owned item
		// puts it in use, and the table then shows it at its item spawn point.
		shop.BuyItem();
		Assert.Equal("USE", shop.txtPrice.text);
		Assert.Equal(500, Money);
		shop.BuyItem();
		Assert.Equal("USING", shop.txtPrice.text);
		Play();
		Assert.Equal("Trophy", Game.itemPosSpawn.GetChild(0).gameObject.name);
	}

	[Fact]
	public void SettingsAreKeptAndResetStartsAnew(){
		SettingsController settings = Find<SettingsController>();
		settings.sliderMusic.value = 0.3f;
		settings.sliderSFX.value = 0.6f;
		// CheckSettings reads the sliders into PlayerPrefs and into the volumes: music goes to the
		// menu's AudioSource and sfx to the sound controller's.
		settings.CheckSettings();
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(0.3f, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal(0.6f, Find<SoundController>().GetComponent<AudioSource>().volume);
		// Dropdown index 1 means two decks, so the table's deck holds 2 × 52 = 104 cards.
		settings.dropDecks.value = 1;
		settings.CheckDecksInTable();
		Play();
		Assert.Equal(104, Find<DeckStandard>().PopCount());
		// A 500 bet gives the reset both a lowered balance and a bet to clear; afterwards money is
		// back to 1000, decks to 1 and the bet to 0.
		Chips.AddChipsButtons(500);
		Find<SettingsController>().CallReseteGame();
		Engine.Frame();
		Assert.Equal(1000, Money);
		Assert.Equal(1, PlayerPrefs.GetInt("decks"));
		Assert.Equal(0, Bet);
	}

	[Fact]
	public void PurchaseDelivered(){
		InappController inapp = Find<InappController>();
		inapp.InAppPurchased("removeads");
		Assert.False(inapp.txtNoAdsPrice.gameObject.activeSelf);
		Assert.Equal(0.8666667f, inapp.panelAds.color.g);
		// A chips pack adds its amount: 1000 + 25000 = 26000, and the menu's chip count shows the
		// same.
		inapp.InAppPurchased("25000");
		Assert.Equal(26000, Money);
		Assert.Equal("26000", Menu.txtChips.text);
		Assert.Equal(new[] { "25K", "30K" }, inapp.titles("chips25000"));
	}

	[Fact]
	public void SocialPagesRewardOnce(){
		// Each social page rewards only once. Two visits to the first page and one to the second
		// give 1000 + 1000 + 1000 = 3000, yet the first page's address is still reported on both
		// visits.
		Menu.OpenFace();
		Menu.OpenFace();
		Menu.OpenInstagram();
		Assert.Equal(3000, Money);
		Assert.Equal(2, Engine.log.Count(l => l.Contains("address https://www.facebook.com/")));
		Assert.True(Logged("address https://www.instagram.com/"));
	}

	[Fact]
	public void ServiceButtonsOpenWhatTheyName(){
		InappController inapp = Find<InappController>();
		inapp.GoogleRanking();
		Assert.EndsWith("shows the leaderboard", Engine.log.Last());
		inapp.GoogleAchievements();
		Assert.EndsWith("shows the achievements", Engine.log.Last());
		inapp.OpenMoreGames();
		inapp.TestShowInterstitial();
		Assert.True(Logged("more games") && Logged("ad interstitial"));
	}

	[Fact]
	public void MenuCameraOrbitsAndZooms(){
		Engine.Frame();
		Vector3 start = Menu.menuCam.transform.position;
		// After clickedMenu, holding the mouse at (300, -200) for a second must move the camera
		// while its Y angle stays within the orbit's limits.
		Find<HUDClickManager>().clickedMenu();
		Engine.Frame();
		Input.mousePosition = new Vector3(300, -200, 0);
		Wait(1);
		TGMouseOrbitMainMenu orbit = Find<TGMouseOrbitMainMenu>();
		Assert.NotEqual(start, Menu.menuCam.transform.position);
		Assert.InRange(orbit.CameraAngleY, orbit.minYAngle, orbit.maxYAngle);
		Find<HUDClickManager>().parouClickMenu();
		// After parouClickMenu come two touches 100 apart, the second moved 50 since the last
		// frame. This pinch must bring the field of view below 60.
		Input.touches = new[] { new Touch { position = new Vector2(0, 0) }, new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(50, 0) } };
		Engine.Frame();
		Assert.True(Find<Camera>().fieldOfView < 60);
	}
}
