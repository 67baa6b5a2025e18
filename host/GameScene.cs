// Stand-in for the game's Unity scenes (the scene files are not here): builds their objects in code
// from the scripts' inspector fields, with blank placeholder art.
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Builds one named object under parent, or at the scene root when parent is null, placed at
	/// (x, y, z) in the parent's space. When visible is true it also gets a MeshRenderer and a
	/// MeshFilter with no mesh assigned. Any caller that reads .renderer later, such as the ground
	/// and the sky below, needs visible left true.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool visible = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so the position is read in the parent's space.
		// With no parent, local and world position are the same.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		if (visible)
		{
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MeshFilter>();
		}
		return go;
	}

	// Only what the scripts register for taps gets a box collider, flat like one fitted to a quad's
	// mesh, so a thick box never reaches in front of the buttons nearer the camera.
	static GameObject Button(string name, Transform parent, float z = 0)
	{
		GameObject go = Make(name, parent, 0, 0, z);
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0);
		return go;
	}

	/// <summary>
	/// A box collider is 1×1×1 by default, so scaling the transform to size makes the collider
	/// exactly size in the parent's space. Center is the middle of the box: center y −0.5 with size
	/// y 1 puts the top face at y 0. Visible defaults to false, so most boxes are colliders only.
	/// </summary>
	static GameObject Box(string name, Transform parent, Vector3 center, Vector3 size, bool trigger, bool visible = false)
	{
		GameObject go = Make(name, parent, center.x, center.y, center.z, visible);
		go.transform.localScale = size;
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	static TextMesh Text(string name, Transform parent)
	{
		// Make is called with visible false, so it adds no MeshFilter or MeshRenderer of its own
		// before the TextMesh goes on.
		return Make(name, parent, 0, 0, 0, false).AddComponent<TextMesh>();
	}

	static ParticleSystem Particles(string name, Transform parent)
	{
		return Make(name, parent, 0, 0, 0, false).AddComponent<ParticleSystem>();
	}

	static Texture2D Blank(string name)
	{
		// Every texture is 1×1 and they differ only by name, so the name is the only way to tell
		// which slot a texture was made for.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// The lookup is by name only. "Text Sort" and "Text" are each fetched twice below, once for
	/// each script that takes them.
	/// </summary>
	static Shader S(string name) { return Shader.Find(name); }

	public static void Build()
	{
		// Camera, with everything the scripts place at (0, 0, depth) hanging under it.
		GameObject cameraObject = Make("Main Camera", null, 0, 0, -10, false);
		// Unity's Camera.main looks up this tag.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<AudioListener>();
		cameraObject.AddComponent<cameraController>();
		Transform cam = cameraObject.transform;

		// Most controllers share this one invisible root object. Their scene objects are built
		// separately and wired in through inspector fields.
		GameObject game = Make("gameController", null, 0, 0, 0, false);
		game.AddComponent<touchTracker>();
		coreController core = game.AddComponent<coreController>();

		// GUI
		guiController gui = game.AddComponent<guiController>();
		// guiTop is an invisible grouping node. The HUD icons, the toggles and the scoreboard hang
		// under it, so moving it carries all of them.
		Transform guiTop = Make("guiTopLevel", cam, 0, 0, 0, false).transform;
		gui._guiTopLevel = guiTop.gameObject;
		// backingFlag and fadeFlag go straight under the camera, not under guiTop, so they are not
		// carried with guiTop.
		gui._backingFlag = Button("backingFlag", cam);
		gui._fadeFlag = Make("fadeFlag", cam);
		gui._pipeCounterGeom = Make("pipeCounter", guiTop, 0, 0, 0, false);
		// The pipe counter text is a field of coreController, not guiController, even though it
		// hangs under the GUI's counter object.
		core._tmpCounter = Text("counterText", gui._pipeCounterGeom.transform);
		gui._muteGui = Make("muteToggle", guiTop, 0, 0, 0, false);
		gui._muteGui.AddComponent<flipButtonController>();
		// Each flip toggle has two tap targets on the same spot. The A side sits at local z 0.01
		// and the B side at −0.01, so B is the one nearer the camera at z −10.
		gui._buttonTriggerAvol = Button("unmuteButton", gui._muteGui.transform, 0.01f);
		gui._buttonTriggerBvol = Button("muteButton", gui._muteGui.transform, -0.01f);
		gui._pauseInfoGui = Make("pauseInfoToggle", guiTop, 0, 0, 0, false);
		gui._pauseInfoGui.AddComponent<flipButtonController>();
		gui._buttonTriggerAinfoPause = Button("infoButton", gui._pauseInfoGui.transform, 0.01f);
		gui._buttonTriggerBinfoPause = Button("pauseButton", gui._pauseInfoGui.transform, -0.01f);
		// These four sides are squashed to a depth of 0.01. Their colliders are already flat from
		// Button.
		foreach (GameObject side in new[] { gui._buttonTriggerAvol, gui._buttonTriggerBvol, gui._buttonTriggerAinfoPause, gui._buttonTriggerBinfoPause })
			side.transform.localScale = new Vector3(1, 1, 0.01f);
		gui._tapGraphic = Make("tapGraphic", guiTop);
		gui._itemButton = Button("itemButton", guiTop);
		gui._hearIcon = Make("heartIcon", guiTop);
		gui._heartText = Text("heartText", guiTop);
		gui._diamondIcon = Make("diamondIcon", guiTop);
		gui._diamondText = Text("diamondText", guiTop);
		// headsUpController receives the very same TextMesh objects as guiController, so both
		// scripts hold one heart label and one diamond label.
		headsUpController headsUp = game.AddComponent<headsUpController>();
		headsUp._heartText = gui._heartText;
		headsUp._diamondText = gui._diamondText;

		// Scoreboard
		scoreboardController board = game.AddComponent<scoreboardController>();
		board._leaderboardBacking = Make("leaderboardBacking", guiTop);
		board._topScoreBacking = Button("topScoreBar", guiTop);
		board._trophyIcon = Make("trophyIcon", guiTop);
		board._topScoreTextBundle = Make("topScoreText", guiTop, 0, 0, 0, false).transform;
		board._highScoreTextTop = Text("highScoreTextTop", board._topScoreTextBundle);
		board._highScoreTextBottom = Text("highScoreTextBottom", board._topScoreTextBundle);
		board._earnLivesButton = Button("earnLivesButton", guiTop);
		board._gamesIconA = Button("gamesIconA", guiTop);
		board._gamesIconB = Button("gamesIconB", guiTop);
		board._leaderboardParent = Make("leaderboardRows", guiTop, 0, 0, 0, false).transform;
		// The leaderboard row templates are built under guiTop, not under leaderboardRows, so
		// leaderboardRows starts with no children.
		board._leaderboardSepPrefab = Make("leaderboardSep", guiTop);
		board._leaderboardNamePrefab = Text("leaderboardName", guiTop);
		board._leaderboardScorePrefab = Text("leaderboardScore", guiTop);
		board._textSortShader = S("Text Sort");
		board._transparentDepthShader = S("Transparent Depth");

		// Continue panel and its heart store
		continueController cont = game.AddComponent<continueController>();
		// The continue panel hangs under the camera rather than guiTop. Its transform goes to
		// guiController as well as serving as parent for everything continueController is given.
		Transform contTop = Make("continuePanel", cam, 0, 0, 0, false).transform;
		gui._continueControllerTransform = contTop;
		cont._heartGeom = Make("continueHeart", contTop);
		cont._backingGeom = Button("continueBacking", contTop);
		cont._continueParticles = Particles("continueParticles", contTop);
		cont._skipBacking = Button("skipButton", contTop);
		cont._buttonLeft = Button("leftButton", contTop);
		cont._buttonRight = Button("rightButton", contTop);
		cont._buttonTextA = Text("leftButtonText", contTop);
		cont._buttonTextB = Text("rightButtonText", contTop);
		cont._skipText = Text("skipText", contTop);
		cont._continueText = Text("continueText", contTop);
		cont._textShader = S("Text");
		cont._loadBarFill = Make("loadBarFill", contTop);
		cont._loadBarProgress = Make("loadBarProgress", contTop);
		// The heart curve's keys run from 0 at time 0 up past the rest value to 1.1 at time 0.7,
		// then back to 1 at time 1, so the value overshoots before settling.
		cont._heartCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.1f), new Keyframe(1, 1));
		cont._closeButton = Button("continueClose", contTop);
		// There are four heart packs, numbered 1 to 4 in step across the fields. Each has a
		// tappable backing, a title text, a price text and a "free" object.
		cont._storeBacking1 = Button("heartPack1", contTop);
		cont._storeBacking2 = Button("heartPack2", contTop);
		cont._storeBacking3 = Button("heartPack3", contTop);
		cont._storeBacking4 = Button("heartPack4", contTop);
		cont._storeTextTop1 = Text("heartPack1Title", contTop);
		cont._storeTextTop2 = Text("heartPack2Title", contTop);
		cont._storeTextTop3 = Text("heartPack3Title", contTop);
		cont._storeTextTop4 = Text("heartPack4Title", contTop);
		cont._storeTextBottom1 = Text("heartPack1Price", contTop);
		cont._storeTextBottom2 = Text("heartPack2Price", contTop);
		cont._storeTextBottom3 = Text("heartPack3Price", contTop);
		cont._storeTextBottom4 = Text("heartPack4Price", contTop);
		cont._storeText = Text("heartStoreText", contTop);
		cont._buttonTextureA = Blank("buttonA");
		cont._buttonTextureB = Blank("buttonB");
		cont._buttonTextureC = Blank("buttonC");
		cont._storeitemFree1 = Make("heartPack1Free", contTop);
		cont._storeitemFree2 = Make("heartPack2Free", contTop);
		cont._storeitemFree3 = Make("heartPack3Free", contTop);
		cont._storeitemFree4 = Make("heartPack4Free", contTop);

		// Bird colour store
		storeController store = game.AddComponent<storeController>();
		// The colour store's close control is split in two: colourStoreClose has no collider, and
		// only the bar made next is a tap target.
		store._topTransform = Make("colourStore", cam, 0, 0, 0, false).transform;
		store._storeBacking = Make("colourStoreBacking", store._topTransform);
		store._closeButton = Make("colourStoreClose", store._topTransform);
		store._closeButtonBacking = Button("colourStoreCloseBar", store._topTransform);
		store._itemA = Button("normalBird", store._topTransform);
		store._itemB = Button("premiumBird", store._topTransform);
		// The frames are children of the item buttons, so they follow the buttons wherever those
		// are moved.
		store._itemAFrame = Make("normalBirdFrame", store._itemA.transform);
		store._itemBFrame = Make("premiumBirdFrame", store._itemB.transform);

		// Interstitial (premium offer and award)
		interstitialGuiController inter = game.AddComponent<interstitialGuiController>();
		inter._topTransform = Make("interstitial", cam, 0, 0, 0, false).transform;
		inter._buttonA = Button("interstitialAccept", inter._topTransform);
		inter._buttonClose = Button("interstitialClose", inter._topTransform);
		inter._buttonText = Text("interstitialButtonText", inter._topTransform);
		inter._topText = Text("interstitialTopText", inter._topTransform);
		inter._bottomText = Text("interstitialBottomText", inter._topTransform);
		inter._shareIcon = Make("shareIcon", inter._topTransform);
		inter._inputAreaA = Make("nameInputArea", inter._topTransform);
		inter._inputAreaB = Make("emailInputArea", inter._topTransform);
		// Of the interstitial's parts, only the accept button, the close button and the top
		// graphic are tap targets. The input areas, share icon and backing are plain objects.
		inter._topGraphic = Button("interstitialGraphic", inter._topTransform);
		inter._guiBacking = Make("interstitialBacking", inter._topTransform);
		inter._rgbaShader_d1 = S("RGBA d1");
		inter._rgbaShader_d2 = S("RGBA d2");
		inter._tmpAdGraphic = Blank("adGraphic");
		inter._tmpAwardGraphic = Blank("awardGraphic");

		// Rating panel
		ratingController rating = game.AddComponent<ratingController>();
		rating._topTransform = Make("ratingPanel", cam, 0, 0, 0, false).transform;
		rating._buttonColor = new Color(1, 0.8f, 0.2f, 1);
		rating._buttonBacking = Button("rateButton", rating._topTransform);
		rating._closeButton = Button("ratingClose", rating._topTransform);
		rating._topText = Text("ratingTopText", rating._topTransform);
		rating._buttonText = Text("rateButtonText", rating._topTransform);
		rating._textSortShader = S("Text Sort");
		// The five stars are named star1 to star5. Each one's starController gets on and off
		// geometry as two tap targets at the same spot, the star's origin.
		GameObject[] stars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			stars[i] = Make("star" + (i + 1), rating._topTransform, 0, 0, 0, false);
			starController star = stars[i].AddComponent<starController>();
			star.starGeomOn = Button("starOn", stars[i].transform);
			star.starGeomOff = Button("starOff", stars[i].transform);
		}
		// Array index 0 goes to _star1, and so on up to index 4 for _star5.
		rating._star1 = stars[0]; rating._star2 = stars[1]; rating._star3 = stars[2]; rating._star4 = stars[3]; rating._star5 = stars[4];

		// Vignette and hit flash planes are made by the script itself.
		GameObject vignette = Make("vignette", cam, 0, 0, 0, false);
		vignetteController vc = vignette.AddComponent<vignetteController>();
		vc.gui_depth = 1;
		vc.vignette_texture = Blank("vignette");
		vc.corner_texture = Blank("corner");
		vc.error_texture = Blank("error");
		vc.UnlitAlphaWithFade = S("Unlit Alpha With Fade");

		// Bird
		GameObject bird = Make("characterGeometry", null, 0, 0, 0, false);
		// Being kinematic, the Rigidbody ignores gravity and forces, so only its transform moves
		// it. Unity reports trigger contacts only when one side has a Rigidbody, and none of the
		// pipe or pickup boxes has one.
		bird.AddComponent<Rigidbody>().isKinematic = true;
		bird.AddComponent<BoxCollider>();
		characterController character = bird.AddComponent<characterController>();
		// The physics object is the bird's root itself. Its visible parts hang under flappyBird,
		// which carries the Animation component.
		character._physicsObject = bird;
		character._flappyBird = Make("flappyBird", bird.transform, 0, 0, 0, false);
		character._flappyBird.AddComponent<Animation>();
		// premiumController lives on the game object but is given the bird's body and both wing
		// objects, with a normal and a premium texture for each.
		premiumController premium = game.AddComponent<premiumController>();
		premium._birdBodyGeom = Make("birdBody", character._flappyBird.transform);
		premium._birdWingsGeomA = Make("birdWingA", character._flappyBird.transform);
		premium._birdWingsGeomB = Make("birdWingB", character._flappyBird.transform);
		premium._birdTextureNormal = Blank("birdNormal");
		premium._birdTexturePremium = Blank("birdPremium");
		premium._wingsTextureNormal = Blank("wingsNormal");
		premium._wingsTexturePremium = Blank("wingsPremium");
		// The premium controller's item button is the same object guiController holds, not a copy.
		premium._itemButton = gui._itemButton;
		premium._itemButtonTextureA = Blank("itemButtonA");
		premium._itemButtonTextureB = Blank("itemButtonB");

		// Pipes and terrain: prefab assets kept out of the scene, cloned by the scripts.
		layoutEngine layout = game.AddComponent<layoutEngine>();
		layout._pipesParent = Make("pipes", null, 0, 0, 0, false);
		// The low and high pipe templates are built the same way by PipePrefab; only their names
		// differ.
		layout._pipePrefabLow = PipePrefab("pipeLow");
		layout._pipePrefabHigh = PipePrefab("pipeHigh");
		setDressingController dressing = game.AddComponent<setDressingController>();
		dressing._setDressingParent = Make("terrain", null, 0, 0, 0, false);
		// terrainPart is the template for one piece of terrain, left at the scene root like the
		// pipe templates.
		GameObject part = Make("terrainPart", null, 0, 0, 0, false);
		part.AddComponent<setDressingObjectController>().mushroomGroup = Make("mushrooms", part.transform);
		// The ground is centred at (62.5, −0.5, 0) with size (125, 1, 60), so it spans x 0 to 125,
		// y −1 to 0 and z −30 to 30, with its top face at y 0. It is built visible so that it has
		// the renderer read below.
		GameObject ground = Box("ground", part.transform, new Vector3(62.5f, -0.5f, 0), new Vector3(125, 1, 60), false, true);
		Player.Prefab(part);
		dressing._setDressingPrefab = part;

		// The sky is made with visible left true, so sky.renderer exists for the texture settings
		// below.
		GameObject sky = Make("sky", null);
		sky.AddComponent<skyController>();

		// Texture quality
		calculateFPS fps = game.AddComponent<calculateFPS>();
		// Reading .renderer works only because the ground and the sky were made visible; a hidden
		// object here would have no renderer.
		fps.groundMat = ground.renderer.material;
		// The bridge and text materials are created new from shaders rather than taken from any
		// object.
		fps.bridgeMat = new Material(S("Bridge"));
		fps.skyPanelMat = sky.renderer.material;
		fps.transparentTextMat = new Material(S("Text"));
		// Each of the four surfaces gets a low and a high texture, paired by name.
		fps.groundtex_low = Blank("ground_low"); fps.groundtex_high = Blank("ground_high");
		fps.bridgetex_low = Blank("bridge_low"); fps.bridgetex_high = Blank("bridge_high");
		fps.skyPaneltex_low = Blank("sky_low"); fps.skyPaneltex_high = Blank("sky_high");
		fps.transparenttex_low = Blank("text_low"); fps.transparenttex_high = Blank("text_high");

		// Sound
		audioController sound = game.AddComponent<audioController>();
		Transform audioTop = Make("audio", null, 0, 0, 0, false).transform;
		// Each call makes a separate child of the audio node, named after the sound, with its own
		// AudioSource. The 13 sounds below each get one.
		System.Func<string, AudioSource> source = n => Make(n, audioTop, 0, 0, 0, false).AddComponent<AudioSource>();
		sound._gameMusic = source("gameMusic"); sound._sfxCoin = source("coin"); sound._sfxGameStart = source("gameStart");
		sound._sfxHighScorePassed = source("highScorePassed"); sound._sfxNewWorldRecord = source("newWorldRecord");
		sound._sfxMadeLeaderboard = source("madeLeaderboard"); sound._sfxFlap = source("flap");
		sound._sfxPlayerFailed = source("playerFailed"); sound._sfxAmbientBirds = source("ambientBirds");
		sound._sfxReset = source("reset"); sound._sfxCoinCollect = source("coinCollect");
		sound._extraLife = source("extraLife"); sound._continueDeclined = source("continueDeclined");

		// Services
		swrvePrefabInitializer swrve = game.AddComponent<swrvePrefabInitializer>();
		// Both platform objects are built and both carry a SwrveComponent, but analytics is wired
		// only to the Android one.
		swrve.swrvePrefabAndroid = Make("SwrvePrefabAndroid", null, 0, 0, 0, false);
		swrve.swrvePrefabAndroid.AddComponent<SwrveComponent>();
		swrve.swrvePrefabiOS = Make("SwrvePrefabiOS", null, 0, 0, 0, false);
		swrve.swrvePrefabiOS.AddComponent<SwrveComponent>();
		game.AddComponent<analytics>()._swrveGameObject = swrve.swrvePrefabAndroid;
		// The remaining controllers take no fields from the scene; they are only added.
		game.AddComponent<dataController>();
		game.AddComponent<interstitialController>();
		game.AddComponent<videoController>();
		game.AddComponent<IAPController>();
		game.AddComponent<facebookController>();
		game.AddComponent<googlePlayServices>();
		game.AddComponent<localize>();
		game.AddComponent<accelerometer>();
	}

	// A pipe: two halves around a gap, each with a "Fail" trigger reaching far out and a solid rim
	// surface at the gap, the pass trigger across the gap, the bridge and the pickup between pipes.
	static GameObject PipePrefab(string name)
	{
		// The template's root is hidden and sits at the scene root; every other part hangs under
		// it.
		GameObject pipe = Make(name, null, 0, 0, 0, false);
		pipeController pc = pipe.AddComponent<pipeController>();
		pc.pipeSet = Make("pipeSet", pipe.transform, 0, 0, 0, false);
		pc.pipeUpper = Make("pipeUpper", pc.pipeSet.transform);
		// In pipeUpper's space the fail box spans y 0.05 to 50.05 and x and z −1.5 to 1.5. The rim
		// at y 0 spans y −0.1 to 0.1 and is 3.4 wide, so it sticks out 0.2 on each side and
		// overlaps the fail box between y 0.05 and 0.1.
		Box("pipeUpperFail", pc.pipeUpper.transform, new Vector3(0, 25.05f, 0), new Vector3(3, 50, 3), true);
		Box("topPipeSurface", pc.pipeUpper.transform, Vector3.zero, new Vector3(3.4f, 0.2f, 3.4f), false);
		pc.pipeLower = Make("pipeLower", pc.pipeSet.transform);
		// The lower half mirrors the upper one: its fail box runs from y −50.05 to −0.05, with the
		// rim again at the half's origin.
		Box("pipeLowerFail", pc.pipeLower.transform, new Vector3(0, -25.05f, 0), new Vector3(3, 50, 3), true);
		Box("bottomPipeSurface", pc.pipeLower.transform, Vector3.zero, new Vector3(3.4f, 0.2f, 3.4f), false);
		// The pass trigger is 30 tall (y −15 to 15), 3 wide and 0.2 deep. It is centred at z 2 in
		// pipeSet's space, so it spans z 1.9 to 2.1.
		GameObject trigger = Box("pipeTrigger", pc.pipeSet.transform, new Vector3(0, 0, 2), new Vector3(3, 30, 0.2f), true);
		// The trigger reports to the pipe root, not to pipeSet.
		trigger.AddComponent<pipeTriggerController>().parentObject = pipe;
		// The bridge sits beside pipeSet under the root, and its base is the part faded along with
		// both halves.
		pc.pipeBridget = Make("pipeBridge", pipe.transform, 0, 0, 0, false);
		pc.pipeBridgeBase = Make("pipeBridgeBase", pc.pipeBridget.transform);
		// fadeObjects holds both halves and the bridge base, but not pipeSet, the trigger or the
		// pickup.
		pc.fadeObjects = new[] { pc.pipeUpper, pc.pipeLower, pc.pipeBridgeBase };
		pc.transparentShaderSort = S("Transparent Sort");
		pc.transparentShaderSolid = S("Transparent Solid");
		// The pickup is a 1.5-unit trigger cube at z 12.5 from the pipe root. It holds both a
		// diamond and a heart geometry, plus separate glow and burst particle systems.
		GameObject pickup = Box("diamond", pipe.transform, new Vector3(0, 0, 12.5f), new Vector3(1.5f, 1.5f, 1.5f), true);
		diamondController dc = pickup.AddComponent<diamondController>();
		dc.diamondGeom = Make("diamondGeom", pickup.transform);
		dc.heartGeom = Make("heartGeom", pickup.transform);
		dc.glowParticles = Particles("glow", pickup.transform);
		dc.burstParticles = Particles("burst", pickup.transform);
		pc.diamond = dc;
		// Player.Prefab is called last, once every child of the pipe exists.
		Player.Prefab(pipe);
		return pipe;
	}

	// The no-game scene: a camera and the screen that says the device can't play.
	public static void BuildNoGame()
	{
		// This scene has only a camera with noGameScreen on it: no gameController, no
		// AudioListener and none of the other scripts.
		GameObject cameraObject = Make("Main Camera", null, 0, 0, -10, false);
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<noGameScreen>();
	}
}
