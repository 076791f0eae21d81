/*
 * Checks each trap and trigger in Level1 by building a bare object with the component under test,
 * wiring its fields by hand and sending it the messages that physics or input would send. Most
 * cases check that a trap works only while GameManager is PLAYING, that it fires once or times its
 * reset in frames, and that hitting a Steve kills it or lowers the goal. Activation is observed
 * through named animation clips, the clips the Audio object played, and whether the Hammer's
 * Default clip is playing.
 */
using UnityEngine;
using Xunit;

public class TrapTests : GameTest
{
	/// <summary>
	/// Marks the object as a prefab so a component can spawn copies of it.
	/// </summary>
	static GameObject Template(string name)
	{
		GameObject g = Scenes.Make(name, 0, 0);
		g.prefab = true;
		return g;
	}

	static T Add<T>(string name) where T : Component, new() { return Scenes.Make(name, 0, 0).AddComponent<T>(); }

	/// <summary>
	/// Builds the collision a component would get from touching the named object.
	/// </summary>
	static Collision Hit(string name) { return new Collision { collider = GameObject.Find(name).collider }; }

	static bool Swinging() { return GameObject.Find("Hammer").animation.IsPlaying("Default"); }

	[Fact]
	public void LeverWorksOnceAndOnlyWhilePlaying()
	{
		Scenes.Load("Level1");
		Play(1);
		Animation lever = GameObject.Find("Lever").animation;
		GameManager.state = GameManager.State.PAUSED;
		// A click while paused must not play the lever.
		Scenes.Click(lever.gameObject);
		Assert.False(lever.IsPlaying("Use"));
		GameManager.state = GameManager.State.PLAYING;
		Scenes.Click(lever.gameObject);
		Assert.True(lever.IsPlaying("Use"));
		Assert.Equal("sfx1", Audio().played[0].name);
		Assert.True(Swinging());
		// Once the clip is stopped, a second click that plays nothing shows that the lever only
		// works once.
		lever.Stop();
		Scenes.Click(lever.gameObject);
		Assert.False(lever.IsPlaying("Use"));
	}

	[Fact]
	public void ButtonWorksOnce()
	{
		Scenes.Load("Level1");
		Button button = Add<Button>("Button");
		button.anim = button.gameObject.AddComponent<Animation>();
		button.audioManager = Audio().GetComponent<AudioManager>();
		button.trap = GameObject.Find("Hammer");
		// The press is sent by hand with the Ground collider, and the Hammer is wired as the
		// button's trap.
		button.SendMessage("OnTriggerEnter", GameObject.Find("Ground").collider);
		Assert.True(button.anim.IsPlaying("Pressed"));
		Assert.Equal("sfx1", Audio().played[0].name);
		Assert.True(Swinging());
		button.anim.Stop();
		button.SendMessage("OnTriggerEnter", GameObject.Find("Ground").collider);
		Assert.False(button.anim.IsPlaying("Pressed"));
	}

	[Fact]
	public void TrapDoorOpensAndClosesAfterThreeSecondsOfPlay()
	{
		Scenes.Load("Level1");
		TrapDoor door = Add<TrapDoor>("TrapDoor");
		door.anim = door.gameObject.AddComponent<Animation>();
		Play(1);
		GameManager.state = GameManager.State.PAUSED;
		// Activating while paused must not open the door.
		door.Activate();
		Assert.False(door.anim.IsPlaying("Open"));
		GameManager.state = GameManager.State.PLAYING;
		door.Activate();
		Assert.True(door.anim.IsPlaying("Open"));
		// Of the 40 frames after opening, the 30 paused ones hold the Open clip at speed 0 and do
		// not count. At a tenth of a second a step, the 28 playing frames stay under three seconds
		// and 31 pass them, so Close starts then.
		Play(10);
		GameManager.state = GameManager.State.PAUSED;
		Play(30);
		Assert.Equal(0, door.anim["Open"].speed);
		GameManager.state = GameManager.State.PLAYING;
		Play(18);
		Assert.Equal(1, door.anim["Open"].speed);
		Assert.False(door.anim.IsPlaying("Close"));
		Play(3);
		Assert.True(door.anim.IsPlaying("Close"));
		// After Close the door can be opened again.
		door.Activate();
		Play(1);
		Assert.True(door.anim.IsPlaying("Open"));
	}

	[Fact]
	public void CatapultLaunchesAndResetsAfterPointEightSeconds()
	{
		Scenes.Load("Level1");
		Catapult catapult = Add<Catapult>("Catapult");
		catapult.anim = catapult.gameObject.AddComponent<Animation>();
		Play(1);
		catapult.Activate();
		Assert.True(catapult.anim.IsPlaying("Launch"));
		// Reset has not started after 7 steps but has after 10. A second Activate plays Launch
		// again.
		Play(6);
		Assert.False(catapult.anim.IsPlaying("Reset"));
		Play(3);
		Assert.True(catapult.anim.IsPlaying("Reset"));
		catapult.Activate();
		Play(6);
		Assert.True(catapult.anim.IsPlaying("Launch"));
	}

