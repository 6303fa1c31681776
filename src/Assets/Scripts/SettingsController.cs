using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Controla a tela de configurações
/// </summary>
public class SettingsController : MonoBehaviour 
{
	public Slider sliderMusic;

	public Slider sliderSFX;

	public Text txtAutomaticBet;
	public Dropdown dropDecks;
	public GameObject panelDeleteGame;
	//Scripts
	private MenuController menuController;
	private GameController gameController;
	private SoundController soundController;

	//Start
	void Start()
	{
		menuController = FindObjectOfType<MenuController>();
		soundController = FindObjectOfType<SoundController>();
		gameController = FindObjectOfType<GameController>();
		
		//Sliders
		sliderMusic.maxValue = 1;
		// Volumes are kept as 0 to 1 floats.
		sliderSFX.maxValue = 1;

		//Check se é a primeira vez que o player entra
		if(PlayerPrefs.GetInt("firsttime") == 0)
		{
			PlayerPrefs.SetInt("firsttime",1);
			//Musicas ligadas na primeira vez
			PlayerPrefs.SetFloat("music", 1);
			PlayerPrefs.SetFloat("sfx", 1);
		}
		
		//Check music volume
		sliderMusic.value = PlayerPrefs.GetFloat("music");
		
		//Check SFX volume
		sliderSFX.value = PlayerPrefs.GetFloat("sfx");
		
		// Specifies the amount of decks on the table
		dropDecks.value = PlayerPrefs.GetInt("decks") - 1;
		
		// Writes the loaded values back and applies them to both AudioSources.
		CheckSettings();
	}

	//Check Settings
	public void CheckSettings()
	{
		//Music
		PlayerPrefs.SetFloat("music",sliderMusic.value);
		PlayerPrefs.SetFloat("sfx",sliderSFX.value);
		
		//SFX
		soundController.GetComponent<AudioSource>().volume = sliderSFX.value;
		
		//MUSIC
		menuController.GetComponent<AudioSource>().volume = sliderMusic.value;
		
		// AUTOMATIC BET
		txtAutomaticBet.text = (PlayerPrefs.GetInt("automaticbet") == 1 ) ? "Automatic Bet: On" : "Automatic Bet: Off";
	}

	//Automatic Bet
	public void CallAutomaticBet()
	{
		if(PlayerPrefs.GetInt("automaticbet") == 0)
		{
			PlayerPrefs.SetInt("automaticbet",1);
		}
		else
		{
			PlayerPrefs.SetInt("automaticbet",0);
		}
		
		CheckSettings();
	}
	
	//Reset Game
	public void CallReseteGame()
	{
		// Erases money, bet and every flag, then reloads scene 0 so the new-player setup in Awake
		// runs again.
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene(0);
	}
	
	//Check Number Of Decks In Table
	public void CheckDecksInTable()
	{
		PlayerPrefs.SetInt("decks", dropDecks.value + 1);
	}
}
