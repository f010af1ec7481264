// The two scenes of the game, built in code from the real classes with their fields wired as the
// editor's scenes would be. Textures, materials, fonts and sounds are blank placeholders named after
// their field; prefabs are inactive templates.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		PlayerLoop.RegisterScene("Title", BuildTitle);
		PlayerLoop.RegisterScene("TestModel", BuildGame);
	}

	/// <summary>A scene object with these components, each wired with placeholders.</summary>
	public static GameObject Make(string name, params Type[] types)
	{
		var go = new GameObject(name);
		foreach (Type t in types) Wire(go.AddComponent(t));
		return go;
	}

	/// <summary>An inactive template, as a prefab is: it runs nothing until it is instantiated.</summary>
	public static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = Make(name, types);
		go.SetActive(false);
		return go;
	}

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	// Fills the empty art fields: textures, materials, fonts, styles and sound sources.
	static void Wire(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture(f.Name));
				else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(f.Name));
				else if (f.FieldType == typeof(Font)) f.SetValue(c, new Font(f.Name));
				else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
				else if (f.FieldType == typeof(AudioSource))
				{
					var snd = new GameObject(f.Name);
					snd.transform.parent = c.transform;
					AudioSource src = snd.AddComponent<AudioSource>();
					src.clip = new AudioClip(f.Name);
					f.SetValue(c, src);
				}
			}
	}

	static void Camera(Vector3 pos, float pitch)
	{
		GameObject cam = Make("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = pos;
		cam.transform.eulerAngles = new Vector3(pitch, 0, 0);
	}

	static CommonObject Common()
	{
		CommonObject common = Get<CommonObject>(Make("CommonObject", typeof(CommonObject)));
		common.cam = UnityEngine.Camera.main;
		return common;
	}

	// The objects kept across scenes; each destroys a second copy of itself.
	static void Services()
	{
		Make("GooglePlayIAB", typeof(GooglePlayIAB_v3), typeof(GooglePlayIABListener));
		Make("Tapjoy", typeof(QuabeviaTapjoy));
	}

	public static void BuildTitle()
	{
		Camera(new Vector3(0, 0, -10), 0);
		Common();
		Make("ProjManage", typeof(ProjManage), typeof(DeviceInfo), typeof(TouchManager));
		GameObject state = Make("TitleStateSystem", typeof(JSStream), typeof(TitleStateSystem), typeof(TitleFileManager));
		Get<TitleFileManager>(state).jsStream = Get<JSStream>(state);
		Make("Title", typeof(Title), typeof(TitleHelp), typeof(MoreBtn));
		// Billing lives in the game scene only: its restore hands owned items to the game's StoreGet.
		Make("Tapjoy", typeof(QuabeviaTapjoy));
	}

	public static void BuildGame()
	{
		// The board camera's pose, the one Tunami moves the camera back to.
		Camera(new Vector3(0, 6.298786f, -7.999613f), 22);
		CommonObject common = Common();
		Make("ProjManage", typeof(ProjManage), typeof(DeviceInfo), typeof(TouchManager), typeof(ButtonClick), typeof(GC));

		// Save and state first: their Awake loads the game that the others read.
		GameObject state = Make("StateSystem", typeof(JSStream), typeof(FileManager), typeof(StateSystem));
		Get<FileManager>(state).jsStream = Get<JSStream>(state);

		OnceHelp help = Get<OnceHelp>(Prefab("OnceHelp", typeof(OnceHelp)));
		// The welcome screen at the start opens the help on a new game; Score's copy greets a resume.
		GameObject welcome = Prefab("WelcomeBack", typeof(WelcomeBack));
		Get<WelcomeBack>(welcome).help_prefab = help;
		WelcomeBack start = Get<WelcomeBack>(Make("WelcomeBack", typeof(WelcomeBack)));
		start.help_on = true;
		start.help_prefab = help;

		Score score = Get<Score>(Make("Score", typeof(Score)));
		score.welcome = welcome.transform;
		score.pop_up = new PopUp_FastImpact[11];
		for (int i = 0; i < score.pop_up.Length; i++)
		{
			score.pop_up[i] = Get<PopUp_FastImpact>(Prefab("PopUp" + i, typeof(PopUp_FastImpact)));
			score.pop_up[i].num = i;
		}

		// Level-up bonus icons, in bonus order: wave, coin maximum, gifts, wall, rapid fire.
		Exp exp = Get<Exp>(Make("Exp", typeof(Exp)));
		exp.icon = new LevelUpBonusIcon[5];
		for (int i = 0; i < exp.icon.Length; i++)
		{
			exp.icon[i] = Get<LevelUpBonusIcon>(Prefab("BonusIcon" + i, typeof(LevelUpBonusIcon)));
			exp.icon[i].src_icon = new Rect(768 + 48 * i, 896, 48, 48);
		}

		// Medals, prizes and the board.
		Item_Medal[] medals = new Item_Medal[4];
		// Pawn, knight, bishop, hero: each sends the unit of its type into battle.
		for (int i = 0; i < medals.Length; i++)
		{
			medals[i] = Get<Item_Medal>(Prefab("Medal" + i, typeof(Item_Medal), typeof(Rigidbody), typeof(Collider)));
			medals[i].type = i + 1;
		}
		common.prize_prefab = new Transform[5 * common.prize_num];
		for (int i = 0; i < common.prize_prefab.Length; i++)
		{
			GameObject prize = Prefab("Prize" + i, typeof(Prize_Counter), typeof(PrizeMover), typeof(Rigidbody), typeof(Collider), typeof(PrizeText));
			Get<Prize_Counter>(prize).type = i % 7;
			Get<Prize_Counter>(prize).val = i / 7;
			Get<Rigidbody>(prize).isKinematic = true;
			GameObject label = Make("Label", typeof(GUIText), typeof(WorldTransGUIText));
			label.transform.parent = prize.transform;
			Get<GUIText>(label).text = new[] { "Helm", "Bracelet", "Armor", "Shield", "Sword", "Hammer", "Boots" }[i % 7];
			Get<WorldTransGUIText>(label).target = prize.transform;
			common.prize_prefab[i] = prize.transform;
		}
		GameObject board = Make("Board", typeof(QuickSand), typeof(Collider), typeof(OneShotCollider), typeof(TargetSlow), typeof(RollHashira));
		// The getter at the front and the side pits: triggers that take what falls in.
		GameObject getter = Make("PrizeGetter", typeof(PrizeGetter), typeof(GetMedal), typeof(Collider));
		getter.transform.position = new Vector3(0, 0, -6);
		Get<Collider>(getter).isTrigger = true;
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject pit = Make("SidePit", typeof(LostMedal), typeof(Collider));
			pit.transform.position = new Vector3(7 * side, 0, -4);
			Get<Collider>(pit).isTrigger = true;
		}

		Tunami wave = Get<Tunami>(Prefab("Tunami", typeof(Tunami), typeof(Animation)));
		wave.medal = medals[0].transform;
		Get<Animation>(wave.gameObject).states.Add(new AnimationState { name = "tunami" });
		Make("TunamiAnm", typeof(Tunami_anm)).transform.parent = wave.transform;
		NumberTex jackpot_num = Get<NumberTex>(Prefab("JackpotNumber", typeof(NumberTex)));
		CoinShower shower = Get<CoinShower>(Prefab("CoinShower", typeof(CoinShower)));
		shower.medal_porn = medals[0]; shower.medal_knight = medals[1]; shower.medal_bishop = medals[2]; shower.medal_hero = medals[3];
		shower.jackpot_num = jackpot_num;
		StageManage stage = Get<StageManage>(Make("StageManage", typeof(StageManage), typeof(OnceBonus), typeof(ShootMedal)));
		stage.tunami_prefab = wave; stage.medal = medals[0].transform; stage.coinshower_pre = shower;
		OnceBonus once = Get<OnceBonus>(stage.gameObject);
		once.exp1 = Prefab("ExpItem1", typeof(Rigidbody)).transform;
		once.exp2 = Prefab("ExpItem2", typeof(Rigidbody)).transform;
		once.medal1 = medals[1].transform;
		once.medal2 = medals[2].transform;

		// The battle against the gods.
		BattleManage battle = Get<BattleManage>(Make("BattleManage", typeof(BattleManage), typeof(BattleBack), typeof(BattleFrame), typeof(BattlePopup), typeof(PeopleManage)));
		battle.enemy_prefab = Get<BattleEnemy>(Prefab("Enemy", typeof(BattleEnemy)));
		battle.orb_prefab = Prefab("Orb", typeof(Rigidbody), typeof(Collider)).transform;
		battle.orb_prefab.tag = "Orb";
		Get<PeopleManage>(battle.gameObject).people_prefab = Get<BattlePeople>(Prefab("People", typeof(BattlePeople)));

		Wall wall = Get<Wall>(Make("Wall", typeof(Wall)));
		wall.wall1 = Make("Wall1", typeof(MeshRenderer)).transform;
		wall.wall2 = Make("Wall2", typeof(MeshRenderer)).transform;

		// Buttons and windows.
		VacumBtn vacum = Get<VacumBtn>(Make("VacumBtn", typeof(VacumBtn)));
		GameObject cyclone = Prefab("Cyclone", typeof(ParticleEmitter), typeof(ParticleAnimator), typeof(CycloneMover), typeof(DestroyTimer));
		Get<DestroyTimer>(cyclone).count_sec = 2;
		Get<CycloneEffect>(Make("CycloneEffect", typeof(CycloneEffect))).particle = cyclone.transform;
		Get<VacumEffect>(Make("VacumEffect", typeof(VacumEffect), typeof(ParticleEmitter))).vacum_btn = vacum;
		StoreWindow window = Get<StoreWindow>(Prefab("StoreWindow", typeof(StoreWindow)));
		window.item_prefab = Get<StoreItem>(Prefab("StoreItem", typeof(StoreItem)));
		StoreBtn store = Get<StoreBtn>(Make("StoreBtn", typeof(StoreBtn), typeof(StoreGet), typeof(MedalGetMulti), typeof(PrizeManage)));
		store.StoreWin = window;
		Get<ShopEffect>(Make("ShopEffect", typeof(ShopEffect), typeof(ParticleEmitter))).store_btn = store;
		HelpBtn help_btn = Get<HelpBtn>(Make("HelpBtn", typeof(HelpBtn)));
		help_btn.help_prefab = help;
		ShootMedal shoot = Get<ShootMedal>(stage.gameObject);
		shoot.store_btn = store; shoot.vacum_btn = vacum; shoot.help_btn = help_btn;
		GameObject back = Make("BackBtn", typeof(BackBtn));
		Get<PopUpManage>(Make("PopUpManage", typeof(PopUpManage), typeof(PrizeCollectWindow), typeof(SellectArrow))).backbtn = Get<BackBtn>(back);
		PopUpManage2 popups = Get<PopUpManage2>(Make("PopUpManage2", typeof(PopUpManage2)));
		popups.popup_prefab = new Transform[(int)ePopUp.MAX];
		for (int i = 0; i < popups.popup_prefab.Length; i++) popups.popup_prefab[i] = Prefab(((ePopUp)i).ToString(), typeof(Bonus)).transform;
		Make("TapHere", typeof(TapHere), typeof(MeshRenderer));

		// Sound and effects.
		Make("MedalSound", typeof(MedalSound));
		EffectMain effects = Get<EffectMain>(Make("EffectMain", typeof(EffectMain)));
		foreach (FieldInfo f in typeof(EffectMain).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType != typeof(Transform) && f.FieldType != typeof(ParticleEmitter)) continue;
			GameObject fx = Prefab(f.Name, typeof(DestroyTimer), typeof(ParticleEmitter));
			Get<DestroyTimer>(fx).count_sec = 1;
			f.SetValue(effects, f.FieldType == typeof(Transform) ? (object)fx.transform : Get<ParticleEmitter>(fx));
		}
		Get<LaserGuid>(Make("LaserGuid", typeof(LaserGuid))).laser = Prefab("LaserPoint").transform;
		GameObject bonus_number = Prefab("BonusNumber", typeof(BonusNumber));
		Get<BonusNumber>(bonus_number).num = jackpot_num;
		Get<InstantiateAdaptor>(Make("InstantiateAdaptor", typeof(InstantiateAdaptor))).create_list = new[] { bonus_number.transform };
		Make("TestText", typeof(GUIText), typeof(TESTGUIText));

		// Services: ads, offer wall, billing, and the scripts that hold only settings or texts.
		GameObject banner = Prefab("Banner", typeof(MelletiaAd), typeof(MelletiaBannerView));
		Get<QuabeviaAdManage>(Make("QuabeviaAdManage", typeof(QuabeviaAdManage))).AdObject = banner;
		Get<BOT>(Make("BOT", typeof(BOT))).use_bot = false;
		Make("Settings", typeof(TextManage), typeof(Util), typeof(AdMovControl), typeof(iAdControl), typeof(GameCenterSet), typeof(StoreReceipt));
		Services();
	}
}
