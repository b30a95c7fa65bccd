/*
 * Checks device detail and rendering set-up. Benchmark runs PerformanceTest with frame times
 * chosen by the detail level under test, and lodInfo reads back the level it stores. Other tests
 * set the level directly and check how lodManager and particleManager pick assets. The last test
 * covers mesh combining, render queues, shader globals and the separated-alpha sprite material.
 */
using UnityEngine;
using Xunit;

// Device detail and rendering set-up.
public class DeviceDetailTests : EngineTest, System.IDisposable
{
	// lodInfo's values are static: back to the device defaults for the tests that follow.
	public void Dispose() { PlayerPrefs.DeleteAll(); lodInfo.setAndroidSettings(); }

	// The benchmark scene: the device runs at 30 fps up to the given detail level, slower above it.
	static void Benchmark(int fastUpTo, bool glowFast = true)
	{
		Application.LoadLevel("performanceTest");
		GameObject go = new GameObject("test"); go.SetActive(false);
		PerformanceTest pt = go.AddComponent<PerformanceTest>();
		pt.globalObject = new GameObject("globals");
		pt.islands = new GameObject("islands");
		pt.glowScript = new GameObject("cam").AddComponent<BloomAndLensFlares>();
		pt.glowScript.enabled = false;
		go.SetActive(true);
		// Reads the private cRenderDetail field by reflection at each step. A step lasts 1/30 s
		// while that level is at most fastUpTo and, with glowFast false, glow is also off;
		// otherwise it lasts 1/15 s. The loop runs at most 1000 steps, stopping once the main menu
		// has loaded.
		var level = typeof(PerformanceTest).GetField("cRenderDetail", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		for (int i = 0; i < 1000 && Application.loadedLevelName != "mainMenu"; i++)
			EngineHost.Step(1, (int)level.GetValue(pt) <= fastUpTo && (glowFast || !pt.glowScript.enabled) ? 1f / 30f : 1f / 15f);
	}

	[Fact]
	public void LodInfoReadsTheBenchmarkResult()
	{
		Benchmark(5);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		// A device fast up to level 5 stores 5 under rDetail and gets both grass and glow.
		Assert.Equal(5, PlayerPrefs.GetInt("rDetail"));
		Assert.Equal(5, lodInfo.getRenderDetail());
		Assert.True(lodInfo.isGrass());
		Assert.True(lodInfo.isGlow());
	}

	[Fact]
	public void SlowDeviceKeepsTheLastPassedDetail()
	{
		Benchmark(2);
		Assert.Equal(2, PlayerPrefs.GetInt("rDetail"));
		Assert.Equal(2, lodInfo.getRenderDetail());
		Assert.False(lodInfo.isGrass());
		// A second run, where glow makes the device slow, reaches level 5 again but with glow
		// turned off.
		Benchmark(5, false);
		Assert.Equal(5, lodInfo.getRenderDetail());
		Assert.True(lodInfo.isGrass());
		Assert.False(lodInfo.isGlow());
	}

	[Fact]
	public void DetailPicksMaterialsMeshesTexturesAndEmission()
	{
		PlayerPrefs.SetInt("isPerformanceTestDone", 1);
		// The benchmark is marked done and the detail is set to 3 directly, so lodInfo takes its
		// values without running the benchmark.
		PlayerPrefs.SetInt("rDetail", 3);
		lodInfo.setAndroidSettings();
		Material[] mats = { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
		Mesh[] meshes = { new Mesh(), new Mesh() };
		Texture2D big = new Texture2D(2, 2);
		EngineHost.RegisterResource("mainMenu/bg_hd", big);
		GameObject go = new GameObject("island"); go.SetActive(false);
		go.AddComponent<MeshRenderer>(); go.AddComponent<MeshFilter>();
		go.AddComponent<UITexture>().material = new Material((Shader)null);
		MonoBehaviour glow = go.AddComponent<BloomAndLensFlares>();
		lodManager lod = go.AddComponent<lodManager>();
		lod.lodMaterials = mats; lod.lodMeshes = meshes; lod.uiTexture = new[] { "bg", "bg_md", "bg_hd" }; lod.glowScript = glow;
		ParticleEmitter pe = go.AddComponent<ParticleEmitter>();
		go.AddComponent<particleManager>().multParticleCountByDevice = new[] { 0.2f, 0.4f, 0.6f, 0.7f, 0.8f };
		GameObject de = new GameObject("deOnly"); de.SetActive(false);
		de.AddComponent<lodManager>().destroyByLanguage = new[] { 0, 1 };
		go.SetActive(true); de.SetActive(true);
		Frames(1);
		// At detail 3 the manager picks the third material, the second mesh and the bg_hd texture,
		// and destroys the glow script.
		Assert.Same(mats[2], go.GetComponent<MeshRenderer>().sharedMaterial);
		Assert.Same(meshes[1], go.GetComponent<MeshFilter>().sharedMesh);
		Assert.Same(big, go.GetComponent<UITexture>().material.mainTexture);
		Assert.False(glow);
		Assert.Equal(35f, pe.minEmission);
		// The object with destroyByLanguage survives exactly when the language id is 0.
		Assert.Equal(langManager.getLangID() == 0, (bool)de);
	}

	static GameObject Part(string name, Material m, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		Mesh quad = new Mesh();
		quad.vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.right + Vector3.up };
		quad.triangles = new[] { 0, 2, 1, 2, 3, 1 };
		go.AddComponent<MeshFilter>().sharedMesh = quad;
		go.AddComponent<MeshRenderer>().sharedMaterial = m;
		return go;
	}

	[Fact]
	public void RenderSetupCombinesMeshesAndSetsShaders()
	{
		Material rock = new Material((Shader)null), water = new Material((Shader)null) { renderQueue = 3000 };
		GameObject rocks = new GameObject("rocks"); rocks.SetActive(false);
		rocks.AddComponent<CombineChildren>();
		GameObject a = Part("a", rock, rocks.transform), b = Part("b", rock, rocks.transform);
		// b sits 2 units further along z than a, so its vertices are easy to spot in the combined
		// mesh.
		b.transform.localPosition = new Vector3(0f, 0f, 2f);
		GameObject mixed = new GameObject("mixed"); mixed.SetActive(false);
		mixed.AddComponent<CombineChildren>();
		Part("c", rock, mixed.transform); Part("d", water, mixed.transform);
		rocks.SetActive(true); mixed.SetActive(true);
		for (int i = 0; i < 2; i++) Part("sea" + i, water, null).AddComponent<setRenderQueue>().addZIndex = 10;
		GameObject sun = new GameObject("sun"); sun.tag = "mainLight";
		sun.AddComponent<Light>().intensity = 0.5f;
		RenderSettings.ambientLight = Color.blue;
		new GameObject("shaders").AddComponent<ShaderGlobals>();
		Texture2D alpha = new Texture2D(2, 2);
		EngineHost.RegisterResource("ButtonAlphas/Menu_alpha", alpha);
		GameObject btn = new GameObject("btn");
		UISprite sprite = btn.AddComponent<UISprite>();
		sprite.atlas = new GameObject("Menu").AddComponent<UIAtlas>();
		sprite.material = new Material((Shader)null);
		btn.AddComponent<SeperateAlpha>();
		Frames(2);
		// Both children stop rendering, and the parent draws one mesh with their material. It has
		// 8 vertices: b's start at index 4 with its z offset of 2, and b's triangle indices are
		// shifted by 4.
		Assert.False(a.renderer.enabled || b.renderer.enabled);
		Assert.Same(rock, rocks.renderer.sharedMaterial);
		Mesh combined = rocks.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(8, combined.vertices.Length);
		Assert.Equal(new Vector3(0f, 0f, 2f), combined.vertices[4]);
		Assert.Equal(new[] { 0, 2, 1, 2, 3, 1, 4, 6, 5, 6, 7, 5 }, combined.triangles);
		// The group with two materials ends up with four children, two more than its two parts.
		Assert.Equal(2, mixed.transform.childCount - 2);
		// The two setRenderQueue objects share the water material, yet its queue rises only once,
		// from 3000 to 3010.
		Assert.Equal(3010, water.renderQueue);
		// Unity's default light colour is white, so an intensity of 0.5 gives 0.5 on all four
		// channels.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), Shader.GetGlobalColor("_LightColor"));
		Assert.Equal(Color.blue, Shader.GetGlobalColor("_AmbientColor"));
		// SeperateAlpha switches the sprite to the separated-alpha shader and loads
		// ButtonAlphas/<atlas name>_alpha into _Alpha.
		Assert.Equal("Unlit/Transparent Colored Seperated Alpha", sprite.material.shader.name);
		Assert.Same(alpha, sprite.material.GetTexture("_Alpha"));
	}
}
