/*
 * Runs one blackjack round at a time against a dealer. OnButtonDeal starts the OnDeal coroutine,
 * which deals two cards each to player and dealer (the dealer's second one face down), may offer
 * insurance, and then sets the state to Started so hit, stand and double can act. Standing runs
 * OnStop, which reveals the hole card and draws dealer cards until TryFinalize picks an outcome.
 * FinalizeGame then settles chips through ChipsController and DTTools.Billing, resets the
 * per-round flags and reshuffles when the deck runs low. The current bet lives in PlayerPrefs
 * "chipsinbet" and the balance in the "money" currency.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {	

	ChipsController chipsController;
	SoundController soundController;
	MenuController menuController;
	InappController inappsController;

	/// <summary>
	/// Set only by InitDeck, so InitDeck must run before any deal or hit pops cards.
	/// </summary>
	CardDeck Deck;
    public Slider sliderLevel;
    public GameObject btnDouble;
    public GameObject btnHit;
	public GameObject btnStand;
	public GameObject btnLeave;
	public GameObject btnDeal;
	public GameObject btnInsuranceYes;
	public GameObject btnInsuranceNo;
	public GameObject panelChips;
	public GameObject panelLevelUp;
	public GameObject panelSettings;
    public GameObject panelNoMoreChips;
	public GameObject panelTutorial;
	public GameObject panelDealerShuffling;
	public GameObject panelInapps;
	public Transform itemPosSpawn;
	/// <summary>
	/// The dealer's face-down card; it stays out of m_dealer, and so out of the dealer score, until
	/// OnStop turns it up.
	/// </summary>
	Card dealerBackCard;

	public Text txtMessages;
	public Text txtChipsInBets;
	public Text txtChipsWithYou;
	public Text txtInsuranceValue;
	public Text txtDoubleDown;
    public Text txtLevel;
    public Text txtExperience;
	public Text txtLevelUp;

    public TextMesh txtPlayerScore;
	public TextMesh txtDealerScore;
	 
	/// <summary>
	/// Cards whose values count toward a score; m_dealer holds only the dealer's face-up cards.
	/// </summary>
	List<Card> m_dealer = new List<Card>();
	List<Card> m_player = new List<Card>();	

	/// <summary>
	/// Invalid is the betting phase; Resolving blocks new deals and repeated stands while cards are
	/// being dealt or the dealer plays.
	/// </summary>
	GameState m_state;
	/// <summary>
	/// Experience needed for the next tier, recomputed from the stored level on each CheckLevel or
	/// AddExperience call.
	/// </summary>
	int nextLevel = 2500;
    bool insurance = false;
	[HideInInspector]
	public bool firstTurn;
	/// <summary>
	/// Lets CallDoubleDown act once per round; FinalizeGame clears it.
	/// </summary>
	bool doubleDown;
	bool dealerBackCardUp;

	const float DealTime = 1.0f;
	const float FlyTime = 0.5f;

	public bool automaticBetInstantiate;
	/// <summary>
	/// Counts deals; once it reaches 7, FinalizeGame or leaving the table shows an interstitial and
	/// resets it.
	/// </summary>
	int countAds = 0;

	GameObject itemTable;
	[HideInInspector]
	public int dealerCard;

	#region Initialize
	/// <summary>
	/// Controllers are found by type, so each must exist in the scene; the game starts in the
	/// betting state.
	/// </summary>
	void Start(){
		menuController = FindObjectOfType<MenuController>();
		chipsController = FindObjectOfType<ChipsController>();
		soundController = FindObjectOfType<SoundController>();
		inappsController = FindObjectOfType<InappController>();

		m_state = GameState.Invalid;		
		panelChips.SetActive(true);
		CheckTextChips();
		UpdateButtons();
		CheckLevel();
	}

	/// <summary>
	/// FinalizeGame runs here with a state that matches no settlement case, so it only resets flags
	/// and buttons. Chips on the table are destroyed from the end of the list backwards so RemoveAt
	/// never shifts an item not yet visited.
	/// </summary>
	public void InitDeck(){
		Deck = GetComponentInChildren<DeckStandard>();
		Deck.Initialize();
		Deck.Reset();
		Deck.Shuffle();
		FinalizeGame();
		CleanTable();
		for(int i = chipsController.chipsInTable.Count-1;i >= 0; i--){
			Destroy(chipsController.chipsInTable[i]);
			chipsController.chipsInTable.RemoveAt(i);
		}
	}
	#endregion


    /// <summary>
    /// The threshold is 2500 doubled level times, where level is the stored value plus one: stored
    /// 0 gives level 1 and 5000, stored 1 gives 10000.
    /// </summary>
    public void CheckLevel(){
        nextLevel = 2500;
        var level = PlayerPrefs.GetInt("level") + 1;
        var currentExperience = PlayerPrefs.GetInt("experience");
        for (int i = 1; i <= level; i++){
            nextLevel = nextLevel * 2;
        }
		txtLevel.text = level.ToString();
		txtExperience.text = currentExperience.ToString()+ "/" + nextLevel.ToString();
		sliderLevel.maxValue = nextLevel;
        sliderLevel.value = currentExperience;
    }

    /// <summary>
    /// On reaching the threshold the surplus carries over, the stored level goes up by one and a
    /// tenth of the threshold is paid as chips (5000 pays 500). The call with zero re-checks the
    /// carried surplus against the next, doubled threshold, so several tiers can be gained at once.
    /// </summary>
    public void AddExperience(int experience){
        nextLevel = 2500;
        var level = PlayerPrefs.GetInt("level") + 1;
        var currentExperience = PlayerPrefs.GetInt("experience") + experience;
        for (int i = 1; i <= level; i++){
            nextLevel = nextLevel * 2;
        }
        if (currentExperience >= nextLevel){
            currentExperience -= nextLevel;
            PlayerPrefs.SetInt("level", level);
            PlayerPrefs.SetInt("experience", currentExperience);
            var prize = nextLevel / 10;
			panelLevelUp.SetActive(true);
			txtLevelUp.text = "Tier Up to " + (level + 1) + "!\nYou win " + prize + " Chips for free!";
			DTTools.Billing.AddCurrencyAmount("money", prize);
            CheckTextChips();
            AddExperience(0);
        }else{
            PlayerPrefs.SetInt("experience", currentExperience);
        }
        CheckLevel();
    }


	/// <summary>
	/// An empty stored name leaves the current item in place; otherwise the old one is destroyed
	/// and the named prefab from Resources "itens/" is placed at itemPosSpawn with a reset local
	/// transform.
	/// </summary>
	public void TableItem(){
		if(PlayerPrefs.GetString("tableitem") != string.Empty){
			Destroy(itemTable);
			GameObject item = Instantiate(Resources.Load("itens/" + PlayerPrefs.GetString("tableitem"), typeof(GameObject))) as GameObject;
			item.transform.SetParent(itemPosSpawn);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.transform.localRotation = Quaternion.identity;
			itemTable = item;
		}
	}

	#region Buttons App
	/// <summary>
	/// The bet is refunded only in the betting state; leaving mid-round clears it without paying it
	/// back.
	/// </summary>
	public void OnButtonLeaveGame(){
		panelSettings.SetActive(false);
		menuController.scenario.SetActive(false);
		menuController.canvasInGame.SetActive(false);
		menuController.canvasMenu.SetActive(true);
		menuController.menuCam.SetActive(true);
		if (m_state == GameState.Invalid){
			DTTools.Billing.AddCurrencyAmount("money", PlayerPrefs.GetInt("chipsinbet"));
		}
		PlayerPrefs.SetInt("chipsinbet",0);
		menuController.LoadChips();
		menuController.CheckLevel();
		if(countAds >= 7){
			DTTools.Ads.ShowInterstitial();
			countAds = 0;
		}
	}
	#endregion

	/// <summary>
	/// The extra stake is the bet or, when the balance is smaller, all of the balance: a 100 bet
	/// with 60 left stakes 60. One card is then drawn and the hand stands at once.
	/// </summary>
	public void CallDoubleDown(){
		if(!doubleDown){
			doubleDown = true;
			int doubleBet = 0;
			if(DTTools.Billing.GetCurrencyAmount("money") >= PlayerPrefs.GetInt("chipsinbet")){
				doubleBet = PlayerPrefs.GetInt("chipsinbet");
			}else{
				doubleBet = DTTools.Billing.GetCurrencyAmount("money");
			}
			chipsController.UpdateBet(-doubleBet,doubleBet);
			HitPlayer();
			OnButtonStop();
		}
	}

	public void CallSurrender(){
		m_state = GameState.Surrender;
		FinalizeGame();
	}

	#region insurance

	/// <summary>
	/// Accepting stakes half the bet with integer division (75 gives 37); either answer moves the
	/// round from the insurance pause to Started.
	/// </summary>
	public void CallInsurance(bool action){
		if(action){
			int insuranceBet = PlayerPrefs.GetInt("chipsinbet")/2;
			chipsController.UpdateBet(-insuranceBet,0);
            insurance = true;
		}
		m_state = GameState.Started;
		UpdateButtons();
	}
	#endregion

	#region Update
	/// <summary>
	/// Other states, such as the outcome states, leave the play buttons as they are. The insurance
	/// buttons are hidden on every call. The double label shows the smaller of bet and balance,
	/// matching what CallDoubleDown stakes.
	/// </summary>
	void UpdateButtons(){
		if(m_state == GameState.Started || m_state == GameState.Resolving){
			btnHit.SetActive(true);
			btnStand.SetActive(true);
			btnLeave.SetActive(true);
			btnDeal.SetActive(false);
			panelChips.SetActive(false);
		}else if(m_state == GameState.Invalid){
			btnHit.SetActive(false);
			btnStand.SetActive(false);
			btnLeave.SetActive(false);
			btnDeal.SetActive(true);
			panelChips.SetActive(true);
		}
		btnInsuranceNo.SetActive(false);
		btnInsuranceYes.SetActive(false);
		if(firstTurn){
			btnDouble.SetActive(true);
			btnLeave.SetActive(true);
			if(DTTools.Billing.GetCurrencyAmount("money") >= PlayerPrefs.GetInt("chipsinbet")){
				txtDoubleDown.text = PlayerPrefs.GetInt("chipsinbet").ToString() + " Chips";
			}else{
				txtDoubleDown.text = DTTools.Billing.GetCurrencyAmount("money").ToString() + " Chips";
			}
		}else{
			btnDouble.SetActive(false);
			btnLeave.SetActive(false);
		}
	}

	public void CheckTextChips(){
		txtChipsInBets.text = PlayerPrefs.GetInt("chipsinbet").ToString();
		txtChipsWithYou.text = DTTools.Billing.GetCurrencyAmount("money").ToString();
	}
	#endregion

	#region In-Apps
	public void OpenLuckyWheel(){	

		panelSettings.SetActive(false);
		menuController.scenario.SetActive(false);
		menuController.canvasInGame.SetActive(false);
		menuController.canvasMenu.SetActive(true);
		menuController.menuCam.SetActive(true);
		panelNoMoreChips.SetActive(false);
		DTTools.Billing.AddCurrencyAmount("money", PlayerPrefs.GetInt("chipsinbet"));
		PlayerPrefs.SetInt("chipsinbet",0);
		menuController.LoadChips();
		menuController.CheckLevel();
		menuController.OpenPanel(1);

		inappsController.ShowRewarded();
	}

	public void OpenInapps(){
        panelNoMoreChips.SetActive(false);
        panelInapps.SetActive(true);
	}
	#endregion

	#region Button Actions

	/// <summary>
	/// With under 50 chips and no bet the no-chips panel opens instead of dealing; with funds but
	/// no bet, a bet of 50 is placed first.
	/// </summary>
	public void OnButtonDeal(){
		CancelInvoke("YourBetSound");
		if(DTTools.Billing.GetCurrencyAmount("money") < 50 && PlayerPrefs.GetInt("chipsinbet") == 0){
            panelNoMoreChips.SetActive(true);
            return;
		}else{
			if(PlayerPrefs.GetInt("chipsinbet") <= 0){
				chipsController.AddChipsButtons(50);
			}
		}
		StartCoroutine(OnDeal());
	}

	public void OnButtonStop(){
		StartCoroutine(OnStop());
	}

	/// <summary>
	/// Hits count only while Started. A bust marks PlayerBusted, which OnStop accepts and
	/// TryFinalize settles as a dealer win; exactly 21 stands automatically.
	/// </summary>
	public void OnButtonHit() { 
		if (m_state == GameState.Started){
			firstTurn = false;
			UpdateButtons();
			HitPlayer();
			if (GetPlayerScore() > 21){
				m_state = GameState.PlayerBusted;
				OnButtonStop();
			}else if (GetPlayerScore() == 21){
				OnButtonStop();
			}
		}		
	}
	#endregion

	/// <summary>
	/// Reshuffles when fewer than 13 cards per deck remain, e.g. under 78 cards with 6 stored in
	/// "decks".
	/// </summary>
	void NewSuffle(){
		int minimumCards = 13 * PlayerPrefs.GetInt("decks");
		if(Deck.PopCount() < minimumCards){
			Deck.Reset();
			Deck.Shuffle();
			panelDealerShuffling.SetActive(true);
		}
	}

	/// <summary>
	/// Settles the outcome held in m_state, then returns to the betting state. A tie only shows a
	/// message and leaves the bet. A surrender passes -bet+bet/2 to UpdateBet, so a 100 bet gives
	/// -50. On a dealer win with insurance taken and a two-card dealer 21, the bet amount is
	/// credited to the balance before the bet is removed. After a loss or surrender
	/// AddAutomaticChips places the automatic bet again.
	/// </summary>
	void FinalizeGame(){

		int bet = 0;
		firstTurn = false;
		doubleDown = false;
		dealerCard = 0;
		dealerBackCardUp = false;
		NewSuffle();
		if(m_state == GameState.NobodyWins){
			txtMessages.text = "Nobody wins.";
		}
		if(m_state == GameState.PlayerWins){
			chipsController.AddChipsOnWin();
			PlayerPrefs.SetInt("winners", PlayerPrefs.GetInt("winners") + 1);

			DTTools.GameServices.IncrementLeaderboard("LEADERBOARD_TOTAL_MONEY_ID", DTTools.Billing.GetCurrencyAmount("money"));
			DTTools.GameServices.IncrementLeaderboard("LEADERBOARD_WINNERS_ID", PlayerPrefs.GetInt("winners"));

			txtMessages.text = "You win.";
			soundController.PlaySound(soundsGame.youwin);
		}
		if(m_state == GameState.Surrender){
			bet = PlayerPrefs.GetInt("chipsinbet");
			chipsController.RemoveChipsButtons(-1);
			chipsController.UpdateBet(-bet+(bet/2),0);
			txtMessages.text = "Surrender";
			AddAutomaticChips();
		}
		if(m_state == GameState.DealerWins){
			if(insurance && Value(m_dealer[0]) + Value(dealerBackCard) == 21){
				DTTools.Billing.AddCurrencyAmount("money", PlayerPrefs.GetInt("chipsinbet"));
			}
			bet = PlayerPrefs.GetInt("chipsinbet");
			chipsController.RemoveChipsButtons(-1);
			chipsController.UpdateBet(-bet,0);
			txtMessages.text = "Dealer Win.";
			soundController.PlaySound(soundsGame.dealerwin);
			AddAutomaticChips();
		}
		insurance = false;
		chipsController.playerBlackjack = false;
		m_state = GameState.Invalid;
		UpdateButtons();
		chipsController.CheckButtonChips();

		// These timers name their methods by string, so renaming a target stops it silently. The
		// no-chips panel takes priority over the interstitial.
		if(DTTools.Billing.GetCurrencyAmount("money") < 50 && PlayerPrefs.GetInt("chipsinbet") == 0){
			Invoke("InvokeBuyMoney",3);
		}else if(countAds >= 7){		
			Invoke("Callnterstitital",2);
		}
		Invoke("CleanTable",2);
		Invoke("YourBetSound",3);
	}

	void Callnterstitital(){
		DTTools.Ads.ShowInterstitial();
		countAds = 0;
	}

	public void InvokeBuyMoney(){
		CancelInvoke("InvokeBuyMoney");
		panelNoMoreChips.SetActive(true);
	}

	void YourBetSound(){
		soundController.PlaySound(soundsGame.yourbet);
	}

	void CleanTable(){
		txtMessages.text = string.Empty;
		txtDealerScore.text = string.Empty;
		txtPlayerScore.text = string.Empty;
		Clear();
	}

	/// <summary>
	/// Sets automaticBetInstantiate before re-placing the amount OnDeal saved in
	/// "automaticbetvalue".
	/// </summary>
	void AddAutomaticChips(){
		automaticBetInstantiate = true;
		chipsController.AddChipsButtons(PlayerPrefs.GetInt("automaticbetvalue"));
	}

	#region Corroutines	
	/// <summary>
	/// Only a Started or busted hand is resolved; switching to Resolving makes further stand
	/// presses do nothing. The player score is fixed at stand time. Every 1.5 seconds the loop
	/// either settles, or first turns the hole card up and adds it to m_dealer, or draws another
	/// dealer card.
	/// </summary>
	IEnumerator OnStop(){	
		if (m_state == GameState.Started || m_state == GameState.PlayerBusted){
			m_state = GameState.Resolving;
			firstTurn = false;
			int playerScore = GetPlayerScore();
			while (true){
				int d = GetDealerScore();
				if( TryFinalize(playerScore, d) ){
					FinalizeGame();			
					break;
				}else if(!dealerBackCardUp){
					dealerBackCard.transform.localRotation = Quaternion.Euler(dealerBackCard.transform.localRotation.x + 90.0f,dealerBackCard.transform.localRotation.y,dealerBackCard.transform.localRotation.z);
					dealerBackCardUp = true;
					m_dealer.Add(dealerBackCard);
					soundController.DealerSound(GetScore(m_dealer));
					GetDealerScore();
				}else {
					HitDealer();
				}
				yield return new WaitForSeconds(1.5f);
			}
		}
		yield break;
	}

	/// <summary>
	/// Ignored while a round is resolving. With "automaticbet" set to 1 the current bet is
	/// remembered as the automatic bet. Cards go player, player, dealer, dealer, one second apart.
	/// </summary>
	IEnumerator OnDeal(){
		if (m_state != GameState.Resolving)
		{	
			countAds++;
			firstTurn = true;
			panelChips.SetActive(false);

			if(PlayerPrefs.GetInt("automaticbet") == 1){
				PlayerPrefs.SetInt("automaticbetvalue", PlayerPrefs.GetInt("chipsinbet"));
			}
			m_state = GameState.Resolving;
			CancelInvoke("CleanTable");
			CleanTable();
			Clear();
			HitPlayer();	
			yield return new WaitForSeconds(DealTime);
			HitPlayer();
			yield return new WaitForSeconds(DealTime);
			HitDealer();	
			yield return new WaitForSeconds(DealTime);
			HitDealer();	
			yield return new WaitForSeconds(DealTime);	

			// The dealer score here covers only the face-up card, so 11 means that card counts as
			// an ace. Insurance is offered when the balance covers half the bet and the player
			// lacks 21; the state stays Resolving until CallInsurance answers.
			if(GetDealerScore() == 11 && DTTools.Billing.GetCurrencyAmount("money") >= PlayerPrefs.GetInt("chipsinbet")/2 && GetPlayerScore() != 21){
				txtInsuranceValue.text = (PlayerPrefs.GetInt("chipsinbet")/2).ToString() + " CHIPS";
				btnInsuranceYes.SetActive(true);
				btnInsuranceNo.SetActive(true);
				btnHit.SetActive(false);
				btnStand.SetActive(false);
				btnLeave.SetActive(false);
				btnDeal.SetActive(false);
				btnDouble.SetActive(false);
				btnLeave.SetActive(false);
			}else{
				m_state = GameState.Started;
				UpdateButtons();
				// A two-card 21 marks playerBlackjack and stands at once.
				if(GetPlayerScore() == 21 && GetDealerScore() != 21){
					chipsController.playerBlackjack = true;
					OnButtonStop();
				}
			}
		}
	}
	#endregion
	/// <summary>
	/// Card objects are destroyed and both lists emptied; the hole card is destroyed separately
	/// when it still exists.
	/// </summary>
	void Clear() {
		foreach(Card c in m_dealer){
			DestroyImmediate(c.gameObject);
		}
		foreach(Card c in m_player){
			Destroy(c.gameObject);
		}
		m_dealer.Clear();
		m_player.Clear();
		if(dealerBackCard){
			Destroy(dealerBackCard.gameObject);
		}
	}

	#region Checks
	/// <summary>
	/// When an ace still counts as 11 the label shows both totals, e.g. ace and six as "7/17"; the
	/// returned value is the higher one.
	/// </summary>
	int GetDealerScore () { 	
		txtDealerScore.text = CheckAce(m_dealer) ? (GetScore(m_dealer) - 10) + "/" + GetScore(m_dealer) : GetScore(m_dealer).ToString();
        return GetScore (m_dealer); 
	}

	int GetPlayerScore () { 
		txtPlayerScore.text = CheckAce(m_player) ? (GetScore(m_player) - 10) + "/" + GetScore(m_player) : GetScore(m_player).ToString();
        return GetScore (m_player); 
	}

	/// <summary>
	/// Pattern 0 counts 10 and pattern 1 counts 11; any other pattern counts as its own number. A
	/// null card counts 0.
	/// </summary>
	static int Value( Card c ) {
		if( c != null ){
			switch( c.Definition.Pattern ){
				case 0:  
					return 10;
				case 1:  
					return 11;
				default:	 
					return c.Definition.Pattern;
			}
		}	
		return 0;	
	}

	/// <summary>
	/// Walks the cards keeping at most one ace counted as 11. When a card would push past 21, a new
	/// 11 is taken as 1, or else an earlier 11 drops to 1 by subtracting 10. Ace, 9, 5: 11, 20,
	/// then 25 would bust, so it becomes 10 + 5 = 15. Ace, ace: 11, then 22 would bust, so 12.
	/// </summary>
	static int GetScore(List<Card> cards)	{
		int total = 0;
		bool hasOne = false;   
		foreach(Card card in cards) {
			int value = Value(card);
			if( total + value > 21 ){
				if( value == 11 ){
					value = 1;
				}
				else if( hasOne ) {
					total -= 10;
					hasOne = false;
				}
			}
			total += value;   
			hasOne |= ( value == 11 );
		}
		return total; 
	}

	/// <summary>
	/// Repeats the GetScore walk and reports whether an ace still counts as 11; a total of exactly
	/// 21 clears it so 21 shows as one number.
	/// </summary>
	bool CheckAce(List<Card> cards) { 
		int total = 0; 
		bool hasOne = false; 
		foreach(Card card in cards) {
			int value = Value(card); 
			if (total + value > 21) {
				if(value == 11){
					value = 1;
				}else if (hasOne) {
					total -= 10; 
					hasOne = false; 
				}
			} 
			total += value; 
			hasOne |= (value == 11); 
			if(total == 21){
				hasOne = false;
			}
		} 
		return hasOne; 
	}
	#endregion

	/// <summary>
	/// A null Pop deals nothing, though the card sound still plays. Cards sit 2.6 apart from x = -4
	/// on the dealer row at z = 0. The card dealt when dealerCard is 1 becomes the hole card: it is
	/// not added to m_dealer, and the last SetFlyTarget argument is true only for it.
	/// </summary>
	void HitDealer () { 		
		CardDef def = Deck.Pop();
		soundController.PlaySound(soundsGame.card);
		if (def != null){			

			GameObject cardObject = new GameObject(); 
			cardObject.name = "Card"; 
			Card card = cardObject.AddComponent(typeof(Card)) as Card; 
			card.Definition = def;
			
			cardObject.transform.parent = Deck.transform;			
			card.TryBuild();

			float x = -4.0f + m_dealer.Count * 2.6f;
			float z = 0.0f;

			Vector3 deckPos = GetDeckPosition();
			cardObject.transform.position = deckPos;
			if(dealerCard != 1){
				card.SetFlyTarget(deckPos, new Vector3(x, 0.0f, z), FlyTime, false);
				m_dealer.Add(card);	
				GetDealerScore();
				soundController.DealerSound(GetScore(m_dealer));			
			}else{
				if(!firstTurn){
					soundController.DealerSound(GetScore(m_dealer));
				}
				dealerBackCard = card;
				card.SetFlyTarget(deckPos, new Vector3(x, 0.0f, z), FlyTime, true);
			}			
			dealerCard++;
		}
	}

	/// <summary>
	/// Works like HitDealer but on the player row at z = -4; every player card is added to m_player
	/// and the score label refreshed.
	/// </summary>
	void HitPlayer () { 		
		CardDef def = Deck.Pop();
		soundController.PlaySound(soundsGame.card);
		if (def != null) {
			
			GameObject cardObject = new GameObject(); 
			cardObject.name = "Card"; 
			Card card = cardObject.AddComponent(typeof(Card)) as Card; 
			card.Definition = def;
			
			cardObject.transform.parent = Deck.transform;			
			card.TryBuild();

			float x = -4.0f + m_player.Count * 2.6f;
			float z = -4.0f;
			m_player.Add(card);
			soundController.DealerSound(GetScore(m_player));		
			
			Vector3 deckPos = GetDeckPosition();
			card.transform.position = deckPos; 
			card.SetFlyTarget(deckPos, new Vector3(x, 0.0f, z), FlyTime, false);

			GetPlayerScore();
		}
	}

	/// <summary>
	/// Looks up DeckPlane on every call, so one must exist in the scene.
	/// </summary>
	Vector3 GetDeckPosition(){
		DeckPlane plane = FindObjectOfType<DeckPlane>();
		return plane.gameObject.transform.position;
	}

	/// <summary>
	/// The order of checks decides ties: a player bust is checked first, so both busting is a
	/// dealer win. A dealer already ahead wins before reaching 17. A player two-card 21 wins only
	/// once the hole card is up. Otherwise the dealer draws below 17; at 17 or more the higher
	/// score wins and equal scores push. Player 18, dealer 17 gives PlayerWins; dealer 16 returns
	/// false and another card is drawn.
	/// </summary>
	bool TryFinalize(int playerScore, int dealer) {	
		// player busted
		if( playerScore > 21 ){
			m_state = GameState.DealerWins;
			return true;
		}
		// dealer busted	
		if( dealer > 21 ){
			m_state = GameState.PlayerWins;
			return true;
		}
		if( dealer > playerScore ){
			m_state = GameState.DealerWins;
			return true; 
		}
		var pb = playerScore == 21 && m_player.Count == 2;
		var db = dealer == 21 && m_dealer.Count == 2;
		if( pb && !db && dealerBackCardUp ){
			m_state = GameState.PlayerWins;
			return true;
		}
		if( db && !pb ){   
			m_state = GameState.DealerWins;
			return true; 
		}
		if( dealer >= 17 ) {
			if( playerScore == dealer ){
				m_state = GameState.NobodyWins;
				return true;
			}
			if( dealer < playerScore ){
				m_state = GameState.PlayerWins;
				return true; 
			}
			m_state = GameState.DealerWins;
			return true;
		}
		return false;
	}
}
