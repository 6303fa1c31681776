/*
 * Plays the game's sound effects and spoken number announcements. Callers pick a sound by
 * soundsGame value through PlaySound, or pass a number to DealerSound, which turns it into one of
 * those values and calls PlaySound. Every clip plays on the AudioSource of the static instance set
 * in Start, so a Start must have run before any sound is requested.
 */
using UnityEngine;

/// <summary>
/// Each member has its own case in PlaySound, which maps it to one AudioClip field. A new member
/// therefore needs both a case and a clip field, or requesting it plays nothing.
/// </summary>
public enum soundsGame
{
	click,
	win,
	lose,
	cash,
	card,
	chip,
	ace,
	two,
	three,
	four,
	five,
	six,
	seven,
	eigth,
	nine,
	ten,
	eleven,
	twelve,
	thirtheen,
	fourtheen,
	fivetheen,
	sixtheen,
	seventheen,
	eighttheen,
	ninetheen,
	twenty,
	twentyone,
	yourbet,
	dealershowsa,
	blackjack,
	tomany,
	dealerwin,
	youwin
}

/// <summary>
/// Controla o Som
/// Sons do Jogo
/// Sons do Menu
/// </summary>
public class SoundController : MonoBehaviour 
{
	//Sons do MENU
	public AudioClip soundClick;
	public AudioClip soundWin;
	public AudioClip soundLose;
	public AudioClip soundCash;
	public AudioClip soundCard;
	public AudioClip soundChip;
	
	//Sons do jogo
	public AudioClip game_ace;
	/// <summary>
	/// One clip for each number DealerSound can announce, from 1 to 21, followed by the remaining
	/// phrase clips.
	/// </summary>
	public AudioClip game_two;
	public AudioClip game_three;
	public AudioClip game_four;
	public AudioClip game_five;
	public AudioClip game_six;
	public AudioClip game_seven;
	public AudioClip game_eigth;
	public AudioClip game_nine;
	public AudioClip game_ten;
	public AudioClip game_eleven;
	public AudioClip game_twelve;
	public AudioClip game_thirtheen;
	public AudioClip game_fourtheen;
	public AudioClip game_fivetheen;
	public AudioClip game_sixtheen;
	public AudioClip game_seventheen;
	public AudioClip game_eighttheen;
	public AudioClip game_ninetheen;
	public AudioClip game_twenty;
	public AudioClip game_twentyone;
	public AudioClip game_yourbet;
	public AudioClip game_dealershowsa;
	public AudioClip game_blackjack;
	public AudioClip game_tomany;
	public AudioClip game_youwin;
	public AudioClip game_dealerwin;
	
	/// <summary>
	/// Found once in Start. DealerSound reads only its firstTurn flag, to tell a first-turn 21 from
	/// a later one.
	/// </summary>
	private GameController gameController;
	
	/// <summary>
	/// PlaySound sends every clip through this handle, so any call made before a SoundController
	/// has started hits a null reference.
	/// </summary>
	public static SoundController instance;
	
	void Start()
	{
		gameController = FindObjectOfType<GameController>();
		// Each SoundController that starts overwrites instance. With more than one in the scene,
		// the last one to start plays every sound, using its own clips.
		instance = this;
	}
	
	/// <summary>
	/// Takes no argument, so it can be bound where a soundsGame value cannot be passed.
	/// </summary>
	public void PlayClick()
	{
		PlaySound(soundsGame.click);
	}

