// Level props, the iTween samples and the China intro, each run as a scene carries it: the
// component on a placeholder object, stepped frame by frame on the engine stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests
{
	static T Prop<T>(string name) where T : Component
	{
		Launch.Fresh();
		return Engine.Placeholder(name).AddComponent<T>();
	}

	// RHS_MenuState is internal to the game: its members by name, as SendMessage carries them.
	static object St(string name) { return System.Enum.Parse(typeof(RHS_MenuObject).Assembly.GetType("RHS_MenuState"), name); }

	static Color C256(int r, int g, int b) { return new Color(r / 255f, g / 255f, b / 255f, 1f); }

	// A stage's scenery, its skybox and far lightmap, fog and ambient (fog itself left off).
	[Theory]
	[InlineData(3, 73, 79, 120, 500, 112, 78, 100)]
	public void SceneryFogAndAmbientPerStage(int stage, int fr, int fg, int fb, float end, int ar, int ag, int ab)
	{
		var load = Prop<RHS_SceneLoad>("RHS_MainMenu");
		RenderSettings.fog = true;
		load.LoadScene(stage);
		Engine.Step();
		Assert.NotNull(GameObject.Find("RHS_GameScene"));
		Assert.Same(load.SkyboxMaterials[stage - 1], RenderSettings.skybox);
		Assert.Same(load.LightmapMaterials[stage - 1], LightmapSettings.lightmaps[0].lightmapFar);
		Assert.Equal(C256(fr, fg, fb), RenderSettings.fogColor);
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.Equal(end, RenderSettings.fogEndDistance);
		Assert.Equal(C256(ar, ag, ab), RenderSettings.ambientLight);
		Assert.False(RenderSettings.fog);
	}

	// The water's texture scrolls 0.8 a second and wraps to zero past one (frame 38 at 30 fps).
	[Fact]
	public void WaterOffsetScrollsAndWraps()
	{
		var water = Prop<RHS_FlowWater>("Water");
		var ys = new List<float>();
		for (int i = 0; i < 40; i++) { Engine.Step(); ys.Add(water.renderer.material.mainTextureOffset.y); }
		Assert.Equal(0.8f / 30f, ys[0], 4);
		Assert.InRange(ys[36], 0.98f, 1f);
		Assert.Equal(0f, ys[37]);
		Assert.Equal(0.8f / 30f, ys[38], 4);
	}

	// A gate rests down, rises to 90 degrees in about a second, lowers, and reverses midway.
	[Fact]
	public void GateSwingStates()
	{
		var gate = Prop<RHS_GateProcess>("Gate_In");
		gate.AxisX = true;
		var other = Engine.Placeholder("Gate_Out").AddComponent<RHS_GateProcess>();
		Engine.Step();
		Assert.True(gate.isMoveOver());
		gate.startDown();					// already down: no change
		gate.startUP(); other.startUP();
		Engine.Step(15);
		Assert.False(gate.isMoveOver());
		Assert.InRange(gate.transform.localEulerAngles.z, 44f, 46f);
		Engine.Step(20);
		Assert.True(gate.isMoveOver());
		Assert.InRange(gate.transform.localEulerAngles.z, 89.9f, 90.1f);
		Assert.InRange(other.transform.localEulerAngles.x, 89.9f, 90.1f);	// about x without AxisX
		gate.startDown();
		Engine.Step(10);
		Assert.InRange(gate.transform.localEulerAngles.z, 59f, 61f);
		gate.startUP();						// reverses from the current angle
		Engine.Step(3);
		Assert.InRange(gate.transform.localEulerAngles.z, 68f, 70f);
		gate.startDown();
		Engine.Step(40);
		Assert.True(gate.isMoveOver());
		Assert.InRange(gate.transform.localEulerAngles.z, -0.1f, 0.1f);
	}

	// A hit records a push along the contact normal that the next fixed step applies once;
	// hits from "Collision…" and "Block…" objects are ignored.
	[Theory]
	[InlineData("Car_01", 10f)]
	[InlineData("CollisionWall", 0f)]
	[InlineData("Block_02", 0f)]
	public void BlockPushedOnNextFixedStep(string hitter, float push)
	{
		var block = Prop<RHS_BlockProcess>("Block_01");
		Engine.Step();
		var other = new GameObject(hitter).AddComponent<BoxCollider>();
		block.SendMessage("OnCollisionEnter", new Collision { collider = other, contacts = new[] { new ContactPoint { normal = Vector3.right } } });
		Assert.Equal(Vector3.zero, block.rigidbody.velocity);
		Engine.Step();
		Assert.Equal(push * Time.fixedDeltaTime, block.rigidbody.velocity.x, 4);
		Engine.Step(3);
		Assert.Equal(push * Time.fixedDeltaTime, block.rigidbody.velocity.x, 4);
	}

	// The arrow rides over its target, bobbing 0-0.3 over 1.2 s; it hides while the controlled
	// car's body is hidden (inside view) and holds still while paused or over.
	[Fact]
	public void ArrowBobsOverTargetAndHides()
	{
		var arrow = Prop<RHS_ArrowProcess>("Arrow").transform;
		var car = Engine.Placeholder("Car_01");
		car.AddComponent<RHS_CarControl>();
		RHS_ParkingProcess.controlCar = car;
		RHS_ArrowProcess.target = Engine.Placeholder("Bay_03").transform;
		RHS_ArrowProcess.target.position = new Vector3(5, 1, 7);
		var ys = new List<float>();
		for (int i = 0; i < 36; i++)
		{
			Engine.Step();
			Assert.Equal(new Vector3(5, 1 + Mathf.PingPong(Time.time * 0.5f, 0.3f), 7), arrow.position);
			ys.Add(arrow.position.y);
		}
		Assert.InRange(ys.Min(), 1f, 1.02f);
		Assert.InRange(ys.Max(), 1.28f, 1.3f);
		RHS_ParkingProcess.callChangeView = true;
		Engine.Step();
		Assert.Equal(new Vector3(0, -100, 0), arrow.position);
		RHS_ParkingProcess.callChangeView = true;
		Engine.Step();
		Assert.Equal(5f, arrow.position.x);
		RHS_ParkingProcess.isGameOver = true;
		RHS_ArrowProcess.target.position = Vector3.zero;
		Engine.Step();
		Assert.Equal(5f, arrow.position.x);
	}

	// A bay's mesh is hidden at load; a curve moves its prop from its start value over the
	// play time and loops; with auto-play off it waits for Play.
	[Fact]
	public void HiddenMeshAndCurveAnimation()
	{
		Assert.False(Prop<RHS_HideMeshRender>("Bay_Mesh").renderer.enabled);
		var fan = Prop<PribeLorTool>("Fan");
		fan.mCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
		fan.mStartValue = 1f;
		fan.mTargetValue = 3f;
		fan.mMovePositionY = true;
		fan.mWrapMode = WrapMode.Loop;
		Engine.Step(16);					// the curve read at 0.5 s
		Assert.Equal(2f, fan.transform.localPosition.y, 3);
		Engine.Step(12);					// at 0.9 s
		Assert.Equal(2.8f, fan.transform.localPosition.y, 3);
		Engine.Step(18);					// at 1.5 s, looped to 0.5
		Assert.Equal(2f, fan.transform.localPosition.y, 3);

		var sign = Engine.Placeholder("Sign").AddComponent<PribeLorTool>();
		sign.mCurve = fan.mCurve;
		sign.mMovePositionY = true;
		sign.mAutoPlay = false;
		Engine.Step(16);
		Assert.Equal(0f, sign.transform.localPosition.y);
		sign.Play();
		Engine.Step();
		Assert.NotEqual(0f, sign.transform.localPosition.y);
	}

	// The menu element's looks by state, and stage-level pictures by name.
	[Fact]
	public void MenuObjectLooksAndStagePictures()
	{
		var item = Prop<RHS_MenuObject>("Level_Info");
		var go = item.gameObject;
		go.SendMessage("setState", St("NoRender"));
		Assert.False(item.renderer.enabled);
		go.SendMessage("setState", St("Render"));
		Assert.True(item.renderer.enabled);
		go.SendMessage("setState", St("Active"));
		Assert.Same(item.materialActive, item.renderer.material);
		go.SendMessage("setState", St("DisEnable"));
		Assert.Same(item.materialDisEnable, item.renderer.material);
		go.SendMessage("setMaterialList", true);
		go.SendMessage("setState", St("DisActive"));
		Assert.Same(item.materialDisActiveList[0], item.renderer.material);
		go.SendMessage("setTexture", 2);
		go.SendMessage("setState", St("TextureIndex"));
		Assert.Same(item.textureList[2], item.renderer.material.mainTexture);
		RHS_GlobalProcess.g_StageIndex = 3;
		RHS_GlobalProcess.g_LevelIndex = 2;
		go.SendMessage("setState", St("TextureIndex2"));
		Assert.Equal("Stage_Tietal_03_02_cn", item.renderer.material.mainTexture.name);
		go.SendMessage("setState", 0);		// the int overload: level 01 of the stage
		Assert.Equal("Stage_Tietal_03_01_cn", item.renderer.material.mainTexture.name);
		go.SendMessage("setState", 11);
		Assert.Equal("Stage_Tietal_03_12_cn", item.renderer.material.mainTexture.name);
	}

	// The cube moves 2 along x and back, once a second each way, after a 0.1 s delay; the
	// info panel shows its text and its button opens the link.
	[Fact]
	public void SampleMovesBackAndForthAndLinks()
	{
		var cube = Prop<MoveSample>("Cube").transform;
		Engine.Placeholder("Info").AddComponent<SampleInfo>();
		var xs = new List<float>();
		for (int i = 0; i < 80; i++) { Engine.Step(); xs.Add(cube.position.x); }
		Assert.InRange(xs[18], 0.9f, 1.1f);
		Assert.InRange(xs[33], 1.99f, 2f);
		Assert.InRange(xs[48], 0.9f, 1.1f);
		Assert.InRange(xs[63], 0f, 0.01f);
		Assert.InRange(xs[78], 0.9f, 1.1f);
		Assert.Contains(GUI.Drawn, o => o is string s && s.StartsWith("iTween can spin"));
		Assert.Empty(Engine.OpenedURLs);
		GUI.Press = "http://itween.pixelplacement.com";
		Engine.Step();
		Assert.Equal(new[] { "http://itween.pixelplacement.com" }, Engine.OpenedURLs);
	}

	// Page 1 for a second, then page 2's icons one by one, each through frames 0-3; the last
	// icon's frame 3 ends the intro a second later: flag cleared, object gone.
	[Fact]
	public void ChinaIntroPagesIconsThenGone()
	{
		Launch.Fresh();
		RHS_GlobalProcess.g_ChinaMoveVerson = true;
		var intro = Engine.Placeholder("ChinaMovie");
		intro.AddComponent<MChinaMovieManager>();
		Engine.Step();
		var page1 = intro.transform.Find("Page1").gameObject;
		var icons = new GameObject[3];
		var frames = new List<string>[3];
		var shownAt = new float[3];
		for (int i = 0; i < 3; i++) { icons[i] = intro.transform.Find("Page2/icon" + (i + 1)).gameObject; frames[i] = new List<string>(); }
		Assert.True(page1.active);
		Assert.All(icons, g => Assert.False(g.active));
		float page1Off = 0f;
		while (intro && Time.time < 5f)
		{
			Engine.Step();
			if (!intro) break;
			if (page1Off == 0f && !page1.active) page1Off = Time.time;
			for (int i = 0; i < 3; i++)
			{
				if (!icons[i].active) continue;
				if (shownAt[i] == 0f) shownAt[i] = Time.time;
				string n = icons[i].renderer.material.mainTexture.name;
				if (frames[i].Count == 0 || frames[i][frames[i].Count - 1] != n) frames[i].Add(n);
			}
		}
		Assert.InRange(page1Off, 1f, 1.1f);			// a second after Start (frame 1)
		Assert.InRange(shownAt[0], 1f, 1.1f);
		Assert.InRange(shownAt[1], 1.5f, 1.6f);
		Assert.InRange(shownAt[2], 2f, 2.1f);
		for (int i = 0; i < 3; i++)
			Assert.Equal(new[] { "icon" + (i + 1), "mPicAy_0", "mPicAy_1", "mPicAy_2", "mPicAy_3" }, frames[i]);
		Assert.InRange(Time.time, 3.2f, 3.5f);
		Assert.False(intro);
		Assert.False(RHS_GlobalProcess.g_ChinaMoveVerson);
	}

	// The ray-casting point-in-polygon test the bays use: 1 inside, -1 outside, 0 on the boundary;
	// a vertex on the ray counts as the upper end of its edges only.
	[Theory]
	[InlineData("square", 2, 2, 1)]
	[InlineData("square", 5, 2, -1)]	// the ray misses
	[InlineData("square", -1, 2, -1)]	// the ray crosses two sides
	[InlineData("square", 4, 2, 0)]		// on an edge
	[InlineData("diamond", -1, 0, 1)]	// through a side vertex: once
	[InlineData("diamond", -3, 2, -1)]	// through the top peak: twice
	[InlineData("notch", 1, 1, 1)]		// through a valley vertex: not at all
	public void PointInPolygon(string shape, float x, float y, int expected)
	{
		Vector2[] poly;
		if (shape == "square") poly = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(0, 4) };
		else if (shape == "diamond") poly = new[] { new Vector2(0, -2), new Vector2(2, 0), new Vector2(0, 2), new Vector2(-2, 0) };
		else poly = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(2, 1), new Vector2(0, 4) };
		Assert.Equal(expected, RHS_GlobalCollision.isPointInPolygon(poly, new Vector2(x, y)));
	}
}
