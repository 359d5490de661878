/*
 * Exercises single level pieces on their own. Each test launches the menu scene, builds an object
 * with Scenes.Make, adds the script and colliders it needs, and sets its fields. It then drives
 * the object through Host with contacts (Host.Collide with a normal), trigger messages, touches
 * and fixed-length frames, and reads back velocities, positions and played sounds. Objects are
 * configured before SetActive(true) because the stub's AddComponent wakes a behaviour at once only
 * on an active object.
 */
using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
	static T Place<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component
	{
		GameObject go = Scenes.Make(name, x, y, tag);
		T component = go.AddComponent<T>();
		go.SetActive(true);
		return component;
	}

	/// <summary>
	/// Gives a body with a circle collider and a set velocity. Mass stays at the stub's default of
	/// 1, which the force arithmetic below relies on.
	/// </summary>
	static Rigidbody2D Body(float vx, float vy, string tag = "Untagged", float x = 0, float y = 0)
	{
		Rigidbody2D body = Place<Rigidbody2D>("Body", x, y, tag);
		body.gameObject.AddComponent<CircleCollider2D>();
		body.velocity = new Vector2(vx, vy);
		return body;
	}

	static Collider2D Of(Component c) => c.GetComponent<Collider2D>();

	/// <summary>
	/// Builds a bomb at (x, 0) with its audio source, sprite, polygon collider and explosion
	/// prefab. The bomb is left inactive so each caller can set its sounds and range first.
	/// </summary>
	static ExplosionOnTouch Bomb(float x)
	{
		GameObject go = Scenes.Make("Bomb", x, 0);
		go.AddComponent<AudioSource>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<PolygonCollider2D>();
		ExplosionOnTouch bomb = go.AddComponent<ExplosionOnTouch>();
		bomb.ExplosionAnimation = Host.Prefab("Boom");
		return bomb;
	}

	[Fact]
	public void BouncePadReflectsTheBody()
	{
		Launch();
		GameObject pad = Scenes.Make("Pad");
		pad.AddComponent<BoxCollider2D>();
		Animator anim = pad.AddComponent<Animator>();
		BounceOnContact bounce = pad.AddComponent<BounceOnContact>();
		bounce.Bounce = 1;
		bounce.BounceAnimationName = "Bounce";
		bounce.BounceSounds = new[] { Scenes.Clip("Boing") };
		pad.SetActive(true);
		Host.Frame();
		Rigidbody2D body = Body(0, -4);
		Host.Collide(Of(pad.transform), Of(body), Vector2.up);
		Assert.Equal(-12, body.velocity.y);
		Assert.Equal("Bounce", anim.state);
		Assert.Equal("Boing", pad.GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void SpeedBoostPushesWithinTheThresholds()
	{
		Launch();
		BoostSpeedOnTouch boost = Place<BoostSpeedOnTouch>("Boost");
		boost.gameObject.AddComponent<BoxCollider2D>();
		Rigidbody2D slow = Body(3, 1), fast = Body(6, 1), back = Body(-3, 0), fastBack = Body(-6, 1);
		Host.Collide(Of(boost), Of(slow), Vector2.up);
		Host.Collide(Of(boost), Of(fast), Vector2.up);
		Host.Collide(Of(boost), Of(back), Vector2.up);
		Host.Collide(Of(boost), Of(fastBack), Vector2.up);
		// Horizontal speeds of 3 gain half again in their own direction (3 × 1.5 = 4.5), speeds of
		// 6 are left as they are, and y is never changed.
		Assert.Equal(new Vector2(4.5f, 1), slow.velocity);
		Assert.Equal(new Vector2(6, 1), fast.velocity);
		Assert.Equal(-4.5f, back.velocity.x);
		Assert.Equal(new Vector2(-6, 1), fastBack.velocity);
	}

	[Fact]
	public void BranchCracksThenBreaksOnce()
	{
		Launch();
		GameObject go = Scenes.Make("Branch");
		BranchController branch = go.AddComponent<BranchController>();
		branch.BreakDelayInSeconds = 0.5f;
		branch.CrackSound = Scenes.Clip("Crack");
		branch.BreakSounds = new[] { Scenes.Clip("Snap") };
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<PolygonCollider2D>();
		go.SetActive(true);
		Host.Frame();
		Collider2D ball = Of(Body(0, 0, "Player"));
		// A second touch by the Player-tagged ball must not crack the branch again, so only one
		// Crack is played.
		Host.Trigger(ball, Of(go.transform));
		Host.Trigger(ball, Of(go.transform));
		AudioSource sound = go.GetComponent<AudioSource>();
		Assert.Equal("Crack", Assert.Single(sound.played).name);
		// Three 0.25 s frames make 0.75 s, which is past the 0.5 s break delay. By then the snap
		// has played, both colliders are off, and the branch has gained a Rigidbody2D of mass 10.
		Host.Frames(3, 0.25f);
		Assert.Equal(new[] { "Crack", "Snap" }, sound.played.ConvertAll(c => c.name));
		Assert.False(go.GetComponent<BoxCollider2D>().enabled || go.GetComponent<PolygonCollider2D>().enabled);
		Assert.Equal(10, go.GetComponent<Rigidbody2D>().mass);
	}

	[Fact]
	public void WindCloudPushesBodiesInside()
	{
		Launch();
		ContinuousPush wind = Place<ContinuousPush>("Cloud");
		wind.gameObject.AddComponent<BoxCollider2D>();
		wind.Force = 10;
		wind.Direction = ContinuousPush.WindDirection.NORTH;
		Rigidbody2D body = Body(0, 0);
		// While the body stays inside, a force of 10 north over one 0.1 s frame on mass 1 adds 10
		// × 0.1 / 1 = 1 to y. After the exit message, the next frame must add nothing.
		Host.Trigger(Of(wind), Of(body), "OnTriggerStay2D");
		Host.Frame(0.1f);
		Assert.Equal(1, body.velocity.y, 3);
		Host.Trigger(Of(wind), Of(body), "OnTriggerExit2D");
		Host.Frame(0.1f);
		Assert.Equal(1, body.velocity.y, 3);
	}

	[Fact]
	public void BombSlowsTheBallThenBlastsOnce()
	{
		Launch();
		ExplosionOnTouch bomb = Bomb(1);
		GameObject go = bomb.gameObject;
		bomb.PreExplosionSound = Scenes.Clip("Fuse", 0.5f);
		bomb.BombRange = 2;
		bomb.BombForce = 4;
		go.SetActive(true);
		Host.Frame();
		// The bomb is moved after its first frame. Yet the blast is expected at x 1 and still
		// reaches the ball at the origin, so the blast uses the position from before the move.
		go.transform.position = new Vector3(5, 5, 0);
		Rigidbody2D ball = Body(5, 3, "Player");
		Rigidbody2D ignored = Body(0, 0, "Ignore Explosion", 2, 0);
		Host.Collide(Of(go.transform), Of(ball), Vector2.up);
		Host.Collide(Of(go.transform), Of(ball), Vector2.up);
		Assert.Equal(new Vector2(4.5f, 3), ball.velocity);
		Host.Frame(0.25f);
		// The blast drops x from 4.5 to 0.5, a push of 4 away from x 1 on mass 1. The body tagged
		// Ignore Explosion, inside the range of 2, stays at rest.
		Assert.Equal(0.5f, ball.velocity.x, 3);
		Assert.Equal(0, ignored.velocity.x);
		Assert.Equal(1, GameObject.Find("Boom(Clone)").transform.position.x);
		Assert.False(go.GetComponent<SpriteRenderer>().enabled || go.GetComponent<Collider2D>().enabled);
		Assert.Single(go.GetComponent<AudioSource>().played);
		Host.Frames(2, 0.25f);
		Assert.True(go == null);
	}

	[Fact]
	public void BombWithNoFuseSoundIsRemovedAfterItsBlast()
	{
		Launch();
		ExplosionOnTouch bomb = Bomb(0);
		GameObject go = bomb.gameObject;
		bomb.PostExplosionSound = Scenes.Clip("Bang");
		go.SetActive(true);
		Host.Frame();
		Host.Collide(Of(go.transform), Of(Body(0, 0)), Vector2.up);
		Host.Frames(2, 0.25f);
		Assert.True(go == null);
	}

	[Fact]
	public void StopperHaltsTheBody()
	{
		Launch();
		StopOnTouch stop = Place<StopOnTouch>("Stopper");
		stop.gameObject.AddComponent<BoxCollider2D>();
		Rigidbody2D crate = Body(3, 0), ball = Body(4, 2, "Player");
		ball.angularVelocity = 30;
		// The stopper acts only on the Player-tagged ball and only on its first touch. The crate
		// keeps (3, 0), while the ball loses its velocity and spin, and the ball's restored speed
		// survives a second contact.
		Host.Collide(Of(stop), Of(crate), Vector2.up);
		Host.Collide(Of(stop), Of(ball), Vector2.up);
		Assert.Equal(new Vector2(3, 0), crate.velocity);
		Assert.Equal(new Vector2(0, 0), ball.velocity);
		Assert.Equal(0, ball.angularVelocity);
		ball.velocity = new Vector2(4, 2);
		Host.Collide(Of(stop), Of(ball), Vector2.up);
		Assert.Equal(new Vector2(4, 2), ball.velocity);
	}

	[Fact]
	public void TeleporterMovesTheBallOnceTheLevelPlays()
	{
		Launch();
		Load(6);
		TeleportOnTouch portal = Place<TeleportOnTouch>("Portal");
		portal.gameObject.AddComponent<BoxCollider2D>();
		portal.ExitPortal = Scenes.Make("Exit", 3, 4).transform;
		// The portal ignores the ball until a frame has passed after the level load. The same
		// trigger afterwards puts the ball at the exit's position.
		Host.Trigger(Of(Scenes.Ball), Of(portal));
		Assert.Equal(-4, Scenes.Ball.transform.position.x);
		Host.Frame();
		Host.Trigger(Of(Scenes.Ball), Of(portal));
		Assert.Equal(new Vector3(3, 4, 0), Scenes.Ball.transform.position);
	}

	[Fact]
	public void CameraSwitchTurnsTheListedCamerasOff()
	{
		Launch();
		SwitchCameraOnEnter zone = Place<SwitchCameraOnEnter>("Zone");
		zone.gameObject.AddComponent<BoxCollider2D>();
		Camera first = Place<Camera>("First"), second = Place<Camera>("Second");
		second.enabled = false;
		Collider2D ball = Of(Body(0, 0, "Player"));
		// With no cameras set, the trigger only logs a message. Once they are set, it enables the
		// chosen camera and disables each listed one.
		Assert.Contains("Cameras missing in CameraSwitch", Log(() => Host.Trigger(ball, Of(zone))));
		zone.CameraToSwitchOn = second;
		zone.CamerasToSwitchOff = new[] { first };
		Host.Trigger(ball, Of(zone));
		Assert.False(first.enabled);
		Assert.True(second.enabled);
	}

	[Fact]
	public void TimedRemovalDestroysAfterTheDelay()
	{
		Launch();
		GameObject go = Scenes.Make("Smoke");
		go.AddComponent<DestroyByTime>().Delay = 1;
		go.SetActive(true);
		// With a delay of 1, three 0.25 s frames (0.75 s) leave the object in place, and two more
		// (1.25 s) destroy it.
		Host.Frames(3, 0.25f);
		Assert.False(go == null);
		Host.Frames(2, 0.25f);
		Assert.True(go == null);
	}

	[Fact]
	public void SwipeIsLoggedWithItsDirection()
	{
		Launch();
		Place<SwipeControl>("Swipe");
		Host.Frame();
		string log = Log(() =>
		{
			// Each pass is one swipe from x 500 with a frame after each touch: to 640 (+140) gives
			// Right Swipe, and to 360 (-140) gives Left Swipe.
			foreach (float end in new[] { 640f, 360f })
			{
				Host.Touch(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 0) });
				Host.Frame();
				Host.Touch(new Touch { phase = TouchPhase.Moved, position = new Vector2((500 + end) / 2, 0) });
				Host.Frame();
				Host.Touch(new Touch { phase = TouchPhase.Moved, position = new Vector2(end, 0) });
				Host.Frame();
				Host.Touch(new Touch { phase = TouchPhase.Ended, position = new Vector2(end, 0) });
				Host.Frame();
			}
		});
		Assert.Equal(new[] { "Right Swipe", "Left Swipe" }, log.Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void TweenDemoMovesBothCubesThereAndBack()
	{
		Launch();
		GameObject go = Scenes.Make("Demo");
		Basics demo = go.AddComponent<Basics>();
		demo.cubeA = Scenes.Make("A", 1, 1).transform;
		demo.cubeB = Scenes.Make("B", 5, 0).transform;
		go.SetActive(true);
		// A zero-length frame starts the tweens before time advances. After 1 s both cubes have
		// moved by (-2, +2). By 2 s cube B is back at its start, and by 2.5 s cube A is at (0, 2).
		Host.Frame(0);
		Host.Frames(4, 0.25f);
		Assert.Equal(new Vector3(-1, 3, 0), demo.cubeA.position);
		Assert.Equal(new Vector3(3, 2, 0), demo.cubeB.position);
		Host.Frames(4, 0.25f);
		Assert.Equal(new Vector3(5, 0, 0), demo.cubeB.position);
		Host.Frames(2, 0.25f);
		Assert.Equal(new Vector3(0, 2, 0), demo.cubeA.position);
	}

	[Fact]
	public void SequenceDemoRisesTurnsScalesAndMovesAlong()
	{
		Launch();
		GameObject go = Scenes.Make("Demo");
		Sequences demo = go.AddComponent<Sequences>();
		Transform target = demo.target = Scenes.Make("Target").transform;
		go.SetActive(true);
		// After 1 s the target has risen to (2, 2) and turned to 135 on y. After 2 s it is at (4,
		// 2) and squashed to 0.2 in y. By 8 s it is back at the origin at full height.
		Host.Frame(0);
		Host.Frames(4, 0.25f);
		Assert.Equal(new Vector3(2, 2, 0), target.position);
		Assert.Equal(new Vector3(0, 135, 0), target.eulerAngles);
		Assert.Equal(1, target.localScale.y);
		Host.Frames(4, 0.25f);
		Assert.Equal(new Vector3(4, 2, 0), target.position);
		Assert.Equal(0.2f, target.localScale.y, 3);
		Host.Frames(24, 0.25f);
		Assert.Equal(new Vector3(0, 0, 0), target.position);
		Assert.Equal(1, target.localScale.y, 3);
	}
}
