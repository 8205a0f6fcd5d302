/*
 * Runs the menu and settings flow of a Unity scene. On load it shows the tutorial once, tracked by
 * the "Tutorial" PlayerPrefs key, and restores the sound and graphics choices stored under
 * "Sounds" and "Graphics". Each toggle flips its PlayerPrefs flag and updates the icon under
 * "Extra Button", and also the one under "SettingsCube" while a "Tutorial" object is active.
 * StartGame runs the menu animator, shows the score and sets GameStarted, and CanSpawnOn turns
 * CanSpawn back on a quarter second later. Restart destroys the player object and reloads the
 * current scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



using UnityEngine.SocialPlatforms;

using DG.Tweening;

using UnityEngine.UI;


public class gamemanager : MonoBehaviour {

	public int scorePoint=0;
	private int highScore;

	private Vector3 NewVector;

	private bool CanSpawn;
	private bool ScaleDots;
	private bool GameStarted;

	private int randNum;


	void Awake () {
		// The integer overload of Random.Range excludes the upper bound, so this is 0 to 4, picked
		// once per scene load.
		randNum=Random.Range (0,5);
		// GetInt returns 0 for a missing key, so the tutorial shows on first run and stays hidden
		// after the flag is set to 1.
		if (PlayerPrefs.GetInt ("Tutorial") == 0) {
			GameObject.Find ("Main Menu").GetComponent<Button> ().enabled = false;
			GameObject.Find ("Main Menu").transform.Find ("Tutorial").transform.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Tutorial", 1);
		} else {
			GameObject.Find ("Main Menu").transform.Find ("Tutorial").transform.gameObject.SetActive (false);
		}
	}
		

	void Start () {
		
		GameStarted = false;
		CanSpawn = true;

		// Cleared on every scene load, including after Restart.
		PlayerPrefs.SetInt ("GameOver", 0);
		// A stored 1 means low graphics and 0 means high. The setter rewrites the same value and
		// syncs the icons.
		if (PlayerPrefs.GetInt ("Graphics") == 1) {
			GraphicsLow();
		} else {
			GraphicsHigh();
		}
		// A stored 0, also the default when the key is missing, means sound is on.
		if (PlayerPrefs.GetInt ("Sounds") == 0) {
			SfxON ();
		} else {
			SfxOFF ();
		}

	}


	// it's called when the player clicks on "Start"
	public void StartGame(){
		GameObject.Find ("Main Menu").GetComponent<Animator>().enabled=true;

		GameObject.Find ("GUI Settings").transform.Find ("Score").gameObject.SetActive (true);

		GameStarted = true;
		CanSpawn = false;
		// Started by name, so StopCoroutine("CanSpawnOn") can cancel it. Until it finishes,
		// CanSpawn stays false.
		StartCoroutine ("CanSpawnOn");
	}
		
	//if the player wants to see the tutorial again
	public void ShowTutorial(){
		GameObject.Find ("Main Menu").GetComponent<Button>().enabled=false;
		GameObject.Find ("Info Panel").gameObject.SetActive (false);
		GameObject.Find ("Main Menu").transform.Find ("Tutorial").transform.gameObject.SetActive (true);
	}

	// Sound ON/OFF using PlayerPrefs ("Sounds")
	public void Sfx(){
		if (PlayerPrefs.GetInt ("Sounds") == 0) {
			SfxOFF ();
		}else{
			SfxON ();
		}
	}

	private void SfxON(){
		PlayerPrefs.SetInt ("Sounds", 0);
		// Disabling the camera's AudioListener silences everything the scene plays.
		GameObject.Find ("Main Camera").GetComponent<AudioListener>().enabled=true;
		GameObject.Find("Extra Button").transform.Find("Sounds").GetComponent<Image>().color=new Color(1,1,1,1);
		GameObject.Find("Extra Button").transform.Find("Sounds").transform.Find("x").gameObject.SetActive(false);
		// GameObject.Find skips inactive objects, so the SettingsCube copy is updated only while
		// the tutorial is showing.
		if (GameObject.Find ("Tutorial") != null) {
			GameObject.Find ("SettingsCube").transform.Find ("Sounds").transform.Find ("x").gameObject.SetActive (false);
		}
	}

	private void SfxOFF(){
		PlayerPrefs.SetInt ("Sounds", 1);
		GameObject.Find ("Main Camera").GetComponent<AudioListener>().enabled=false;
		GameObject.Find("Extra Button").transform.Find("Sounds").transform.Find("x").gameObject.SetActive(true);
		if (GameObject.Find ("Tutorial") != null) {
			GameObject.Find ("SettingsCube").transform.Find ("Sounds").transform.Find ("x").gameObject.SetActive (true);
		}
	}


	// Graphics Low/High using PlayerPrefs ("Graphics")
	public void Graphics(){
		if (PlayerPrefs.GetInt ("Graphics") == 0) {
			GraphicsLow ();
		}else{
			GraphicsHigh();
		}

	}

	private void GraphicsLow(){
		PlayerPrefs.SetInt ("Graphics", 1);
		// Builds a new sprite from a texture in a Resources folder, reusing the rect and pivot of
		// the button's current sprite.
		GameObject.Find ("Extra Button").transform.Find ("Quality").GetComponent<Image> ().overrideSprite = Sprite.Create((Texture2D)Resources.Load("Quality Icon low", typeof(Texture2D)), GameObject.Find ("Extra Button").transform.Find ("Quality").GetComponent<Image> ().sprite.rect, GameObject.Find ("Extra Button").transform.Find ("Quality").GetComponent<Image> ().sprite.pivot);
		if (GameObject.Find ("Tutorial") != null) {
			GameObject.Find ("SettingsCube").transform.Find ("Quality").GetComponent<Image> ().overrideSprite = Sprite.Create ((Texture2D)Resources.Load ("Quality Icon low", typeof(Texture2D)), GameObject.Find ("SettingsCube").transform.Find ("Quality").GetComponent<Image> ().sprite.rect, GameObject.Find ("SettingsCube").transform.Find ("Quality").GetComponent<Image> ().sprite.pivot);
		}
	}

	private void GraphicsHigh(){
		PlayerPrefs.SetInt ("Graphics", 0);
		GameObject.Find ("Extra Button").transform.Find ("Quality").GetComponent<Image> ().overrideSprite = Sprite.Create ((Texture2D)Resources.Load ("Quality Icon", typeof(Texture2D)), GameObject.Find ("Extra Button").transform.Find ("Quality").GetComponent<Image> ().sprite.rect, GameObject.Find ("Extra Button").transform.Find ("Quality").GetComponent<Image> ().sprite.pivot);
		if (GameObject.Find ("Tutorial") != null) {
			GameObject.Find ("SettingsCube").transform.Find ("Quality").GetComponent<Image> ().overrideSprite = Sprite.Create ((Texture2D)Resources.Load ("Quality Icon", typeof(Texture2D)), GameObject.Find ("SettingsCube").transform.Find ("Quality").GetComponent<Image> ().sprite.rect, GameObject.Find ("SettingsCube").transform.Find ("Quality").GetComponent<Image> ().sprite.pivot);
		}
	}


	// Interstitials AD
	public IEnumerator RequestInterstitial(){
		// Half a second passes before randNum is checked.
		yield return new WaitForSeconds (0.5f);
		if (randNum == 0) {
			
		} else if (randNum == 1) {
		}

	}

	private Vector3 vectorXX;


	IEnumerator CanSpawnOn(){
		yield return new WaitForSeconds (0.25f);
		// Re-enables spawning after 0.25 seconds.
		CanSpawn = true;
	}
		


	//Restart
	public void Restart(){
		// Destroy takes effect at the end of the frame. Reloading the same scene then resets every
		// scene object, while PlayerPrefs values persist.
		Destroy (GameObject.Find ("Ball Player"));
		Application.LoadLevel (Application.loadedLevel);
	}

}
