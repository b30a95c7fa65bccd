/*
 * Drives props and effects through messages, triggers and collisions and checks their state
 * afterwards. Most tests add the component to an inactive object, set its fields, then activate it
 * so its start-up sees the finished set-up. Body places a box collider and rigidbody at a chosen
 * x, so an explosion's reach and direction can be read from velocity.
 */
using UnityEngine;
using Xunit;

// Props, explosions and effects.
public class PropTests : EngineTest
{
	static GameObject Body(string name, float x)
	{
		GameObject b = new GameObject(name);
		b.transform.position = new Vector3(x, 0f, 0f);
		b.AddComponent<BoxCollider>();
		b.AddComponent<Rigidbody>();
		return b;
	}

	[Fact]
	public void ATntBarrelExplodesAndPushesTheBodiesInReach()
	{
		Lvl.Make();
		GameObject near = Body("crate", 2f), far = Body("barrel", 9f);
		GameObject tnt = new GameObject("tnt");
		tnt.SetActive(false);
		explosion ex = tnt.AddComponent<explosion>();
		ex.meshObject = new GameObject("mesh");
		ex.meshObject.transform.parent = tnt.transform;
		ex.exRadius = 5f; ex.exPower = 100f; ex.destroyAfter = 1f;
		tnt.SetActive(true);
		Frames(1);
		tnt.SendMessage("triggerObject");
		Frames(4);
		Assert.False(ex.meshObject.activeSelf);
		// The explosion at the origin has radius 5. The crate 2 units away is pushed toward +x,
		// while the barrel at 9 is out of reach and keeps zero velocity.
		Assert.True(near.rigidbody.velocity.x > 0f);
		Assert.Equal(Vector3.zero, far.rigidbody.velocity);
		Frames(30);
		// Unity's bool conversion of a destroyed object is false, so this checks that destroyAfter
		// has removed the tnt.
		Assert.False(tnt);
	}

	[Fact]
	public void AMineGoesOffOnceWhenAnEnemyStepsOnIt()
	{
		Lvl.Make();
		cMine c = Lvl.Mine();
		GameObject m = c.gameObject;
		Frames(1);
		m.SendMessage("triggerObject");
		Frames(1);
		Assert.True(c.decalMesh.activeSelf);
		Assert.True(c.exKiller.activeSelf);
		// mineMesh compares false because it has been destroyed, and the sphere collider's center
		// has been moved up to y 100.
		Assert.False(c.mineMesh);
		Assert.Equal(100f, m.GetComponent<SphereCollider>().center.y);
		Frames(10);
		Assert.False(c.exKiller.activeSelf);
		Frames(70);
		Assert.False(m);
	}

	[Fact]
	public void BulletTimeSwapsTheSpeedTrapGroups()
	{
		globals gl = Lvl.Make();
		gl.timeCtrl = gl.transform.Find("timeController").gameObject.AddComponent<timeController>();
		GameObject g = new GameObject("speedTrap");
		g.SetActive(false);
		speedTrapGroup st = g.AddComponent<speedTrapGroup>();
		st.slowGroup = new GameObject("slow"); st.fastGroup = new GameObject("fast");
		g.SetActive(true);
		Frames(2);
		// Bullet time at 0.5 shows the slow group and hides the fast one. Once timeScale is back
		// to 1 the groups swap back.
		gl.timeCtrl.startBulletTime(0.5f);
		Frames(2);
		Assert.True(st.slowGroup.activeSelf);
		Assert.False(st.fastGroup.activeSelf);
		Frames(30);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(st.slowGroup.activeSelf);
		Assert.True(st.fastGroup.activeSelf);
	}

	public class Door : MonoBehaviour { public int opened; public void open() { opened++; } }

	[Fact]
	public void ACollisionTriggerFiresOnlyForItsTag()
	{
		Lvl.Make();
		GameObject t = new GameObject("plate");
		t.SetActive(false);
		objectEnteredCollider oc = t.AddComponent<objectEnteredCollider>();
		Door d = new GameObject("door").AddComponent<Door>();
		// No tag is set on the trigger, yet the untagged crate does not open the door and the
		// Player-tagged object does. deactivateOnEnter keeps the second Player collision from
		// opening it again.
		oc.targetObject = d.gameObject; oc.callFunction = "open"; oc.sendMessage = true; oc.deactivateOnEnter = true;
		t.SetActive(true);
		Frames(1);
		GameObject crate = new GameObject("crate"), player = new GameObject("p") { tag = "Player" };
		crate.AddComponent<BoxCollider>(); player.AddComponent<BoxCollider>();
		EngineHost.SendCollision(t, crate);
		Assert.Equal(0, d.opened);
		EngineHost.SendCollision(t, player);
		EngineHost.SendCollision(t, player);
		Assert.Equal(1, d.opened);
	}

