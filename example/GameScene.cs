// The host's part: builds level 0 (the main scene) and level 1 (the restarted level) in code, as
// Unity's scene files would, with the inspector's wiring, and registers both with the engine stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// The same point goes to MenuBgScroller and MenuAnimationScript as touchPos, each with delta
	/// 2, and Program touches it to start a run, so moving it here moves all three together.
	/// </summary>
	public static readonly Vector2 StartZone = new Vector2(0, -7);

	/// <summary>Fresh state for a new session or test, with both levels registered.</summary>
	public static void Reset()
	{
		// Hands over the assembly that contains AppSettings before either level is registered;
		// Program calls this before Host.LoadLevel(0).
		Host.Reset(typeof(AppSettings).Assembly);
		// Each level is registered as a builder, not as built objects, so every load runs Build
		// again and gets fresh objects; level 1 differs only where restarted is tested.
		Host.Register(0, () => Build(false));
		Host.Register(1, () => Build(true));
	}

	/// <summary>Any object of the scene by name, active or not.</summary>
	public static GameObject Find(string name) { return Host.Objects.First(o => o.name == name); }

	/// <summary>
	/// Goes through Find, so a missing name throws from First (InvalidOperationException). With
	/// duplicate names such as Shadow, Hit or Trigger, the first in Host.Objects wins, so only
	/// unique names give a dependable result.
	/// </summary>
	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	public static GameObject[] ActiveOpponents()
	{
		// Pool templates are made inactive and so are never counted; only pooled clones that are
		// currently active in the hierarchy are.
		return Host.Objects.Where(o => o.GetComponent<OpponentControllScript>() != null && o.activeInHierarchy).ToArray();
	}

	/// <summary>Touches just ahead of the player up the pitch until a try is scored.</summary>
	public static void ScoreTry()
	{
		// At most 120 steps, stopping as soon as PlayerHitScript sets IsTouchdown. The touch is
		// re-aimed each step at 4 units above the player's current position, so it keeps pulling
		// him up the pitch as he moves.
		for (int i = 0; i < 120 && !AppSettings.IsTouchdown; i++)
		{
			Host.TouchWorld(AppSettings.PlayerObject.transform.position + new Vector3(0, 4, 0));
			Host.Step();
		}
		// Released even when no try came within 120 steps, so later steps are not still steered.
		Host.Release();
	}

	/// <summary>Holds the player up the pitch, in the opponents' reach, until one tackles him.</summary>
	public static void Tackle()
	{
		// One fixed touch is held for the whole loop. The loop ends when PlayerHitScript
		// deactivates the player on an opponent's contact, or after 900 steps.
		Host.TouchWorld(new Vector2(0, 5));
		for (int i = 0; i < 900 && AppSettings.PlayerObject.activeSelf; i++) Host.Step();
		Host.Release();
	}

	/// <summary>
	/// With ui, the RectTransform is given at construction, as UI objects need. Parenting comes
	/// before SetActive, so active false gives inactive templates and hidden panels.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, bool ui = false)
	{
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Also forces z to 0, keeping the object on the 2D plane.
	/// </summary>
	static GameObject At(GameObject go, float x, float y)
	{
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static AudioSource Sound(string name, GameObject parent) { return Make(name, parent).AddComponent<AudioSource>(); }

	/// <summary>
	/// A 4 by 4 texture with a centred pivot; the name is the only thing that tells these sprites
	/// apart.
	/// </summary>
	static Sprite BlankSprite(string name)
	{
		Texture2D t = new Texture2D(4, 4) { name = name };
		return Sprite.Create(t, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
	}

	static Button MakeButton(string name, GameObject parent, bool active = true)
	{
		GameObject go = Make(name, parent, active, true);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	static Text MakeText(string name, GameObject parent)
	{
		return Make(name, parent, true, true).AddComponent<Text>();
	}

	/// <summary>
	/// Templates are inactive and unparented here; Build parents them under PlayerTypes, and
	/// PlayerSpawnerScript clones the chosen one.
	/// </summary>
	static GameObject PlayerType(string name, bool restarted)
	{
		GameObject p = Make(name, null, false);
		p.tag = "Player";
		Animator a = p.AddComponent<Animator>();
		Host.SetStates(a, "StartRun", "PlayerRunAnimation");
		PlayerControllerScript pc = p.AddComponent<PlayerControllerScript>();
		pc.speed = 6;
		pc.shiftTouch = new Vector2(0, 3);
		p.AddComponent<Invincibility>().blinking = restarted;
		p.AddComponent<SpriteRenderer>();
		// Child order matters: Body is 0, Shadow is 1 and Hit is 2, and Build fetches the hit box
		// with GetChild(2) to attach PlayerHitScript.
		Make("Body", p);
		Make("Shadow", p);
		GameObject hit = Make("Hit", p);
		// The hit box carries the Player tag too, not only the root.
		hit.tag = "Player";
		CircleCollider2D c = hit.AddComponent<CircleCollider2D>();
		c.radius = 0.6f;
		// In level 1 the hit collider starts disabled and Invincibility.blinking is on. A disabled
		// collider gets no trigger callbacks, so neither tackles nor tries reach PlayerHitScript
		// until the collider is enabled again.
		c.enabled = !restarted;
		hit.AddComponent<GizmosColliders2DScript>();
		return p;
	}

	/// <summary>
	/// The root holds a 0.5 body collider tagged Opponent, while the untagged Trigger child has a
	/// wider 1.5 collider for OpponentJumpScript. PlayerHitScript tackles only on the Opponent tag,
	/// so only body contact tackles.
	/// </summary>
	static GameObject OpponentType(string name, bool big, GameObject pitch)
	{
		GameObject o = Make(name, null, false);
		o.tag = "Opponent";
		OpponentControllScript oc = o.AddComponent<OpponentControllScript>();
		Animator a = o.AddComponent<Animator>();
		Host.SetStates(a, "Jump", "Jump");
		// Big opponents are slower: 2.5 against 3.5 for small ones.
		oc.speed = big ? 2.5f : 3.5f;
		oc.animator = a;
		oc.background = pitch;
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<IsOpponentBig>().isBig = big;
		o.AddComponent<CircleCollider2D>().radius = 0.5f;
		GameObject shadow = Make("Shadow", o);
		GameObject trigger = Make("Trigger", o);
		trigger.AddComponent<CircleCollider2D>().radius = 1.5f;
		OpponentJumpScript j = trigger.AddComponent<OpponentJumpScript>();
		j.shadow = shadow;
		j.opponentAnimator = a;
		j.controlScript = oc;
		j.isBig = big;
		return o;
	}

	/// <summary>
	/// Builds every object of one level. restarted adds LevelRestarted, HoldToPlayRestarted and the
	/// in-game fade-in, and switches the player templates to level 1's settings.
	/// </summary>
	static void Build(bool restarted)
	{
		if (restarted)
		{
			Make("LevelRestarted").AddComponent<LevelRestartedScritpt>();
			Make("HoldToPlayRestarted").AddComponent<HoldToPlayRestarted>();
		}

		GameObject cam = Make("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 10;
		cam.AddComponent<Animator>();
		cam.AddComponent<GizmosCameraScript>();

		Make("Music").AddComponent<AudioSource>();
		GameObject sm = Make("SoundManager");
		SoundManagerScript sound = sm.AddComponent<SoundManagerScript>();
		sound.crowd = Sound("Crowd", sm);
		sound.crowdAction = Sound("CrowdAction", sm);
		sound.buttonClick = Sound("ButtonClick", sm);
		sound.trumpet = Sound("Trumpet", sm);
		sound.whistle = Sound("Whistle", sm);

		GameObject types = Make("PlayerTypes");
		// There are 22 entries: index 20 is UnlockAll, 21 is Random and the rest are Team0 to
		// Team19 (index 5 gives Team5), matching PlayerSpawnerScript.pooledTypes and
		// SkinsUnlockChecker.isNew.
		GameObject[] players = new GameObject[22];
		for (int i = 0; i < 22; i++)
		{
			players[i] = PlayerType(i == 20 ? "UnlockAll" : i == 21 ? "Random" : "Team" + i, restarted);
			players[i].transform.parent = types.transform;
		}
		// PlayerHitScript's NextTry puts the player back at this position, (0, -4), after each
		// try.
		PlayerSpawnerScript spawner = At(Make("PlayerSpawner"), 0, -4).AddComponent<PlayerSpawnerScript>();
		spawner.pooledTypes = players;

		// This is the grid origin for BackgroundSizeScript with 2 by 2 cells. Column c, row r lies
		// at (-7 + 2c, 12 + 2r), so GetPosition(3, 2) is (-1, 16), and columns 0 to 7 span x from
		// -7 to 7.
		GameObject pitch = At(Make("Pitch"), -7, 12);
		BackgroundSizeScript grid = pitch.AddComponent<BackgroundSizeScript>();
		// Eight types each, one per pool of EnemyPoolerScript. Small and big go to separate
		// poolers, since EnemyBigPoolerScript keeps its own static current.
		GameObject[] small = new GameObject[8], big = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			small[i] = OpponentType("Opponent" + i, false, pitch);
			big[i] = OpponentType("BigOpponent" + i, true, pitch);
		}
		Make("EnemyPooler").AddComponent<EnemyPoolerScript>().pooledTypes = small;
		Make("EnemyBigPooler").AddComponent<EnemyBigPoolerScript>().pooledTypes = big;
		OpponentSpawnScript spawn = Make("OpponentSpawner").AddComponent<OpponentSpawnScript>();
		spawn.sizeScript = grid;
		// Only the small types are handed to the spawner itself.
		spawn.Enemies = small;

		GameObject fight = At(Make("Fight"), 0, -4);
		// The 14 by 2 box at (0, 9) covers x from -7 to 7 and y from 8 to 10. PlayerHitScript
		// matches this exact object, not a tag, to score a try.
		GameObject zone = At(Make("TouchdownZone"), 0, 9);
		zone.AddComponent<TouchdownDistanceCrowdActionScript>();
		zone.AddComponent<BoxCollider2D>().size = new Vector2(14, 2);
		zone.AddComponent<GizmosColliders2DScript>();
		Make("IgnoreCollision").AddComponent<IgnoreCollisionScript>();

		GameObject menuBg = Make("MenuBackground");
		menuBg.AddComponent<SpriteRenderer>();
		MenuBgScroller scroller = menuBg.AddComponent<MenuBgScroller>();
		scroller.touchPos = StartZone;
		scroller.delta = 2;
		scroller.speed = 0.002f;

		// The try counter, its pause bar and the pause.
		GameObject counter = Make("UICameraCounter", null, true, true);
		// Program reads this SpriteFont's text as the try counter.
		counter.AddComponent<SpriteFont>();
		counter.AddComponent<TouchdownCounterUpdateScript>();
		counter.AddComponent<TouchdownCameraGameOverScript>();
		counter.AddComponent<InfoUpdateScript>();
		GameObject pauseCounter = Make("PauseCounter", counter, true, true);
		GameObject bar = Make("PauseBar", pauseCounter, true, true);
		bar.AddComponent<Image>();
		bar.AddComponent<PauseCounterAnimationScript>();
		bar.AddComponent<MovePauseBar>();
		HideShowScore hideShow = Make("ScoreHolder").AddComponent<HideShowScore>();
		hideShow.uiCameraCounter = counter;
		hideShow.score = Make("Score");
		GameObject pause = Make("Pause");
		pause.AddComponent<GUITexture>();
		pause.AddComponent<PauseTimerScript>().touchdownCounter = counter;
		GameObject fade = Make("Fade");
		// Starts as black at 0.6 alpha; SceneFadeInOutScript.FadeOut lerps it toward clear.
		fade.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.6f);
		fade.AddComponent<SceneFadeInOutScript>();

		// The main menu.
		GameObject menu = Make("MainMenuCanvas", null, true, true);
		Animator menuAnimator = menu.AddComponent<Animator>();
		MenuAnimationScript menuAnim = menu.AddComponent<MenuAnimationScript>();
		menuAnim.hideMenu = menuAnimator;
		menuAnim.touchPos = StartZone;
		menuAnim.delta = 2;
		LoadingScript loading = menu.AddComponent<LoadingScript>();
		// Loading starts shown and HoldToPlay starts hidden.
		loading.Loading = Make("Loading", menu, true, true);
		loading.HoldToPlay = Make("HoldToPlay", menu, false, true);
		GameObject tutorial = Make("Tutorial", menu, true, true);
		tutorial.AddComponent<TutorialDelay>().handObject = Make("TutorialHand", tutorial, false, true);
		Make("Logo", menu, true, true).AddComponent<TweenLogo>();
		Make("Gift", menu, true, true).AddComponent<TweenGift>();
		GameObject newSkinButton = Make("NewSkinButton", menu, true, true);
		newSkinButton.AddComponent<NewSkinMenuButton>().newSprite = Make("NewSkinBadge", newSkinButton, false, true);
		MakeButton("MoreGamesButton", menu).gameObject.AddComponent<MGTextureUpdater>();
		// Made here but wired later to NoInternetError, which also needs the game-over screen
		// built below.
		GameObject menuInternetError = Make("InternetErrorPopUp", menu, false, true);

		// The team shop.
		GameObject skin = Make("SkinCanvas", null, true, true);
		SkinsUnlockChecker checker = skin.AddComponent<SkinsUnlockChecker>();
		SocialController social = skin.AddComponent<SocialController>();
		CheckInternetConnection internet = skin.AddComponent<CheckInternetConnection>();
		GameObject restorePopUp = Make("RestorePopUp", skin, false, true);
		RestorePopUp restore = restorePopUp.AddComponent<RestorePopUp>();
		ShopControllerScript shop = skin.AddComponent<ShopControllerScript>();
		shop.skinChecker = checker;
		shop.back = MakeButton("Back", skin);
		shop.foreward = MakeButton("Forward", skin);
		shop.newSkinOnButton = Make("NewSkinOnButton", shop.foreward.gameObject, false, true);
		shop.unlock = MakeButton("Unlock", skin);
		shop.select = Make("Select", skin, true, true);
		shop.selectText = MakeText("SelectText", shop.select);
		shop.selectSprite = BlankSprite("select");
		shop.selectLocked = Make("SelectLocked", skin, false, true);
		shop.like = Make("Like", skin, false, true);
		shop.newSkin = Make("NewSkin", skin, false, true);
		shop.restoreFlag = Make("RestoreFlag", skin, false, true);
		shop.restorePopUp = restorePopUp;
		shop.total = MakeText("Total", skin);
		shop.best = MakeText("Best", skin);
		shop.infoText = MakeText("Info", skin);
		shop.nameText = MakeText("Name", skin);
		shop.nameText.gameObject.AddComponent<LetterSpacing>();
		shop.spawnerScript = spawner;
		shop.socialController = social;
		shop.internetConnection = internet;
		shop.likeError = Make("LikeError", skin, false, true);

		// Both start hidden; MenuManagerScript gets them along with the other canvases below.
		GameObject iapLoading = Make("LoadingIAPCanvas", null, false, true);
		GameObject gameOver = Make("GameOverCanvas", null, false, true);
		MenuManagerScript manager = Make("MenuManager").AddComponent<MenuManagerScript>();
		manager.loadingIAPCanvas = iapLoading;
		manager.mainMenuCanvas = menu;
		manager.gameOverCanvas = gameOver;
		manager.skinCanvas = skin;
		manager.tutorialAnim = tutorial;
		manager.skinChecker = checker;
		manager.playerSpawner = spawner;
		// shopPanel and skinCanvas both point at SkinCanvas.
		manager.shopPanel = skin;
		manager.newSkinsMenuButton = newSkinButton.GetComponent<NewSkinMenuButton>();

		// Parented under SkinCanvas. Its texts live in RestorePopUp, so that pop-up must exist
		// first.
		UnibillRugby purchases = Make("Purchases", skin).AddComponent<UnibillRugby>();
		purchases.menuManager = manager;
		purchases.restoreErrorText = MakeText("RestoreErrorText", restorePopUp);
		purchases.restoreButtonText = MakeText("RestoreButtonText", restorePopUp);
		purchases.restorePopUp = restore;

		// The tackled screen.
		GameObject tackled = Make("TackledCanvas", null, false, true);
		GameObject gameOverCamera = Make("GameOverCamera", null, false);
		// One retry error object is shared by the counter and the retry buttons.
		GameObject retryError = Make("RetryError", tackled, false, true);
		TackledCounterUpdateScript tackledCounter = MakeText("TackledCounter", tackled).gameObject.AddComponent<TackledCounterUpdateScript>();
		tackledCounter.gameOverCamera = gameOverCamera;
		tackledCounter.retryError = retryError;
		tackledCounter.countdown = Sound("Countdown", tackled);
		tackledCounter.fade = Make("TackledFade", tackled).AddComponent<SpriteRenderer>();
		TackleRetryButton2 retry = Make("RetryButtons", tackled, true, true).AddComponent<TackleRetryButton2>();
		retry.retryAd = MakeButton("RetryAd", tackled).gameObject;
		retry.retryFree = MakeButton("RetryFree", tackled).gameObject;
		retry.retryError = retryError;
		retry.adsController = Make("Ads", tackled).AddComponent<AdsController>();
		retry.tackledCounter = tackledCounter;
		// Wired after the tackled screen exists, because PlayerHitScript needs the zone, Fight,
		// the tackled canvas and the spawner. The templates get it, so every clone the spawner
		// makes carries the same wiring.
		foreach (GameObject p in players)
		{
			// Index 2 is Hit because of PlayerType's child order; reordering those children would
			// attach the script to Body or Shadow.
			PlayerHitScript hit = p.transform.GetChild(2).gameObject.AddComponent<PlayerHitScript>();
			hit.touchdownZone = zone;
			hit.fightAnimation = fight;
			hit.tackledCanvas = tackled;
			hit.playerSpawner = spawner.transform;
		}

		// The game-over screen.
		TweenGameOver tweens = gameOver.AddComponent<TweenGameOver>();
		// The cast holds because Make with ui creates the object with a RectTransform; every part
		// is active under the hidden game-over canvas.
		Func<string, RectTransform> part = n => (RectTransform)Make(n, gameOver, true, true).transform;
		tweens.scorePanel = part("ScorePanel");
		tweens.skinButton = part("SkinButton");
		tweens.leaderboardButtonAndroid = part("LeaderboardButtonAndroid");
		tweens.leaderboardButtonIOS = part("LeaderboardButtonIOS");
		tweens.playButton = part("PlayButton");
		tweens.removeAds = part("RemoveAds");
		tweens.fbFlag = part("FacebookFlag");
		tweens.tweetFlag = part("TweetFlag");
		tweens.shareFlagAndroid = part("ShareFlagAndroid");
		tweens.shareFlagIOS = part("ShareFlagIOS");
		tweens.cherryPick = part("CherryPick");
		tweens.playButton.gameObject.AddComponent<TweenPulse>();
		Make("Light", gameOver, true, true).AddComponent<TweenPulseLight>();
		LeaderboardButtonImage leaderboard = tweens.leaderboardButtonAndroid.gameObject.AddComponent<LeaderboardButtonImage>();
		// The Image goes on the Android leaderboard button, which also holds
		// LeaderboardButtonImage.
		leaderboard.image = tweens.leaderboardButtonAndroid.gameObject.AddComponent<Image>();
		leaderboard.ios = BlankSprite("ios");
		leaderboard.google = BlankSprite("google");
		ShareFaceTweetRate share = gameOver.AddComponent<ShareFaceTweetRate>();
		share.internetConnection = internet;
		share.ratePopUp = Make("RatePopUp", gameOver, false, true);
		share.ratePopUp.AddComponent<Image>();
		share.androidShare = tweens.shareFlagAndroid.gameObject;
		share.iOSShare = tweens.shareFlagIOS.gameObject;
		Make("RestartPanel", gameOver, true, true).AddComponent<TweenAway>();
		gameOver.AddComponent<ShowBuyErrorPopUp>().errorObject = Make("BuyErrorPopUp", gameOver, true, true);
		// Lives under the main menu yet gets both pop-ups, the menu's and the game-over screen's.
		NoInternetError noInternet = Make("NoInternet", menu, true, true).AddComponent<NoInternetError>();
		noInternet.internetErrorPopUp = menuInternetError;
		noInternet.internetErrorPopUpGameOver = Make("InternetErrorPopUpGameOver", gameOver, false, true);

		if (restarted)
		{
			// Level 1 only: a clear overlay whose script is given black, the camera and the menu's
			// animation script.
			GameObject fadeIn = Make("StartInGameFadeIn");
			fadeIn.AddComponent<SpriteRenderer>().color = Color.clear;
			StartInGameFadeInScript startIn = fadeIn.AddComponent<StartInGameFadeInScript>();
			startIn.black = Color.black;
			startIn.camera = cam;
			startIn.menuAnimStart = menuAnim;
		}
	}
}
