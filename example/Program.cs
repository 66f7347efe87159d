// Does Unity's part: builds the game's scene, then runs frames on typed lines "FRAMES [X Y [TOUCHES]]"
// and prints what the game shows after each.
using System;
using System.Linq;
using UnityEngine;

// Build calls Host.Reset and creates the whole scene first, so the Start message reaches every
// script the scene holds.
Scene.Build();
Host.Start();
string l;
while ((l = Console.ReadLine()) != null) {
	// Splitting with RemoveEmptyEntries lets fields be separated by several spaces; a blank line
	// runs no frame and prints nothing.
	string[] a = l.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 0) continue;
	// The mouse is held only when X and Y are given, and it stays held for every frame of the
	// line: "3 960 810" presses at (960, 810) on all three frames, while "3" alone releases it.
	Input.mouse = a.Length > 2;
	if (Input.mouse) Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0);
	// The fourth field is only a count: "1 100 500 2" makes two touches, each with the default
	// phase Began.
	Input.touches = new Touch[a.Length > 3 ? int.Parse(a[3]) : 0];
	// A count of zero or less runs no frame but still prints the state.
	for (int i = int.Parse(a[0]); i > 0; i--) Host.Frame();
	stickman p = Scene.player;
	// GUI.drawn holds only what the Repaint pass drew, because the host clears it before each
	// OnGUI pass.
	Console.WriteLine($"t={Host.time:0.00} road z={string.Join(",", Scene.Z(Scene.track.strasse).Select(z => z.ToString("0.0")))} y={p.transform.position.y:0.00} rot={p.transform.eulerAngles.x}"
		+ $" anim={p.animation.clip} grounded={p.IsGrounded()} gui=[{string.Join(" | ", GUI.drawn)}] ads={main.ads} blood={p.blood.active} url={Application.url}");
}

// what the game's scene holds, as blank objects with no art
public static class Scene {
	public static Planex track;
	public static stickman player;

	public static void Build() {
		Host.Reset();
		GameObject road = Tile("strasse", new Vector3(0, 0, 0)), land = Tile("landschaft", new Vector3(40, 2, 0));
		GameObject tot = new GameObject("tot", road.transform);
		tot.transform.localPosition = new Vector3(0, 0.25f, 0);
		tot.AddComponent<Collider>().size = new Vector3(1, 1, 1);
		tot.AddComponent<parentpos>();
		new GameObject("kulisse", land.transform).AddComponent<rndbg>();
		track = new GameObject("Planex").AddComponent<Planex>();
		track.model3d_strasse = road.transform;
		track.model3d_landschaft = land.transform;
		track.model3d_gegenverkehr = Tile("gegenverkehr", new Vector3(-8, 0, 0)).transform;
		new GameObject("main").AddComponent<main>();
		GameObject ground = new GameObject("ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<Collider>().size = new Vector3(10, 1, 1000);
		GameObject g = new GameObject("stickman");
		g.transform.position = new Vector3(0, 0.5f, 0);
		g.AddComponent<Collider>().size = new Vector3(1, 1, 1);
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		g.AddComponent<Rigidbody>();
		player = g.AddComponent<stickman>();
		player.impact = new AudioClip { name = "impact" };
		player.blood = new GameObject("blood", g.transform) { active = false }.transform;
	}
	static GameObject Tile(string n, Vector3 p) {
		GameObject g = new GameObject(n);
		g.transform.position = p;
		g.AddComponent<Renderer>().size = new Vector3(10, 1, 30);
		return g;
	}
	public static float[] Z(Tiles t) => t.abschnittsliste.Cast<GameObject>().Select(t => t.transform.position.z).ToArray();
}
