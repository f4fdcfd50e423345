/*
 * Drives the in-level UI. On start it resets the native ads, keeps the screen awake and enables
 * this level's boat group. Its public button handlers switch between the gameplay, pause and
 * start-text panels. Pausing hides the map and sets Time.timeScale to 0, while resume, next and
 * main menu set it back to 1 before continuing or loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour {
    public GameObject pausePanel;
    public GameObject gamePlayPanel;
    public GameObject gameCompletePanel;
    public GameObject FailPanel;
    public GameObject TotalBoats;
    public GameObject startTextPanel;
    public GameObject Map;
    public AudioSource audio;
    public AudioClip Buttonaudiclip;
    public Text No;

    void Start ()
	{
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.Nativeamediumdestroy();
		AdsManager.Instance.NativeaSmalldestroy();
		AdsManager.Instance.nativeaddsmallcenter();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // currentLevel counts from 1 while child indices start at 0, so level 3 enables the third
        // child of TotalBoats; a level of 0, or one above the child count, throws.
        TotalBoats.transform.GetChild(level_Selection.currentLevel - 1).gameObject.SetActive(true);
        No.text = level_Selection.currentPerson.ToString();
	}
	
   
	void Update ()
	{
	}

    public void OnPause()
    {
		// Ads are requested only when the removeads flag is 0; an unset key also reads as 0, so
		// ads show until MainMenu.removeAdds stores 1.
		if (PlayerPrefs.GetInt("removeads") == 0)
        {
            print("pause ads");
			AdsManager.Instance.ShowUnityHeyzappapplovinStartappadmob();
			AdsManager.Instance.nativeaddLarge();
			AdsManager.Instance.nativeaddmedium();
			AdsManager.Instance.nativeaddsmall();
			AdsManager.Instance.NativeaSmalldestroycenter();
        }
        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        pausePanel.SetActive(true);
        gamePlayPanel.SetActive(false);
        Map.SetActive(false);
        // Time.timeScale is global and persists across scene loads; OnResume, OnMainMenu and
        // OnNext set it back to 1.
        Time.timeScale = 0;
    }
    public void OnResume()
    {
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.Nativeamediumdestroy();
		AdsManager.Instance.NativeaSmalldestroy();
		AdsManager.Instance.nativeaddsmallcenter();
        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        pausePanel.SetActive(false);
        gamePlayPanel.SetActive(true);
        Map.SetActive(true);
        Time.timeScale = 1;
    }
    public void OnRestart()
    {
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.Nativeamediumdestroy();
		AdsManager.Instance.NativeaSmalldestroy();
		AdsManager.Instance.nativeaddsmallcenter();
        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        gamePlayPanel.SetActive(true);
        Map.SetActive(true);
        pausePanel.SetActive(false);
        // Reloads the active scene by build index, which rebuilds its objects and runs Start
        // again.
        Application.LoadLevel(Application.loadedLevel);
    }
    
    public void OnMainMenu()
    {
        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        Time.timeScale = 1;
        Application.LoadLevel("Loading_Scene");

    }
    public void OnNext()
    {
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.Nativeamediumdestroy();
		AdsManager.Instance.NativeaSmalldestroy();
		AdsManager.Instance.NativeaSmalldestroycenter();
        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        Time.timeScale = 1;
        Application.LoadLevel("level_Select");
    }

	public void RewardedAd()
	{
		audio.PlayOneShot(Buttonaudiclip, 1.0F);
		print("ad rewarded vedio");
	}

    public void OnTextButtonclick()
    {
        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        startTextPanel.SetActive(false);
        gamePlayPanel.SetActive(true);
        Map.SetActive(true);
    }
}
