/*
 * xUnit tests drive the game scripts through the host's frame loop and check the scene's state
 * after each step. The constructor runs Scene.Build, which calls Host.Reset, and then Host.Start,
 * so every test begins with cleared objects, input, PlayerPrefs and time. Static fields that Reset
 * leaves alone, such as UnityEngine.Random.rnd and main.ads, are set by the tests that read them.
 * Because all of this state is static, the assembly attribute turns off parallel runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	stickman p;

	public GameTests() {
		Scene.Build();
		Host.Start();
		p = Scene.player;
	}
	static void Frames(int n) { for (; n > 0; n--) Host.Frame(); }
	/// <summary>
	/// GUI.Button measures y from the top as Screen.height minus mouse y, so Press(960, 810) lands
	/// 270 px down and Press(960, 540) at 540; releasing afterwards means later frames see no
	/// click.
	/// </summary>
	static void Press(float x, float y) {
		Input.mouse = true;
		Input.mousePosition = new Vector3(x, y, 0);
		Frames(1);
		Input.mouse = false;
	}
	static void Play() { Frames(1); Press(960, 810); Frames(1); }
	// an obstacle named n dropped on the player for one frame
	void Hit(string n) {
		GameObject g = new GameObject(n);
		g.transform.position = p.transform.position;
		g.AddComponent<Collider>().size = new Vector3(1, 1, 1);
		Frames(1);
		GameObject.Destroy(g);
	}

	[Fact]
	public void TrackSetUp() {
		Planex t = Scene.track;
		Assert.Equal(new[] { 10f, 40f }, Scene.Z(t.strasse));
		Assert.Equal(new[] { 30f, 60f }, Scene.Z(t.gegenverkehr));
		Assert.All(t.landschaft.abschnittsliste.Cast<GameObject>(), g => Assert.Equal((40f, 2f), (g.transform.position.x, g.transform.position.y)));
		Assert.DoesNotContain(Host.objs, g => g == t.model3d_strasse.gameObject || g == t.model3d_landschaft.gameObject || g == t.model3d_gegenverkehr.gameObject);
	}

	[Fact]
	public void TrackScrolls() {
		Planex t = Scene.track;
		t.FixedUpdate();
		Assert.Equal(new[] { 10f, 40f }, Scene.Z(t.strasse));
		t.FixedUpdate();
		// The first FixedUpdate leaves tile 0 in place; the second moves it back 14 × 0.02 = 0.28,
		// to 9.72.
		Assert.Equal(10 - 14 * 0.02f, Scene.Z(t.strasse)[0], 4);
		float lo = 0;
		for (int i = 0; i < 500; i++) {
			t.FixedUpdate();
			float[] z = Scene.Z(t.strasse);
			Assert.Equal(30, System.Math.Abs(z[0] - z[1]), 3);
			lo = System.Math.Min(lo, z.Min());
		}
		Assert.InRange(lo, -38.3f, -37.7f);
	}

	[Fact]
	public void LandscapeChanges() {
		UnityEngine.Random.rnd = new System.Random(1);
		Tiles t = Scene.track.landschaft;
		GameObject g = (GameObject)t.abschnittsliste[0];
		HashSet<float> xs = new HashSet<float>();
		foreach (int w in Enumerable.Repeat(3, 10).Append(0)) {
			t.landschaftswechsel = w;
			g.transform.position = new Vector3(5, 0, -38);
			t.abschnitte_z_bewegung();
			xs.Add(g.transform.position.x);
		}
		Assert.Equal(new HashSet<float> { 0, -600, -1200, 5 }, xs);
	}

	[Fact]
	public void ObstaclesReRoll() {
		UnityEngine.Random.rnd = new System.Random(1);
		foreach (Transform o in Host.objs.Where(g => g.GetComponent<parentpos>() != null || g.GetComponent<rndbg>() != null).Select(g => g.transform)) {
			HashSet<float> ys = new HashSet<float>();
			o.parent.position = new Vector3(0, 0, -37.5f);
			for (int i = 0; i < 100; i++) { Frames(1); ys.Add(o.localPosition.y); }
			Assert.Equal(new HashSet<float> { 1.1f, 0.25f, -10.1f }, ys);
			o.parent.position = new Vector3(0, 0, 0);
			o.localPosition = new Vector3(0, 7, 0);
			Frames(1);
			Assert.Equal(7, o.localPosition.y);
		}
	}

	[Fact]
	public void PlayerControls() {
		Play();
		Press(1500, 500);
		Assert.Equal((0.58f, 30.5f, -197f, 1), (p.transform.localPosition.y, p.rigidbody.velocity.y, Physics.gravity.y, p.springsperre));
		Press(100, 500);
		Assert.Equal((-85f, "Armature|slide"), (p.transform.eulerAngles.x, p.animation.clip));
		Press(960, 500);
		Assert.Equal(-85, p.transform.eulerAngles.x);
		Frames(1);
		Assert.Equal((0f, "Armature|run"), (p.transform.eulerAngles.x, p.animation.clip));
		Input.touches = new Touch[2];
		Press(100, 500);
		Assert.Equal((0f, "Armature|run"), (p.transform.eulerAngles.x, p.animation.clip));
		Input.touches = new Touch[0];
		p.transform.localPosition = new Vector3(0, 0.6f, 0);
		Press(1500, 500);
		Assert.Equal((0.6f, "Armature|jump"), (p.transform.localPosition.y, p.animation.clip));
	}

	[Fact]
	public void GroundCheck() {
		Assert.True(p.IsGrounded());
		p.transform.position = new Vector3(0, 5, 0);
		Assert.False(p.IsGrounded());
	}

	[Fact]
	public void Death() {
		main.ads = 1;
		// Turns off only objects named tot, so the scene's own obstacle cannot end the run before
		// the test's Hit calls.
		Host.objs.ForEach(g => g.active &= g.name != "tot");
		Play();
		Hit("tot");
		Frames(70);
		Hit("wand");
		Assert.Equal((0, false), (p.audio.played.Count, p.blood.active));
		p.Timer = 12.7f;
		Hit("tot");
		// With Timer at 12.7 the expected saved score is 12, not 13, so the score is not rounded.
		Assert.Equal((p.impact, 12, true), (p.audio.played.Single(), PlayerPrefs.GetInt("Player Score"), p.blood.active));
		Frames(16);
		Assert.Equal((0f, 0f, "Record: 12"), (p.Timer, Time.timeScale, GUI.drawn.Last()));
		Frames(100);
		Assert.Equal((1, 1), (p.kurzleben, main.ads));
		Play();
		Frames(65);
		Assert.Equal((0, 3), (p.kurzleben, main.ads));
		Hit("tot");
		Assert.Equal(12, PlayerPrefs.GetInt("Player Score"));
	}

	[Fact]
	public void MenuAndHud() {
		Frames(1);
		Assert.Equal((0f, "Play,Rate,Record: 0"), (Time.timeScale, string.Join(",", GUI.drawn)));
		Press(960, 540);
		Assert.Contains("store", Application.url);
		Play();
		Frames(100);
		// 100 frames at 0.02 s each make 2 s of play, which the HUD is expected to show as Score:
		// 2.
		Assert.Equal((1f, "Score: 2"), (Time.timeScale, GUI.drawn.Single()));
	}
}
