// The game's scene, built as Unity would load it: every object that the scripts find by tag or
// name, every script of src/ on an object, and the inspector fields that the scripts use.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// The same name registers the builder and loads the scene in Program.Start.
	/// </summary>
	public const string Name = "Flipman";

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it; z is always 0 and
	/// activity is set last.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null, bool active = true)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, float y = 0f, string text = "")
	{
		Text label = Obj(name, parent, 0f, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// An empty clip that carries only its name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static Button Press(string name, GameObject parent) { return Obj(name, parent).AddComponent<Button>(); }

	public static void Build()
	{
		// FinishTrigger finds Game through this tag, so the tag must stay on the object that holds
		// Game.
		GameObject manager = Obj("_manager", tag: "_manager");
		Game game = manager.AddComponent<Game>();
		manager.AddComponent<AudioSource>();
		ChartboostManager ads = Obj("Chartboost").AddComponent<ChartboostManager>();
		// The ads manager and Game hold each other.
		ads.gamescript = game;
		game.ChartboostManagerScript = ads;
		game.next = Clip("next");
		game.startfromtutorial = Clip("startfromtutorial");
		game.jumpcomplete = Clip("jumpcomplete");

		GameObject menuPlayer = Obj("MenuPlayer", tag: "MenuPlayer");
		GameObject camera = Obj("MainCamera", Obj("CameraRig"), 0f, 2f, "MainCamera");
		// Obj gives z = 0, so the camera's z of -10 is set here, replacing the (0, 2, 0) that Obj
		// gave it.
		camera.transform.localPosition = new Vector3(0f, 2f, -10f);
		MenuCamera menuCamera = camera.AddComponent<MenuCamera>();
		// The three menu spots sit at x = -20, 0 and 20.
		menuCamera.Spot1 = Obj("Spot1", x: -20f);
		menuCamera.Spot2 = Obj("Spot2");
		menuCamera.Spot3 = Obj("Spot3", x: 20f);
		Camera1 gameCamera = camera.AddComponent<Camera1>();
		// Both camera scripts share one object; the game camera starts disabled, and MenuButtons
		// gets both below.
		gameCamera.enabled = false;
		gameCamera.gamescript = game;
		gameCamera.manMenu = menuPlayer;
		// camZadd rises from 0 at time 0 to 0.5 at time 1; camYadd falls from 0.1 at time -1 to 0
		// at time 0.
		gameCamera.camZadd = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 0.5f));
		gameCamera.camYadd = new AnimationCurve(new Keyframe(-1f, 0.1f), new Keyframe(0f, 0f));
		game.CameraScript = gameCamera;
		AudioSource music = Obj("Music").AddComponent<AudioSource>();
		music.clip = Clip("music");
		// The music plays from the start and is handed to every level button below.
		music.Play();

		// Each particle object gets its own tag of the same name.
		Obj("BloodParticle", tag: "BloodParticle").AddComponent<ParticleSystem>();
		Obj("HitRayParticle", tag: "HitRayParticle").AddComponent<ParticleSystem>();
		Obj("Sparkle", tag: "Sparkle").AddComponent<ParticleSystem>();
		Obj("Crate1", x: 30f, y: 2f, tag: "ForReset");
		Obj("Crate2", x: 80f, y: 2f, tag: "ForReset");
		Obj("Jump1Prototype").AddComponent<Jump1>();

		// The player is built under an inactive holder, so it is inactive in the hierarchy;
		// game.prefab is the Player object itself, not the holder.
		game.prefab = BuildPlayer(Obj("Prefabs", active: false));
		game.JumpScript = game.prefab.GetComponent<Jump>();
		for (int level = 0; level <= 6; level++)
		{
			GameObject spawns = Obj("Level" + level + "Spawn", tag: "Level" + level + "Spawn");
			GameObject finishes = Obj("Level" + level + "Finish", tag: "Level" + level + "Finish");
			// Level 0 has one jump and levels 1 to 6 have ten each.
			for (int jump = 1; jump <= (level == 0 ? 1 : 10); jump++)
			{
				// Level 2, jump 3 gives a spawn L2S3 at x = 2150 and a finish L2F3 at x = 2170,
				// both at y = 2, the finish inactive.
				float x = level * 1000f + jump * 50f;
				Obj("L" + level + "S" + jump, spawns, x, 2f).AddComponent<SpawnTag>();
				Obj("L" + level + "F" + jump, finishes, x + 20f, 2f, active: false).AddComponent<FinishTrigger>();
			}
		}

		GameObject canvas = Obj("Canvas");
		GameObject title = Obj("Title", canvas);
		GameObject beam = Obj("Beam", title);
		beam.AddComponent<CanvasGroup>();
		beam.AddComponent<BeamScript>();
		Obj("DropIn", title).AddComponent<DropIn>();
		Obj("DropIn2", title).AddComponent<DropIn2>();
		GameObject titleText = Obj("DropIn3", title);
		titleText.AddComponent<TextMeshProUGUI>();
		titleText.AddComponent<DropIn3>();
		Obj("Dark", canvas);

		// The level select starts hidden, with only LevelPanel1 active among its panels.
		GameObject levelSelect = Obj("LevelSelect", canvas, active: false);
		levelSelect.AddComponent<CanvasGroup>();
		levelSelect.AddComponent<AdFreeButtonGate>().AdFreeButton = Press("AdFreeButton", levelSelect).gameObject;
		game.LevelSelectPanel = levelSelect;
		for (int level = 1; level <= 6; level++)
		{
			GameObject panel = Obj("LevelPanel" + level, levelSelect, active: level == 1);
			panel.AddComponent<MenuLevelPanel>();
			// Panel 1 starts at jump 0, which makes an extra button L0J1 set to level 0, jump 1,
			// so it holds eleven buttons and the others ten.
			for (int jump = level == 1 ? 0 : 1; jump <= 10; jump++)
			{
				JumpPrefab button = Obj(jump == 0 ? "L0J1" : "L" + level + "J" + jump, panel).AddComponent<JumpPrefab>();
				button.Level = jump == 0 ? 0 : level;
				button.jumpNumber = jump == 0 ? 1 : jump;
				button.gameScript = game;
				button.musicsource = music;
				// Each button gets its own clip named start.
				button.sound = Clip("start");
			}
		}
		MenuButtons menu = Obj("Menu", canvas).AddComponent<MenuButtons>();
		menu.titlepanel = title;
		menu.levelpanelparent = levelSelect;
		menu.cameraScript1 = menuCamera;
		menu.cameraScript2 = gameCamera;

		GameObject inGame = Obj("InGamePanel", canvas);
		game.inGamePanel = inGame;
		game.inGamePanelCG = inGame.AddComponent<CanvasGroup>();
		game.inGamePanelJumpButton = Press("JumpButton", inGame).gameObject;
		// Labels sit at y = 200, 100, 250 and 300 under the in-game panel; only the multiplier
		// starts with text, 1X.
		game.scoreLabel = Label("ScoreLabel", inGame, 200f);
		game.comboLabel = Label("ComboLabel", inGame, 100f);
		game.multiplierLabel = Label("MultiplierLabel", inGame, 250f, "1X");
		game.highScoreLabel = Label("HighScoreLabel", inGame, 300f);
		GameObject buttons = Obj("OtherButtons", inGame);
		game.otherButtonsCG = buttons.AddComponent<CanvasGroup>();
		game.move1 = Press("Move1Button", buttons);
		game.move1Image = game.move1.gameObject.AddComponent<Image>();
		game.move2 = Press("Move2Button", buttons);
		game.move2Image = game.move2.gameObject.AddComponent<Image>();
		game.switchButton = Press("SwitchButton", buttons);
		game.ForwardJumpButton = Press("ForwardJumpButton", buttons);
		game.BackJumpButton = Press("BackJumpButton", buttons);
		// The sprite array follows this order, so index 0 is None and index 5 is Board.
		string[] tricks = { "None", "Tuck", "Pike", "Scissor", "Layout", "Board" };
		game.trickbuttonSprites = new Sprite[tricks.Length];
		for (int i = 0; i < tricks.Length; i++) game.trickbuttonSprites[i] = new Sprite { name = tricks[i] };

		// The landed panel starts inactive at y = 600, while InSpot is a separate object under the
		// canvas at its origin.
		GameObject landed = Obj("LandedPanel", canvas, y: 600f, active: false);
		LandedPanel panelScript = landed.AddComponent<LandedPanel>();
		panelScript.gameScript = game;
		panelScript.InSpot = Obj("InSpot", canvas);
		game.LandedPanelScript = panelScript;
		// leaderboardPanel is the landed panel itself, not LeaderboardGroup.
		game.leaderboardPanel = landed;
		GameObject high = Obj("HighScoreGroup", landed);
		panelScript.HighScoreGroup = high;
		panelScript.HighHighScore = Label("HighHighScore", high);
		panelScript.HighMultiLabel = Label("HighMultiLabel", high);
		// This multiplier box, like LowMultiBox, starts inactive.
		panelScript.HighMultiBox = Obj("HighMultiBox", high, active: false);
		panelScript.HighStar1 = Obj("HighStar1", high).transform;
		panelScript.HighStar2 = Obj("HighStar2", high).transform;
		panelScript.HighStar3 = Obj("HighStar3", high).transform;
		GameObject low = Obj("LowerScoreGroup", landed);
		panelScript.LowerScoreGroup = low;
		panelScript.LowerScore = Label("LowerScore", low);
		panelScript.LowerCurrentHigh = Label("LowerCurrentHigh", low);
		panelScript.LowMultiLabel = Label("LowMultiLabel", low);
		panelScript.LowMultiBox = Obj("LowMultiBox", low, active: false);
		panelScript.LowStar1 = Obj("LowStar1", low).transform;
		panelScript.LowStar2 = Obj("LowStar2", low).transform;
		panelScript.LowStar3 = Obj("LowStar3", low).transform;
		GameObject board = Obj("LeaderboardGroup", landed);
		board.AddComponent<CanvasGroup>();
		panelScript.LeaderboardGroup = board;
		game.playServiceScript = board.AddComponent<PlayServiceCustomLBNew>();
		game.playServiceScript.gameScript = game;
		// LoadScore takes its rows with GetComponentsInChildren from LeaderboardGroup, so these
		// three rows are what it fills, Row1 first.
		for (int row = 1; row <= 3; row++)
		{
			GameObject line = Obj("Row" + row, board);
			CustomLeaderboardFiledsHolder1 fields = line.AddComponent<CustomLeaderboardFiledsHolder1>();
			fields.rank = Label("Row" + row + "Rank", line);
			fields.score = Label("Row" + row + "Score", line);
			fields.playerName = Label("Row" + row + "Name", line);
		}
		panelScript.SignInButton = Press("SignInButton", landed).gameObject;
		panelScript.NextMultiplierButtonBox = Press("NextMultiplierButtonBox", landed).gameObject;
		// The NextMultiplierButton field is a Text label inside the button box, not a Button.
		panelScript.NextMultiplierButton = Label("NextMultiplierButton", panelScript.NextMultiplierButtonBox);
		panelScript.ReadOutLabel = Label("ReadOutLabel", landed);
		panelScript.starbig = Clip("starbig");
		panelScript.star1 = Obj("Star1Sound", landed).AddComponent<AudioSource>();
		panelScript.star2 = Obj("Star2Sound", landed).AddComponent<AudioSource>();
		panelScript.star3 = Obj("Star3Sound", landed).AddComponent<AudioSource>();
		panelScript.ticker = Obj("Ticker", landed).AddComponent<AudioSource>();
		// Only the ticker gets a clip here; the star sources are left without one.
		panelScript.ticker.clip = Clip("ticker");

		// SettingsPanell and the tutorial-complete panel start inactive at y = 600, like the
		// landed panel.
		game.SettingsPanell = Obj("SettingsPanel", canvas, y: 600f, active: false);
		game.tutorialcompletePanel = Obj("TutorialCompletePanel", canvas, y: 600f, active: false);
		game.tutorialcompletePanel.AddComponent<HowToCompletePanel>().landedPanelScript = panelScript;
		// The monolith sits 300 above the tutorial-complete panel, and its monoSpot sits at y =
		// -100 under the canvas.
		game.monolith = Obj("Monolith", game.tutorialcompletePanel, y: 300f);
		game.monolithScript = game.monolith.AddComponent<HowToMonolith>();
		game.monolithScript.monoSpot = Obj("MonoSpot", canvas, y: -100f);
		// FollowCamera follows the monolith, not the player.
		Obj("FollowCamera").AddComponent<CAMERAFOLLOW>().player = game.monolith;
	}

	// The player prefab: a Jump ragdoll of joints under its NeckChest, feet that land, other parts
	// that die, and its Sounds.
	static GameObject BuildPlayer(GameObject holder)
	{
		// The Player is tagged Player and returned, not its holder.
		GameObject player = Obj("Player", holder, tag: "Player");
		Jump jump = player.AddComponent<Jump>();
		// NeckChest sits one unit above the player root with its own Rigidbody and Die, and
		// RayPointFoot one unit below it, at the root's height.
		GameObject neck = Obj("NeckChest", player, 0f, 1f, "NeckChest");
		neck.AddComponent<Rigidbody>();
		neck.AddComponent<Die>();
		jump.NeckChest = neck;
		jump.RayPointFoot = Obj("RayPointFoot", neck, 0f, -1f);

		// Every part is a direct child of NeckChest, not of the part before it; only BackFoot and
		// FrontFoot end in Foot and get Land, all others get Die. Each joint drives its x angle
		// with spring 200 and damper 1.
		ConfigurableJoint Part(string name, float x, float y)
		{
			GameObject part = Obj(name, neck, x, y);
			part.AddComponent<Rigidbody>();
			if (name.EndsWith("Foot")) part.AddComponent<Land>();
			else part.AddComponent<Die>();
			ConfigurableJoint joint = part.AddComponent<ConfigurableJoint>();
			joint.angularXDrive = new JointDrive { positionSpring = 200f, positionDamper = 1f };
			return joint;
		}
		jump.head = Part("Head", 0f, 0.4f);
		jump.midBody = Part("MidBody", 0f, -0.3f);
		jump.lowerBody = Part("LowerBody", 0f, -0.5f);
		jump.backUpperarm = Part("BackUpperarm", -0.1f, -0.1f);
		jump.frontUpperarm = Part("FrontUpperarm", 0.1f, -0.1f);
		jump.backForearm = Part("BackForearm", -0.1f, -0.3f);
		jump.frontForearm = Part("FrontForearm", 0.1f, -0.3f);
		jump.backHand = Part("BackHand", -0.1f, -0.45f);
		jump.frontHand = Part("FrontHand", 0.1f, -0.45f);
		jump.backFemur = Part("BackFemur", -0.05f, -0.65f);
		jump.frontFemur = Part("FrontFemur", 0.05f, -0.65f);
		jump.backCalf = Part("BackCalf", -0.05f, -0.85f);
		jump.frontCalf = Part("FrontCalf", 0.05f, -0.85f);
		jump.backFoot = Part("BackFoot", -0.05f, -1f);
		jump.frontFoot = Part("FrontFoot", 0.05f, -1f);

		// The jaw hangs under the head with no Rigidbody or joint of its own, so it only follows
		// the head.
		GameObject jaw = Obj("Jaw", jump.head.gameObject);
		// A higher sortingOrder draws in front, so back limbs (1 to 8) sit behind the neck, head
		// and jaw (9 to 11) and the front limbs (12 to 17).
		SpriteRenderer Sprite(GameObject part, int order)
		{
			SpriteRenderer sprite = part.AddComponent<SpriteRenderer>();
			sprite.sortingOrder = order;
			return sprite;
		}
		jump.backhandsp = Sprite(jump.backHand.gameObject, 1);
		jump.backupperarmsp = Sprite(jump.backUpperarm.gameObject, 2);
		jump.backforearmsp = Sprite(jump.backForearm.gameObject, 3);
		jump.backupperlegsp = Sprite(jump.backFemur.gameObject, 4);
		jump.backcalfsp = Sprite(jump.backCalf.gameObject, 5);
		jump.backfootsp = Sprite(jump.backFoot.gameObject, 6);
		jump.midbacksp = Sprite(jump.midBody.gameObject, 7);
		jump.lowerbacksp = Sprite(jump.lowerBody.gameObject, 8);
		jump.neckchestsp = Sprite(neck, 9);
		jump.headsp = Sprite(jump.head.gameObject, 10);
		jump.jawsp = Sprite(jaw, 11);
		jump.frontupperlegsp = Sprite(jump.frontFemur.gameObject, 12);
		jump.frontcalfsp = Sprite(jump.frontCalf.gameObject, 13);
		jump.frontfootsp = Sprite(jump.frontFoot.gameObject, 14);
		jump.frontarmsp = Sprite(jump.frontUpperarm.gameObject, 15);
		jump.fronthandsp = Sprite(jump.frontHand.gameObject, 16);
		jump.frontforearmsp = Sprite(jump.frontForearm.gameObject, 17);

		// Sounds plays through the AudioSource on its own object, so the source must be added to
		// this same object; Audio1 is its tag.
		GameObject sounds = Obj("Sounds", player, tag: "Audio1");
		sounds.AddComponent<AudioSource>();
		jump.soundScript = sounds.AddComponent<Sounds>();
		jump.soundScript.jump = Clip("jump");
		jump.soundScript.wave = Clip("wave");
		jump.soundScript.land = Clip("land");
		jump.soundScript.hit = Clip("hit");
		jump.soundScript.grunt = Clip("grunt");
		return player;
	}
}
