// The scene Unity would load: the objects, the inspector's references and the prefabs that the scripts use,
// with blank placeholders for art and sound. Objects carry the names of the fields that point at them.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {

	/// <summary>
	/// Chip values. Each value gets a chip prefab named chip_N. Each value but the first also gets
	/// a button btnChipN under panelChips, so the 1 chip has a prefab but no button.
	/// </summary>
	static readonly int[] bets = { 1, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 10000000 };
	/// <summary>
	/// Names of the wheel's segment colliders, laid around the wheel in this order, 360/8 = 45
	/// degrees apart.
	/// </summary>
	static readonly string[] prizes = { "100", "500", "200", "1000", "300", "2000", "400", "5000" };

	public static void Build(){
		// The menu camera orbits an empty menuTable at distance 3.
		GameObject menuCam = Make("menuCam", null);
		menuCam.AddComponent<Camera>();
		TGMouseOrbitMainMenu orbit = menuCam.AddComponent<TGMouseOrbitMainMenu>();
		orbit.target = Make("menuTable", null).transform;
		orbit.distance = 3;
		orbit.CameraAngleY = 30;
		orbit.maxYAngle = 80;

		GameObject canvasMenu = Make("canvasMenu", null);
		canvasMenu.AddComponent<HUDClickManager>();
		Labels(canvasMenu, "txtChips txtFootHelp txtLevel txtNextLevel");
		Add<Slider>("sliderLevel", canvasMenu);
		Labels(Add<Image>("panelAds", canvasMenu).gameObject, "txtNoAdsPrice");
		Labels(Make("panelHome", canvasMenu), "txtTips");
		// These panels are built inactive. SetActive reports nothing here because Engine.loading
		// is set during the build.
		Objects(canvasMenu, false, "panelScratchMatch panelAchievements panelResetGame panelExitGame");
		GameObject panelLuckyWheel = Objects(canvasMenu, false, "panelLuckyWheel")[0];
		Labels(panelLuckyWheel, "rewardText");
		Make("btnWatchVideo", panelLuckyWheel);
		Add<Animator>("btnSpin", panelLuckyWheel);
		GameObject wheel = Make("luckyWheel", panelLuckyWheel);
		// The wheel is kinematic, so Engine's physics leaves it still until isKinematic is
		// cleared.
		wheel.AddComponent<Rigidbody2D>().isKinematic = true;
		for(int i = 0; i < prizes.Length; i++){
			// Segment i is (0, 2, 0) turned i*45 degrees about z. For example, i = 2 ("200") gives
			// 90 degrees and lands at (-2, 0, 0).
			Add<Collider2D>(prizes[i], wheel).transform.localPosition = Quaternion.Euler(0, 0, i * 360.0f / prizes.Length) * new Vector3(0, 2, 0);
		}
		// The pointer is a trigger at (0, 2.5, 0), 0.5 from segment "100". Once panelLuckyWheel is
		// active, the first frame's physics sends OnTriggerEnter2D with that segment to the
		// pointer's components, CheckWheel among them.
		Collider2D pointer = Add<Collider2D>("pointer", panelLuckyWheel);
		pointer.isTrigger = true;
		pointer.transform.localPosition = new Vector3(0, 2.5f, 0);
		pointer.gameObject.AddComponent<CheckWheel>();
		GameObject panelShopping = Objects(canvasMenu, false, "panelShopping")[0];
		// Built with RectTransform, so its transform is a RectTransform. It is not made through
		// Make, so it is parented by hand.
		new GameObject("contentPos", typeof(RectTransform)).transform.SetParent(panelShopping.transform);
		Labels(panelShopping, "txtPrice");
		GameObject panelSettings = Objects(canvasMenu, false, "panelSettings")[0];
		Add<Slider>("sliderMusic", panelSettings);
		Add<Slider>("sliderSFX", panelSettings);
		Add<Dropdown>("dropDecks", panelSettings);
		Labels(panelSettings, "txtAutomaticBet");
		Make("panelDeleteGame", panelSettings);
		Labels(Objects(canvasMenu, false, "panelWinReward")[0], "txtPrizeReward");
		Add<Slider>("sliderDailyReward", Objects(canvasMenu, false, "panelDailyReward")[0]);
		GameObject spawnPos = Make("spawnPos", null);
		Make("placeholder", spawnPos);

		GameObject scenario = Make("scenario", null);
		// Inactive, so nothing under scenario is found or updated until it is shown.
		scenario.SetActive(false);
		Add<DeckPlane>("DeckPlane", scenario).transform.localPosition = new Vector3(6, 0, 3);
		Make("itemPosSpawn", scenario).transform.localPosition = new Vector3(0, 0, 6);
		Add<TextMesh>("txtDealerScore", scenario).transform.localPosition = new Vector3(0, 0, 2);
		Add<TextMesh>("txtPlayerScore", scenario).transform.localPosition = new Vector3(0, 0, -6);
		Make("chipsPointToInstantiate", scenario).transform.localPosition = new Vector3(0, 0, -8);
		// The three camera places: behind the player pitched 40 degrees, nearly overhead at 80
		// degrees, and at a corner turned 45 degrees.
		Transform[] camsPos = Objects(scenario, true, "camPos1 camPos2 camPos3").Select(o => o.transform).ToArray();
		camsPos[0].localPosition = new Vector3(0, 12, -14);
		camsPos[0].localRotation = Quaternion.Euler(40, 0, 0);
		camsPos[1].localPosition = new Vector3(0, 18, -2);
		camsPos[1].localRotation = Quaternion.Euler(80, 0, 0);
		camsPos[2].localPosition = new Vector3(-12, 10, -12);
		camsPos[2].localRotation = Quaternion.Euler(35, 45, 0);
		// The game camera is a child of camPos1, so it starts at camPos1's place and angle.
		Add<Camera>("cameraGame", camsPos[0].gameObject);

		GameObject canvasInGame = Make("canvasInGame", null);
		canvasInGame.SetActive(false);
		CamerasController cams = canvasInGame.AddComponent<CamerasController>();
		cams.camsPos = camsPos;
		Labels(canvasInGame, "txtMessages txtChipsInBets txtChipsWithYou txtLevel txtExperience txtCamera");
		Add<Slider>("sliderLevel", canvasInGame);
		Objects(canvasInGame, true, "btnHit btnStand btnLeave btnDeal");
		Labels(Make("btnDouble", canvasInGame), "txtDoubleDown");
		// The hidden array is indexed by position in this list: 0 is btnInsuranceYes, 2 is
		// panelLevelUp and 7 is panelInapps.
		GameObject[] hidden = Objects(canvasInGame, false, "btnInsuranceYes btnInsuranceNo panelLevelUp panelSettings panelNoMoreChips panelTutorial panelDealerShuffling panelInapps");
		Labels(hidden[0], "txtInsuranceValue");
		Labels(hidden[2], "txtLevelUp");
		Labels(Add<Image>("panelAdsGame", hidden[7]).gameObject, "txtNoAdsPriceGame");
		GameObject panelChips = Make("panelChips", canvasInGame);

		GameObject controllers = Make("controllers", null);
		MenuController menu = controllers.AddComponent<MenuController>();
		controllers.AddComponent<AudioSource>();
		ChipsController chips = controllers.AddComponent<ChipsController>();
		InappController inapp = controllers.AddComponent<InappController>();
		SettingsController settings = controllers.AddComponent<SettingsController>();
		ShoppingController shop = controllers.AddComponent<ShoppingController>();
		TextTips tips = controllers.AddComponent<TextTips>();
		GameController game = Add<GameController>("game", controllers);
		Add<DeckStandard>("deck", game.gameObject);
		SoundController sound = Add<SoundController>("sound", controllers);
		sound.gameObject.AddComponent<AudioSource>();
		// Each public AudioClip field of SoundController gets a blank clip named after the field.
		foreach(FieldInfo f in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioClip))){
			f.SetValue(sound, new AudioClip { name = f.Name });
		}

		// Prefabs
		chips.buttonChipList = bets.Skip(1).Select(b => Make("btnChip" + b, panelChips)).ToArray();
		// Engine.Asset takes each chip out of the scene, so it neither runs nor is found until it
		// is instantiated. With a Rigidbody and an enabled BoxCollider, a clone gets
		// OnCollisionEnter on its first physics step.
		chips.chipsPrefabs = bets.Select(b => {
			GameObject chip = Make("chip_" + b, null);
			chip.AddComponent<Rigidbody>();
			chip.AddComponent<BoxCollider>();
			chip.AddComponent<DestroyObj>();
			return Engine.Asset(chip);
		}).ToArray();
		GameObject auto = Make("AUTO", null);
		auto.AddComponent<TextMesh>().text = "AUTO";
		auto.AddComponent<DestroyText>();
		chips.txtAutomaticBet = Engine.Asset(auto);
		GameObject button = Make("itemButton", null);
		Labels(button, "txtName");
		// Fill runs before Asset, so ItemButton's fields point at this button's own children.
		// Instantiate then remaps those references to the clone's parts.
		Fill(button.AddComponent<ItemButton>(), button);
		shop.buttonLayout = Engine.Asset(button);
		shop.itens = new[] {
			Item("Trophy", "A golden trophy that shows who rules the table.", 500),
			Item("Lamp", "A green banker's lamp over the cards.", 2000),
			Item("Yacht", "A model yacht for the high rollers.", 250000)
		};

		// These Fill calls come last so every named object exists. Within a call, the first root
		// holding a match wins. For example, a field named txtLevel would resolve to canvasMenu's
		// label for menu, but to canvasInGame's label for game.
		Fill(menu, canvasMenu, menuCam, canvasInGame, scenario);
		Fill(game, canvasInGame, scenario);
		Fill(chips, scenario);
		Fill(inapp, canvasMenu, canvasInGame);
		Fill(settings, canvasMenu);
		Fill(shop, canvasMenu, spawnPos);
		Fill(tips, canvasMenu);
		Fill(cams, canvasInGame, scenario);
	}

	/// <summary>
	/// Builds the item in the scene, registers it under "itens/" plus its name in Engine.resources,
	/// and then takes it out of the scene as a prefab. The object returned is the same one that was
	/// registered.
	/// </summary>
	static GameObject Item(string name, string description, int price){
		GameObject item = Make(name, null);
		ItemInfo info = item.AddComponent<ItemInfo>();
		info.itemName = name;
		info.itemDescriptions = description;
		info.itemPrice = price;
		item.AddComponent<ItemRotate>();
		Engine.resources["itens/" + name] = Engine.Asset(item);
		return item;
	}

	/// <summary>
	/// A null parent leaves the object at the root of the scene.
	/// </summary>
	static GameObject Make(string name, GameObject parent){
		GameObject go = new GameObject(name);
		if(parent){
			go.transform.SetParent(parent.transform);
		}
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Each name in the space-separated list becomes a child of parent, set active or inactive. The
	/// results come back in list order.
	/// </summary>
	static GameObject[] Objects(GameObject parent, bool active, string names){
		return names.Split(' ').Select(n => {
			GameObject go = Make(n, parent);
			go.SetActive(active);
			return go;
		}).ToArray();
	}

	/// <summary>
	/// Adds one Text child per space-separated name.
	/// </summary>
	static void Labels(GameObject parent, string names){
		foreach(string n in names.Split(' ')){
			Add<Text>(n, parent);
		}
	}

	// Sets each empty public field to the object of that name (or its component of the field's type), as the inspector does.
	static void Fill(Component script, params GameObject[] roots){
		// Only public fields still null are filled, so values set earlier (orbit.target,
		// cams.camsPos, chips.buttonChipList) are kept. Value-type fields box to non-null and are
		// never touched.
		foreach(FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null)){
			foreach(GameObject go in roots.Select(r => Find(r.transform, f.Name)).Where(go => go != null)){
				// A GameObject field takes the object itself; any other type takes the object's
				// component of that type. If the named object lacks that component, the search
				// moves on to the next root, and a field with no match stays null.
				object value = f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType);
				if(value != null){
					f.SetValue(script, value);
					break;
				}
			}
		}
	}

	/// <summary>
	/// A depth-first search that checks the node itself before its children and returns the first
	/// name match. It also finds inactive objects.
	/// </summary>
	static GameObject Find(Transform t, string name){
		if(t.gameObject.name == name){
			return t.gameObject;
		}
		for(int i = 0; i < t.childCount; i++){
			GameObject found = Find(t.GetChild(i), name);
			if(found != null){
				return found;
			}
		}
		return null;
	}
}
