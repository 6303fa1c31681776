/*
 * Walks through a session at the table: going there, betting, dealing, hitting, standing,
 * doubling, insurance, surrender, tier up, automatic bets, reshuffling, leaving, running out of
 * chips, cameras and sounds. Each test stacks the deck through GameTest.Deal, so every hand is
 * known. It then checks UI texts, buttons, card facing, PlayerPrefs balances and the reports in
 * Engine.log. A card counts as face down when its forward vector points up (forward.y above 0.5),
 * which is the opposite of Program's test for a visible TextMesh.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests : GameTest {

	[Fact]
	public void GoToTable(){
		Play();
		Assert.False(Menu.menuCam.activeSelf || Menu.canvasMenu.activeSelf);
		Assert.True(Menu.canvasInGame.activeSelf && Menu.scenario.activeSelf);
		Assert.Equal(new[] { "1000", "0", "1" }, new[] { Game.txtChipsWithYou.text, Game.txtChipsInBets.text, Game.txtLevel.text });
		// With 1000 chips, the first three chip buttons show and the fourth is hidden.
		Assert.Equal(new[] { true, true, true, false }, Chips.buttonChipList.Take(4).Select(b => b.activeSelf));
		Assert.Equal(52, Find<DeckStandard>().PopCount());
		// A second deck that is built and reset but never shuffled gives the order to compare; the
		// table's deck must differ from it.
		DeckStandard unshuffled = new GameObject().AddComponent<DeckStandard>();
		unshuffled.Initialize();
		unshuffled.Reset();
		Assert.NotEqual(unshuffled.pile.Select(c => c.Rank + c.Suit), Find<DeckStandard>().pile.Select(c => c.Rank + c.Suit));
		Wait(3);
		Assert.True(Logged("sound game_yourbet"));
	}

	[Fact]
	public void BetChipsLandAndComeBack(){
		Play();
		// Betting all 1000 makes a single chip; RemoveChipsButtons(-1) then takes the whole bet
		// back at once.
		Chips.AddChipsButtons(1000);
		Wait(2);
		Assert.Equal(new[] { 1000, 0 }, new[] { Bet, Money });
		Assert.Equal(new[] { "1000", "0" }, new[] { Game.txtChipsInBets.text, Game.txtChipsWithYou.text });
		Assert.Single(Chips.chipsInTable);
		Assert.True(Logged("sound soundChip") && Logged("ACHIEVEMENT_ID_BET_1000"));
		Chips.RemoveChipsButtons(-1);
		Assert.Equal(new[] { 0, 1000 }, new[] { Bet, Money });
		Assert.Empty(Chips.chipsInTable);
	}

	[Fact]
	public void DealShowsTwoCardsEachWithTheHoleCardDown(){
		Play();
		// Deal(0) places the deal's own 50. Ace and 7 read 8/18, while the dealer shows only the
		// 10; the 5 is the only face-down card.
		Deal(0, 1, 7, 10, 5);
		Assert.Equal(50, Bet);
		Assert.Equal("8/18", Game.txtPlayerScore.text);
		Assert.Equal("10", Game.txtDealerScore.text);
		Assert.Equal(4, Cards.Length);
		Assert.Equal("5♠", Cards.Single(c => c.transform.forward.y > 0.5f).GetComponent<TextMesh>().text);
		Assert.True(Game.btnHit.activeSelf && Game.btnStand.activeSelf && Game.btnDouble.activeSelf);
		Assert.Equal("50 Chips", Game.txtDoubleDown.text);
	}

	[Fact]
	public void HitPastTwentyOneLoses(){
		Play();
		// 10 + 6 + 10 = 26 is a bust, which loses the 100 bet at once.
		Deal(100, 10, 6, 9, 8, 10);
		Game.OnButtonHit();
		Wait(1);
		Assert.Equal("26", Game.txtPlayerScore.text);
		Assert.Equal("Dealer Win.", Game.txtMessages.text);
		Assert.Equal(new[] { 0, 900 }, new[] { Bet, Money });
		Assert.True(Logged("sound game_tomany"));
	}

	[Fact]
	public void StandTurnsTheHoleCardAndPaysEvenMoney(){
		Play();
		// 19 beats the dealer's 18. The hole card turns within a second, the win pays 100 to 200,
		// and 2 s after the result all cards are cleared.
		Deal(100, 10, 9, 10, 8);
		Game.OnButtonStop();
		Wait(1);
		Assert.DoesNotContain(Cards, c => c.transform.forward.y > 0.5f);
		Settle();
		Assert.Equal("You win.", Game.txtMessages.text);
		Assert.Equal(new[] { 200, 900 }, new[] { Bet, Money });
		Assert.True(Logged("LEADERBOARD_WINNERS_ID 1") && Logged("sound game_youwin"));
		Wait(2);
		Assert.Empty(Cards);
	}

	[Fact]
	public void DoubleDownDoublesTheBetForOneCard(){
		Play();
		// 5 + 6 = 11 doubles the bet to 200 and takes one card, the 10, for 21. Beating the
		// dealer's 18 makes the bet 400, while the balance stays at 800.
		Deal(100, 5, 6, 10, 8, 10);
		Game.CallDoubleDown();
		Assert.Equal(200, Bet);
		Assert.Equal("21", Game.txtPlayerScore.text);
		Settle();
		Assert.Equal("You win.", Game.txtMessages.text);
		Assert.Equal(new[] { 400, 800 }, new[] { Bet, Money });
	}

	[Fact]
	public void InsuranceOnAnAcePaysTheBetBackOnlyOnADealerBlackjack(){
		Play();
		// With the dealer's ace up, insurance of half the bet (50) is offered first and taking it
		// leaves 850. The first hand loses to blackjack but gets 100 back: 950. The second hand
		// loses against a dealer 18: 950 - 100 - 50 = 800. The third hand shows a king up, and
		// losing only the bet leaves 700.
		Deal(100, 10, 7, 1, 10);
		Assert.True(Game.btnInsuranceYes.activeSelf);
		Assert.False(Game.btnHit.activeSelf);
		Assert.Equal("50 CHIPS", Game.txtInsuranceValue.text);
		Game.CallInsurance(true);
		Assert.Equal(850, Money);
		Assert.True(Game.btnHit.activeSelf);
		Stand();
		Assert.Equal("Dealer Win.", Game.txtMessages.text);
		Assert.Equal(new[] { 0, 950 }, new[] { Bet, Money });
		Wait(2);
		Deal(100, 10, 6, 1, 7);
		Game.CallInsurance(true);
		Stand();
		Assert.Equal(800, Money);
		Wait(2);
		Deal(100, 10, 7, 0, 1);
		Stand();
		Assert.Equal(700, Money);
	}

	[Fact]
	public void SurrenderGivesHalfBackAndTheNextDealHidesTheHoleCard(){
		Play();
		// Surrender returns half of 101, rounded down: 899 + 50 = 949. The next deal must again
		// have exactly one face-down card.
		Deal(101, 10, 6, 10, 7);
		Game.CallSurrender();
		Assert.Equal("Surrender", Game.txtMessages.text);
		Assert.Equal(new[] { 0, 949 }, new[] { Bet, Money });
		Wait(2);
		Deal(100, 10, 8, 10, 9);
		Assert.Single(Cards, c => c.transform.forward.y > 0.5f);
		Stand();
		Assert.Equal("Dealer Win.", Game.txtMessages.text);
	}

	[Fact]
	public void WinningsRaiseTheTier(){
		// 4900 + 200 = 5100 crosses the 5000 tier line and leaves 100 of the next 10000. The
		// balance is the 800 left after the bet plus the 500 bonus: 1300.
		PlayerPrefs.SetInt("experience", 4900);
		Play();
		Deal(200, 10, 9, 10, 8);
		Stand();
		Assert.True(Game.panelLevelUp.activeSelf);
		Assert.Equal("Tier Up to 2!\nYou win 500 Chips for free!", Game.txtLevelUp.text);
		Assert.Equal(new[] { "2", "100/10000" }, new[] { Game.txtLevel.text, Game.txtExperience.text });
		Assert.Equal(1300, Money);
	}

	[Fact]
	public void AutomaticBetPlacesTheLastBetAgain(){
		// With automatic bet on, the lost 150 is placed again: 1000 - 150 - 150 = 700. The two
		// DestroyText objects are gone 1.5 s later.
		Find<SettingsController>().CallAutomaticBet();
		Assert.Equal("Automatic Bet: On", Find<SettingsController>().txtAutomaticBet.text);
		Play();
		Deal(150, 10, 7, 10, 9);
		Stand();
		Assert.Equal(new[] { 150, 700 }, new[] { Bet, Money });
		Assert.Equal(2, Object.FindObjectsOfType(typeof(DestroyText)).Length);
		Wait(1.5f);
		Assert.Empty(Object.FindObjectsOfType(typeof(DestroyText)));
	}

	[Fact]
	public void FewCardsLeftReshuffles(){
		Play();
		DeckStandard deck = Find<DeckStandard>();
		// Only 12 cards sit under the four stacked ones. After the hand the deck is rebuilt to 52
		// and the shuffling panel shows.
		deck.pile.RemoveRange(0, deck.pile.Count - 12);
		Deal(100, 10, 6, 10, 7);
		Game.CallSurrender();
		Assert.Equal(52, deck.PopCount());
		Assert.True(Game.panelDealerShuffling.activeSelf);
	}

	[Fact]
	public void LeavingReturnsAnUndealtBetAndShowsAnAdAfterSevenDeals(){
		// A bet not yet dealt goes back on leaving. After seven deals, leaving ends at 950, and
		// only then is an interstitial reported.
		Play();
		Chips.AddChipsButtons(100);
		Wait(1);
		Game.OnButtonLeaveGame();
		Assert.True(Menu.canvasMenu.activeSelf && Menu.menuCam.activeSelf);
		Assert.Equal(1000, Money);
		Play();
		for(int i = 0; i < 7; i++){
			Deal(0, 10, 6, 10, 7);
		}
		Assert.False(Logged("ad interstitial"));
		Game.OnButtonLeaveGame();
		Assert.Equal(950, Money);
		Assert.True(Logged("ad interstitial"));
	}

	[Fact]
	public void OutOfChipsOffersTheWheelAndTheStore(){
		// Losing all 100 leaves no chips, and 3 s later the no-more-chips panel shows. Opening the
		// wheel from it goes back to the menu with the video counted as watched.
		PlayerPrefs.SetInt("money", 100);
		Play();
		Deal(100, 10, 7, 10, 9);
		Stand();
		Wait(3);
		Assert.True(Game.panelNoMoreChips.activeSelf);
		Game.OpenInapps();
		Assert.True(Game.panelInapps.activeSelf);
		Game.OpenLuckyWheel();
		Assert.True(Menu.canvasMenu.activeSelf && Menu.panelLuckyWheel.activeSelf);
		Assert.True(Menu.videoWatched);
	}

	[Fact]
	public void TableCamerasGoRound(){
		Play();
		CamerasController cams = Find<CamerasController>();
		// The table starts on the second camera. Two changes wrap round to the first, and the
		// scene camera moves to its position.
		Assert.Equal("Camera 02", cams.txtCamera.text);
		cams.ButtonChange();
		cams.ButtonChange();
		Assert.Equal("Camera 01", cams.txtCamera.text);
		Assert.Equal(cams.camsPos[0].position, Find<Camera>().transform.position);
	}

	[Fact]
	public void SoundsForClicksAndFirstTurnBlackjack(){
		Find<SoundController>().PlayClick();
		Assert.True(Logged("sound soundClick"));
		Play();
		// Ace and king dealt to the player make a first-turn blackjack, which must be reported as
		// its sound.
		Deal(100, 1, 0, 10, 7);
		Assert.True(Logged("sound game_blackjack"));
	}
}
