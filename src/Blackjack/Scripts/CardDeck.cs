/*
 * Holds a deck's full card list in m_cards, which a subclass's Initialize fills. Reset copies that
 * list into pile, and Shuffle permutes pile in place. Pop takes cards off the end of pile and
 * gives null once pile is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardDeck : MonoBehaviour {

	protected List<CardDef> m_cards = new List<CardDef>();
	// The cards left to pop; the top card is the last.
	public List<CardDef> pile = new List<CardDef>();

	public virtual void Initialize(){
	}

	public void Reset(){
		pile.Clear();
		pile.AddRange(m_cards);
	}

	public void Shuffle(){
		for(int i = pile.Count - 1; i > 0; i--){
			int j = Random.Range(0, i + 1);
			CardDef c = pile[i];
			pile[i] = pile[j];
			pile[j] = c;
		}
	}

	public CardDef Pop(){
		if(pile.Count == 0){
			return null;
		}
		CardDef c = pile[pile.Count - 1];
		pile.RemoveAt(pile.Count - 1);
		return c;
	}

	public int PopCount(){
		return pile.Count;
	}
}