	[Fact]
	public void HammerSwingsOnceAndKillsTheSteveItHits()
	{
		Scenes.Load("Level1");
		Play(12);
		GameObject hammer = GameObject.Find("Hammer");
		hammer.SendMessage("Activate");
		Assert.True(Swinging());
		// With the clip stopped, a second Activate plays nothing, so the hammer swings once.
		hammer.animation.Stop();
		hammer.SendMessage("Activate");
		Assert.False(Swinging());
		hammer.SendMessage("OnCollisionEnter", Hit("Steve"));
		Assert.Equal(Steve.State.DEAD, FindSteve().GetComponent<Steve>().state);
	}

	[Fact]
	public void SeesawKillsOnlyTheSteveStillOnIt()
	{
		Scenes.Load("Level1");
		Play(12);
		Seesaw seesaw = Add<Seesaw>("Seesaw");
		// Steve leaves before Activate and survives. A Steve still touching the seesaw dies.
		seesaw.SendMessage("OnCollisionStay", Hit("Steve"));
		seesaw.SendMessage("OnCollisionExit", Hit("Steve"));
		seesaw.SendMessage("Activate");
		Assert.Equal(Steve.State.WALKING, FindSteve().GetComponent<Steve>().state);
		seesaw.SendMessage("OnCollisionStay", Hit("Steve"));
		seesaw.SendMessage("Activate");
		Assert.Equal(Steve.State.DEAD, FindSteve().GetComponent<Steve>().state);
	}

	[Fact]
	public void RocketFliesAlongItsRightAndBlowsUpOnASteve()
	{
		Scenes.Load("Level1");
		Play(12);
		GameObject rocket = Template("Rocket");
		rocket.AddComponent<BoxCollider>();
		rocket.AddComponent<Rocket>().explosion = Template("Explosion");
		RocketLauncher launcher = Scenes.Make("RocketLauncher", 5, 0).AddComponent<RocketLauncher>();
		// The launcher at x 5 is turned to face negative x, and the fired rocket is at x 3 after
		// one step. Two paused steps leave it there.
		launcher.transform.rotation = Quaternion.Euler(0, 180, 0);
		launcher.rocket = rocket;
		launcher.Activate();
		GameObject fired = GameObject.Find("Rocket");
		Play(1);
		Assert.Equal(3, fired.transform.position.x, 3);
		GameManager.state = GameManager.State.PAUSED;
		Play(2);
		Assert.Equal(3, fired.transform.position.x, 3);
		GameManager.state = GameManager.State.PLAYING;
		fired.SendMessage("OnCollisionEnter", Hit("Steve"));
		// Hitting Level1's only Steve lowers the goal to 0 at once. The explosion, the sounds
		// sfx2, sfx3 and sfx5 in that order, and the removal of the rocket follow one frame later.
		Assert.Equal(0, GameManager.goal);
		Play(1);
		Assert.NotNull(GameObject.Find("Explosion"));
		Assert.Equal(new string[] { "sfx2", "sfx3", "sfx5" }, Audio().played.ConvertAll(c => c.name));
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(fired == null);
	}

	[Fact]
	public void BallKeepsItsVelocityOverAPauseAndBlowsUpOnASteve()
	{
		Scenes.Load("Level1");
		Play(12);
		GameObject ball = Scenes.Make("Ball", 0, 0);
		ball.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
		Ball b = ball.AddComponent<Ball>();
		b.audioManager = Audio().gameObject;
		b.explosion = Template("Explosion");
		// Pausing puts the rigidbody to sleep, and the velocity of (3, 0, 0) comes back unchanged
		// after resuming.
		GameManager.state = GameManager.State.PAUSED;
		Play(2);
		Assert.True(ball.rigidbody.IsSleeping());
		GameManager.state = GameManager.State.PLAYING;
		Play(1);
		Assert.Equal(new Vector3(3, 0, 0), ball.rigidbody.velocity);
		ball.SendMessage("OnCollisionEnter", Hit("Steve"));
		Assert.Equal(0, GameManager.goal);
		Play(1);
		Assert.NotNull(GameObject.Find("Explosion"));
		Assert.True(ball == null);
	}

	[Fact]
	public void BoxActivatesATrapAndGoesAfterOneAndAHalfSeconds()
	{
		Scenes.Load("Level1");
		GameObject box = Scenes.Make("Box", 0, 0);
		box.AddComponent<Rigidbody>();
		box.AddComponent<Box>();
		Play(1);
		GameManager.state = GameManager.State.PAUSED;
		Play(1);
		Assert.True(box.rigidbody.IsSleeping());
		GameManager.state = GameManager.State.PLAYING;
		// The hit on the Hammer starts its swing. The box still exists 13 frames later and is gone
		// after 16.
		box.SendMessage("OnCollisionEnter", Hit("Hammer"));
		Assert.True(Swinging());
		Play(13);
		Assert.False(box == null);
		Play(3);
		Assert.True(box == null);
	}

	[Fact]
	public void TestBodyIsPushedDownAndActivatesATrap()
	{
		Scenes.Load("Level1");
		GameObject body = Scenes.Make("Test", 0, 0);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Test>();
		Play(1);
		// One step sets the body's vertical velocity to -1000.
		Assert.Equal(-1000, body.rigidbody.velocity.y);
		body.SendMessage("OnCollisionEnter", Hit("Hammer"));
		Assert.True(Swinging());
	}
}
