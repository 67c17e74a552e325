/*
 * Runs the game headlessly under xUnit and checks its behaviour through what the scenes and the
 * console show. Before each test, the constructor resets static game state and sends console
 * output to a buffer. It then starts the game with its own preferences file. Each test sends text
 * commands (clicks, frames, axes, keys, mouse and touch input) through Game.Run. It finds scene
 * objects by type or name and asserts on positions, clips, time scale, the loaded scene and the
 * captured text. Because Console and the game's statics are process-wide, tests must not run in
 * parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as example/ does, with PlayerPrefs in a file of its own, and plays it with the host's commands.</summary>
public class GameTests : IDisposable
{
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Each test gets a fresh empty file, so keys like UnlockLevel or IsReviewBtnPressed never
	/// carry over from another test; Dispose deletes it.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	/// <summary>
	/// xUnit creates a new instance per test, so this reset runs before every test.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		// The desktop platform makes the joystick follow the mouse; the touch test switches to
		// Android before loading a level.
		Application.platform = RuntimePlatform.LinuxPlayer;
		// These statics outlive scene loads and earlier tests, so they are reset before Game.Start
		// loads the first scene.
		GameConstant.LEVEL_NO = 1;
		CanvasManager.StaticScore = RayCollision.score = 0;
		LevelSelectionScript.isBackButtonPressed = false;
		Input.axes.Clear();
		Game.Start(prefs);
	}

	public void Dispose() { File.Delete(prefs); }

	/// <summary>
	/// Commands run strictly in order; "frames n" advances n frames, so assertions after it see the
	/// state n frames later.
	/// </summary>
	static void Play(params string[] commands) { foreach (string command in commands) Game.Run(command); }
	/// <summary>
	/// The first match is taken; if none exists, indexing throws and the test fails.
	/// </summary>
	static T Find<T>() where T : Component { return GameObject.FindObjectsOfType<T>()[0]; }
	/// <summary>
	/// GameObject.Find skips inactive objects, so this means the object is active in the scene.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Looked up on every use because reloading a scene brings a new CanvasManager;
	/// AfterALevelButtons relies on this with NotSame.
	/// </summary>
	static CanvasManager Manager { get { return Find<CanvasManager>(); } }
	/// <summary>
	/// Reads the label on the first child of objective slot index.
	/// </summary>
	static string Slot(int index) { return Find<GameObjectives>().objectiveImage[index].transform.GetChild(0).GetComponent<Text>().text; }

	/// <summary>
	/// One scene serves every level, so LEVEL_NO must be set before Level1 loads; two frames let
	/// the load finish and the scene start.
	/// </summary>
	static void Level(int level)
	{
		GameConstant.LEVEL_NO = level;
		Application.LoadLevel("Level1");
		Play("frames 2");
	}

	static void Hit(string name, int nth = 0)
	{
		// nth chooses among same-named objects in FindObjectsOfType order; ElementAt throws if
		// there are fewer than nth + 1.
		GameObject thing = GameObject.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == name).ElementAt(nth).gameObject;
		// Calls the objective handler directly, without moving anything into a collision.
		Find<GameObjectives>().ThingsCollidedWithObjectType(thing);
	}

	/// <summary>Hits things in the road's order until the level's objectives are met, then waits for the dialogue.</summary>
	static void Win()
	{
		// Continuing hides the objectives dialogue and activates the joystick, which the loop
		// below uses as its "still playing" signal.
		Play("click continuePressed");
		// ToArray snapshots the colliders so hits that change the scene do not disturb the
		// enumeration.
		foreach (Collider thing in GameObject.FindObjectsOfType<Collider>().Where(c => c.tag != "Untagged").ToArray())
		{
			// The joystick disappears once the objectives are met, so hitting stops there instead
			// of running through every tagged thing.
			if (Manager.joystick.activeSelf) Find<GameObjectives>().ThingsCollidedWithObjectType(thing.gameObject);
		}
		// 130 frames covers the wait before the level-complete dialogue, which HittingThings shows
		// needs 125.
		Play("frames 130");
	}

	[Fact]
	public void MainMenuShowsBannerLoadsAdsAndRotatesCamera()
	{
		// Construction alone sets up and shows the banner and loads the start and exit
		// interstitials, in this order.
		Assert.Contains("ad: banner banner set up at TopLeft\nad: banner shown\nad: loaded interstitialOnStart for MainMenu\nad: loaded interstitialOnExit for GameExit", output.ToString().Replace("\r", ""));
		Assert.False(Shown("Loading") || Shown("ExitDialogue"));
		CameraRotator rotator = Find<CameraRotator>();
		float x = rotator.transform.position.x;
		Play("frames 60");
		// Sixty frames move the camera by exactly speed along x, to three decimals, while its
		// height stays at 67.74.
		Assert.Equal(x + rotator.speed, rotator.transform.position.x, 3);
		Assert.Equal(67.74f, rotator.transform.position.y, 3);
		// Once x reaches endX, the next frame snaps the camera back to startX.
		rotator.endX = rotator.transform.position.x;
		Play("frames 1");
		Assert.Equal(rotator.startX, rotator.transform.position.x);
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsLevelSelection()
	{
		Play("click playPressed");
		// The menu parts hide at once and Loading appears; the scene change itself takes one
		// frame.
		Assert.False(Shown("Logo") || Shown("MoreAppsButton") || Shown("PlayButton"));
		Assert.True(Shown("Loading"));
		Play("frames 1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void ExitDialogueSlidesInAndOutAndYesQuits()
	{
		// The dialogue is reached through the handler's field because it is inactive before
		// Escape, so a name lookup would miss it.
		Transform dialogue = GameObject.Find("Canvas").GetComponent<GameModeCanvasHandler>().exitDialogue.transform;
		Play("key Escape", "frames 91");
		Assert.Contains("ad: shown interstitialOnExit for GameExit", output.ToString());
		Assert.True(dialogue.gameObject.activeSelf);
		// After 91 frames the dialogue has slid in to y 4; No slides it back to -616 in another
		// 91.
		Assert.Equal(4, dialogue.localPosition.y, 2);
		Play("click NoButtonOnClick", "frames 91");
		Assert.Equal(-616, dialogue.localPosition.y, 2);
		Play("click YesButtonOnClick");
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void StoreLinksOpenTheMakersAndTheGamesPage()
	{
		Play("click moreAppsPressed", "click RateUsPressed");
		Assert.Contains("OpenURL market://search?q=pub:Example Games", output.ToString());
		Assert.Contains("OpenURL market://details?id=com.example.bulltown", output.ToString());
	}

	[Fact]
	public void LevelSelectionLoadsUnlockedLevelsOnlyAndBackShowsStartAdOnce()
	{
		// Only levels up to 2 are unlocked, so the level 3 button leaves the player on
		// LevelSelection.
		PlayerPrefs.SetInt("UnlockLevel", 2);
		Play("click playPressed", "frames 1", "click LevelButtonOnClick 3", "frames 1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Play("click BackButtonOnClick", "frames 2", "click playPressed", "frames 1", "click BackButtonOnClick", "frames 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Each of the two Back presses shows the start interstitial once; splitting on the message
		// gives one more part than occurrences.
		Assert.Equal(2, output.ToString().Split("ad: shown interstitialOnStart").Length - 1);
		Play("click playPressed", "frames 1", "click LevelButtonOnClick 2", "frames 2");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(2, GameConstant.LEVEL_NO);
		Play("click MainMenuButtonOnClick", "frames 2");
		// Returning to the menu from a level adds no further start ad, so the count stays 2.
		Assert.Equal(2, output.ToString().Split("ad: shown interstitialOnStart").Length - 1);
	}

	[Fact]
	public void LevelStartShowsObjectivesHowToPlayOnceFrozenTimeAndCarriedScore()
	{
		// Set before loading so the level shows the carried score "30".
		CanvasManager.StaticScore = 30;
		Level(10);
		Assert.Equal(new[] { "Hit 5 Civilians", "Damaged 5 Bikes", "Destroy 5 Cars" }, new[] { Slot(0), Slot(1), Slot(2) });
		Assert.True(Shown("HowToPlay"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("30", Manager.GamescoreText.text);
		Assert.Equal(new Vector3(0, 0, -9), GameObject.Find("Bull").transform.position);
		// Restarting with the same prefs file no longer shows HowToPlay, so having seen it once is
		// remembered in PlayerPrefs.
		Game.Start(prefs);
		Level(10);
		Assert.False(Shown("HowToPlay"));
	}

	[Fact]
	public void PlayHelpAndPauseRunOrFreezeTime()
	{
		Level(1);
		Play("click continuePressed");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("PauseButton") && Shown("Joystick") && Shown("ActionButton"));
		Assert.False(Shown("ObjectivesDialogue"));
		// About 175 frames of play bring HowToPlay back.
		Play("frames 175");
		Assert.True(Shown("HowToPlay"));
		Play("frames 10", "click HelpBtnOnClick");
		Assert.False(Shown("HowToPlay"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("OkButton") && Shown("ObjectivesDialogue"));
		Assert.False(Shown("PlayButton"));
		Play("click OkBtnOnClickToHideHelpDialgue");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("ObjectivesDialogue"));
		Play("click pausePressed");
		Assert.Contains("ad: shown interstitialOnPause for GamePause", output.ToString());
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PauseDialogue"));
		Assert.False(Shown("PauseButton") || Shown("Joystick") || Shown("ActionButton"));
		Play("click ResumedButtonOnClick");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PauseDialogue"));
		Assert.True(Shown("PauseButton") && Shown("Joystick") && Shown("ActionButton"));
	}

	[Fact]
	public void BullDrivesTurnsAndJumps()
	{
		Level(1);
		Bull bull = Find<Bull>();
		Animation animation = bull.GetComponent<Animation>();
		Play("click continuePressed", "axis Vertical 1", "frames 60");
		// After sixty frames of full forward input the bull has moved speed units along z, and the
		// dust emission rate equals speed.
		Assert.Equal(bull.speed, bull.transform.position.z, 2);
		Assert.Equal("BullWalking", animation.clip);
		Assert.True(Shown("BullRunningSound") && bull.Dustt.enableEmission);
		Assert.Equal(bull.speed, bull.Dustt.emissionRate);
		Play("axis Vertical 0", "axis Horizontal 1", "frames 60");
		Assert.Equal(bull.turnSpeed, bull.transform.eulerAngles.y, 2);
		Play("axis Horizontal 0", "frames 1");
		Assert.Equal("BullIdle", animation.clip);
		Assert.False(Shown("BullRunningSound") || bull.Dustt.enableEmission);
		Play("click JumbButton_OnClick");
		Assert.Equal("BullRodeo", animation.clip);
		// The on-screen jump sets vertical velocity to 1000; the Jump input button gives 6000.
		Assert.Equal(1000, bull.GetComponent<Rigidbody>().velocity.y);
		Play("button Jump", "frames 1");
		Assert.Equal(6000, bull.GetComponent<Rigidbody>().velocity.y);
	}

	[Fact]
	public void BullRestsStandsAndCharges()
	{
		Level(1);
		Bull bull = Find<Bull>();
		Play("click continuePressed", "click RestPressed", "frames 1");
		Assert.Equal(Bull.BullState.sitting, bull.state);
		Assert.Equal("BullSitting", bull.GetComponent<Animation>().clip);
		// Sitting lasts 32 frames before the Resting state; standing up lasts 21 frames, and so
		// does a charge.
		Play("frames 32");
		Assert.Equal(Bull.BullState.Resting, bull.state);
		Assert.Equal("BullSeatIdle", bull.GetComponent<Animation>().clip);
		Play("axis Vertical 1", "frames 1");
		Assert.Equal(Bull.BullState.standing, bull.state);
		Play("frames 21");
		Assert.Equal(Bull.BullState.active, bull.state);
		Play("axis Vertical 0", "click ChargePressed", "frames 1");
		Assert.Equal("BullCharging", bull.GetComponent<Animation>().clip);
		Play("frames 21");
		Assert.Equal(Bull.BullState.active, bull.state);
	}

	[Fact]
	public void HittingThingsCountsScoresAndCompletesTheLevel()
	{
		Level(1);
		// 280 frames of forward driving reach the civilian and car on the road, meeting both
		// counts and giving a score of 50 on all four labels.
		Play("click continuePressed", "axis Vertical 1", "frames 280", "axis Vertical 0");
		Assert.Equal("Die", GameObject.Find("Civilian").GetComponent<Animator>().state);
		GameObject car = GameObject.Find("Car");
		Assert.Equal("explode_car_1", car.GetComponent<Animator>().state);
		Assert.False(car.GetComponent<TSSimpleCar>().enabled || car.GetComponent<TSTrafficAI>().enabled);
		Assert.Equal(0, Find<GameObjectives>().civilionCount + Find<GameObjectives>().carCount);
		Assert.All(new[] { Manager.GamescoreText, Manager.GameoverScoreText, Manager.levelCompleteScoreText, Manager.TimesUpScoreText }, label => Assert.Equal(" 50", label.text));
		Assert.False(Shown("Joystick") || Shown("ActionButton") || Shown("PauseButton") || Shown("LevelCompleteDialogue"));
		Play("frames 125");
		Assert.True(Shown("LevelCompleteDialogue") && Shown("NextButton"));
		Assert.Contains("sound levelComplete", output.ToString());
		// Winning level 1 unlocks level 2.
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel"));
	}

	[Fact]
	public void AfterALevelButtons()
	{
		Level(1);
		Win();
		Play("click NextButtonOnClick", "frames 2");
		Assert.Equal(2, GameConstant.LEVEL_NO);
		Assert.Equal(new Vector3(0, 0, -1), GameObject.Find("Bull").transform.position);
		// Both restart buttons reload the scene at the level just reached, 2.
		foreach (string restart in new[] { "RestartButtonLevelCompleteOnClick", "RestartGameAgain" })
		{
			CanvasManager before = Manager;
			Play("click " + restart, "frames 2");
			Assert.NotSame(before, Manager);
			Assert.Equal(2, GameConstant.LEVEL_NO);
		}
		Manager.RateUsDialogue.SetActive(true);
		Play("click CancelButtonOnClick");
		Assert.False(Shown("RateUsDialogue"));
		Manager.RateUsDialogue.SetActive(true);
		Play("click ReviewButtonPressed");
		Assert.False(Shown("RateUsDialogue"));
		Assert.Contains("OpenURL market://details?id=com.example.bulltown", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("IsReviewBtnPressed"));
		Play("click MainMenuButtonOnClick", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void HealthBarShrinksNeverBelowZeroAndGameoverOnlyWhenEmpty()
	{
		Level(1);
		CanvasManager manager = Manager;
		Transform bar = manager.redHealthBar.transform, bull = GameObject.Find("Bull").transform;
		Play("click continuePressed");
		// A civilian 1.3 units to the side of the bull costs a little health without ending the
		// game.
		GameObject.Find("Civilian").transform.position = bull.position + new Vector3(1.3f, 0, 0);
		Play("frames 1");
		Assert.InRange(bar.localScale.x, 0.99f, 0.999f);
		Assert.Equal("Level1", Application.loadedLevelName);
		// With the bar almost empty, a car hit would go below zero; the scale is clamped to 0 and
		// Gameover loads.
		bar.localScale = new Vector3(0.003f, 1, 1);
		GameObject.Find("Car").transform.position = bull.position - new Vector3(1.3f, 0, 0);
		Play("frames 1");
		Assert.Equal(0, bar.localScale.x);
		Assert.False(manager.joystick.activeSelf || manager.actionButton.activeSelf);
		Assert.Equal("Gameover", Application.loadedLevelName);
	}

	[Fact]
	public void BikeStopsBeforeAnObstacleAndCollidingBikesLoseTheirAnimator()
	{
		Level(1);
		Play("click continuePressed", "frames 30");
		Bikecollision bike = Find<Bikecollision>();
		Assert.NotEqual(15, bike.transform.position.z);
		// A civilian placed 0.6 units ahead of the bike's event point makes it stop and set
		// hoMove.speed to 0.
		GameObject.Find("Civilian").transform.position = bike.eventPoint.position + new Vector3(0, 0, 0.6f);
		Play("frames 1");
		Vector3 stopped = bike.transform.position;
		Play("frames 30");
		Assert.Equal(stopped, bike.transform.position);
		Assert.Equal(0, bike.hoMove.speed);
		GameObject other = GameObject.FindObjectsOfType<Bikecollision>()[1].gameObject;
		// A second bike within 0.5 units loses its Animator.
		other.transform.position = bike.transform.position + new Vector3(0.5f, 0, 0);
		Play("frames 1");
		Assert.False(other.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void EnemyIdlesThenRunsOnceTheBullIsNear()
	{
		Level(1);
		Transform enemy = Find<startrunning>().transform;
		Play("click continuePressed", "frames 30");
		Assert.Equal("Idle", enemy.GetComponent<Animator>().state);
		Assert.Equal(new Vector3(25, 0, 40), enemy.position);
		// Moving the bull to z 30 brings it near enough that the enemy starts running toward
		// smaller x.
		GameObject.Find("Bull").transform.position = new Vector3(0, 0, 30);
		Play("frames 10");
		Assert.True(enemy.position.x < 25);
	}

	[Fact]
	public void JoystickKnobFollowsTheDragWithinItsRadius()
	{
		Level(1);
		Play("click continuePressed", "frames 1");
		joystick knob = Find<joystick>();
		// Dragging 150 pixels right reads as 0.5 on x; dragging 500 goes past the radius and
		// clamps to 1; releasing returns the knob to (0, 50, 0).
		Play("mouse 0 0 down", "frames 1", "mouse 150 0 hold", "frames 1");
		Assert.Equal(new Vector3(1.5f, 50, 0), knob.transform.position);
		Assert.Equal(new Vector3(0.5f, 0, 0), knob.GetPosition());
		Play("mouse 500 0 hold", "frames 1");
		Assert.Equal(new Vector3(1, 0, 0), knob.GetPosition());
		Play("mouse 500 0 up", "frames 1");
		Assert.Equal(new Vector3(0, 50, 0), knob.transform.position);
	}

	[Fact]
	public void BullGroundChecks()
	{
		Level(1);
		Bull bull = Find<Bull>();
		// At the origin neither check fires; at z -15 the ground check fires and plays Jump; at z
		// -20 water plays Death, slows time to 0.7 and the ground check turns false.
		Assert.False(bull.CheckRaycasting());
		bull.transform.position = new Vector3(0, 0, -15);
		Assert.False(bull.RayCastWater_Colision());
		Assert.True(bull.CheckRaycasting());
		Assert.Equal("Jump", bull.GetComponent<Animation>().clip);
		bull.transform.position = new Vector3(0, 0, -20);
		Assert.True(bull.RayCastWater_Colision());
		Assert.Equal("Death", bull.GetComponent<Animation>().clip);
		Assert.Equal(0.7f, Time.timeScale);
		Assert.False(bull.CheckRaycasting());
	}

	[Fact]
	public void CountsStopAtZeroUnusedOnesStayAndEachThingCountsOnce()
	{
		Level(1);
		Play("click continuePressed");
		GameObjectives objectives = Find<GameObjectives>();
		// Three civilians bring their count to zero; the same car hit twice counts once, leaving
		// 1; bikes stay at -1 because this level has no bike objective.
		for (int i = 0; i < 3; i++) Hit("Civilian", i);
		Hit("MotorBike");
		Hit("Car");
		Hit("Car");
		Assert.Equal(new[] { 0, 1, -1 }, new[] { objectives.civilionCount, objectives.carCount, objectives.bikeCount });
		Assert.True(Shown("Joystick"));
		// A second, different car meets the last objective and hides the joystick.
		Hit("Car", 1);
		Assert.False(Shown("Joystick"));
	}

	[Fact]
	public void WinsUnlockOnlyTheNextLevelOfferRateUsOnTheThirdAndNoNextAfterLevelTen()
	{
		// UnlockLevel is already 3, so winning level 1 leaves it unchanged; with WinLevelCheck at
		// 2 this win is the third, which shows RateUs.
		PlayerPrefs.SetInt("UnlockLevel", 3);
		PlayerPrefs.SetInt("WinLevelCheck", 2);
		Level(1);
		Win();
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevel"));
		Assert.True(Shown("RateUsDialogue"));
		PlayerPrefs.SetInt("WinLevelCheck", 2);
		PlayerPrefs.SetInt("IsReviewBtnPressed", 1);
		// After level 10 there is no Next button, and RateUs stays hidden once review was pressed.
		Level(10);
		Win();
		Assert.True(Shown("LevelCompleteDialogue"));
		Assert.False(Shown("RateUsDialogue") || Shown("NextButton"));
	}

	[Fact]
	public void PanelFillsSlotsFromZeroSkippingUnusedObjectives()
	{
		Level(2);
		// Level 2 has no civilian objective, so its two objectives fill slots 0 and 1 and the
		// third slot is disabled.
		Assert.Equal(new[] { "Damaged 2 Bikes", "Destroy 3 Cars" }, new[] { Slot(0), Slot(1) });
		Assert.True(Find<GameObjectives>().objectiveImage[1].enabled);
		Assert.False(Find<GameObjectives>().objectiveImage[2].enabled);
	}

	[Fact]
	public void NothingMovesWhileTimeIsFrozen()
	{
		Level(1);
		// Without Continue, time stays frozen, so input neither moves nor turns the bull and the
		// bike stays at z 15.
		Play("axis Vertical 1", "axis Horizontal 1", "frames 30");
		Transform bull = GameObject.Find("Bull").transform;
		Assert.Equal(Vector3.zero, bull.position);
		Assert.Equal(0, bull.eulerAngles.y);
		Assert.Equal(15, Find<Bikecollision>().transform.position.z);
	}

	[Fact]
	public void OnTouchScreensOnlyTheFingerThatPressedTheKnobDragsIt()
	{
		Application.platform = RuntimePlatform.Android;
		Level(1);
		Play("click continuePressed", "frames 1");
		Transform knob = Find<joystick>().transform;
		Play("mouse 0 0 down", "frames 1");
		// Another finger moving to 200 leaves the knob still; only the input that pressed it,
		// moving to 100, drags it to x 1.
		Input.touches.Add(new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(200, 0) });
		Play("frames 1");
		Assert.Equal(new Vector3(0, 50, 0), knob.position);
		Play("mouse 100 0 hold", "frames 1");
		Assert.Equal(new Vector3(1, 50, 0), knob.position);
	}
}
