/*
 * Tests that drive the scene built by Program through the stub engine. Each test seeds
 * PlayerPrefs, loads the scene, clicks script methods by name with Program.Click, steps frames and
 * checks objects, components, saved values or console output. The stub's object list and
 * PlayerPrefs are static, and PlayerPrefs is also written to a file, so saved values carry from
 * one test to the next; each test therefore sets the keys it depends on.
 */
using System.IO;
using System.Reflection;
using TalroDor.ImpossibleCircle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests {
	/// <summary>
	/// Goes from an active root, looked up by name, down through direct children by name, active or
	/// not; a missing name makes the next step throw NullReferenceException.
	/// </summary>
	static GameObject Find(string root, params string[] path) {
		var transform = GameObject.Find(root).transform;
		foreach (var name in path) {
			transform = transform.Find(name);
		}
		return transform.gameObject;
	}

	/// <summary>
	/// Engine.Load only calls Awake, so the single Step is what runs each enabled script's Start
	/// and its first Update before any assertion.
	/// </summary>
	static void Load(int tutorial = 1, int sounds = 0) {
		PlayerPrefs.SetInt("Tutorial", tutorial);
		PlayerPrefs.SetInt("Sounds", sounds);
		Program.Start();
		Engine.Step();
	}

	/// <summary>
	/// Engine time is frames / 60, so Step(60) advances one second.
	/// </summary>
	static void Step(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Step();
		}
	}

	/// <summary>
	/// Reads overrideSprite, not sprite, and gives null when no override is set.
	/// </summary>
	static string Icon(GameObject quality) => quality.GetComponent<Image>().overrideSprite?.texture.name;

	static bool Listening() => Find("Main Camera").GetComponent<AudioListener>().enabled;

	/// <summary>
	/// Lets the prints from AudioSource.PlayOneShot and Application.OpenURL be compared; the
	/// console is not restored afterwards.
	/// </summary>
	static StringWriter Output() {
		var output = new StringWriter();
		System.Console.SetOut(output);
		return output;
	}

	[Fact]
	public void FirstLaunchShowsTheTutorialOnce() {
		Load(tutorial: 0);
		Assert.NotNull(GameObject.Find("Tutorial"));
		Assert.False(Find("Main Menu").GetComponent<Button>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		// Reloads the scene, now with Tutorial saved as 1.
		Program.Start();
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void SceneStartAppliesTheSavedChoices() {
		PlayerPrefs.SetInt("Graphics", 1);
		PlayerPrefs.SetInt("GameOver", 1);
		Load(sounds: 1);
		Assert.Equal("Quality Icon low", Icon(Find("Extra Button", "Quality")));
		Assert.False(Listening());
		Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
		PlayerPrefs.SetInt("Graphics", 0);
		Load();
		Assert.Equal("Quality Icon", Icon(Find("Extra Button", "Quality")));
		Assert.Equal(new Color(1, 1, 1, 1), Find("Extra Button", "Sounds").GetComponent<Image>().color);
	}

	[Fact]
	public void StartGameShowsTheScoreAndEndsItsCoroutine() {
		Load();
		var canSpawn = typeof(gamemanager).GetField("CanSpawn", BindingFlags.NonPublic | BindingFlags.Instance);
		Program.Click("StartGame");
		Assert.True(Find("Main Menu").GetComponent<Animator>().enabled);
		Assert.NotNull(GameObject.Find("Score Points"));
		Assert.False((bool)canSpawn.GetValue(Object.FindObjectOfType<gamemanager>()));
		// Sixteen frames, about 0.27 s, is long enough for the coroutine begun by StartGame to set
		// CanSpawn again.
		Step(16);
		Assert.True((bool)canSpawn.GetValue(Object.FindObjectOfType<gamemanager>()));
	}

	[Fact]
	public void ShowTutorialHidesTheInfoPanel() {
		Load();
		Program.Click("ShowTutorial");
		Assert.False(Find("Main Menu").GetComponent<Button>().enabled);
		Assert.Null(GameObject.Find("Info Panel"));
		Assert.NotNull(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void SfxSwitchesSoundAndSavesIt() {
		Load(sounds: 1);
		// Kept by reference so its activeSelf can still be read after the later clicks.
		var cubeMark = Find("Main Menu", "Tutorial", "SettingsCube", "Sounds", "x");
		Program.Click("Sfx");
		Assert.True(Listening());
		Assert.False(Find("Extra Button", "Sounds", "x").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
		Assert.True(cubeMark.activeSelf);
		Program.Click("Sfx");
		Assert.False(Listening());
		Assert.True(Find("Extra Button", "Sounds", "x").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Sounds"));
		// Before ShowTutorial, Sfx leaves the cube's mark active; after it, the mark follows the
		// sound setting.
		Program.Click("ShowTutorial");
		Program.Click("Sfx");
		Assert.False(cubeMark.activeSelf);
	}

	[Fact]
	public void GraphicsSwitchesTheIconAndSavesIt() {
		PlayerPrefs.SetInt("Graphics", 0);
		Load();
		var cubeIcon = Find("Main Menu", "Tutorial", "SettingsCube", "Quality");
		Program.Click("Graphics");
		Assert.Equal("Quality Icon low", Icon(Find("Extra Button", "Quality")));
		Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
		Assert.Null(Icon(cubeIcon));
		Program.Click("ShowTutorial");
		Program.Click("Graphics");
		Assert.Equal("Quality Icon", Icon(Find("Extra Button", "Quality")));
		Assert.Equal("Quality Icon", Icon(cubeIcon));
	}

	[Fact]
	public void RestartReloadsWithTheSavedChoices() {
		Load(tutorial: 0);
		var ball = GameObject.Find("Ball Player");
		Program.Click("Sfx");
		Program.Click("Restart");
		// One frame after the reload runs Start in the new scene's scripts, which is when the
		// saved choices take effect.
		Engine.Step();
		Assert.NotSame(ball, GameObject.Find("Ball Player"));
		Assert.False(Listening());
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void ScoreLabelsShowTheSavedScores() {
		PlayerPrefs.SetInt("Score", 9);
		Load();
		Program.Click("StartGame");
		// After this frame Score reads 0; the values set next appear in the labels only after the
		// following Update.
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		PlayerPrefs.SetInt("Score", 4);
		PlayerPrefs.SetInt("HighScore", 12);
		Engine.Step();
		Assert.Equal("4", Find("GUI Settings", "Score", "Score Points").GetComponent<Text>().text);
		Assert.Equal("12", Find("HS Text").GetComponent<Text>().text);
		Assert.Equal("Best 12", Find("Best").GetComponent<Text>().text);
	}

	[Fact]
	public void CrashGrowsAndIsGoneAfterItsTime() {
		Load();
		var crash = GameObject.Find("Crash");
		// The object is removed after the 59th frame since loading and by the 61st, at about one
		// second.
		Assert.Equal(1.05f, crash.transform.localScale.x, 4);
		crash.name = "Spark";
		Step(58);
		Assert.Equal(1.05f, crash.transform.localScale.x, 4);
		Assert.NotNull(GameObject.Find("Spark"));
		Step(2);
		Assert.Null(GameObject.Find("Spark"));
	}

	[Fact]
	public void RateOpensTheStoreLink() {
		Load();
		var rate = Object.FindObjectOfType<ButtonRate>();
		var output = Output();
		Program.Click("OnClickedRate");
		rate.isAmazon = true;
		rate.amazonRateURL = "amazon";
		Program.Click("OnClickedRate");
		Assert.Equal($"Open {rate.androidRateURL}\nOpen amazon\n", output.ToString());
	}

	[Fact]
	public void SoundEffectsPlayOnlyWithSoundOn() {
		// Load leaves Sounds at 0, so sound starts on and only the two plays before Sfx are
		// printed.
		Load();
		var output = Output();
		Program.Click("PlayFail");
		Program.Click("PlayTouch");
		Program.Click("Sfx");
		Program.Click("PlayFail");
		Assert.Equal("Sound soundFail\nSound soundTouch\n", output.ToString());
	}
}
