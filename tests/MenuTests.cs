/*
 * Drives whole scenes through the engine one frame at a time and checks menus, level flow, win and
 * loss, pause, the timer and camera panning. GameTest holds helpers shared with the trap tests:
 * stepping frames and finding tagged objects. Each MenuTests case loads a scene, clicks objects or
 * sends messages, then asserts on the loaded level, GameManager's static state, PlayerPrefs or
 * on-screen text. Parallel runs are turned off because these tests share static state
 * (GameManager, PlayerPrefs, Input) that any test may change.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTest
{
	/// <summary>
	/// Runs Engine.Step once per frame, so a count of zero or less steps nothing.
	/// </summary>
	protected static void Play(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(Scenes.Frame);
	}

	protected static AudioSource Audio() { return GameObject.FindGameObjectWithTag("Audio").audio; }

	protected static GameObject FindSteve() { return GameObject.FindGameObjectWithTag("Steve"); }
}

public class MenuTests : GameTest
{
	/// <summary>
	/// Throws if no object has that name or it has no TextMesh.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	/// <summary>
	/// Whether the object is drawn, not whether it exists.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }

	[Fact]
	public void PlayLoadsLevel1()
	{
		Scenes.Load("mainMenu");
		Scenes.Click(GameObject.Find("Play"));
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GameManager"));
	}

	[Fact]
	public void QuitAsksToQuit()
	{
		Scenes.Load("mainMenu");
		// Cleared first so the assertion can only pass if the Quit click set it.
		Application.quit = false;
		Scenes.Click(GameObject.Find("Quit"));
		Assert.True(Application.quit);
	}

	[Fact]
	public void MainMenuButtonLoadsTheMenu()
	{
		Scenes.Load("Level3");
		Scenes.Click(GameObject.Find("MainMenu"));
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RestartReloadsTheLevelAndResetsIt()
	{
		Scenes.Load("Level2");
		// One frame lets the loaded level set its goal and state before the test overwrites them.
		Engine.Step(Scenes.Frame);
		GameManager.goal = 0;
		GameManager.state = GameManager.State.LOSE;
		Scenes.Click(GameObject.Find("Restart"));
		Engine.Step(Scenes.Frame);
		// Restart must reload the same build index, 2, and the reload must restore the goal of 2
		// and the PLAYING state.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, GameManager.goal);
		Assert.Equal(GameManager.State.PLAYING, GameManager.state);
	}

	[Fact]
	public void LevelSelectShowsBeatenLevelsAndLoadsOne()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Load("mainMenu");
		Scenes.Click(GameObject.Find("LevelSelect"));
		// With nothing beaten the camera stays at the menu position (0, 0, -10).
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);

		PlayerPrefs.SetInt("Beaten", 2);
		Scenes.Click(GameObject.Find("LevelSelect"));
		// With Beaten at 2 the camera moves to the level-select view, Level2 is shown and Level3
		// is hidden. Clicking the hidden Level3 leaves the menu loaded.
		Assert.Equal(new Vector3(22, 1, -10), Camera.main.transform.position);
		Assert.True(Shown("Level2"));
		Assert.False(Shown("Level3"));
		Scenes.Click(GameObject.Find("Level3"));
		Assert.Equal("mainMenu", Application.loadedLevelName);

		// Backspace is read as a key press on the next frame and returns the camera to the menu
		// view.
		Input.down.Add(KeyCode.Backspace);
		Engine.Step(Scenes.Frame);
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
		Scenes.Click(GameObject.Find("LevelSelect"));
		Scenes.Click(GameObject.Find("Level2"));
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void KillingTheLastSteveWinsAndNextLevelLoadsLevel2()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Load("Level1");
		Play(12);
		Assert.Equal("Bad guy left: 1", Text("Goal"));
		FindSteve().SendMessage("Dead");
		Play(2);
		Assert.Equal("Bad guy left: 0", Text("Goal"));
		Assert.Equal("You are Winner", Text("Message"));
		// Winning Level1 records 1. After the value is raised to 3, one more frame must not write
		// it back down.
		Assert.Equal(1, PlayerPrefs.GetInt("Beaten"));
		PlayerPrefs.SetInt("Beaten", 3);
		Play(1);
		Assert.Equal(3, PlayerPrefs.GetInt("Beaten"));
		GameObject next = GameObject.FindGameObjectWithTag("NextLevel");
		Assert.Equal("Level2", next.name);
		Assert.True(next.renderer.enabled);
		Scenes.Click(next);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void WinningLevel5HidesNextLevelAndShowsTheWinMessage()
	{
		Scenes.Load("Level5");
		Engine.Step(Scenes.Frame);
		// Level5 starts with a goal of 30. Forcing it to 0 wins the last level, so no NextLevel
		// object exists, and WinMessage replaces Message.
		Assert.Equal(30, GameManager.goal);
		GameManager.goal = 0;
		Play(2);
		Assert.Null(GameObject.FindGameObjectWithTag("NextLevel"));
		Assert.True(Shown("WinMessage"));
		Assert.False(Shown("Message"));
		Assert.Equal(5, PlayerPrefs.GetInt("Beaten"));
	}

	[Fact]
	public void SteveReachingTheGoalLosesAndStopsWalkers()
	{
		Scenes.Load("Level1");
		Play(12);
		GameObject steve = FindSteve();
		// The trigger message is sent by hand with Steve's collider, as the physics engine would.
		GameObject.Find("SteveGoal").SendMessage("OnTriggerEnter", steve.collider);
		Play(2);
		Assert.Equal(GameManager.State.LOSE, GameManager.state);
		Assert.Equal("You are loser", Text("Message"));
		Vector3 at = steve.transform.position;
		// Five more frames with no change in position show that the loss stopped Steve walking.
		Play(5);
		Assert.Equal(at, steve.transform.position);
	}

	[Fact]
	public void PauseAndResume()
	{
		Scenes.Load("Level1");
		Scenes.Click(GameObject.Find("PauseGame"));
		Assert.Equal(GameManager.State.PAUSED, GameManager.state);
		Assert.Equal("Paused", Text("Message"));
		Assert.Equal("Resume", Text("PauseGame"));
		Scenes.Click(GameObject.Find("PauseGame"));
		// Resuming passes through UNPAUSED, and PLAYING only returns after later frames.
		Assert.Equal(GameManager.State.UNPAUSED, GameManager.state);
		Assert.False(Shown("Message"));
		Assert.Equal("Pause", Text("PauseGame"));
		Play(2);
		Assert.Equal(GameManager.State.PLAYING, GameManager.state);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsWhilePlaying()
	{
		Scenes.Load("Level1");
		// The counts fit a step of a tenth of a second: 74 steps make 7.4 s, shown as 0:07, and
		// 751 steps make 75.1 s, shown as 1:15. The timer stops counting while paused.
		Play(74);
		Assert.Equal("Time: 0:07", Text("Timer"));
		Play(677);
		Assert.Equal("Time: 1:15", Text("Timer"));
		GameManager.state = GameManager.State.PAUSED;
		Play(20);
		Assert.Equal("Time: 1:15", Text("Timer"));
	}

	[Fact]
	public void CameraPansWithinTheLevelBounds()
	{
		Scenes.Load("Level1");
		Play(1);
		Transform camera = Camera.main.transform;
		Input.held.Add(KeyCode.D);
		Play(1);
		// One held D frame moves the camera to x 0.6. A hundred more frames stop at the right
		// bound of 40, and holding A stops at the left bound of 0.1.
		Assert.Equal(0.6f, camera.position.x, 3);
		Play(100);
		Assert.Equal(40, camera.position.x);
		Input.held.Clear();
		Input.held.Add(KeyCode.A);
		Play(100);
		Assert.Equal(0.1f, camera.position.x);
		// While paused, holding W must not move the camera, so it stays at the left bound with y
		// at 0.
		GameManager.state = GameManager.State.PAUSED;
		Input.held.Add(KeyCode.W);
		Play(5);
		Input.held.Clear();
		Assert.Equal(new Vector3(0.1f, 0, -10), camera.position);
	}
}
