using System.Linq;
using DTTools;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene of the example and empty PlayerPrefs, as a new player.
public abstract class GameTest {

	protected GameTest(){
		// Shared state is reset before loading so no test sees another's prefs, log or input.
		PlayerPrefs.DeleteAll();
		Engine.log.Clear();
		Engine.quit = false;
		Input.keyDown = KeyCode.None;
		Input.touches = new Touch[0];
		Input.mousePosition = Vector3.zero;
		HUDClickManager.clickOutsideUI = true;
		Engine.build = Scene.Build;
		Engine.Load();
		Engine.Frame();
	}

	protected static T Find<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	protected static MenuController Menu { get { return Find<MenuController>(); } }
	protected static GameController Game { get { return Find<GameController>(); } }
	protected static ChipsController Chips { get { return Find<ChipsController>(); } }
	protected static int Money { get { return Billing.GetCurrencyAmount("money"); } }
	protected static int Bet { get { return PlayerPrefs.GetInt("chipsinbet"); } }
	protected static Card[] Cards { get { return Object.FindObjectsOfType(typeof(Card)).Cast<Card>().ToArray(); } }

	protected static bool Logged(string text){
		return Engine.log.Any(l => l.Contains(text));
	}

	protected static void Wait(float seconds){
		float end = Time.time + seconds;
		// The 1 ms slack keeps float drift from adding an extra frame.
		while(Time.time < end - 0.001f){
			Engine.Frame();
		}
	}

	protected static void Press(KeyCode key){
		// The key is held for exactly one frame so GetKeyDown fires once.
		Input.keyDown = key;
		Engine.Frame();
		Input.keyDown = KeyCode.None;
	}

	// Puts cards on top of the deck by their patterns (1 an ace, 0 a king), the first to be dealt first.
	protected static void Stack(params int[] patterns){
		foreach(int p in patterns.Reverse()){
			Find<DeckStandard>().pile.Add(new CardDef(p == 1 ? "A" : p == 0 ? "K" : p.ToString(), "♠", p));
		}
	}

	protected static void Play(){
		Menu.OnButtonPlay();
		Engine.Frame();
	}

	// Bets (none: the deal's own 50) and deals: the player's two cards, the dealer's two, then the draws.
	protected static void Deal(int bet, params int[] patterns){
		Stack(patterns);
		if(bet > 0){
			Chips.AddChipsButtons(bet);
			// One second lets AddChips place every chip before the deal.
			Wait(1);
		}
		Game.OnButtonDeal();
		Wait(4.5f);
	}

	protected static void Stand(){
		Game.OnButtonStop();
		Settle();
	}

	// Until the hand's result is shown (it is cleared 2 s later).
	protected static void Settle(){
		// At most 300 frames, so a hand that never shows a message cannot hang the test. The extra
		// 0.5 s lets the payout chips land.
		for(int i = 0; i < 300 && Game.txtMessages.text == ""; i++){
			Engine.Frame();
		}
		Wait(0.5f);
	}
}
