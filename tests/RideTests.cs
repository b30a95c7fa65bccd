/*
 * Checks the rides: boat, speed transporter, swing, spline mover and flight. Level builds a level
 * with Lvl.Make, steps one frame, disables the player controller and unpauses. Each test builds
 * its ride inactive, attaches child transforms with Child and then activates it. It starts the
 * ride by message or trigger, then checks which transform the player is parented to, the mover
 * position and the gameplay mode. Tilt comes from EngineHost.SetAcceleration and taps from
 * EngineHost.SetTouches.
 */
using UnityEngine;
using Xunit;

// Rides.
public class RideTests : EngineTest
{
	static GameObject Child(string name, Transform parent, Vector3 local)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		// The local position is set after parenting, so the offset is relative to the parent.
		g.transform.localPosition = local;
		return g;
	}

	static globals Level()
	{
		globals gl = Lvl.Make();
		Frames(1);
		// With the controller disabled its Update does not run, so only the ride moves the player.
		gl.playerCtrl.enabled = false;
		gl.pauseOff();
		return gl;
	}

	[Fact]
	public void TheBoatCarriesThePlayerSteeredByTiltAndLetsItGo()
	{
		globals gl = Level();
		GameObject boat = new GameObject("boat");
		boat.SetActive(false);
		boat.AddComponent<AudioSource>();
		OnaBoat ob = boat.AddComponent<OnaBoat>();
		ob.moverTransform = Child("mover", boat.transform, Vector3.zero).transform;
		ob.moverTransform.gameObject.AddComponent<autoPingPongY>();
		boat.SetActive(true);
		GameObject start = Child("boatStart", boat.transform, Vector3.zero);
		Frames(1);
		// playerEntered receives the start object as its argument.
		boat.SendMessage("playerEntered", start);
		Frames(6);
		Assert.Same(ob.moverTransform, gl.playerCtrl.transform.parent);
		float z = ob.moverTransform.position.z;
		Frames(30);
		// Over 30 frames the mover advances 12 units along z, checked to one decimal place.
		Assert.Equal(z + 12f, ob.moverTransform.position.z, 1);
		EngineHost.SetAcceleration(new Vector3(1f, 0f, 0f));
		Frames(30);
		// A full tilt of 1 moves the mover to local x 6 after 30 frames.
		Assert.Equal(6f, ob.moverTransform.localPosition.x, 3);
		boat.SendMessage("playerExit");
		Frames(1);
		Assert.Null(gl.playerCtrl.transform.parent);
		// Leaving the boat unparents the player and returns gameplay mode 1.
		Assert.Equal(1, gl.playerCtrl.getGameplayMode());
	}

	[Fact]
	public void ASpeedTransporterRideStartsFromRestEachTime()
	{
		globals gl = Level();
		GameObject t = new GameObject("transporter");
		t.SetActive(false);
		t.AddComponent<AudioSource>();
		// Lvl.Fill supplies the ride's object fields, which are then placed under the transporter.
		SpeedTransporter st = Lvl.Fill(t.AddComponent<SpeedTransporter>());
		foreach (GameObject g in new[] { st.mover, st.moveDir, st.startStation, st.endStation, st.iColliders, st.camTarget }) g.transform.parent = t.transform;
		st.mover.AddComponent<SphereCollider>();
		// The end station sits 40 units along local z from the start.
		st.endStation.transform.localPosition = new Vector3(0f, 0f, 40f);
		t.SetActive(true);
		GameObject entry = Child("entry", t.transform, Vector3.zero);
		Frames(1);
		// Each run samples the mover 10 frames after boarding. Equal samples show that the second
		// ride starts from rest and does not keep speed from the first.
		float[] ride = new float[2];
		for (int r = 0; r < 2; r++)
		{
			t.SendMessage("playerEntered", entry);
			Frames(9);
			Assert.Same(st.mover.transform, gl.playerCtrl.transform.parent);
			Frames(10);
			ride[r] = st.mover.transform.localPosition.z;
			Frames(30 * 6);
			// After 180 more frames the mover sits at the end station and the player has been let
			// go.
			Assert.Equal(40f, st.mover.transform.localPosition.z);
			Assert.Null(gl.playerCtrl.transform.parent);
			// resetObject puts the mover back at 0 at once, before any frame runs.
			t.SendMessage("resetObject");
			Assert.Equal(0f, st.mover.transform.localPosition.z);
		}
		Assert.Equal(ride[0], ride[1], 3);
	}

	[Fact]
	public void TheSwingSeatsThePlayerAndAJumpLetsItGo()
	{
		globals gl = Level();
		GameObject sw = new GameObject("swing");
		sw.SetActive(false);
		sw.AddComponent<BoxCollider>();
		Swing s = sw.AddComponent<Swing>();
		s.rotator = Child("rotator", sw.transform, Vector3.zero).transform;
		// The seat and its collider hang 3 units below the rotator.
		s.sitArea = Child("sit", s.rotator, new Vector3(0f, -3f, 0f)).transform;
		s.sitCollider = Child("sitCollider", s.rotator, new Vector3(0f, -3f, 0f)).transform;
		s.lookTransform = s.startTransform = Child("start", sw.transform, Vector3.zero).transform;
		s.targetTransform = Child("target", sw.transform, Vector3.zero).transform;
		s.targetTransform.localRotation = Quaternion.Euler(-60f, 0f, 0f);
		sw.SetActive(true);
		Frames(1);
		GameObject player = gl.playerCtrl.gameObject;
		EngineHost.SendTrigger(sw, player);
		Frames(10);
		Assert.Same(s.sitArea, player.transform.parent);
		Assert.True(s.swingActive);
		Frames(12);
		// The -60° target tilt reads as 300° in Euler angles (360 - 60), hence the range 295 to
		// 305.
		Assert.InRange(s.rotator.rotation.eulerAngles.x, 295f, 305f);
		// A single tap that begins and then ends acts as the jump that lets the rider off.
		EngineHost.SetTouches(new Touch(0, new Vector2(1000f, 300f), Vector2.zero, TouchPhase.Began));
		Frames(1);
		EngineHost.SetTouches();
		Assert.Null(player.transform.parent);
		Assert.False(s.swingActive);
		// Entering again right away is ignored; after 31 frames the swing accepts a rider again.
		EngineHost.SendTrigger(sw, player);
		Assert.False(s.swingActive);
		Frames(31);
		EngineHost.SendTrigger(sw, player);
		Assert.True(s.swingActive);
	}

	/// <summary>
	/// runs goes up on each startMover call and down on each stopMover call, so it gives the net
	/// number of starts.
	/// </summary>
	public class Rail : MonoBehaviour { public int runs; public void startMover() { runs++; } public void stopMover() { runs--; } public void resetObject() { } }

	[Fact]
	public void TheSplineMoverStartsItsRailAndSteersTheRider()
	{
		globals gl = Level();
		GameObject sm = new GameObject("splineRide");
		sm.SetActive(false);
		splineMover m = sm.AddComponent<splineMover>();
		m.mover = Child("mover", sm.transform, Vector3.zero);
		Rail rail = m.mover.AddComponent<Rail>();
		m.moverChild = Child("seat", m.mover.transform, Vector3.zero);
		m.pEmitter = Child("sparks", sm.transform, Vector3.zero);
		m.pEmitter.AddComponent<ParticleEmitter>();
		sm.AddComponent<AudioSource>().clip = new AudioClip { length = 9f };
		luftSurfBrett board = sm.AddComponent<luftSurfBrett>();
		board.flame1 = Child("flame1", sm.transform, Vector3.zero); board.flame2 = Child("flame2", sm.transform, Vector3.zero);
		sm.SetActive(true);
		Frames(1);
		sm.SendMessage("playerEntered", gl.playerCtrl.gameObject);
		Frames(1);
		Assert.Same(m.moverChild.transform, gl.playerCtrl.transform.parent);
		// At first the rider only follows the seat; 15 frames later the rail has started once and
		// the mode is SPLINEMOVER.
		Assert.Equal(gl.FOLLOW, gl.playerCtrl.getGameplayMode());
		Frames(15);
		Assert.Equal(1, rail.runs);
		Assert.Equal(gl.SPLINEMOVER, gl.playerCtrl.getGameplayMode());
		Assert.True(board.flame1.activeSelf && sm.audio.isPlaying);
		EngineHost.SetAcceleration(new Vector3(0.5f, 0f, 0f));
		Frames(15);
		// A tilt of 0.5 moves the seat to local x 2.
		Assert.Equal(2f, m.moverChild.transform.localPosition.x, 3);
		gl.pauseOn();
		Frames(1);
		// Pausing the level stops the rail; after the release the net count is back to 0.
		Assert.Equal(0, rail.runs);
		gl.pauseOff();
		Frames(1);
		sm.SendMessage("releasePlayer", gl.playerCtrl.gameObject);
		Assert.Equal(0, rail.runs);
		Assert.Null(gl.playerCtrl.transform.parent);
		Assert.Equal(gl.STD, gl.playerCtrl.getGameplayMode());
		Assert.False(board.flame2.activeSelf);
	}

	[Fact]
	public void AFlightFollowsItsHeightCurveAndEndsAtItsExit()
	{
		globals gl = Level();
		GameObject f = new GameObject("flight");
		f.SetActive(false);
		flightMover fm = f.AddComponent<flightMover>();
		fm.moverTransform = Child("mover", f.transform, Vector3.zero).transform;
		// The mover is turned 180°, so its forward path runs along negative local z.
		fm.moverTransform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		fm.curveScript = f.AddComponent<animCurve>();
		// The height curve rises linearly from 0 at distance 0 to 10 at distance 100, so the
		// height is distance / 10.
		fm.curveScript.curve = AnimationCurve.Linear(0f, 0f, 100f, 10f);
		fm.exitDistance = -30f; fm.explosionType = new GameObject("launch");
		f.SetActive(true);
		GameObject entry = Child("entry", f.transform, Vector3.zero);
		Frames(1);
		f.SendMessage("playerEntered", entry);
		Frames(10);
		Assert.Same(fm.moverTransform, gl.playerCtrl.transform.parent);
		Assert.NotNull(GameObject.Find("launch(Clone)"));
		Frames(20);
		float z = fm.moverTransform.localPosition.z;
		Assert.InRange(z, -20f, -5f);
		// The height follows the curve: for example, z = -12 gives a distance of 12 and a height
		// of 1.2.
		Assert.Equal(-z / 10f, fm.moverTransform.localPosition.y, 3);
		// By this point the mover has passed the exit distance of 30, so the player is unparented
		// and back in mode 1.
		Frames(60);
		Assert.Null(gl.playerCtrl.transform.parent);
		Assert.Equal(1, gl.playerCtrl.getGameplayMode());
	}
}
