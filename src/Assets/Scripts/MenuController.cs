using UnityEngine;
using DTTools;

using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Controla os menus
/// Controla os paineis do menu
/// Controla o som do menu
/// PlayerPrefs do jogador
/// Controla as moedas do jogador
/// Controla as configuraces
/// </summary>
public class MenuController : MonoBehaviour 
{
	//UI
	public Text txtChips;
	public GameObject menuCam;
	public GameObject canvasMenu, canvasInGame;
	public GameObject scenario;
	public GameObject luckyWheel;
	//Paineis de Sessão
	public GameObject panelHome;
	public GameObject panelLuckyWheel;
	public GameObject panelScratchMatch;
	public GameObject panelShopping;
	public GameObject panelAchievements;
	public GameObject panelSettings;
	public GameObject panelResetGame;
	public GameObject panelWinReward;
	public GameObject panelDailyReward;
	public GameObject panelExitGame;
	public Text txtFootHelp;
	//Sliders
	public Text txtLevel;
	public Text txtNextLevel;
	public Text txtPrizeReward;
	public Slider sliderLevel;

	public Slider sliderDailyReward;

	//Scripts
	private TextTips textTips;
	
	private InappController inappController;
	
	private GameController gameController;
	//Lucky Rowing Wheel
	private CheckWheel checkWheel;
	private bool wheelOn;
	private float timeSpin;
	private float timeMax = 3;
	private bool wheelDone;
	//Video
	public bool videoWatched;
	//ESC
	private int idSection;


	//Instalador
	void Awake()
	{
		// Runs in Awake so the new-player defaults exist before any Start reads them.
		CheckGameUpdates();
	}

	//Start
	void Start()
	{
		canvasInGame.SetActive(false);
		canvasMenu.SetActive(true);

		scenario.SetActive(false);

		textTips = FindObjectOfType<TextTips>();
		inappController = FindObjectOfType<InappController>();
		gameController = FindObjectOfType<GameController>();

		OpenPanel(0);

		// A bet left on the table from the last session is returned to money.
		Billing.AddCurrencyAmount("money", PlayerPrefs.GetInt("chipsinbet"));
		PlayerPrefs.SetInt("chipsinbet",0);
		LoadChips();
		CheckLevel();
	}
	
	private void CheckGameUpdates()
	{
		//Instala o update
		if(PlayerPrefs.GetInt("update") == 0)
		{
			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetInt("tableitem", 0);
			PlayerPrefs.SetInt("sfx", 1);
			Billing.AddCurrencyAmount("money", 1000);//Entrega 1000 chips para novos usuarios
			PlayerPrefs.SetInt("chipsinbet",0);
			PlayerPrefs.SetInt("update",1);
			PlayerPrefs.SetInt("decks",1); // 1 Baralho por padrao
		}
		
		//Daily
		sliderDailyReward.maxValue = 5;
	}
	
	//Update
	void Update()
	{
		//Sai do jogo com ESC
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//Cena do MENU
			if(canvasMenu.activeSelf && !canvasInGame.activeSelf)
			{
				// Se a sessão atual for diferente de 0 ela vai para a sessao de cima "0" sempre que apertar ESC
				if(idSection >= 1)
					OpenPanel(0);
				else
				{
					// In the menu, the first Esc at home opens the exit prompt and the second
					// returns home.
					idSection++;
					panelExitGame.SetActive(true);
				}
			}
			//Cena do JOGO
			if(!canvasMenu.activeSelf && canvasInGame.activeSelf)
			{
				// In game, Esc toggles the settings panel. From idSection 0 the first press hides
				// it and the second shows it.
				if(idSection >= 1)
				{
					idSection = 0;
					gameController.panelSettings.SetActive(true);
				}
				else
				{
					idSection++;
					gameController.panelSettings.SetActive(false);
				}
			}
		}
     
