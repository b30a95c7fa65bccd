/*
 * Checks the distance-based switching. enemyClipping turns enemies off beyond the far plane and
 * back on once they come within it. setOcclusionPositions publishes the nearest colliders as
 * global shader vectors. objectDistanceActivator turns mines on only within the near plane.
 */
using UnityEngine;
using Xunit;

// Distance clipping and level LOD.
public class ClippingTests : EngineTest
{
	static GameObject Enemy(float z)
	{
		GameObject e = new GameObject("enemy" + z) { tag = "enemy", layer = 15 };
		e.transform.position = new Vector3(0f, 0f, z);
		return e;
	}

	[Fact]
	public void EnemiesBeyondTheFarPlaneAreSwitchedOffFromTheStart()
	{
		globals gl = Lvl.Make();
		// With a far plane of 40, the enemies at 10 and 20 stay on, the one at 60 goes off in the
		// first frame, and moving it to 30 brings it back within three frames.
		gl.farClippingPlane = 40f;
		gl.epf = 1;
		GameObject near = Enemy(10f), far = Enemy(60f), near2 = Enemy(20f);
		gl.mCamera = null;
		GameObject.FindWithTag("MainCamera").AddComponent<enemyClipping>();
		Frames(1);
		Assert.True(near.activeSelf);
		Assert.False(far.activeSelf);
		Assert.True(near2.activeSelf);
		far.transform.position = new Vector3(0f, 0f, 30f);
		Frames(3);
		Assert.True(far.activeSelf);
	}

	[Fact]
	public void TheNearestCollidersArePublishedToTheShaders()
	{
		foreach (float z in new[] { 9f, 2f, 7f, 4f })
		{
			GameObject e = new GameObject("e") { layer = 15 };
			e.transform.position = new Vector3(0f, 0f, z);
			e.AddComponent<SphereCollider>().radius = 0.3f;
		}
		GameObject l = new GameObject("spot");
		l.SetActive(false);
		setOcclusionPositions o = l.AddComponent<setOcclusionPositions>();
		o.maxOcclusionPositions = 2; o.targetRadius = 20;
		l.SetActive(true);
		Frames(1);
		// Of the four colliders, only the two nearest, at z 2 and 4, are published, in slots 2 and
		// 3 with w set to 1.
		Assert.Equal(new Vector4(0f, 0f, 2f, 1f), Shader.GetGlobalVector("_OcclusionPos2"));
		Assert.Equal(new Vector4(0f, 0f, 4f, 1f), Shader.GetGlobalVector("_OcclusionPos3"));
	}

	[Fact]
	public void MinesAreSwitchedOnOnlyNearTheCamera()
	{
		globals gl = Lvl.Make();
		gl.nearClippingPlane = 10f; gl.aOpF = 5;
		GameObject near = new GameObject("mineNear") { tag = "cMine" }, far = new GameObject("mineFar") { tag = "cMine" };
		far.transform.position = new Vector3(0f, 0f, 40f);
		GameObject.FindWithTag("MainCamera").AddComponent<objectDistanceActivator>();
		Frames(2);
		Assert.True(near.activeSelf);
		Assert.False(far.activeSelf);
		// The activator resets aOpF from 5 to 2.
		Assert.Equal(2, gl.aOpF);
		far.transform.position = new Vector3(0f, 0f, 25f);
		Frames(2);
		Assert.True(far.activeSelf);
	}
}
