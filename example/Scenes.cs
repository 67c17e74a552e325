/*
 * Builds each scene in code at the moment the engine loads it. Register hands four builders to the
 * engine in build order, and each builder makes GameObjects, adds scripts and fills their fields
 * with the other objects they refer to. Level1 is the large one: a bull with clips and two
 * colliders, and a canvas whose manager and objectives reference each other. It also makes start
 * positions, a road of targets, a hunter and ground markers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, in build order, made in code as the engine would load them from the scene
/// files: the objects that the scripts use, with the scripts added and their fields filled. Art is left out.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The order sets the indices MainMenu 0, LevelSelection 1, Level1 2 and Gameover 3. Adding
		// a name again replaces its builder and moves it to the end.
		Application.AddScene("MainMenu", MainMenu);
		Application.AddScene("LevelSelection", () => Make("LevelSelection").AddComponent<LevelSelectionScript>());
		Application.AddScene("Level1", Level1);
		Application.AddScene("Gameover", () => MainCamera(0, 0, 0));
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject made = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to it; a child made at 0,
		// 0, 1.5 sits 1.5 units ahead along the parent's facing.
		if (parent != null) made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static Text Label(string name, GameObject parent = null) { return Make(name, parent).AddComponent<Text>(); }

	static AudioClip Sound(string name) { return new AudioClip { name = name }; }

	static GameObject MainCamera(float x, float y, float z)
	{
		GameObject camera = Make("Main Camera", null, x, y, z);
		// Camera.main finds the camera by this tag, and Level1 gives this AudioSource to the
		// canvas manager.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void MainMenu()
	{
		MainCamera(0, 67.74f, 0).AddComponent<CameraRotator>();
		GameModeCanvasHandler menu = Make("Canvas").AddComponent<GameModeCanvasHandler>();
		menu.logoImage = Make("Logo");
		menu.playButton = Make("PlayButton");
		menu.moreAppsButton = Make("MoreAppsButton");
		menu.exitDialogue = Make("ExitDialogue", null, 0, -616, 0);
		menu.loadingImage = Make("Loading");
		menu.onClicksound = Sound("click");
	}

	static void Level1()
	{
		GameObject camera = MainCamera(0, 50, -10);
		Bull bull = Make("Bull").AddComponent<Bull>();
		GameObject bullObject = bull.gameObject;
		bullObject.AddComponent<Rigidbody>();
		// The bull gets a solid collider of radius 1 here and a trigger of radius 1.2 below.
		// Overlap checks skip pairs on one object, so the two never report each other.
		bullObject.AddComponent<Collider>().radius = 1;
		Animation animation = bullObject.AddComponent<Animation>();
		foreach (string clip in new[] { "BullIdle", "BullWalking", "BullSeatIdle" }) AddClip(animation, clip, true, null);
		AddClip(animation, "BullSitting", false, "BullSitFindished");
		AddClip(animation, "BullRaising", false, "BullStandFindished");
		AddClip(animation, "BullCharging", false, "BullChargingFinished");
		foreach (string clip in new[] { "BullRodeo", "Jump", "Death" }) AddClip(animation, clip, false, null);
		bull.GorrilaObject = bullObject;
		bull.Dustt = bullObject.AddComponent<ParticleSystem>();
		bull.BullRunningSound = Make("BullRunningSound", bullObject);
		bullObject.AddComponent<RayCollision>();
		Collider trigger = bullObject.AddComponent<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 1.2f;
		DetectTrigger detectTrigger = bullObject.AddComponent<DetectTrigger>();

		GameObject canvas = Make("Canvas");
		CanvasManager manager = canvas.AddComponent<CanvasManager>();
		GameObjectives objectives = canvas.AddComponent<GameObjectives>();
		detectTrigger.canvasObj = manager;
		manager.bull = bull;
		manager.gameObjectives = objectives;
		objectives.canvasManager = manager;
		manager.getAudioSource1 = camera.GetComponent<AudioSource>();
		manager.onclickSound = objectives.onclickSound = Sound("click");
		objectives.levelCompleteSound = Sound("levelComplete");
		objectives.civilianSprite = new Sprite { name = "civilian" };
		objectives.bikeSprite = new Sprite { name = "bike" };
		objectives.carSprite = new Sprite { name = "car" };
		GameObject panel = manager.gameObjectiveDialogueBG = Make("ObjectivesDialogue");
		// There are four objective slots, and each gets its own Image plus a child ObjectiveText
		// label.
		objectives.objectiveImage = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Make("Objective" + (i + 1), panel);
			Label("ObjectiveText", slot);
			objectives.objectiveImage[i] = slot.AddComponent<Image>();
		}
		manager.playBtn = Make("PlayButton", panel);
		manager.okBtn = Make("OkButton", panel);
		manager.howToPlay = Make("HowToPlay");
		manager.helpBtn = Make("HelpButton");
		manager.pauseBtn = Make("PauseButton");
		manager.pauseGameDialogueBg = Make("PauseDialogue");
		// This is deactivated while building, so the load's final wake passes it by and it stays
		// inactive until a script turns it on.
		manager.pauseGameDialogueBg.SetActive(false);
		manager.actionButton = Make("ActionButton");
		manager.attack2 = Make("Attack2Button");
		manager.charge = Make("ChargeButton");
		manager.rest = Make("RestButton");
		manager.redHealthBar = Make("HealthBar");
		manager.showCurrentLevel = Label("Level");
		manager.GamescoreText = Label("Score");
		manager.levelCompleteDialogue = Make("LevelCompleteDialogue");
		manager.levelCompleteScoreText = Label("Score", manager.levelCompleteDialogue);
		manager.NextLevelBtn = Make("NextButton", manager.levelCompleteDialogue);
		manager.GameOverDialogue = Make("GameOverDialogue");
		manager.GameoverScoreText = Label("Score", manager.GameOverDialogue);
		manager.timesUpDialogueBg = Make("TimesUpDialogue");
		manager.TimesUpScoreText = Label("Score", manager.timesUpDialogueBg);
		manager.RateUsDialogue = Make("RateUsDialogue");
		// The camera is at 0, 50, -10. A ray from its centre pixel runs along +z and meets this
		// default 0.5 radius sphere 9.5 units out.
		manager.joystick = Make("Joystick", null, 0, 50, 0);
		manager.joystick.AddComponent<Collider>();
		manager.joystick.AddComponent<joystick>().cameraObject = camera;

		GameLevelManager levelManager = Make("GameLevelManager").AddComponent<GameLevelManager>();
		levelManager.bull = bullObject;
		levelManager.bullPosition = new Transform[10];
		// Start positions step back along z, from BullPosition1 at 0 to BullPosition10 at -9.
		for (int i = 0; i < 10; i++) levelManager.bullPosition[i] = Make("BullPosition" + (i + 1), null, 0, 0, -i).transform;

		// Along the road ahead of the bull: civilian, car, bike, five times over, enough for level 10.
		for (int i = 0; i < 15; i++)
		{
			// Civilians stand at z 5, 20, 35, 50 and 65 (i 0, 3, 6…), cars at 10, 25, 40, 55 and
			// 70, and bikes at 15, 30, 45, 60 and 75.
			float z = 5 + 5 * i;
			if (i % 3 == 0) Thing("Civilian", "civilian", z).AddComponent<CivilianAnimatin>();
			else if (i % 3 == 2) Bike(bull.transform, z);
			else
			{
				GameObject car = Thing("Car", "TrafficCar", z);
				GameObject fire = Make("Fire", car);
				// Each car gets an inactive Fire child, and its CarAnimation is given that child.
				fire.SetActive(false);
				car.AddComponent<CarAnimation>().fire = fire;
			}
		}
		// The hunter starts level with its second waypoint, and unlike the bikes its mover is not
		// set to start by itself.
		GameObject enemy = Make("Hunter", null, 25, 0, 40);
		enemy.tag = "Enemy";
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Animator>();
		enemy.AddComponent<hoMove>().waypoints = new[] { new Vector3(-25, 0, 40), new Vector3(25, 0, 40) };
		enemy.AddComponent<startrunning>().idleanim = new AnimationClip { name = "Idle" };
		// Ground for the bull's ground checks, behind the start: a hurdle, then water.
		Make("Rock", null, 0, -1.5f, -15).AddComponent<Collider>().tag = "Hurdle";
		Make("Water", null, 0, -1.5f, -20).AddComponent<Collider>().tag = "Death";
	}

	static void AddClip(Animation animation, string name, bool loop, string endEvent)
	{
		AnimationClip clip = new AnimationClip { name = name, loop = loop };
		// The end event's time equals the clip length, 1 by default. It fires once, on the frame
		// the clip reaches its end, about 60 frames at timeScale 1.
		if (endEvent != null) clip.events = new[] { new AnimationEvent { time = clip.length, functionName = endEvent } };
		animation.AddClip(clip, name);
	}

	static GameObject Thing(string name, string tag, float z)
	{
		// Civilians and cars share this setup: the caller's tag, a collider of the default 0.5
		// radius, an Animator and both traffic scripts.
		GameObject thing = Make(name, null, 0, 0, z);
		thing.tag = tag;
		thing.AddComponent<Collider>();
		thing.AddComponent<Animator>();
		thing.AddComponent<TSSimpleCar>();
		thing.AddComponent<TSTrafficAI>();
		return thing;
	}

	static void Bike(Transform player, float z)
	{
		GameObject bike = Make("MotorBike", null, 0, 0, z);
		bike.tag = "bike";
		bike.AddComponent<Collider>();
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<Animator>();
		hoMove mover = bike.AddComponent<hoMove>();
		// The bike shuttles between one unit ahead of its start and one behind. At speed 1 and
		// timeScale 1 the first leg takes about 60 frames and each later leg about 120.
		mover.waypoints = new[] { new Vector3(0, 0, z + 1), new Vector3(0, 0, z - 1) };
		mover.speed = 1;
		mover.onStart = true;
		Bikecollision bikecollision = bike.AddComponent<Bikecollision>();
		bikecollision.hoMove = mover;
		bikecollision.myBike = bike.transform;
		bikecollision.player = player;
		bikecollision.eventPoint = Make("EventPoint", bike, 0, 0, 1.5f).transform;
	}
}
