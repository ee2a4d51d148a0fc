/*
 * Build, which Register hands to the engine under NAME, assembles the whole scene in code: a
 * camera, a GameAudio holding named empty clips, a World with the ball catalog, a PipeSystem and
 * the player, a hidden set of gate and pickup templates, and a GUI tree of screens and popups.
 * Small factories (Obj, Hidden, Label, Button, Flash, Particles) create each object and attach
 * components, and the builders store the results in fields of the managers that own them. The
 * clips cache is the only shared state, and Build resets it first. Order matters: the player must
 * exist before the GUI reads its avatar, and the new-ball popup before the final screen, daily
 * bonus and shop take it.
 */
using System.Collections.Generic;
using System.Linq;
using FTRuntime;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds what the engine's scene "Game" holds: the camera, the sounds, the world with its pipes,
/// the player, the prefabs and every screen, with blank art. No game logic lives here.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The same name is used to register the scene here and, in Program, to load it.
	/// </summary>
	public const string NAME = "Game";
	/// <summary>Radius of a gate's ring of walls; the ball rolls 1 from the pipe's axis, inside it.</summary>
	const float RING = 2.5f;

	/// <summary>
	/// Caches clips by name, so every request for one name returns the same AudioClip object; for
	/// example, each button's "click" sound is one shared clip.
	/// </summary>
	static Dictionary<string, AudioClip> clips;

	/// <summary>
	/// Program calls this before it loads the scene by NAME.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene(NAME, Build);
	}

	static void Build()
	{
		// This reset must come first. Clip is called from BuildAudio and from every Button, and
		// TryGetValue on a null dictionary would throw. It also means a second Build makes fresh
		// clips rather than reusing the old ones.
		clips = new Dictionary<string, AudioClip>();
		var camera = Obj("Main Camera", null, 0, 0, 990);
		// The Camera component is kept so that BuildGui can pass it on to the credits'
		// SwipeBehaviour.
		var cam = camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>();

		BuildAudio();
		var world = Obj("World");
		var worldBehaviour = world.AddComponent<WorldBehaviour>();
		worldBehaviour.balls = Catalog();
		// The PipeSystem hangs under World, and the player is given a reference to it. The
		// finished player is then stored on the WorldBehaviour as well.
		var pipeSystem = Obj("PipeSystem", world.transform).AddComponent<PipeSystem>();
		// The player is built before BuildGui, which reads player.avatar and sets player.lblPause.
		var player = BuildPlayer(pipeSystem);
		worldBehaviour.player = player;
		// The gate and pickup templates live under an inactive parent; see BuildPrefabs.
		BuildPrefabs();
		BuildGui(cam, player);
	}

	/// <summary>
	/// Every object in the scene is made here. SetParent with worldPositionStays false makes x, y
	/// and z local to the parent. With a null parent the object sits at the root, where local and
	/// world positions are the same.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The object is created inactive, so it and everything later placed under it are not active in
	/// the hierarchy until something activates it. Program's Show lists only objects that are
	/// active in the hierarchy.
	/// </summary>
	static GameObject Hidden(string name, Transform parent, float x = 0, float y = 0)
	{
		var go = Obj(name, parent, x, y);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Returns the cached clip for a name, making an empty clip with that name on the first
	/// request. For example, Clip("gate3") made in BuildAudio and any later Clip("gate3") are the
	/// same object.
	/// </summary>
	static AudioClip Clip(string name)
	{
		if (!clips.TryGetValue(name, out var clip)) clips[name] = clip = new AudioClip { name = name };
		return clip;
	}

	/// <summary>
	/// Adds a TextMeshPro showing the given text. Only when a key is passed does it also add a
	/// LocalizedLabel holding that key; otherwise the label shows whatever callers assign.
	/// </summary>
	static TextMeshPro Label(string name, Transform parent, string text = "", string key = null, float x = 0, float y = 0)
	{
		var go = Obj(name, parent, x, y);
		var label = go.AddComponent<TextMeshPro>();
		label.text = text;
		if (key != null) go.AddComponent<LocalizedLabel>().key = key;
		return label;
	}

	/// <summary>
	/// Each button gets a sprite, a tk2dButton and a ButtonClick that plays the shared "click"
	/// clip. When target is null the button targets its own object, which is where callers then add
	/// SoundButton, NextBallButton and similar components.
	/// </summary>
	static tk2dButton Button(string name, Transform parent, string message, GameObject target, float x = 0, float y = 0)
	{
		var go = Obj(name, parent, x, y);
		go.AddComponent<tk2dSprite>();
		var button = go.AddComponent<tk2dButton>();
		button.messageName = message;
		button.targetObject = target ?? go;
		go.AddComponent<ButtonClick>().sound = Clip("click");
		return button;
	}

	/// <summary>
	/// Wraps a new SwfClipAsset with the given frame count in an SwfClip and returns the
	/// SwfClipController added after it on the same object.
	/// </summary>
	static SwfClipController Flash(string name, Transform parent, int frames)
	{
		var go = Obj(name, parent);
		go.AddComponent<SwfClip>().clip = new SwfClipAsset { name = name, frameCount = frames };
		return go.AddComponent<SwfClipController>();
	}

	/// <summary>
	/// Every particle holder starts inactive. Passing unscaled adds UnscaledTimeParticle; the popup
	/// and coin effects pass true, while the ball's and the pickups' bursts pass false.
	/// </summary>
	static ParticleSystem Particles(string name, Transform parent, bool unscaled)
	{
		var go = Hidden(name, parent);
		var ps = go.AddComponent<ParticleSystem>();
		go.AddComponent<MeshRenderer>();
		if (unscaled) go.AddComponent<UnscaledTimeParticle>();
		return ps;
	}

	static void BuildAudio()
	{
		var audio = Obj("GameAudio").AddComponent<GameAudio>();
		// The gate sounds are gate1 to gate5 and the prize sounds are prize1 to prize7, made
		// through the same cache.
		audio.gate = Enumerable.Range(1, 5).Select(i => Clip("gate" + i)).ToArray();
		audio.prizes = Enumerable.Range(1, 7).Select(i => Clip("prize" + i)).ToArray();
		// Every public AudioClip field of GameAudio then receives the clip named after that field.
		// The array fields gate and prizes are not of type AudioClip, so they keep the arrays set
		// above.
		foreach (var field in typeof(GameAudio).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(audio, Clip(field.Name));
	}

	/// <summary>20 balls, skin id = slot; 0 is the random card; 5, 11 and 18 unlock by videos.</summary>
	static WorldBehaviour.BallStruct[] Catalog()
	{
		var balls = new WorldBehaviour.BallStruct[20];
		for (int i = 0; i < balls.Length; i++)
		{
			// Even slots start as stat cards and odd slots as anim cards, and the checks below
			// overwrite that. For example, slot 5 would be anim but becomes forvideo, slot 3
			// becomes facebook, slot 7 instagram and slot 13 dailyreward.
			var type = i % 2 == 0 ? WorldBehaviour.CardTypes.stat : WorldBehaviour.CardTypes.anim;
			if (i == 5 || i == 11 || i == 18) type = WorldBehaviour.CardTypes.forvideo;
			if (i == 3) type = WorldBehaviour.CardTypes.facebook;
			if (i == 7) type = WorldBehaviour.CardTypes.instagram;
			if (i == 13) type = WorldBehaviour.CardTypes.dailyreward;
			// The colour runs from blue toward red across the slots: slot 0 gets (0, 0.5, 1) and
			// slot 10 gets (0.5, 0.5, 0.5). Each card is a 30-frame clip, the same length the
			// new-ball popup's card clip uses.
			balls[i] = new WorldBehaviour.BallStruct
			{
				skin = i,
				type = type,
				material = new Material { name = "ball" + i },
				color = new Color(i / 20f, 0.5f, 1 - i / 20f),
				card = new SwfClipAsset { name = "card" + i, frameCount = 30 },
				greyImg = "grey" + i,
				offset = new Vector2(0, 0)
			};
		}
		return balls;
	}

	static Player BuildPlayer(PipeSystem pipeSystem)
	{
		// The hierarchy is Player, then rotater, then Avatar. Player keeps the rotater and the
		// avatar, so turning the rotater carries the ball and everything under it.
		var root = Obj("Player");
		var player = root.AddComponent<Player>();
		var rotater = Obj("rotater", root.transform);
		// The Avatar sits 1 below the rotater, which is the ball's distance from the pipe's axis
		// noted on RING.
		var ball = Obj("Avatar", rotater.transform, 0, -1);
		ball.AddComponent<Rigidbody>();
		var trigger = ball.AddComponent<SphereCollider>();
		// This 0.3 trigger sphere matches the radius of each pickup's trigger sphere.
		trigger.isTrigger = true;
		trigger.radius = 0.3f;
		var avatar = ball.AddComponent<Avatar>();
		Obj("camera", ball.transform, 0, 0.5f, -3);
		// The visible Sphere sits inside its own container under the ball and carries its own
		// Rigidbody.
		var sphere = Obj("Sphere", Obj("spheraContainer", ball.transform).transform);
		sphere.AddComponent<Rigidbody>();
		sphere.AddComponent<MeshRenderer>();
		Obj("Cylinder", ball.transform);
		// Both ball effects start inactive and run on scaled time.
		avatar.burst = Particles("burst", ball.transform, false);
		avatar.gateEffect = Particles("gateEffect", ball.transform, false);
		player.pipeSystem = pipeSystem;
		player.rotater = rotater.transform;
		player.avatar = avatar;
		return player;
	}

	static void BuildPrefabs()
	{
		// The templates hang under an inactive "prefabs" object, so the templates themselves stay
		// inactive; the manager holds their Transforms.
		var manager = Obj("PrefabsManager").AddComponent<PrefabsManager>();
		var prefabs = Hidden("prefabs", manager.transform);
		// Worked wall counts out of 24 slots: simple, with an opening at 180 and a half width of
		// 60, drops 135 to 225 and keeps 17 walls. Twoway drops 345, 0, 15, 165, 180 and 195,
		// keeping 18. Threeway keeps 15, fourway keeps 12, and eightway, with a strict half width
		// of 15, drops only the eight exact angles and keeps 16.
		manager.simpleWay = Gate("simple", prefabs.transform, new[] { 180f }, 60);
		manager.twoWay = Gate("twoway", prefabs.transform, new[] { 0f, 180f }, 30);
		manager.threeWay = Gate("threeway", prefabs.transform, new[] { 0f, 120f, 240f }, 30);
		manager.fourWay = Gate("fourway", prefabs.transform, new[] { 0f, 90f, 180f, 270f }, 22.5f);
		manager.eightWay = Gate("eightway", prefabs.transform, Enumerable.Range(0, 8).Select(i => i * 45f).ToArray(), 15);
		// The jewel's trigger object is named after ItemStatic.COIN, while the letter's is named
		// "letter"; only the letter gets a text label.
		manager.jewel = Pickup("jewel", prefabs.transform, ItemStatic.COIN, false);
		manager.letter = Pickup("letter", prefabs.transform, "letter", true);
	}

	/// <summary>
	/// A gate: walls every 15 degrees around a ring about the rotater's z axis (the pipe's axis),
	/// leaving out those that reach into an opening. The DetectSphere turns with the ball's angle and
	/// meets only walls.
	/// </summary>
	static Transform Gate(string type, Transform parent, float[] openings, float halfWidth)
	{
		var root = Obj(type, parent);
		var item = root.AddComponent<PipeItem>();
		item.type = type;
		var rotater = Obj("rotater", root.transform);
		// The walls, the box and the DetectSphere are all placed in the rotater's local frame, so
		// this 90-degree turn about y carries all of them together.
		rotater.transform.localRotation = Quaternion.Euler(0, 90, 0);
		rotater.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		var primitive = Obj("primitive", rotater.transform).AddComponent<MeshRenderer>();
		item.enterMaterial = new Material { name = "enter" };
		item.enterOneColorMaterial = new Material { name = "enterOneColor" };
		item.noEnterMaterial = new Material { name = "noEnter" };
		item.noEnterOneColorMaterial = new Material { name = "noEnterOneColor" };
		// The primitive starts with the two enter materials. The two noEnter materials are only
		// stored on the item.
		primitive.sharedMaterials = new[] { item.enterMaterial, item.enterOneColorMaterial };
		item.primitive = primitive;
		// The 24 slots sit 15 degrees apart. For a slot at angle a, the wall goes to (RING sin a,
		// -RING cos a): a = 0 is 2.5 straight below the axis and a = 90 is 2.5 to the side. A wall
		// is skipped when its angle is strictly within halfWidth of any opening, measured with
		// DeltaAngle so that 345 and 0 count as 15 apart.
		for (int k = 0; k < 24; k++)
		{
			float a = k * 15f;
			if (openings.Any(o => Mathf.Abs(Mathf.DeltaAngle(a, o)) < halfWidth)) continue;
			var wall = Obj("wall" + k, rotater.transform, RING * Mathf.Sin(a * Mathf.Deg2Rad), -RING * Mathf.Cos(a * Mathf.Deg2Rad));
			// Rolling each wall by a makes its 0.66 width lie along the ring. The spacing of 24
			// slots on a ring of radius 2.5 is about 0.65, so neighbouring walls just meet.
			wall.transform.localRotation = Quaternion.Euler(0, 0, a);
			wall.AddComponent<BoxCollider>().size = new Vector3(0.66f, 0.3f, 0.3f);
		}
		var collisionSphere = Obj("collisionSphere", rotater.transform);
		// The detector sits at -RING, on the ring at angle 0. It is parented to collisionSphere,
		// so turning collisionSphere about z moves it to other angles around the ring.
		var detect = Obj("DetectSphere", collisionSphere.transform, 0, -RING);
		var sphere = detect.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.15f;
		detect.AddComponent<BallCollider>();
		item.rotater = rotater.transform;
		item.collisionSphere = collisionSphere.transform;
		return root.transform;
	}

	/// <summary>A jewel or letter 1 from the pipe's axis, where the ball rolls.</summary>
	static Transform Pickup(string type, Transform parent, string triggerName, bool isLetter)
	{
		// A pickup has the same item skeleton as a gate (PipeItem, rotater, collisionSphere,
		// primitive) but no walls.
		var root = Obj(type, parent);
		var item = root.AddComponent<PipeItem>();
		item.type = type;
		var rotater = Obj("rotater", root.transform);
		item.rotater = rotater.transform;
		item.collisionSphere = Obj("collisionSphere", rotater.transform).transform;
		item.primitive = Obj("primitive", rotater.transform).AddComponent<MeshRenderer>();
		// The primitive gets two empty material slots.
		item.primitive.sharedMaterials = new Material[2];
		// Main sits 1 below the rotater, on the ball's path.
		var main = Obj("main", rotater.transform, 0, -1);
		main.AddComponent<MeshRenderer>();
		var coin = main.AddComponent<Coin>();
		coin.IsLetter = isLetter;
		// The Coin keeps the pickup's root so that it can refer to the whole pickup, not just
		// main.
		coin.main = root.transform;
		coin.burst = Particles("burst", main.transform, false);
		coin.burst.duration = 0.5f;
		if (isLetter) coin.letter = Label("letterLabel", main.transform);
		var trigger = Obj(triggerName, main.transform);
		var sphere = trigger.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.3f;
		// The trigger sphere under main is linked back to its Coin through a CoinCollider.
		trigger.AddComponent<CoinCollider>().coin = coin;
		return root.transform;
	}

	static void BuildGui(Camera cam, Player player)
	{
		// The GUI root sits at z 1000, while the camera sits at z 990.
		var gui = Obj("GUI", null, 0, 0, 1000);
		var manager = gui.AddComponent<GUIManager>();
		gui.AddComponent<ScreenCapture>();
		var ui = gui.transform;
		manager.font_abc = new TMP_FontAsset { name = "abc" };
		manager.font_ierogliph = new TMP_FontAsset { name = "ierogliph" };
		manager.bg = Obj("bg", ui).AddComponent<tk2dSprite>();
		// This read requires BuildPlayer to have run already.
		manager.avatar = player.avatar;

		BuildStartMenu(manager, ui, cam);
		BuildHud(manager, ui, player);
		BuildTutorial(manager, ui, player);

		var continuePopup = Hidden("continue", ui);
		var cont = continuePopup.AddComponent<ContinueBehaviour>();
		// The continue button targets its own popup.
		cont.btnContinue = Button("btnContinue", continuePopup.transform, "continueGame", continuePopup).gameObject;
		cont.label = Label("label", continuePopup.transform, "", "continue").gameObject;
		manager.continuePopup = cont;

		// This single popup is built first because the final screen, the daily bonus and the shop
		// all take it.
		var newBallPopup = BuildNewBallPopup(ui);
		BuildFinal(manager, ui, newBallPopup);
		BuildVideoPopup(manager, ui);
		BuildDailyBonus(manager, ui, newBallPopup);
		BuildShop(manager, ui, newBallPopup);
		BuildMinigame(manager, ui);
	}

	static void BuildStartMenu(GUIManager manager, Transform ui, Camera cam)
	{
		var menu = Obj("startMenu", ui);
		var view = menu.AddComponent<StartView>();
		var anim = menu.AddComponent<StartAnimation>();
		// The start button sends "hide" to the menu object, which holds StartView and
		// StartAnimation.
		var btnStart = Button("btnStart", menu.transform, "hide", menu, 0, -2).gameObject;
		var tapLabel = Obj("label", btnStart.transform);
		tapLabel.AddComponent<TextMeshPro>();
		var replaced = tapLabel.AddComponent<LocalizedReplacedLabel>();
		replaced.key = "tap_to_start";
		// The "chinese" child is handed to LocalizedReplacedLabel as the replacement for the tap
		// label.
		replaced.chineseReplacedText = Obj("chinese", tapLabel.transform).transform;

		var title = Obj("sprGameName", menu.transform, 0, 3).AddComponent<TitleBehaviour>();
		title.letters = Enumerable.Range(0, 4).Select(i =>
		{
			// The four letters sit at x = i - 1.5, that is -1.5, -0.5, 0.5 and 1.5. Each has a
			// 0.5-second clip "letterN" and a 1-second clip "letterNfull".
			var letter = Obj("letter" + i, title.transform, i - 1.5f, 0);
			letter.AddComponent<tk2dSprite>();
			var animator = letter.AddComponent<tk2dUISpriteAnimator>();
			animator.clips = new[] { new tk2dSpriteAnimationClip { name = "letter" + i, length = 0.5f }, new tk2dSpriteAnimationClip { name = "letter" + i + "full", length = 1 } };
			return animator;
		}).ToArray();

		// The shop button targets the GUIManager's object, not the menu.
		var btnShop = Button("btnShop", menu.transform, "openShop", manager.gameObject, -1.5f, -4).gameObject;
		var settings = Obj("settings", menu.transform, 1.5f, -4);
		settings.AddComponent<Settings>();
		// These three buttons have null targets, so each targets itself and carries its own state
		// component. The three below target the settings object.
		Button("btnSound", settings.transform, "changeSound", null, 0, 0).gameObject.AddComponent<SoundButton>().isSound = true;
		Button("btnVibro", settings.transform, "changeState", null, 0.8f, 0).gameObject.AddComponent<VibroButton>();
		Button("btnEffects", settings.transform, "changeState", null, 1.6f, 0).gameObject.AddComponent<EffectsButton>();
		Button("btnTrio", settings.transform, "openTrio", settings, 0, -0.8f);
		Button("btnTwitter", settings.transform, "openTwitter", settings, 0.8f, -0.8f);
		Button("btnNoAds", settings.transform, "buyNoads", settings, 1.6f, -0.8f).gameObject.AddComponent<NoAdsButton>();
		var coins = Label("lblCoins", menu.transform, "", null, 2, 4.5f);
		// The CrystalLabel points at the TextMeshPro on its own object.
		coins.gameObject.AddComponent<CrystalLabel>().text = coins;

		var credits = Obj("credits", menu.transform);
		var swipe = credits.AddComponent<SwipeBehaviour>();
		// The credits can be swiped between y 0 and y 3, using the camera above and a 4 by 4
		// collider.
		swipe.cam = cam;
		swipe.minYPos = 0;
		swipe.maxYPos = 3;
		credits.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
		var content = Obj("content", credits.transform);
		Label("studio", content.transform, "Example Studio");

		var update = Hidden("updatePopup", menu.transform);
		var popup = update.AddComponent<UpdatePopup>();
		popup.content = Obj("content", update.transform);
		Label("text", popup.content.transform, "", "update");
		// The close button sends "hide" to the update popup itself.
		Button("btnClose", update.transform, "hide", update, 0, -1);

		view.buttons = new[] { btnShop, settings };
		view.updatePopup = popup;
		anim.bg = manager.bg.gameObject;
		anim.btnSettings = settings;
		anim.btnShop = btnShop;
		anim.btnStart = btnStart;
		anim.title = title;
		manager.startView = view;
		manager.startAnimation = anim;
	}

	static void BuildHud(GUIManager manager, Transform ui, Player player)
	{
		// The score starts hidden, and the word label starts visible at (4.9, 3).
		var score = Hidden("lblScore", ui);
		score.AddComponent<ScoreLabel>().text = Label("text", score.transform);
		manager.lblScore = score;
		var word = Obj("lblWord", ui, 4.9f, 3);
		word.AddComponent<WordsBehaviour>().label = Label("word", word.transform);
		var pause = Hidden("lblPause", ui);
		Label("text", pause.transform, "", "pause");
		// The pause label is handed to the player rather than to the manager.
		player.lblPause = pause;
	}

	static void BuildTutorial(GUIManager manager, Transform ui, Player player)
	{
		var go = Hidden("tutorial", ui);
		var tutorial = go.AddComponent<TutorialBehaviour>();
		tutorial.player = player;
		tutorial.message = Hidden("message", go.transform);
		Label("text", tutorial.message.transform, "", "tutorial_help");
		tutorial.finalMessage = Hidden("finalMessage", go.transform);
		Label("text", tutorial.finalMessage.transform, "", "tutorial_final");
		// The play button sends "hideTutorial" to the tutorial object; both messages start hidden.
		Button("btnPlay", tutorial.finalMessage.transform, "hideTutorial", go);
		manager.tutorial = tutorial;
	}

	/// <summary>
	/// The final screen, the video popup and the daily bonus each get their own copy of this hidden
	/// coin effect, whose particles use unscaled time.
	/// </summary>
	static CoinAnimation CoinAnim(string name, Transform parent)
	{
		var go = Hidden(name, parent);
		var anim = go.AddComponent<CoinAnimation>();
		anim.particle = Particles("particle", go.transform, true);
		anim.lblCoins = Obj("lblCoins", go.transform);
		anim.coinsText = Label("text", anim.lblCoins.transform);
		return anim;
	}

	/// <summary>
	/// Middle buttons start hidden, each with a 20-frame clip whose JumpAnimation is disabled. Only
	/// pass label as true when a caller later looks up the "label" child, as btnVideo and
	/// btnFinalWord do; otherwise that lookup fails.
	/// </summary>
	static GameObject MiddleButton(string name, Transform parent, string message, GameObject target, bool label)
	{
		var btn = Button(name, parent, message, target).gameObject;
		btn.SetActive(false);
		Flash("clip", btn.transform, 20).gameObject.AddComponent<JumpAnimation>().enabled = false;
		if (label) Label("label", btn.transform);
		return btn;
	}

	static void BuildFinal(GUIManager manager, Transform ui, NewBallPopup newBallPopup)
	{
		var final = Hidden("final", ui);
		var view = final.AddComponent<FinalView>();
		var t = final.transform;
		view.new_ball_popup = newBallPopup.gameObject;
		view.imageGIF = Obj("gif", t).AddComponent<UnityEngine.UI.Image>();
		view.shareLocker = Hidden("shareLocker", t);

		// MinigameProgress is added before BestScoreBehaviour so its Start restores the star first.
		var score = Obj("score", t, 0, 2);
		// The star sits 1.5 below the score and carries the 101-frame star clip, the shine clip
		// and a hidden star button.
		var star = Obj("star", score.transform, 0, -1.5f);
		var progress = star.AddComponent<MinigameProgress>();
		star.AddComponent<PulseAnimation>().enabled = false;
		progress.starAnim = star.AddComponent<SwfClip>();
		progress.starAnim.clip = new SwfClipAsset { name = "star", frameCount = 101 };
		progress.shineAnim = Flash("shine", star.transform, 20);
		progress.btnStart = Button("btnStar", star.transform, "clickStar", star).gameObject;
		progress.btnStart.SetActive(false);
		Obj("Sprite0", progress.btnStart.transform);
		score.AddComponent<tk2dSprite>();
		var best = score.AddComponent<BestScoreBehaviour>();
		best.progress = progress;
		best.crown = Hidden("crown", score.transform);
		best.crown.AddComponent<tk2dSprite>();
		best.crown.AddComponent<tk2dSpriteAnimator>().clips = new[] { new tk2dSpriteAnimationClip { name = "crown", length = 1 } };
		best.lblScore = Label("lblScore", score.transform);
		// Best sits to the left at (-5, -1) and coins to the right at (5, -1), both relative to
		// the score.
		best.lblBest = Obj("lblBest", score.transform, -5, -1);
		best.lblBestText = Label("text", best.lblBest.transform);
		Label("title", best.lblBest.transform, "", "best");
		best.lblCoins = Obj("lblCoins", score.transform, 5, -1);
		best.lblCoinsText = Label("text", best.lblCoins.transform);
		best.lblCoinsText.gameObject.AddComponent<CrystalLabel>().text = best.lblCoinsText;

		var anim = CoinAnim("coinAnimation", t);
		// The share button has a null target, so it targets itself, where ShareButton is added. It
		// gets its own flash clip here.
		var share = Button("btnShare", t, "clickShare", null, 0, -5).gameObject;
		Flash("clip", share.transform, 20);
		share.AddComponent<PulseAnimation>().enabled = false;
		var shareButton = share.AddComponent<ShareButton>();
		shareButton.screen = Hidden("shareScreen", t);
		shareButton.screen.AddComponent<SpriteRenderer>();
		shareButton.preview = Hidden("sharePreview", t);
		shareButton.previewSprite = Obj("previewSprite", shareButton.preview.transform).AddComponent<SpriteRenderer>();
		// Closing the preview sends its message to the share button's object.
		Button("btnClose", shareButton.preview.transform, "closeSharingPreview", share, 0, -3);
		manager.shareButton = shareButton;

		var middleGo = Obj("middle", t);
		var middle = middleGo.AddComponent<MiddleButtons>();
		middle.animation = anim;
		middle.btnShare = shareButton;
		middle.btnVideo = MiddleButton("btnVideo", middleGo.transform, "showVideoAd", middleGo, true);
		var videoButton = middle.btnVideo.AddComponent<VideoAdButton>();
		// This Find relies on MiddleButton having been called with label true.
		videoButton.lblCoins = middle.btnVideo.transform.Find("label").gameObject;
		videoButton.arrow = Obj("arrow", middle.btnVideo.transform);
		middle.btnNewBall = MiddleButton("btnNewBall", middleGo.transform, "showNewBall", final, false);
		// This button has a null target, so it targets itself, where NextBallButton is added.
		middle.btnNextBall = MiddleButton("btnNextBall", middleGo.transform, "click", null, true);
		middle.btnNextBall.AddComponent<NextBallButton>();
		middle.btnFinalWord = MiddleButton("btnFinalWord", middleGo.transform, "collectWord", middleGo, true);
		var word = middle.btnFinalWord.AddComponent<FinalWordButton>();
		word.label = middle.btnFinalWord.transform.Find("label").GetComponent<TextMeshPro>();
		word.coins = Obj("coins", middle.btnFinalWord.transform);
		word.coins_off = Obj("coins_off", middle.btnFinalWord.transform);
		middle.btnTrio = Button("btnTrio", middleGo.transform, "openTrio", final).gameObject;
		middle.btnTrio.SetActive(false);
		middle.btnPrize = Button("btnPrize", middleGo.transform, "openPrize", final).gameObject;
		middle.btnPrize.SetActive(false);
		// Among the middle buttons, only the prize button gets a 3D BoxCollider of its own.
		middle.btnPrize.AddComponent<BoxCollider>();
		Obj("Sprite2", middle.btnPrize.transform);
		var gift = middle.btnPrize.AddComponent<GiftButton>();
		gift.anim = Flash("anim", middle.btnPrize.transform, 20).transform;
		gift.animOpen = Flash("animOpen", middle.btnPrize.transform, 20).transform;
		gift.animOpen.gameObject.AddComponent<JumpAnimation>().enabled = false;
		gift.lblTimer = Label("lblTimer", middle.btnPrize.transform);

		var newPrize = Hidden("newPrize", t);
		view.newPrize = newPrize.AddComponent<NewPrizeBehaviour>();
		view.newPrize.clip = Flash("clip", newPrize.transform, 20);
		// The three prize clips are named prize1 to prize3, and each has 20 frames.
		view.newPrize.assets = Enumerable.Range(1, 3).Select(i => new SwfClipAsset { name = "prize" + i, frameCount = 20 }).ToArray();
		// Label gets no key here; the LocalizedLabel is added separately and its key is not set in
		// this file.
		view.newPrize.lblTitle = Label("title", newPrize.transform).gameObject.AddComponent<LocalizedLabel>();
		Button("btnGetPrize", newPrize.transform, "getNewPrize", final, 0, -1);

		view.prize_popup = BuildPrizePopup(t, view);
		// Replay sends "hide" to the final screen and is marked as the Android back button.
		view.btnStart = Button("btnReplay", t, "hide", final, 0, -3).transform;
		view.btnStart.gameObject.AddComponent<AndroidBackButton>();
		// The array holds shop, share and trio, in that order. Share already got its clip at
		// creation, so only indices 0 and 2 get one below.
		view.buttons = new[] { Button("btnShop", t, "openShop", final, -2, -5).gameObject, share, Button("btnTrio", t, "openTrio", final, 2, -5).gameObject };
		Flash("clip", view.buttons[0].transform, 20);
		Flash("clip", view.buttons[2].transform, 20);
		manager.final_popup = view;
	}

	static GameObject BuildPrizePopup(Transform parent, FinalView final)
	{
		var go = Hidden("prize", parent);
		var popup = go.AddComponent<PrizePopup>();
		popup.finalPopup = final;
		popup.bg = Obj("bg", go.transform);
		var list = Obj("list", go.transform).AddComponent<PrizeList>();
		// The list has seven cells, each with an icon, a back sprite and a label inside a labelbg
		// object.
		list.prizecell = Enumerable.Range(0, 7).Select(i =>
		{
			var cell = Obj("cell" + i, list.transform);
			var prizeCell = cell.AddComponent<PrizeCell>();
			prizeCell.icon = Obj("icon", cell.transform).AddComponent<tk2dSprite>();
			prizeCell.back = Obj("back", cell.transform).AddComponent<tk2dSprite>();
			prizeCell.label = Label("label", Obj("labelbg", cell.transform).transform);
			return cell.transform;
		}).ToArray();
		popup.prizeList = list;
		popup.btnPrize = Button("btnPrize", go.transform, "openPrize", go).gameObject;
		popup.btnPrize.SetActive(false);
		popup.particle = Particles("particle", go.transform, true);
		popup.lblCoins = Hidden("lblCoins", go.transform);
		Label("text", popup.lblCoins.transform);
		return go;
	}

	static NewBallPopup BuildNewBallPopup(Transform ui)
	{
		var go = Hidden("newBallPopup", ui);
		var popup = go.AddComponent<NewBallPopup>();
		// The close button has an empty message and a null target, and it starts hidden.
		popup.btnNewBall = Button("btnClose", go.transform, "", null, 0, -4).transform;
		popup.btnNewBall.gameObject.SetActive(false);
		popup.card = Obj("card", go.transform);
		popup.card.AddComponent<tk2dSprite>();
		// The card clip has 30 frames, matching the card assets made in Catalog.
		Flash("card", popup.card.transform, 30);
		Obj("staticcard", popup.card.transform).AddComponent<tk2dSprite>();
		Obj("staticcardgrey", popup.card.transform).AddComponent<tk2dSprite>();
		popup.key = Obj("key", go.transform);
		var ball = Hidden("newBall", go.transform).AddComponent<NewBallBehaviour>();
		ball.ball = Obj("ball", ball.transform);
		ball.ball.AddComponent<MeshRenderer>();
		ball.particles = Particles("particles", ball.transform, true);
		popup.ball = ball;
		popup.bgAnim = Obj("bgAnim", go.transform).AddComponent<SpriteRenderer>();
		Label("title", go.transform, "", "new_ball", 0, 4);
		return popup;
	}

	static void BuildVideoPopup(GUIManager manager, Transform ui)
	{
		var go = Hidden("video", ui);
		var popup = go.AddComponent<VideoAdBehaviour>();
		popup.content = Obj("content", go.transform);
		Label("text", popup.content.transform, "", "watch_video");
		popup.lblReward = Label("lblReward", popup.content.transform, "", null, 0, -1);
		// Yes and no both target the popup's object.
		popup.btnYes = Button("btnYes", popup.content.transform, "showAd", go, -1, -2);
		popup.btnNo = Button("btnNo", popup.content.transform, "close", go, 1, -2);
		popup.animation = CoinAnim("coinAnimation", go.transform);
		manager.videoAdPopup = popup;
	}

	static void BuildDailyBonus(GUIManager manager, Transform ui, NewBallPopup newBallPopup)
	{
		var go = Hidden("daily", ui);
		var daily = go.AddComponent<DailyBonusBehaviour>();
		daily.newballPopup = newBallPopup;
		daily.coinAnim = CoinAnim("coinAnimation", go.transform);
		daily.bonuses = Obj("bonuses", go.transform);
		// One cell is made per REWARD entry, laid out four to a row: x = i % 4 * 1.8 - 2.7, and y
		// is 1 for the first four and -1 after. For example, i = 0 is at (-2.7, 1), i = 3 at (2.7,
		// 1), i = 4 at (-2.7, -1) and i = 6 at (0.9, -1).
		for (int i = 0; i < DailyBonusManager.REWARD.Length; i++)
		{
			var day = Obj("day" + i, daily.bonuses.transform, i % 4 * 1.8f - 2.7f, i < 4 ? 1 : -1);
			var bonus = day.AddComponent<BonusBehaviour>();
			bonus.dayNum = i;
			bonus.sprOn = Obj("on", day.transform);
			bonus.sprOn.AddComponent<tk2dSprite>();
			bonus.sprOff = Obj("off", day.transform);
			bonus.sprCheck = Obj("check", day.transform);
			bonus.sprOver = Obj("over", day.transform);
			bonus.sprBall = Obj("ball", day.transform);
			bonus.sprCoins = Obj("coins", day.transform);
			bonus.lblDay = Label("lblDay", day.transform);
			bonus.lblAmount = Label("lblAmount", day.transform);
		}
		daily.btnCollect = Button("btnCollect", go.transform, "collectBonus", go, 0, -3).gameObject;
		Label("label", daily.btnCollect.transform, "", "collect");
		// The 200-frame sun clip is set to play automatically.
		var sun = Flash("sun", go.transform, 200);
		sun.autoPlay = true;
		sun.gameObject.AddComponent<DailyAnimationBehaviour>();
		daily.sunAnim = sun.gameObject;
		daily.particles = Particles("particles", go.transform, true).gameObject;
		daily.arrows = Obj("arrows", go.transform);
		Label("title", go.transform, "", "daily_bonus", 0, 4);
		manager.dailybonus_popup = daily;
	}

	static void BuildShop(GUIManager manager, Transform ui, NewBallPopup newBallPopup)
	{
		var go = Hidden("shop", ui);
		var shop = go.AddComponent<ShopView>();
		go.AddComponent<SwipeControl>();
		var t = go.transform;
		Obj("content", t);
		Button("btnOpenAll", t, "openAll", go, 3, 5);
		shop.new_ball_popup = newBallPopup.gameObject;
		// The shop's card template is made under a hidden "prefabs" object.
		shop.character = Card(Hidden("prefabs", t).transform);
		// Select, like, insta, video and lblDailyReward all share the position (0, -3).
		shop.btnSelect = Button("btnSelect", t, "selectBall", go, 0, -3).transform;
		Label("label", shop.btnSelect, "", "select");
		shop.btnLike = Button("btnLike", t, "openFacebook", go, 0, -3).transform;
		shop.btnInsta = Button("btnInsta", t, "openInstagram", go, 0, -3).transform;
		// This button has a null target, so it targets itself, where BallForVideoButton is added.
		shop.btnVideo = Button("btnVideo", t, "clickAd", null, 0, -3).transform;
		var forVideo = shop.btnVideo.gameObject.AddComponent<BallForVideoButton>();
		forVideo.count = Label("count", shop.btnVideo);
		forVideo.noAdsMessage = Hidden("noAdsMessage", t, 0, -2);
		Label("text", forVideo.noAdsMessage.transform, "", "no_ads");
		shop.lblDailyReward = Obj("lblDailyReward", t, 0, -3);
		Label("text", shop.lblDailyReward.transform, "", "daily_bonus");
		shop.particle = Particles("particle", t, true);
		shop.lblBalls = Label("lblBalls", t, "", null, 0, 4);
		manager.shop = shop;
	}

	/// <summary>The shop's card of one ball.</summary>
	static Transform Card(Transform parent)
	{
		var card = Obj("character", parent);
		var view = card.AddComponent<CharacterView>();
		// The card keeps its own "random" material, separate from the catalog's ball materials.
		view.rndMaterial = new Material { name = "random" };
		view.bg = Obj("bg", card.transform);
		view.bg.AddComponent<tk2dSprite>();
		view.bg.AddComponent<ColorAnimation>().enabled = false;
		view.rndBg = Hidden("rndBg", card.transform);
		view.bggrey = Obj("bggrey", card.transform);
		view.bggrey.AddComponent<tk2dSprite>();
		view.bggrey.AddComponent<tk2dButton>();
		view.sprGrey = Obj("grey", card.transform).AddComponent<tk2dSprite>();
		view.sprGrey.gameObject.AddComponent<MeshRenderer>();
		view.sprStaticImage = Obj("static", card.transform).AddComponent<tk2dSprite>();
		view.sphera = Obj("sphere", card.transform).AddComponent<MeshRenderer>();
		view.clip = Flash("clip", card.transform, 30);
		// LocalizedLabel is added without a key, since Label got none.
		view.lblName = Label("name", card.transform, "", null, 0, -2).gameObject.AddComponent<LocalizedLabel>();
		view.lblCost = Label("label", Obj("cost", card.transform, 0, -3).transform);
		return card.transform;
	}

	static void BuildMinigame(GUIManager manager, Transform ui)
	{
		var go = Hidden("minigame", ui);
		var timer = go.AddComponent<MinigameTimer>();
		timer.lblTitle = Obj("lblTitle", go.transform);
		Label("text", timer.lblTitle.transform, "", "bonus_round");
		timer.lblTimer = Obj("lblTimer", go.transform);
		Label("TextMeshPro", timer.lblTimer.transform);
		timer.txtTimerField = Label("txtTimerField", go.transform, "", null, 0, 1);
		timer.lblCoins = Hidden("lblCoins", go.transform);
		Label("text", timer.lblCoins.transform);
		// Replay sends "restartScene" to the GUIManager's object; the button starts hidden.
		timer.btnStart = Button("btnReplay", go.transform, "restartScene", manager.gameObject, 0, -3).gameObject;
		timer.btnStart.SetActive(false);
		manager.minigameTimer = timer;
	}
}
