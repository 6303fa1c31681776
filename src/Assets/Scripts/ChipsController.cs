/*
 * Moves money between the player's balance and the bet stored in PlayerPrefs, and shows the bet as
 * chip objects. Adds, wins and removals all end in AddChips, which splits an amount into chips and
 * moves it one chip at a time through UpdateBet. canClick stays true while that coroutine runs, so
 * the add and remove buttons ignore presses. UpdatePosChips steps a grid of offsets for the chips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DTTools;

public class ChipsController : MonoBehaviour {

	public GameObject[] buttonChipList;
	public List<GameObject> chipsInTable;
	public GameObject[] chipsPrefabs;
	public GameObject chipsPointToInstantiate;
	public GameObject txtAutomaticBet;
	private bool canClick;
	public bool playerBlackjack;
	public bool dealerBlackjack;
	private GameController gameController;
	private int idChipToAdd;
	private int idChipToRemove;
	private int chipsInbet;
	private int chipsInGame;
	private int chipsInGameDecimal;
	private int chipsPosX;
	private int chipsPosZ;
	/// <summary>
	/// Denominations are indexed in step with chipsPrefabs; because bets[0] is 1, any non-negative
	/// amount splits exactly.
	/// </summary>
	private int[] bets = {
		1,50,100,500,1000,5000,10000,50000,100000,500000,1000000,10000000
	};
	

	// Use this for initialization
	void Start () {
		gameController = FindObjectOfType<GameController> ();
		chipsInTable = new List<GameObject> ();

		InitializePosChips ();
	}

	public void CheckButtonChips(){
		int value = Billing.GetCurrencyAmount ("money");
		for (int x = 0; x < buttonChipList.Length; x++) {
			// Button x is shown only when the balance exceeds the next denomination, so button 0
			// needs more than 50; bets[x + 1] limits the list to 11 buttons.
			if (value > bets [x + 1]) {
				buttonChipList [x].SetActive (true);
			} else {
				buttonChipList [x].SetActive (false);
			}
		}
	}

	public void AddChipsButtons(int idChips){
		if (Billing.GetCurrencyAmount ("money") != 0 && !canClick) {
			canClick = true;
			idChipToAdd = idChips;

			// idChips is an amount, or a code AddChips resolves: -1 for the whole balance, -2 to
			// double the bet. Thresholds add up, so 500 unlocks 50, 100 and 500, and the codes
			// unlock none.
			if (idChips >= 50) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_50");
			}

			if (idChips >= 100) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_100");
			}

			if (idChips >= 500) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_500");
			}

			if (idChips >= 1000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_1000");
			}

			if (idChips >= 5000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_5000");
			}

			if (idChips >= 10000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_10000");
			}

			if (idChips >= 50000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_50000");
			}

			if (idChips >= 100000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_100000");
			}

			if (idChips >= 500000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_500000");
			}

			if (idChips >= 1000000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_1000000");
			}

			if (idChips >= 10000000) {
				GameServices.UnlockAchievement ("ACHIEVEMENT_ID_BET_10000000");
			}

			StartCoroutine (AddChips ());
		} else if (PlayerPrefs.GetInt ("chipsinbet") == 0) {
			gameController.InvokeBuyMoney ();
		}
	}

	public void AddChipsOnWin(){
		int winnings = 0;
		if (playerBlackjack) {
			// Blackjack pays 3:2 with integer division, so a bet of 150 wins 225 and a bet of 75
			// wins 112.
			winnings = PlayerPrefs.GetInt ("chipsinbet") + (PlayerPrefs.GetInt ("chipsinbet") / 2);
			playerBlackjack = false;
		} else {
			winnings = PlayerPrefs.GetInt ("chipsinbet");
		}
		canClick = true;
		// The win is credited first, then AddChips moves the same amount onto the table, so the
		// balance is unchanged and the bet grows by the winnings.
		UpdateBet (winnings, 0);
		idChipToAdd = winnings;
		gameController.AddExperience (winnings);
		StartCoroutine (AddChips ());
	}

	public void RemoveChipsButtons(int idChips){
		if (PlayerPrefs.GetInt ("chipsinbet") != 0 && !canClick) {
			canClick = true;
			idChipToRemove = idChips;
			for (int i = chipsInTable.Count-1; i >= 0; i--) {
				Destroy (chipsInTable [i]);
				chipsInTable.RemoveAt (i);
			}
			InitializePosChips ();
			if (idChipToRemove == -1) {
				idChipToRemove = PlayerPrefs.GetInt ("chipsinbet");
			} else if (idChipToRemove == -2) {
				if (PlayerPrefs.GetInt ("chipsinbet") == 0) {
					idChipToRemove = 0;
				} else {
					// -2 removes half the bet, rounded up to a multiple of 50: a bet of 150 gives
					// 75, which rises to 100.
					idChipToRemove = PlayerPrefs.GetInt ("chipsinbet") / 2;
					if (idChipToRemove % 50 != 0) {
						bool idDecimal = false;
						do {
							if(idChipToRemove % 50 == 0){
								idDecimal = true;
							}else{
								idChipToRemove += 1;
							}
						} while(!idDecimal);
					}
				}
			}
			// Removals under 50 become zero, then the amount is capped at the bet, so removing 50
			// from a bet of 30 takes all 30.
			if(idChipToRemove < 50){
				idChipToRemove = 0;
			}

			if (idChipToRemove > PlayerPrefs.GetInt ("chipsinbet")) {
				idChipToRemove = PlayerPrefs.GetInt ("chipsinbet");
			}
			int bet = PlayerPrefs.GetInt("chipsinbet");
			
			// The whole bet goes back to the balance and the stored bet drops to zero; AddChips
			// then bets the remainder again, e.g. 150 minus 100 leaves 50.
			UpdateBet (PlayerPrefs.GetInt ("chipsinbet"), -PlayerPrefs.GetInt ("chipsinbet"));
			idChipToAdd = bet - idChipToRemove;
			StartCoroutine (AddChips ());
		}
	}
	
	IEnumerator AddChips(){
		if (idChipToAdd == -1) {
			idChipToAdd = Billing.GetCurrencyAmount ("money");
		} else if (idChipToAdd == -2) {
			if (PlayerPrefs.GetInt ("chipsinbet") == 0) {
				idChipToAdd = 50;
			} else {
				// This equals the current bet, so -2 doubles what is on the table, or bets 50 when
				// nothing is.
				idChipToAdd = (PlayerPrefs.GetInt ("chipsinbet") * 2) - PlayerPrefs.GetInt ("chipsinbet");
			}
		}

		if (idChipToAdd > Billing.GetCurrencyAmount ("money")) {
			idChipToAdd = Billing.GetCurrencyAmount ("money");
		}
		List<GameObject> chipsToInst = new List<GameObject> ();
		List<int> chipsToInstInt = new List<int> ();
		
		// After the cap to the balance, the amount is split greedily from the largest denomination
		// down: 1550 becomes 1000, 500 and 50, and zero gives no chips.
		do {
			for (int i = bets.Length-1; i >= 0; i--) {
				if(idChipToAdd >= bets[i]){
					do{
						chipsToInst.Add(chipsPrefabs[i]);
						chipsToInstInt.Add(i);
						idChipToAdd -= bets[i];
					}while(idChipToAdd >= bets[i]);
				}
			}
			
			
		} while(idChipToAdd != 0);

		// The layout advances once here and again for each chip, so from a reset the first nine
		// chips share an offset and the tenth shifts X.
		UpdatePosChips ();
		for (int i = 0; i < chipsToInst.Count; i++) {
			UpdatePosChips ();
			GameObject chipsInst = Instantiate (chipsToInst [i]);
			chipsInst.name = "chip_" + bets [chipsToInstInt [i]].ToString ();
			chipsInst.transform.SetParent (chipsPointToInstantiate.transform);
			chipsInst.transform.localPosition = new Vector3 (chipsPointToInstantiate.transform.localPosition.x + chipsPosX, chipsPointToInstantiate.transform.localPosition.y,
			                                                chipsPointToInstantiate.transform.localPosition.z + chipsPosZ);
			chipsInst.transform.localScale = new Vector3 (2, 2, 2);
			if (gameController.automaticBetInstantiate) {
				GameObject txtAutomatic = Instantiate (txtAutomaticBet);
				txtAutomatic.transform.SetParent (chipsInst.transform);
				txtAutomatic.transform.localPosition = new Vector3 (-1.532f, -1.116f, 0.227f);
			}

			// UpdateBet clears chipsInbet, so each step moves exactly one chip's value from the
			// balance to the bet.
			chipsInbet += bets [chipsToInstInt [i]];
			UpdateBet (-chipsInbet, chipsInbet);

			chipsInTable.Add (chipsInst);
			yield return new WaitForSeconds (0.04f);
		}
		// The buttons work again only after the last chip is placed.
		canClick = false;
		gameController.automaticBetInstantiate = false;
	}
	
	public void UpdateBet(int chipsToAdd, int chipsBetToAdd){
		if (chipsToAdd > 0) {
			Billing.AddCurrencyAmount ("money", chipsToAdd);
		}
		
		if (chipsToAdd < 0) {
			chipsToAdd = chipsToAdd * -1;
			Billing.ExpendCurrencyAmount ("money", chipsToAdd);
		}
		PlayerPrefs.SetInt ("chipsinbet", PlayerPrefs.GetInt("chipsinbet") + chipsBetToAdd);
		gameController.txtChipsInBets.text = PlayerPrefs.GetInt ("chipsinbet").ToString ();
		gameController.txtChipsWithYou.text = Billing.GetCurrencyAmount ("money").ToString ();

		chipsInbet = 0;
	}
	
	/// <summary>
	/// Each call counts one chip. Past 10, X steps by -2 and the count restarts; after four columns
	/// X returns to 0 and Z steps by 2; when Z passes 4 the whole layout wraps to its start.
	/// </summary>
	private void UpdatePosChips(){
		
		chipsInGame++;
		if (chipsInGame > 10) {
			chipsPosX--;
			chipsPosX--;
			chipsInGameDecimal++;
			chipsInGame = 0;
			
		}
		
		if (chipsInGameDecimal > 4) {
			chipsInGameDecimal = 1;
			chipsPosX = 0;
			chipsPosZ++;
			chipsPosZ++;
		}

		if (chipsPosZ > 4) {
			chipsPosZ = 0;
			chipsPosX = 0;
			chipsInGame = 0;
			chipsInGameDecimal = 1;
		}
		
	}
	
	private void InitializePosChips(){
		chipsInGame = 0;
		chipsInGameDecimal = 1;
		chipsPosX = 0; 
		chipsPosZ = 0;
	}

}