		//IF WHEEN ON
		//TOURQUE
		if(wheelOn)
		{
			timeSpin += Time.deltaTime;
			
			if(timeSpin <= timeMax)
			{
				// For the first timeMax seconds a random torque from -12 to -9 spins the wheel;
				// Random.Range with ints excludes -8.
				luckyWheel.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-12,-8));
			}
			else
			{
				// Then a +5 brake is applied each frame until the negative spin reaches 0.
				luckyWheel.GetComponent<Rigidbody2D>().AddTorque(5);
				
				if(luckyWheel.GetComponent<Rigidbody2D>().angularVelocity >= 0)
				{
					wheelOn = false;
					luckyWheel.GetComponent<Rigidbody2D>().isKinematic = true;
					
					wheelDone = true;
					
				}
			}
		}

		if(wheelDone)
		{
			// Handled once per spin. checkWheel.value must parse as an integer or int.Parse
			// throws.
			checkWheel = FindObjectOfType<CheckWheel>();
			wheelDone = false;
			txtPrizeReward.text = "You win \n"+checkWheel.value;
			panelWinReward.SetActive(true);
			
			Billing.AddCurrencyAmount("money", int.Parse(checkWheel.value));
			inappController.rewardText.text = "Watch video!";
			
			// Show video button if a video is ready
			if (Advertisement.IsReady("rewardedVideo"))
				inappController.btnWatchVideo.SetActive(true);
			else
				inappController.btnWatchVideo.SetActive(false);
			
			LoadChips();
		}
	}
	

	//Nível do jogador e sua experiência atual
	public void CheckLevel()
	{
		// The stored level is 0-based and the shown level is one higher.
		int level = PlayerPrefs.GetInt("level") +1;
		int currentExperience = PlayerPrefs.GetInt("experience");
		int maxExperience = 2500;
		for(int i = 1; i <= level;i++)
		{
			// maxExperience is 2500 * 2^level: level 1 needs 5000 and level 3 needs 20000. The
			// value overflows int from level 20.
			maxExperience *= 2;
		}
		
		txtLevel.text = level.ToString();
		txtNextLevel.text = currentExperience.ToString()+"/"+maxExperience.ToString();
		sliderLevel.maxValue = maxExperience;
		sliderLevel.value = currentExperience;
	}

	//OpenPanel
	public void OpenPanel(int idPanel)
	{
		// Every menu panel is hidden first, so only one shows. An idPanel outside 0 to 7 leaves
		// them all hidden.
		panelHome.SetActive(false);
		panelLuckyWheel.SetActive(false);
		panelScratchMatch.SetActive(false);
		panelShopping.SetActive(false);
		panelAchievements.SetActive(false);
		panelSettings.SetActive(false);
		panelResetGame.SetActive(false);
		panelDailyReward.SetActive(false);
		panelExitGame.SetActive(false);
		
		//PAINEL HOME
		if(idPanel == 0)
		{
			panelHome.SetActive(true);
			textTips.StartInvoke();
			idSection = 0;
		}
		//PAINEL LUCKY WHEEL
		else if(idPanel == 1)
		{
			panelLuckyWheel.SetActive(true);
			txtFootHelp.text = "Get chips for FREE! Whatch a video to SPIN one time!";
			textTips.StopInvoke();
			// idSection counts panels opened since home, and Esc uses it to return there.
			idSection++;
		}
		//PAINEL SCRATCH
		else if(idPanel == 2)
		{
			panelScratchMatch.SetActive(true);
			idSection++;
		}
		//PAINEL SHOPPING CENTER
		else if(idPanel == 3)
		{
			panelShopping.SetActive(true);
			txtFootHelp.text = "Welcome to the best Shopping of the world!";
			textTips.StopInvoke();
			idSection++;
		}
		//PAINEL HOW TO PLAY / ACHIEVEMENTS?
		else if(idPanel == 4)
		{
			panelAchievements.SetActive(true);
			idSection++;
		}
		//PAINEL SETTINGS
		else if(idPanel == 5)
		{
			panelSettings.SetActive(true);
			idSection++;
		}
		//PAINEL EXIT GAME
		else if(idPanel == 6)
		{
			// Shows home with an offer line and no rotating tips.
			panelHome.SetActive(true);
			idSection = 0;
			txtFootHelp.text = "Do you want more fun? Buy some chips and enjoy a especial offer for FREE!";
			textTips.StopInvoke();
		}
		else if(idPanel == 7)
		{
			panelDailyReward.SetActive(true);
			sliderDailyReward.value = 0;
			idSection++;
		}
	}

	//Carrega as fichas do jogador
	public void LoadChips()
	{
		txtChips.text = Billing.GetCurrencyAmount("money").ToString();
	}

	#region Botoes
	//Play Button
	public void OnButtonPlay()
	{
		menuCam.SetActive(false);
		canvasMenu.SetActive(false);
		canvasInGame.SetActive(true);
		
		scenario.SetActive(true);
		
		gameController.CheckTextChips();
		gameController.CheckLevel();
		gameController.TableItem();
		gameController.InitDeck();
	}

	//Gira a roleta da sorte
	public void SpinWheel()
	{
		// A watched video pays for a single spin. Otherwise the rewarded ad is requested.
		if(!wheelOn && videoWatched)
		{
			timeSpin = 0;
			luckyWheel.GetComponent<Rigidbody2D>().isKinematic = false;
			wheelOn = true;
			videoWatched = false;
			inappController.btnSpin.GetComponent<Animator>().enabled = false;
		}
		else
		{
			FindObjectOfType<InappController>().ShowRewarded();
		}
	}

	//Prêmios diários
	public void DailyReward()
	{
		int dailyReward = PlayerPrefs.GetInt("dailyreward");
		switch(dailyReward)
		{
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
		}
	}

	//Facebook
	public void OpenFace()
	{
		//Reward para o player
		if(PlayerPrefs.GetInt("facebook") == 0)
		{
			// The chips are paid once per save, but the page opens on every call.
			PlayerPrefs.SetInt("facebook",1);
			Billing.AddCurrencyAmount("money", 1000);
		}
		//Abre a página
		Application.OpenURL("https://www.facebook.com/example-studio");
	}

	//Instagram
	public void OpenInstagram()
	{
		//Reward para o player
		if(PlayerPrefs.GetInt("instagram") == 0)
		{
			PlayerPrefs.SetInt("instagram",1);
			Billing.AddCurrencyAmount("money", 1000);
		}
		// Abre a página
		Application.OpenURL("https://www.instagram.com/example-user/");
	}
	
	//Exit Game
	public void ExitGame()
	{
		Application.Quit();
	}
	#endregion
}