	[Fact]
	public void ACrateBreaksOnItsLastHitAndThrowsItsPieces()
	{
		Lvl.Make();
		GameObject c = new GameObject("crate") { tag = "crate" };
		c.SetActive(false);
		c.AddComponent<BoxCollider>(); c.AddComponent<Rigidbody>(); c.AddComponent<AudioSource>();
		destroyObject d = Lvl.Fill(c.AddComponent<destroyObject>());
		// With hitCount 2, the first hitObject leaves the base object standing and the second
		// breaks the crate.
		d.hitCount = 2; d.rbPower = 50f; d.audioClips = new[] { new AudioClip() };
		d.baseObject.transform.parent = d.rbObject.transform.parent = c.transform;
		d.rbObjects = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			d.rbObjects[i] = new GameObject("piece" + i, typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer));
			d.rbObjects[i].transform.parent = d.rbObject.transform;
			// The pieces sit at local x -1 and +1, so the break should throw piece0 toward -x and
			// piece1 toward +x.
			d.rbObjects[i].transform.localPosition = new Vector3(i * 2 - 1, 0.5f, 0f);
			d.rbObjects[i].renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
		}
		c.SetActive(true);
		Frames(1);
		Assert.False(d.rbObject.activeSelf);
		c.SendMessage("hitObject");
		Frames(1);
		Assert.True(d.baseObject);
		c.SendMessage("hitObject");
		Frames(1);
		Assert.False(d.baseObject);
		// Breaking untags the crate and detaches the pieces from it. The pieces are destroyed
		// later.
		Assert.Equal("Untagged", c.tag);
		Assert.Null(d.rbObjects[0].transform.parent);
		Assert.True(d.rbObjects[0].rigidbody.velocity.x < 0f && d.rbObjects[1].rigidbody.velocity.x > 0f);
		Frames(60);
		Assert.False(d.rbObjects[0]);
	}

	// A thrown object flies from its start and a reset puts it back; the random spread stays around the set values.
	[Fact]
	public void AThrownObjectFliesAndKeepsItsSpreadOverResets()
	{
		ballisticMovement b = Make<ballisticMovement>(m => { m.initOnStart = true; m.fireDirection = new Vector3(0f, 5f, 10f); m.addRandomDirection = m.addRandomRotation = Vector3.one; });
		Frames(10);
		Assert.True(b.transform.localPosition.z > 1f);
		// A thousand resets draw the random spread many times. After any reset the object is back
		// at its local origin, fireDirection.y stays within 5 ± 1, and the rotation stays within ±
		// 1 on x and z.
		for (int i = 0; i < 1000; i++) b.SendMessage("resetObject");
		Assert.Equal(Vector3.zero, b.transform.localPosition);
		Assert.InRange(b.fireDirection.y, 4f, 6f);
		Assert.InRange(b.fireRotation.x, -1f, 1f);
		Assert.InRange(b.fireRotation.z, -1f, 1f);
	}

	[Fact]
	public void ABombEmitterDropsBombsAndMarksWhereTheyFall()
	{
		// pauseOff lets the emitter run. setBombDelay with (1, 1) sets the delay, and a bomb clone
		// must exist after the next 510 frames.
		Lvl.Make().pauseOff();
		GameObject e = new GameObject("bomber");
		e.SetActive(false);
		bombEmitter b = e.AddComponent<bombEmitter>();
		b.bombTarget = new GameObject("target", typeof(MeshRenderer)); b.bombObstacle = new GameObject("obstacle"); b.bombType = new GameObject("bomb");
		e.SetActive(true);
		Frames(1);
		e.BroadcastMessage("setBombDelay", new Vector2(1f, 1f));
		Frames(30 * 17);
		GameObject bomb = GameObject.Find("bomb(Clone)");
		Assert.NotNull(bomb);
		Assert.True(b.bombTarget.renderer.enabled && b.bombObstacle.activeSelf);
		e.SendMessage("stop");
		Frames(2);
		// stop hides the target marker and the obstacle, but a bomb that has already dropped is
		// not removed.
		Assert.False(b.bombTarget.renderer.enabled || b.bombObstacle.activeSelf);
		Frames(40);
		Assert.NotNull(GameObject.Find("bomb(Clone)"));
	}

	[Fact]
	public void ThePlayerSplashesIntoTheWaterUnlessItFallsFast()
	{
		globals gl = Lvl.Make();
		GameObject w = new GameObject("water");
		w.SetActive(false);
		waterSplasher ws = Lvl.Fill(w.AddComponent<waterSplasher>());
		ws.waterPlane.transform.position = new Vector3(0f, 2f, 0f);
		w.SetActive(true);
		Frames(1);
		// Falling at 3, the player splashes. The spec plane moves to the hit point's x and z at
		// the water height of 2 plus 0.1, and an emitter clone appears at 2 plus 0.25, parented to
		// the water object.
		gl.playerCtrl.chController.velocity = new Vector3(0f, -3f, 0f);
		w.BroadcastMessage("waterInteraction", new Vector3(5f, 0f, 7f));
		Assert.Equal(new Vector3(5f, 2.1f, 7f), ws.specPlane.transform.position);
		GameObject emitter = GameObject.Find("emitterInstance(Clone)");
		Assert.Equal(new Vector3(5f, 2.25f, 7f), emitter.transform.position);
		Assert.Same(w.transform, emitter.transform.parent);
		ws.specPlane.SetActive(false);
		// Falling at 6 is too fast for a splash, so the spec plane stays hidden.
		gl.playerCtrl.chController.velocity = new Vector3(0f, -6f, 0f);
		w.BroadcastMessage("waterInteraction", Vector3.zero);
		Assert.False(ws.specPlane.activeSelf);
	}
}