	/// <summary>
	/// PlayOneShot layers the clip over anything already playing instead of cutting it off. Both
	/// the AudioSource and the clip come from instance, not from this object. An integer cast to
	/// soundsGame that matches no member hits no case, and nothing plays.
	/// </summary>
	public void PlaySound(soundsGame currentSound)
	{
		switch(currentSound)
		{
			case soundsGame.click:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.soundClick);
				break;
			case soundsGame.win:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.soundWin);
				break;
			case soundsGame.lose:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.soundLose);
				break;
			case soundsGame.cash:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.soundCash);
				break;
			case soundsGame.card:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.soundCard);
				break;
			case soundsGame.chip:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.soundChip);
				break;
			
			//Game Sounds
			case soundsGame.ace:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_ace);
				break;
			case soundsGame.two:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_two);
				break;
			case soundsGame.three:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_three);
				break;
			case soundsGame.four:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_four);
				break;
			case soundsGame.five:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_five);
				break;
			case soundsGame.six:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_six);
				break;
			case soundsGame.seven:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_seven);
				break;
			case soundsGame.eigth:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_eigth);
				break;
			case soundsGame.nine:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_nine);
				break;
			case soundsGame.ten:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_ten);
				break;
			case soundsGame.eleven:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_eleven);
				break;
			case soundsGame.twelve:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_twelve);
				break;
			case soundsGame.thirtheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_thirtheen);
				break;
			case soundsGame.fourtheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_fourtheen);
				break;
			case soundsGame.fivetheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_fivetheen);
				break;
			case soundsGame.sixtheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_sixtheen);
				break;
			case soundsGame.seventheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_seventheen);
				break;
			case soundsGame.eighttheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_eighttheen);
				break;
			case soundsGame.ninetheen:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_ninetheen);
				break;
			case soundsGame.twenty:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_twenty);
				break;
			case soundsGame.twentyone:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_twentyone);
				break;
			case soundsGame.blackjack:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_blackjack);
				break;
			case soundsGame.dealershowsa:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_dealershowsa);
				break;
			case soundsGame.yourbet:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_yourbet);
				break;
			case soundsGame.tomany:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_tomany);
				break;
			case soundsGame.youwin:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_youwin);
			break;
			case soundsGame.dealerwin:
				instance.GetComponent<AudioSource>().PlayOneShot(instance.game_dealerwin);
			break;
		}
	}

	//Faz um som de acordo com as cartas que são anunciadas
	public void DealerSound(int cardNumber)
	{
		// Values 1 to 20 each pick the clip with the same name; for example, 7 plays seven.
		if(cardNumber == 1)
		{
			PlaySound(soundsGame.ace);
		}
		else if(cardNumber == 2)
		{
			PlaySound(soundsGame.two);
		}
		else if(cardNumber == 3)
		{
			PlaySound(soundsGame.three);
		}
		else if(cardNumber == 4)
		{
			PlaySound(soundsGame.four);
		}
		else if(cardNumber == 5)
		{
			PlaySound(soundsGame.five);
		}
		else if(cardNumber == 6)
		{
			PlaySound(soundsGame.six);
		}
		else if(cardNumber == 7)
		{
			PlaySound(soundsGame.seven);
		}
		else if(cardNumber == 8)
		{
			PlaySound(soundsGame.eigth);
		}
		else if(cardNumber == 9)
		{
			PlaySound(soundsGame.nine);
		}
		else if(cardNumber == 10)
		{
			PlaySound(soundsGame.ten);
		}
		else if(cardNumber == 11)
		{
			PlaySound(soundsGame.eleven);
		}
		else if(cardNumber == 12)
		{
			PlaySound(soundsGame.twelve);
		}
		else if(cardNumber == 13)
		{
			PlaySound(soundsGame.thirtheen);
		}
		else if(cardNumber == 14)
		{
			PlaySound(soundsGame.fourtheen);
		}
		else if(cardNumber == 15)
		{
			PlaySound(soundsGame.fivetheen);
		}
		else if(cardNumber == 16)
		{
			PlaySound(soundsGame.sixtheen);
		}
		else if(cardNumber == 17)
		{
			PlaySound(soundsGame.seventheen);
		}
		else if(cardNumber == 18)
		{
			PlaySound(soundsGame.eighttheen);
		}
		else if(cardNumber == 19)
		{
			PlaySound(soundsGame.ninetheen);
		}
		else if(cardNumber == 20)
		{
			PlaySound(soundsGame.twenty);
		}
		else if(cardNumber == 21 && gameController.firstTurn)
		{
			PlaySound(soundsGame.blackjack);
		}
		else if(cardNumber == 21)
		{
			PlaySound(soundsGame.twentyone);
		}
		else
		{
			PlaySound(soundsGame.tomany);
		}
	}
}
