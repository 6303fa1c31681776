/// <summary>
/// One card's data. Stack in the tests builds these with ranks "A", "K" or a digit.
/// </summary>
public class CardDef {

	public string Rank;
	public string Suit;
	// Suit symbols on the face: 1 for an ace, 2 to 10 for the number cards, 0 for J, Q and K.
	public int Pattern;

	public CardDef(string rank, string suit, int pattern){
		Rank = rank;
		Suit = suit;
		Pattern = pattern;
	}
}
