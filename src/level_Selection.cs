/*
 * The level-select screen. Start enables the level buttons from index 0 through the saved "level"
 * preference and hides native ads. LoadLevel keeps the chosen level in static fields that gameplay
 * scripts read, then loads the next scene in build order. Back returns to the main menu.
 * unlockAllLevels enables every button after a successful purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class level_Selection : MonoBehaviour
{
	public GameObject levels;
	public GameObject LoadingScreen;
	public AudioSource audio;
	public AudioClip audiclip;
	/// <summary>
	/// Static, so the values outlive the scene load; playerEatingFishScript reads currentLevel and
	/// currentPerson.
	/// </summary>
	public static int currentLevel=1;
	public static int currentPerson=1;
	public static int currentBoat=1;
	[SerializeField]
	private InappPurchases inapp;
	public GameObject unlockLevels;
	void Start ()
	{
		AdsManager.Instance.Nativealargedestroy ();
		AdsManager.Instance.Nativeamediumdestroy ();
		AdsManager.Instance.NativeaSmalldestroy ();
		AdsManager.Instance.NativeaSmalldestroycenter ();
		// The loop is inclusive: a saved value of 2 enables buttons 0, 1 and 2, and a value past
		// the last child index throws.
		for (int i = 0; i <= PlayerPrefs.GetInt ("level"); i++) {
			levels.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}

        AdsManager.Instance.HideBanner ();
	}
	// Update is called once per frame
	void Update ()
	{

	}

	public void LoadLevel (int levelnum)
	{
		audio.PlayOneShot (audiclip, 1f);
		// Stored before the load, so the next scene can read it.
		currentLevel = levelnum;
		LoadingScreen.SetActive (true);
		if (PlayerPrefs.GetInt ("removeads")==0) {
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.nativeaddmedium ();
			AdsManager.Instance.nativeaddsmall ();
			AdsManager.Instance.ShowInterstitial ();
		}
		StartCoroutine ("loadLevel");
	}

	public IEnumerator loadLevel ()
	{
		// Loads the scene that follows the current one in build order.
		Application.LoadLevel (Application.loadedLevel + 1);
		yield return new WaitForSeconds (3);
		LoadingScreen.SetActive (false);
	}

	public void NumberOfPersons (int totalPerson)
	{
		currentPerson = totalPerson;
	}

	public void NumberOfBoat (int totalBoat)
	{
		currentBoat = totalBoat;
	}

	public void Back ()
	{
		audio.PlayOneShot (audiclip, 1f);
		Application.LoadLevel ("MainMenu");
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.ShowApplovinStartapp ();
		}
	}

	public void unlockAllLevels ()
	{
		audio.PlayOneShot (audiclip, 1f);
		if (inapp.BuyProduct ("unlockall")) {
			// The last button's index, so Start unlocks every level on later visits too.
			PlayerPrefs.SetInt ("level", levels.transform.childCount - 1);
			for (int i = 0; i < levels.transform.childCount; i++) {
				levels.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
			unlockLevels.SetActive (false);
		}
	}
}
