/*
 * Checks scoring and payouts with cards stacked on top of the deck before each deal, so every
 * hand's outcome is fixed. Deal order is the player's two cards, the dealer's two, then the draws.
 * Bets and balances are read from PlayerPrefs once the hand settles; a 100 bet from a new player's
 * 1000 leaves 900.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest {

	[Fact]
	public void AcesCountElevenUntilTheyBust(){
		Play();
		// Ace and 7 read 8/18 against the dealer's 10 and 5. Drawing the 9 would bust a soft 18,
		// so the ace counts one: 1 + 7 + 9 = 17, and the 4 then makes 21.
		Deal(100, 1, 7, 10, 5, 9, 4);
		Assert.Equal("8/18", Game.txtPlayerScore.text);
		Game.OnButtonHit();
		Assert.Equal("17", Game.txtPlayerScore.text);
		Game.OnButtonHit();
		Assert.Equal("21", Game.txtPlayerScore.text);
		Wait(1);
		// Reaching 21 ends the turn and the hole card is turned, so no card is left face down.
		Assert.DoesNotContain(Cards, c => c.transform.forward.y > 0.5f);
	}

	// Player's two cards, the dealer's two, the dealer's draws; the message, then the bet and the balance left.
	[Theory]
	[InlineData(new[] { 10, 8, 10, 6, 10 }, "You win.", 200, 900)]
	[InlineData(new[] { 10, 7, 10, 9 }, "Dealer Win.", 0, 900)]
	[InlineData(new[] { 1, 0, 5, 6, 10 }, "You win.", 250, 900)]
	[InlineData(new[] { 10, 8, 10, 8 }, "Nobody wins.", 100, 900)]
	[InlineData(new[] { 10, 9, 10, 7, 1 }, "You win.", 200, 900)]
	[InlineData(new[] { 10, 7, 10, 7, 5 }, "Nobody wins.", 100, 900)]
	public void HandOutcomesAndPayouts(int[] cards, string message, int bet, int money){
		Play();
		Deal(100, cards);
		// Stand is pressed only while its button shows, because a natural or a bust ends the turn
		// without it.
		if(Game.btnStand.activeSelf){
			Game.OnButtonStop();
		}
		Settle();
		Assert.Equal(message, Game.txtMessages.text);
		Assert.Equal(new[] { bet, money }, new[] { Bet, Money });
	}

	[Fact]
	public void ANaturalAgainstADealerNaturalPushesAndTheNextWinPaysEvenMoney(){
		Play();
		// Both sides hold a natural, so the hand pushes and the 100 stays bet. In the next deal,
		// 19 beats 18 and pays even money: 100 becomes 200.
		Deal(100, 1, 0, 10, 1);
		Settle();
		Assert.Equal("Nobody wins.", Game.txtMessages.text);
		Wait(2);
		Deal(0, 10, 9, 10, 8);
		Stand();
		Assert.Equal(new[] { 200, 900 }, new[] { Bet, Money });
	}

	[Fact]
	public void BetIsBrokenIntoChipsAndTakenBackByHalf(){
		Play();
		// 650 is made of the largest chips first: 500, 100, 50. Removing with -2 leaves a 300 bet
		// in three 100 chips and returns 350 to the balance.
		Chips.AddChipsButtons(650);
		Wait(1);
		Assert.Equal(new[] { "chip_500", "chip_100", "chip_50" }, Chips.chipsInTable.Select(c => c.name));
		Chips.RemoveChipsButtons(-2);
		Wait(1);
		Assert.Equal(new[] { 300, 700 }, new[] { Bet, Money });
		Assert.Equal(3, Chips.chipsInTable.Count(c => c.name == "chip_100"));
	}

	[Fact]
	public void NoChipsLeftOpensTheNoMoreChipsPanel(){
		// 40 chips is below the deal's own 50, so dealing opens the no-more-chips panel and deals
		// no card.
		PlayerPrefs.SetInt("money", 40);
		Play();
		Game.OnButtonDeal();
		Assert.True(Game.panelNoMoreChips.activeSelf);
		Assert.Empty(Cards);
	}
}
