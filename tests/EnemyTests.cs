/*
 * Exercises the level's enemies on Level1 as laid out by Scenes, driving time through the GameTest
 * base and checking Steve states, animation clips, spawning, sound and the goal count. Most tests
 * first load the level, then place or instantiate objects and advance time. Pausing is done by
 * setting the static GameManager.state directly, so a test that pauses restores it before going
 * on.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// The spawner holds the template Steve. Because it is a prefab, Find could not reach it
	/// directly.
	/// </summary>
	static GameObject Prefab() { return GameObject.Find("SteveSpawner").GetComponent<SteveSpawner>().steve; }

	/// <summary>
	/// Only active objects count. This leaves out the prefab template and destroyed objects, which
	/// are removed from Engine.objects.
	/// </summary>
	static int Steves() { return Engine.objects.FindAll(g => g.tag == "Steve" && g.activeInHierarchy).Count; }

	static GameObject Ground(float x, float y)
	{
		// It is named "Low" so that GameObject.Find("Ground") still returns the level ground. At 6
		// by 1, a Low at (14, -6) covers x 11 to 17 with its top at y -5.5.
		GameObject ground = Scenes.Make("Low", x, y, "Ground");
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(6, 1, 4);
		return ground;
	}

	[Fact]
	public void AudioFollowsTheStateAndPlaysNumberedEffects()
	{
		Scenes.Load("Level1");
		Play(1);
		Assert.True(Audio().isPlaying);
		GameManager.state = GameManager.State.PAUSED;
		Play(1);
		Assert.False(Audio().isPlaying);
		AudioManager sound = Audio().GetComponent<AudioManager>();
		sound.SFX(3);
		sound.SFX(6);
		// Only SFX(3) is expected to sound, as sfxs[2]. SFX(6) is expected to play nothing.
		Assert.Equal(new AudioClip[] { sound.sfxs[2] }, Audio().played);
	}

	[Fact]
	public void SpawnerMakesOneSteveEachRateUpToMaxSteves()
	{
		Scenes.Load("Level1");
		GameObject.Find("SteveSpawner").GetComponent<SteveSpawner>().maxSteves = 2;
		// With maxSteves raised to 2, the test expects none after 9 seconds, one by 12 seconds and
		// no more than two after a further 60.
		Play(9);
		Assert.Equal(0, Steves());
		Play(3);
		Assert.Equal(1, Steves());
		Play(60);
		Assert.Equal(2, Steves());
	}

	[Fact]
	public void SteveWalksFallsLandsAndPauses()
	{
		Scenes.Load("Level1");
		Ground(14, -6);
		Play(1);
		// Euler(0, 90, 0) faces the copy toward +x. At x 9 it starts near the level ground's right
		// edge at x 10.
		GameObject steve = (GameObject)Object.Instantiate(Prefab(), new Vector3(9, -1.5f, 0), Quaternion.Euler(0, 90, 0));
		Steve walker = steve.GetComponent<Steve>();
		Play(5);
		Assert.Equal(9.5f, steve.transform.position.x, 3);
		Assert.True(walker.anim.IsPlaying("Run"));
		Play(20);
		Assert.Equal(Steve.State.FALLING, walker.state);
		Assert.True(walker.anim.IsPlaying("Falling"));
		// Steve's box is 2 high, so a centre at y -4.5 puts its bottom at -5.5. That is exactly
		// the top of the Low ground at (14, -6).
		steve.transform.position = new Vector3(12, -4.5f, 0);
		Play(4);
		Assert.True(walker.anim.IsPlaying("Landing"));
		Assert.Equal(Steve.State.LANDING, walker.state);
		Play(4);
		Assert.Equal(Steve.State.WALKING, walker.state);
		Assert.True(walker.anim.IsPlaying("Run"));

		GameManager.state = GameManager.State.PAUSED;
		Play(1);
		Assert.Equal(0, walker.anim["Run"].speed);
		Assert.True(steve.rigidbody.IsSleeping());
		GameManager.state = GameManager.State.UNPAUSED;
		Play(1);
		Assert.Equal(1, walker.anim["Run"].speed);
		Assert.False(steve.rigidbody.IsSleeping());
		Assert.Equal(Steve.State.WALKING, walker.state);
	}

	[Fact]
	public void ExplodingSteveLeavesItsRagdollThenGoes()
	{
		Scenes.Load("Level1");
		Play(12);
		GameObject steve = FindSteve();
		steve.SendMessage("Explode");
		Assert.Equal(0, GameManager.goal);
		Assert.Equal(steve.transform.position, GameObject.Find("ExplodeRagdoll").transform.position);
		Play(1);
		Assert.True(steve == null);
		Assert.Equal("sfx2", Audio().played[0].name);
	}

	[Fact]
	public void CharcontrollerSteveFallsUntilGroundedThenWalksAndDies()
	{
		Scenes.Load("Level1");
		GameObject steve = Scenes.Make("CharSteve", 0, 2, "Steve");
		steve.transform.rotation = Quaternion.Euler(0, 180, 0);
		steve.AddComponent<Rigidbody>();
		CharcontrollerSteve walker = steve.AddComponent<CharcontrollerSteve>();
		walker.charController = steve.AddComponent<CharacterController>();
		// Starting at y 2, the controller's downward ray finds the ground's top at -2.5. With a
		// height of 2, it settles with its centre at -1.5, which is the value checked below.
		walker.charController.size = new Vector3(1, 2, 1);
		walker.anim = steve.AddComponent<Animation>();
		// This reuses the prefab Steve's ragdoll template.
		walker.ragdoll = Prefab().GetComponent<Steve>().ragdoll;
		walker.state = CharcontrollerSteve.State.WALKING;
		Play(10);
		Assert.Equal(-1.5f, steve.transform.position.y, 3);
		Assert.True(walker.anim.IsPlaying("Landing"));
		Play(10);
		Assert.Equal(CharcontrollerSteve.State.WALKING, walker.state);
		float x = steve.transform.position.x;
		Play(1);
		Assert.Equal(x + 0.5f, steve.transform.position.x, 3);
		GameManager.state = GameManager.State.PAUSED;
		Play(1);
		Assert.True(steve.rigidbody.IsSleeping());
		Assert.Equal(CharcontrollerSteve.State.PAUSED, walker.state);
		GameManager.state = GameManager.State.PLAYING;

		steve.SendMessage("Dead");
		Play(1);
		Assert.True(steve == null);
	}

	[Fact]
	public void DeathZoneKillsOnlySteves()
	{
		Scenes.Load("Level1");
		Play(12);
		GameObject zone = Scenes.Make("DeathZone", 0, -8);
		zone.AddComponent<DeathZone>();
		// The ground is not a Steve, so the goal must stay at 1. Only the second trigger, with
		// Steve's collider, lowers it.
		zone.SendMessage("OnTriggerEnter", GameObject.Find("Ground").collider);
		Assert.Equal(1, GameManager.goal);
		zone.SendMessage("OnTriggerEnter", FindSteve().collider);
		Assert.Equal(0, GameManager.goal);
		Assert.Equal(Steve.State.DEAD, FindSteve().GetComponent<Steve>().state);
	}

	[Fact]
	public void RagdollPushesItsPelvisOnStart()
	{
		// The template is a prefab and never runs. The single Step gives only the copy its Awake
		// and Start, and Instantiate's remapping makes the copy's references point into the copy
		// rather than the template.
		GameObject ragdoll = (GameObject)Object.Instantiate(Scenes.Ragdoll("Ragdoll"), Vector3.zero, Quaternion.identity);
		Engine.Step(Scenes.Frame);
		GameObject pelvis = ragdoll.GetComponent<RagdollSteve>().pelvis;
		Assert.Same(ragdoll.transform.GetChild(0).GetChild(0).gameObject, pelvis);
		Assert.True(pelvis.rigidbody.velocity.y > 0);
	}
}
