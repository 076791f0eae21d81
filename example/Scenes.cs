/*
 * Builds the scenes in code for the stub engine. Load sets the level list, the layout callback and
 * the name of layer 8, then asks for the level and steps one frame. The load happens at the end of
 * that frame, so the new scene exists when Load returns, but its scripts get Awake and Start only
 * on the next step. MainMenu and Level are reached only through Engine.layOut. Click aims the
 * mouse through the main camera and plays one frame.
 */
using UnityEngine;

/// <summary>
/// The host's part: what the main menu and the levels would hold, laid out in code.
/// </summary>
public static class Scenes
{
	public const float Frame = 0.1f;

	public static void Load(string level)
	{
		// The index in this array becomes Application.loadedLevel, so "Level1" loads as 1.
		Engine.levels = new string[] { "mainMenu", "Level1", "Level2", "Level3", "Level4", "Level5" };
		Engine.layOut = name => { if (name == "mainMenu") MainMenu(); else Level(); };
		// This must be set before layOut runs, or NameToLayer("Ground") in Level would return -1.
		LayerMask.names[8] = "Ground";
		Application.LoadLevel(level);
		Engine.Step(Frame);
	}

	/// <summary>
	/// Clicks the object through the camera and plays that frame.
	/// </summary>
	public static void Click(GameObject target)
	{
		// With the camera at (0, 0, -10) and the Play button at (0, 1, 0), the offset is (0, 1,
		// 10). ScreenPointToRay uses only x and y, so the ray starts at (0, 1, -10) and runs along
		// +z into the button's box.
		Input.mousePosition = target.transform.position - Camera.main.transform.position;
		Input.mouseDown = true;
		Engine.Step(Frame);
	}

	public static GameObject Make(string name, float x, float y, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Button(string name, float x, float y)
	{
		GameObject g = Make(name, x, y);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static TextMesh Text(string name, float x, float y)
	{
		// Building on Button gives every text a box collider, so texts can be clicked. The
		// MeshRenderer is what Show checks and what hiding switches off.
		GameObject g = Button(name, x, y);
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<TextMesh>();
	}

	static GameObject MainCamera()
	{
		GameObject c = Make("Main Camera", 0, 0, "MainCamera");
		// At z -10 the camera lies outside every box at z 0, and a ray that starts inside a box
		// would miss it.
		c.transform.position = new Vector3(0, 0, -10);
		c.AddComponent<Camera>();
		return c;
	}

	static void MainMenu()
	{
		MainCamera();
		Button("Play", 0, 1).AddComponent<PlayButton>();
		Button("Quit", 0, -1).AddComponent<QuitButton>();
		LevelSelect select = Button("LevelSelect", 0, -3).AddComponent<LevelSelect>();
		select.levels = new GameObject[5];
		// The entries sit at x 18 to 26, away from the menu buttons. They start hidden with their
		// colliders off, so a click cannot reach them.
		for (int i = 0; i < 5; i++)
		{
			TextMesh entry = Text("Level" + (i + 1), 18 + 2 * i, 1);
			entry.renderer.enabled = false;
			entry.collider.enabled = false;
			select.levels[i] = entry.gameObject;
		}
	}

	public static GameObject Ragdoll(string name)
	{
		GameObject ragdoll = Make(name, 0, 0);
		// A prefab is never active in the hierarchy, so Find, the frame loop and raycasts skip it.
		// Copy does not carry the flag, so Instantiate's copies are live.
		ragdoll.prefab = true;
		ragdoll.AddComponent<RagdollSteve>();
		// The tests reach the pelvis by taking child 0 of child 0, so it must stay nested under
		// Spine.
		GameObject spine = Make("Spine", 0, 0.5f);
		spine.transform.parent = ragdoll.transform;
		GameObject pelvis = Make("Pelvis", 0, 0);
		pelvis.transform.parent = spine.transform;
		pelvis.AddComponent<Rigidbody>();
		return ragdoll;
	}

	static void Level()
	{
		MainCamera().AddComponent<CameraMovement>().speed = 5;
		GameManager manager = Make("GameManager", 0, 0).AddComponent<GameManager>();
		manager.timer = Text("Timer", -6, 4);
		manager.Goal = Text("Goal", -6, 3);
		manager.message = Text("Message", 0, 3);
		manager.message.renderer.enabled = false;
		manager.nextLevel = Text("NextLevel", 0, 2);
		// Program finds this object by its tag. It stays hidden and unclickable until its renderer
		// and collider are enabled.
		manager.nextLevel.gameObject.tag = "NextLevel";
		manager.nextLevel.renderer.enabled = false;
		manager.nextLevel.collider.enabled = false;
		manager.WinMessage = Make("WinMessage", 0, 3);
		manager.WinMessage.AddComponent<MeshRenderer>().enabled = false;
		TextMesh pause = Text("PauseGame", 5, 4);
		pause.text = "Pause";
		pause.gameObject.AddComponent<PauseGame>();
		Button("Restart", 6, 4).AddComponent<Restart>();
		Button("MainMenu", 7, 4).AddComponent<mainMenu>();

		GameObject audio = Make("AudioManager", 0, 0, "Audio");
		audio.AddComponent<AudioSource>();
		AudioManager sound = audio.AddComponent<AudioManager>();
		for (int i = 0; i < 5; i++)
			sound.sfxs[i] = new AudioClip { name = "sfx" + (i + 1) };

		GameObject ground = Make("Ground", 0, -3, "Ground");
		ground.layer = LayerMask.NameToLayer("Ground");
		// The ground is centred at (0, -3) with a size of 20 by 1, so it covers x -10 to 10 and
		// its top is at y -2.5.
		ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 4);

		GameObject steve = Make("Steve", 0, 0, "Steve");
		steve.prefab = true;
		// This box is 2 high. Centred at the spawner's y of -1.5, it spans -2.5 to -0.5, which
		// rests exactly on the ground's top.
		steve.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		steve.AddComponent<Rigidbody>();
		Steve walker = steve.AddComponent<Steve>();
		walker.anim = steve.AddComponent<Animation>();
		walker.anim["Landing"].length = 0.5f;
		walker.state = Steve.State.WALKING;
		walker.speed = 1;
		walker.ragdoll = Ragdoll("Ragdoll");
		walker.explodeRagdoll = Ragdoll("ExplodeRagdoll");
		SteveSpawner spawner = Make("SteveSpawner", -5, -1.5f).AddComponent<SteveSpawner>();
		// Under the stub's rotation, Euler(0, 90, 0) turns local forward (0, 0, 1) into world +x.
		spawner.transform.rotation = Quaternion.Euler(0, 90, 0);
		spawner.steve = steve;
		spawner.startTime = 1;
		spawner.rate = 2;
		spawner.maxSteves = 1;

		// The hammer stands at y -1.5, the same height as a walking Steve.
		GameObject hammer = Make("Hammer", 3, -1.5f, "Trap");
		hammer.AddComponent<BoxCollider>();
		hammer.AddComponent<Animation>();
		hammer.AddComponent<Hammer>();
		Lever lever = Button("Lever", 2, 2).AddComponent<Lever>();
		lever.trap = hammer;
		lever.audioManager = audio;
		lever.anim = lever.gameObject.AddComponent<Animation>();
		Button("SteveGoal", 8, -1.5f).AddComponent<SteveGoal>();
	}
}
