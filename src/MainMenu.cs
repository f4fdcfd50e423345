/*
 * Runs the main menu. It shows the saved coin balance, restores the sound setting and skin
 * ownership from PlayerPrefs, and routes UI clicks through Buttons by name to switch panels,
 * unlock or pick fish skins and toggle sound. Coins, unlocked skins (tex2 to tex4), the sound
 * setting and the removeads flag all live in PlayerPrefs, so changes made here outlast the
 * session, and GamePlayScript.OnPause reads removeads. The Escape key and the back button close
 * panels in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour 
{
	public Text ScoreText;
	public GameObject mainPanel,FishSelectionPanel,quitPanel,settingPanel,notEnoughCoins,musicBtn,soundBtn;
	public Text TotalCoins;
	/// <summary>
	/// Indexed by skin slot: entries 1 to 3 price skins 2 to 4 for the Ltext branches, and the buy
	/// branch reads entry SelectedFish - 1.
	/// </summary>
	public List<int> FishPrices;
	public int SelectedFish;
	public GameObject CurrentFish;
	/// <summary>
	/// Static, so it outlives this object; true means audio on, while the sound key stores the
	/// inverse (0 on, 1 off), so a missing key means on.
	/// </summary>
	public static bool isSound;
	public AudioSource audio;
	public AudioClip Buttonaudiclip;
	public Sprite[] musicONOff,soundONOff;
	public Material[] FishTexture;
	/// <summary>
	/// Index into FishTexture of the last skin picked, 0 to 3; static, so it keeps its value after
	/// this scene unloads.
	/// </summary>
	public static int currentTexture;
	/// <summary>
	/// Each textN button selects an owned skin and each LtextN button tries to buy one; Start swaps
	/// an Ltext for its text button once the matching texN key is 1, and skin 1 has no ownership
	/// key.
	/// </summary>
	public Button text1,text2,text3,text4,Ltext1,Ltext2,Ltext3,Ltext4;
	[SerializeField]
	private InappPurchases inapp;
	public GameObject removeAds;


	
	void Start () 
	{
		AdsManager.Instance.nativeaddLarge();
		AdsManager.Instance.nativeaddmedium();
		AdsManager.Instance.nativeaddsmall();
		ScoreText.text = PlayerPrefs.GetInt ("coins").ToString ();
		TotalCoins.text = PlayerPrefs.GetInt ("coins", 0).ToString ();
		isSound = PlayerPrefs.GetInt ("sound", 0) == 0;

		if (isSound) 
		{
			soundBtn.GetComponent<Image> ().sprite = soundONOff [0];
		}
		else 
		{
			soundBtn.GetComponent<Image>().sprite=soundONOff[1];
			print ("sound off");
		}
		// AudioListener.pause silences all audio in the app, the button click sounds included.
		AudioListener.pause = !isSound;

		if (PlayerPrefs.GetInt ("tex2") == 1) 
		{
			Ltext2.gameObject.SetActive (false);
			text2.gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("tex3") == 1) 
		{
			Ltext3.gameObject.SetActive (false);
			text3.gameObject.SetActive(true);
		} 
		if (PlayerPrefs.GetInt ("tex4") == 1)
		{
			Ltext4.gameObject.SetActive (false);
			text4.gameObject.SetActive(true);
		}
	}  

	void Update () 
	{
		// Escape mirrors the back branch of Buttons without the click sound or the ad requests;
		// only the first active panel in the chain is closed, so mainPanel takes priority.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (mainPanel.activeSelf) 
			{
				mainPanel.SetActive (false);
				quitPanel.SetActive (true); 
				if (PlayerPrefs.GetInt ("removeads") == 0) 
				{
					AdsManager.Instance.ShowAppLovin ();	
				}
			} 
			else if (FishSelectionPanel.activeSelf)
			{
				FishSelectionPanel.SetActive (false);
				mainPanel.SetActive (true);
				
			}
			else if (quitPanel.activeSelf)
			{
				quitPanel.SetActive (false);
				mainPanel.SetActive (true);
				
			}
			else if (settingPanel.activeSelf)
			{
				settingPanel.SetActive (false);
				mainPanel.SetActive (true);
			}

		}
	}
	public void Play()
	{
		audio.PlayOneShot(Buttonaudiclip, 1.0f);
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.Nativeamediumdestroy();
		AdsManager.Instance.NativeaSmalldestroy();
		
		Application.LoadLevel("level_Select");
	
	}

	/// <summary>
	/// Dispatches on the name string set on each UI button; any unmatched name does nothing.
	/// </summary>
	public void Buttons(string btn_name)
	{
		if (btn_name == "play") 
		{

			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.Nativeamediumdestroy();
			// The large and medium native ads are removed for the fish selection panel while the
			// small one is requested; the FishSelectionPanel back branch requests the first two
			// again.
			AdsManager.Instance.nativeaddsmall();
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			FishSelectionPanel.SetActive (true);
			mainPanel.SetActive (false); 
		}
		else if (btn_name == "back")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			if (mainPanel.activeSelf) 
			{
				mainPanel.SetActive (false);
				quitPanel.SetActive (true); 
				if (PlayerPrefs.GetInt ("removeads") == 0) 
				{
					AdsManager.Instance.ShowAppLovin ();
				}
			} 
			else if (FishSelectionPanel.activeSelf)
			{
				AdsManager.Instance.nativeaddLarge();
				AdsManager.Instance.nativeaddmedium();
				FishSelectionPanel.SetActive (false);
				mainPanel.SetActive (true);
				
			}
			else if (quitPanel.activeSelf)
			{
				quitPanel.SetActive (false);
				mainPanel.SetActive (true);

			}
			else if (settingPanel.activeSelf)
			{
				settingPanel.SetActive (false);
				mainPanel.SetActive (true);
			}
		}
		else if (btn_name == "quitYes")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			Application.Quit ();
		}
		else if (btn_name == "quitNo")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			quitPanel.SetActive (false);
			mainPanel.SetActive (true);
		}
		else if (btn_name == "Ok")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			notEnoughCoins.SetActive (false);
		}
		else if (btn_name == "text1")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			currentTexture=0;
			// The first child of CurrentFish must carry a SkinnedMeshRenderer, or GetComponent
			// returns null and the assignment throws.
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[0];
		}
		else if (btn_name == "text2")
		{
			currentTexture=1;
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[1];
		}
		else if(btn_name == "text3")
		{
			currentTexture=2;
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[2];
		}
		else if (btn_name == "text4")
		{
			currentTexture=3;
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[3];
		}
		else if (btn_name == "Ltext2")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			// The skin is previewed before the coin check, so it shows even when the purchase
			// fails, and currentTexture is left unchanged. With 500 coins and FishPrices[1] of
			// 300, the balance becomes 200 and tex2 is stored as 1.
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[1];
			if (PlayerPrefs.GetInt ("coins") >= FishPrices [1]) 
			{
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - FishPrices [1]);
				PlayerPrefs.SetInt ("tex2", 1);
				Ltext2.gameObject.SetActive (false);
				text2.gameObject.SetActive(true);
			} 
			else 
			{
				notEnoughCoins.SetActive (true);
				print ("not enough coins pannel");
			}
		}
		else if (btn_name == "Ltext3")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[2];
			if (PlayerPrefs.GetInt ("coins") >= FishPrices [2]) 
			{
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - FishPrices [2]);
				PlayerPrefs.SetInt ("tex3", 1);
				Ltext3.gameObject.SetActive (false);
				text3.gameObject.SetActive(true);
			}
			else 
			{
				notEnoughCoins.SetActive (true);
				print ("not enough coins pannel");
			}
		}
		else if (btn_name == "Ltext4")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			CurrentFish.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = FishTexture[3];
			if (PlayerPrefs.GetInt ("coins") >= FishPrices [3]) 
			{
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - FishPrices [3]);
				PlayerPrefs.SetInt ("tex4", 1);
				Ltext4.gameObject.SetActive (false);
				text4.gameObject.SetActive(true);
			}
			else 
			{
				notEnoughCoins.SetActive (true);
				print ("not enough coins pannel");
			}
		}
		else if (btn_name == "buy")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			// SelectedFish counts from 1, so a value of 2 charges FishPrices[1]. This branch only
			// deducts coins; it sets no ownership key and shows nothing when coins fall short.
			if (PlayerPrefs.GetInt ("coins") >= FishPrices [SelectedFish - 1]) 
			{
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - FishPrices [SelectedFish - 1]);
			} 
		}
		else if (btn_name == "rateUs")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			print ("RateButton Pressed");
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.hungry.wild.shark.sim");
		}
		else if (btn_name == "more")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			print ("MoreButton Pressed");
		}
		else if(btn_name=="sound")
		{
			audio.PlayOneShot(Buttonaudiclip, 1.0f);
			isSound = !isSound;
			if (isSound)
			{
				PlayerPrefs.SetInt ("sound", 0);
				soundBtn.GetComponent<Image>().sprite=soundONOff[0];
			} 
			else
			{
				PlayerPrefs.SetInt ("sound", 1);
				soundBtn.GetComponent<Image>().sprite=soundONOff[1];
				print ("sound off");
			}
			AudioListener.pause = !isSound;
		}
	}

	public void removeAdds()
	{
		audio.PlayOneShot(Buttonaudiclip, 1.0f);
		// removeads is stored only when BuyProduct returns true; that value hides this button and
		// stops the ad calls in Update, Buttons and GamePlayScript.OnPause.
		if (inapp.BuyProduct ("removeads"))
		{
			PlayerPrefs.SetInt ("removeads", 1);
			removeAds.SetActive (false);
		}
	}

	public void FishGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.cylaza.swim.simulation.deepseadive");

	}

	public void SimulationGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.markhor.formularacingfever2016&hl=en");
	}
}
