/*
 * Fills the card list with 52 rank-suit pairs once for each unit of the "decks" setting. It passes
 * 1 for A, the number for 2 to 10, and 0 for J, Q and K; a setting of 0 gives no cards.
 */
using UnityEngine;

public class DeckStandard : CardDeck {

	static readonly string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	static readonly string[] suits = { "♠", "♥", "♦", "♣" };

	// 52 cards as many times over as the "decks" setting.
	public override void Initialize(){
		m_cards.Clear();
		for(int d = 0; d < PlayerPrefs.GetInt("decks"); d++){
			foreach(string suit in suits){
				for(int r = 0; r < ranks.Length; r++){
					m_cards.Add(new CardDef(ranks[r], suit, r < 10 ? r + 1 : 0));
				}
			}
		}
	}
}
