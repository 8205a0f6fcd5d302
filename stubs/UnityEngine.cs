// A plain stand-in for the Unity engine, the browser and the audio device: only the members that
// src/ and example/ call, so that the scripts build and run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The engine's loop, which Unity runs and no script calls: the scene's objects, loading a
// scene from the builder the host hands in, and stepping one frame.
public static class Engine {
	public static Action[] scenes;
	public static readonly List<GameObject> objects = new();
	static readonly List<(IEnumerator routine, float due)> routines = new();
	static int frames;
	internal static int level;
	static float time => frames / 60f;

	public static void Load(int index) {
		level = index;
		objects.Clear();
		routines.Clear();
		scenes[index]();
		foreach (var script in Object.FindObjectsOfType<MonoBehaviour>()) {
			Call(script, "Awake");
		}
	}

	public static void Step() {
		frames++;
		foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled)) {
			if (!script.started) {
				script.started = true;
				Call(script, "Start");
			}
			Call(script, "Update");
		}
		foreach (var entry in routines.ToArray().Where(e => e.due <= time)) {
			routines.Remove(entry);
			Run(entry.routine);
		}
	}

	internal static object Call(MonoBehaviour script, string method) =>
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);

	internal static void Run(IEnumerator routine) {
		if (routine.MoveNext()) {
			routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}

public class Object {
	public string name { get; set; }

	public static void Destroy(Object obj) {
		if (obj is GameObject gameObject) {
			foreach (Transform child in gameObject.transform) {
				Destroy(child.gameObject);
			}
			Engine.objects.Remove(gameObject);
		}
	}

	public static void Destroy(Object obj, float t) => Engine.Run(DestroyLater(obj, t));

	static IEnumerator DestroyLater(Object obj, float t) {
		yield return new WaitForSeconds(t);
		Destroy(obj);
	}

	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

	// The components of type T on objects active in the hierarchy.
	public static T[] FindObjectsOfType<T>() where T : Object =>
		Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
}

public class GameObject : Object {
	readonly List<Component> components = new();
	public Transform transform { get; }
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public GameObject gameObject => this;

	public GameObject(string name, params Type[] components) {
		this.name = name;
		transform = new Transform { gameObject = this };
		foreach (var type in components) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			this.components.Add(component);
		}
		Engine.objects.Add(this);
	}

	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	public void SetActive(bool value) => activeSelf = value;

	public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

	public T[] GetComponents<T>() => components.OfType<T>().ToArray();
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component, IEnumerable {
	public Transform parent;
	public Vector3 localScale = new Vector3(1, 1, 1);

	// A direct child of that name, active or not.
	public Transform Find(string name) => this.Cast<Transform>().FirstOrDefault(t => t.gameObject.name == name);

	public IEnumerator GetEnumerator() =>
		Engine.objects.Where(o => o.transform.parent == this).Select(o => o.transform).ToArray().GetEnumerator();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public void StartCoroutine(string methodName) => Engine.Run((IEnumerator)Engine.Call(this, methodName));
}

public record WaitForSeconds(float seconds);

public class SerializeField : Attribute { }

public class Animator : Behaviour { }

public class AudioListener : Behaviour { }

public class AudioClip : Object { }

// Stands in for the audio device: a played clip is printed while the scene's listener is on.
public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip) {
		if (FindObjectOfType<AudioListener>()?.enabled == true) {
			Console.WriteLine("Sound " + clip.name);
		}
	}
}

public class Texture2D : Object { }

public class Sprite : Object {
	public Texture2D texture;
	public Rect rect;
	public Vector2 pivot;

	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
		new Sprite { texture = texture, rect = rect, pivot = pivot };
}

public record struct Color(float r, float g, float b, float a);

public record struct Rect(float x, float y, float width, float height);

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z) {
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		t = Math.Clamp(t, 0, 1);
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}

public static class Time {
	public static float deltaTime => 1 / 60f;
}

public static class Random {
	static readonly System.Random random = new();

	public static int Range(int min, int max) => random.Next(min, max);
}

// Kept in a small file in the working folder, so the choices outlast the program.
public static class PlayerPrefs {
	const string file = "PlayerPrefs.txt";
	static readonly Dictionary<string, int> values = File.Exists(file)
		? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new();

	public static int GetInt(string key) => values.GetValueOrDefault(key);

	public static void SetInt(string key, int value) {
		values[key] = value;
		File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
	}
}

// The texture of that name from the Resources folder beside the build, or null.
public static class Resources {
	public static Object Load(string path, Type systemTypeInstance) =>
		File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
}

// OpenURL stands in for the browser.
public static class Application {
	public static int loadedLevel => Engine.level;

	public static void LoadLevel(int index) => Engine.Load(index);

	public static void OpenURL(string url) => Console.WriteLine("Open " + url);
}
