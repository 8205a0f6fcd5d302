// The host's part, which Unity does for the scripts: builds the objects that they look up by
// name, loads that scene, turns each typed line into a click, steps frames and shows the scene.
using System;
using System.Linq;
using System.Reflection;
using TalroDor.ImpossibleCircle;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		Start();
		Show();
		for (string line; (line = Console.ReadLine()) != null; ) {
			try {
				Click(line.Trim());
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
			Show();
		}
	}

	public static void Start() {
		Engine.scenes = new Action[] { Scene };
		Engine.Load(0);
	}

	// A click on the public method of that name of each script in the scene.
	public static void Click(string method) {
		foreach (var script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	static void Scene() {
		var menu = New("Main Menu", null, typeof(Button), typeof(Animator));
		menu.GetComponent<Animator>().enabled = false;
		Icons(New("SettingsCube", New("Tutorial", menu)));
		New("Info Panel", null);
		var score = New("Score", New("GUI Settings", null));
		score.SetActive(false);
		New("Score Points", score, typeof(Text), typeof(ScoreUpdate));
		New("HS Text", null, typeof(Text), typeof(ScoreUpdate));
		New("Best", null, typeof(Text), typeof(ScoreUpdate));
		New("Main Camera", null, typeof(AudioListener), typeof(AudioSource));
		Icons(New("Extra Button", null));
		var sounds = New("Game", null, typeof(gamemanager), typeof(ButtonRate), typeof(SoundManager)).GetComponent<SoundManager>();
		foreach (var clip in new[] { "soundFail", "soundTouch" }) {
			typeof(SoundManager).GetField(clip, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sounds, new AudioClip { name = clip });
		}
		New("Ball Player", null);
		New("Crash", null, typeof(DestroyObjectSec));
	}

	static void Icons(GameObject parent) {
		New("x", New("Sounds", parent, typeof(Image)));
		New("Quality", parent, typeof(Image)).GetComponent<Image>().sprite =
			Sprite.Create((Texture2D)Resources.Load("Quality Icon", typeof(Texture2D)), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}

	static GameObject New(string name, GameObject parent, params Type[] components) {
		var gameObject = new GameObject(name, components);
		gameObject.transform.parent = parent?.transform;
		return gameObject;
	}

	// Steps half a second of frames, then prints each active object under its parent.
	static void Show() {
		for (int i = 0; i < 30; i++) {
			Engine.Step();
		}
		foreach (var root in Engine.objects.Where(o => o.transform.parent == null)) {
			Print(root, "");
		}
		Console.WriteLine();
	}

	static void Print(GameObject gameObject, string indent) {
		if (gameObject.activeSelf) {
			var seen = gameObject.GetComponents<Component>().Select(c => c is Behaviour { enabled: false } ? $" {c.GetType().Name} off"
				: c is Text text ? $" \"{text.text}\"" : c is Image { overrideSprite: { } sprite } ? $" [{sprite.texture.name}]" : "");
			var scale = gameObject.transform.localScale.x;
			Console.WriteLine(indent + gameObject.name + string.Concat(seen) + (scale != 1 ? $" scale {scale:0.00}" : ""));
			foreach (Transform child in gameObject.transform) {
				Print(child.gameObject, indent + "  ");
			}
		}
	}
}
