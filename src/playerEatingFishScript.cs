/*
 * Handles what the player fish eats. Entering a trigger marks a nearby Food or Humanfood target,
 * or sinks a ship. While the static isEating flag is set, Update pulls the target into the jaw and
 * destroys it. Food adds 7 health once per entry. A human raises the static count and updates the
 * remaining-persons text, and the level completes one second after count reaches
 * level_Selection.currentPerson. levelComplete saves progress, adds 400 coins and stops time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class playerEatingFishScript : MonoBehaviour
{
	public GameObject scripts;
	public Text countText;
	public Text ScoreText;
	bool addhealth = false;
	bool reducehealth = false;
	public GameObject fishJaw;
	/// <summary>
	/// Static; eatCheckerAnim sets it when the bite state starts and clears it when the state ends.
	/// </summary>
	public static bool isEating = false;

	[SerializeField]
	private GameObject[] array;

	[SerializeField]
	private bool hit = false;
	[SerializeField]
	private GameObject currentFishtarget;
	[SerializeField]
	private bool canEat;
	[SerializeField]
	private bool canEatHuman;
	[SerializeField]
	private bool canEatShip;

	[SerializeField]
	private bool isShip;

	public GameObject BloodEffect;
	bool countno = false;
	public int check;
	Animator Eat;
	/// <summary>
	/// Static kill count, reset in Start and compared with level_Selection.currentPerson by
	/// setCountText.
	/// </summary>
	public static int count = 0;
	public AudioSource audio;
	public AudioClip enemyDieSound;
	public AudioClip LevelCompleteSound;
	float tempHealth = 0.5f;

	// Use this for initialization
	void Start ()
	{
		count = 0;
		addhealth = false;
		reducehealth = false;
		countno = false;
		Eat = GetComponent<Animator> ();
		// Read once at start; Update uses only its length, so with no Food objects at start the
		// catch code never runs.
		array = GameObject.FindGameObjectsWithTag ("Food");
		setCountText ();
        
      
	}

	// Update is called once per frame
	void Update ()
	{
		// i is not used: the body runs array.Length times per frame on the same target, and the
		// one-shot flags keep each reward to the first pass after a trigger entry.
		for (var i = 0; i < array.Length; i++) {
			if (currentFishtarget != null) {
				if (canEat && isEating) {
					print ("caught fish");
					currentFishtarget.transform.parent = fishJaw.transform;
					currentFishtarget.transform.position = Vector3.Lerp (currentFishtarget.transform.position, fishJaw.transform.position, Time.deltaTime);

					currentFishtarget.GetComponent<SchoolChild> ().enabled = false;
					currentFishtarget.GetComponent<Animation> ().enabled = false;
					BloodEffect.transform.position = fishJaw.transform.position;
					Destroy (currentFishtarget, 2.5f);
					// Set on entering a Food trigger and cleared here, so each entry gives +7
					// health once while the catch code repeats every frame.
					if (addhealth) {
						GetComponent<PlayerControl> ()._currentHealth += 7;
						print ("your health is now " + GetComponent<PlayerControl> ()._currentHealth);
						Invoke ("bloodinstan", 0.1f);
						addhealth = false;
					}
				}
				else if (canEatHuman && isEating) {
					print ("Human caught");
					currentFishtarget.transform.parent = fishJaw.transform;
					currentFishtarget.transform.position = Vector3.Lerp (currentFishtarget.transform.position, fishJaw.transform.position, Time.deltaTime);
					currentFishtarget.GetComponent<SchoolChild> ().enabled = false;
					currentFishtarget.GetComponent<Animation> ().enabled = false;
					BloodEffect.transform.position = fishJaw.transform.position;
					Destroy (currentFishtarget, 2.5f);
					// Set on entering a Humanfood trigger, so each entry counts one kill and plays
					// the sound once.
					if (countno) {
						audio.PlayOneShot (enemyDieSound, 1f);
						Invoke ("bloodinstan", 0.1f);
						count++;
						setCountText ();
						countno = false;
					}
				}
			}
		}

	}

	IEnumerator Reducelife ()
	{
		for (;;) {
			while (isShip) {
				print ("going in emumerator");
				yield return new WaitForSeconds (5);
				GetComponent<PlayerControl> ()._currentHealth -= 10;
				print ("your health is now " + GetComponent<PlayerControl> ()._currentHealth);
			}
		}
	}
	public void bloodinstan()
	{
		Instantiate (BloodEffect, transform.position, transform.rotation);

	}

	/// <summary>
	/// Each matching trigger replaces the current target.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Food") {
			canEat = true;
			currentFishtarget = col.gameObject;
			addhealth = true;

		} 
		else if (col.gameObject.tag == "Humanfood") {
			canEatHuman = true;
			currentFishtarget = col.gameObject;
			countno = true;


		}
		else if (col.gameObject.tag == "ShipCollider")
        {
            canEatShip = true;
			print ("going to destroy this");
			StartCoroutine (dest (col.gameObject));
			// The ship, the collider's parent, is destroyed after 3.5 seconds; dest frees its
			// physics after 1 second so it sinks first.
			Destroy (col.transform.parent.gameObject, 3.5f);
        }
	}
	/// <summary>
	/// After 1 second the ship, the collider's parent, is let fall: gravity on, constraints
	/// cleared, and its clampscriptforShip and SchoolChild turned off.
	/// </summary>
	IEnumerator dest(GameObject obj)
	{
		yield return new WaitForSeconds (1);
		obj.transform.parent.GetComponent<Rigidbody> ().useGravity = true;
		obj.transform.parent.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		obj.transform.parent.GetComponent<clampscriptforShip> ().enabled = false;
		obj.transform.parent.GetComponent<SchoolChild> ().enabled = false;
	}

	/// <summary>
	/// Leaving any collider clears every flag and the target, so leaving an unrelated trigger also
	/// drops a food target.
	/// </summary>
	void OnTriggerExit (Collider col)
	{
		canEat = false;
		canEatHuman = false;
		canEatShip = false;
		currentFishtarget = null;
	}

	public void setCountText ()
	{
		// With currentPerson 3 and count 1 the text shows 2. The check passes at once when
		// currentPerson is 0, since count starts at 0.
		int remainingPersons = level_Selection.currentPerson - count;
		countText.text = remainingPersons.ToString ();
		if (count >= level_Selection.currentPerson) {
			print ("two enemies killed");
			Invoke ("levelComplete", 1f);
		}

	}

	public void levelComplete()
	{
		scripts.GetComponent<GamePlayScript> ().gameCompletePanel.SetActive (true);
		scripts.GetComponent<GamePlayScript> ().gamePlayPanel.SetActive (false);
		audio.PlayOneShot (LevelCompleteSound, 1f);
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			print ("complete ads");
			AdsManager.Instance.ShowUnityAdmobApplovinStartapp ();
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.nativeaddmedium ();
			AdsManager.Instance.nativeaddsmall ();
			AdsManager.Instance.NativeaSmalldestroycenter ();
		}
		// The saved level only grows; replaying a lower level leaves it as it is.
		if (level_Selection.currentLevel >= PlayerPrefs.GetInt ("level")) {
			PlayerPrefs.SetInt ("level", level_Selection.currentLevel);
		}
		// Each completion adds 400 coins to the saved total.
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+400);
		print (PlayerPrefs.GetInt ("coins"));
		ScoreText.text = PlayerPrefs.GetInt ("coins").ToString();
		Time.timeScale = 0;
	}
}
