/*
 * Drives the whole game through text commands handed to Program.Run (clicks on named objects and
 * methods, keys, axis and animator values, trigger contacts and timed waits), then checks scene
 * names, which panels can be found, saved PlayerPrefs values and component fields. Splash, Menu
 * and Level build on each other, so each test starts from a fresh host and adds only the clicks
 * and waits needed to reach its point. Statics the scripts keep are reset in Splash, because they
 * outlive the host restart and the tests share one process without running in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// The jobs, played through the host's scenes and commands as a user plays them.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Runs each command through Program.Run in the order given, so later commands see what earlier
	/// ones changed.
	/// </summary>
	static void Do (params string[] commands) => Array.ForEach (commands, Program.Run);
	/// <summary>
	/// If Find returns null, as Active relies on for hidden objects, this throws instead of failing
	/// an assertion.
	/// </summary>
	static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	/// <summary>
	/// Visibility is judged only by whether Find returns an object, so a panel hidden with
	/// SetActive(false) reads as absent.
	/// </summary>
	static bool Active (string name) => GameObject.Find (name) != null;
	static PlayerControl Player => Get<PlayerControl> ("Player");

	/// <summary>
	/// Starts the host on the splash with the given saved values, and clears what the scripts keep
	/// in statics.
	/// </summary>
	static void Splash (params (string key, int value)[] saved)
	{
		// The saved values go in after the restart and before any wait, so the menu that opens
		// four seconds later reads them.
		Program.Start ();
		foreach (var (key, value) in saved)
			PlayerPrefs.SetInt (key, value);
		// These statics belong to no scene, so without this an eating state, a paid answer, a
		// chosen skin or a held joystick from an earlier test would carry into the next one.
		playerEatingFishScript.isEating = false;
		InappPurchases.answersPaid = false;
		MainMenu.currentTexture = 0;
		CrossPlatformInputManager.SetAxis ("Horizontal", 0);
	}

	static void Menu (params (string, int)[] saved)
	{
		Splash (saved);
		// The splash switches to MainMenu at four seconds; 4.02 steps just past it, since 3.98 is
		// still too early.
		Do ("wait 4.02");
	}

	static void Level (int persons = 1, params (string, int)[] saved)
	{
		Menu (saved);
		// Play opens level selection after 0.02 s, the quota and level 1 are chosen, the level
		// loads after 0.04 s, and OnTextButtonclick dismisses the start text so the gameplay panel
		// is up.
		Do ("click MainMenu Play", "wait 0.02", "click LevelSelection NumberOfPersons " + persons, "click LevelSelection LoadLevel 1", "wait 0.04", "click Scripts OnTextButtonclick");
		// Food damage is zeroed and health set to 100 so drain does not disturb timings; Set is
		// chained, so it hands back the player component.
		Player.Set ("_foodDemage", 0f)._currentHealth = 100;
	}

	static string Printed (params string[] commands)
	{
		// Store links, ad calls and messages only show as printed lines, so capturing console
		// output is how those effects are checked.
		var output = new StringWriter ();
		Console.SetOut (output);
		Do (commands);
		// Standard output is reopened as a new auto-flushing writer, so later prints reach the
		// terminal again.
		Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		return output.ToString ();
	}

	[Fact]
	public void SplashOpensTheMenuAfterFourSeconds ()
	{
		Splash ();
		// Both sides of the four-second switch are checked: the loading scene at 3.98 s and the
		// menu 0.02 s later.
		Do ("wait 3.98");
		Assert.Equal ("Loading_Scene", Engine.sceneName);
		Do ("wait 0.02");
		Assert.Equal ("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void MenuShowsCoinsAppliesSoundAndOffersBoughtSkins ()
	{
		Menu (("coins", 500), ("sound", 1), ("tex3", 1));
		Assert.Equal ("500", Get<Text> ("TotalCoins").text);
		Assert.Equal ("500", Get<Text> ("ScoreText").text);
		// A saved sound value of 1 means muted: the button shows the off sprite and the listener
		// is paused.
		Assert.Equal ("off", Get<Image> ("soundBtn").sprite.name);
		Assert.True (AudioListener.pause);
		// An owned skin shows its selectable text button and hides the locked Ltext one; skin 2,
		// not bought here, shows the reverse.
		Assert.True (Active ("text3") && !Active ("Ltext3"));
		Assert.True (Active ("Ltext2") && !Active ("text2"));
	}

	[Fact]
	public void MenuButtonsOpenAndCloseThePanels ()
	{
		Menu ();
		Do ("click MainMenu Buttons play");
		Assert.True (Active ("FishSelectionPanel") && !Active ("mainPanel"));
		// The first back closes the fish panel; the second, with only the main panel left, opens
		// the quit prompt.
		Do ("click MainMenu Buttons back", "click MainMenu Buttons back");
		Assert.True (Active ("quitPanel") && !Active ("mainPanel"));
		Do ("click MainMenu Buttons quitNo");
		Assert.True (Active ("mainPanel") && !Active ("quitPanel"));
		// With no coins saved, clicking a locked skin and then Ok leaves notEnoughCoins hidden.
		Do ("click MainMenu Buttons Ltext4", "click MainMenu Buttons Ok");
		Assert.False (Active ("notEnoughCoins"));
		Do ("click MainMenu Buttons quitYes");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void EscapeAndBackCloseTheFirstOpenPanelInOrder ()
	{
		Menu ();
		// Escape is handled during a frame, so a wait follows it; the extra 0.02 s then checks the
		// prompt stays open instead of toggling each frame.
		Do ("key Escape", "wait 0.02");
		Assert.True (Active ("quitPanel") && !Active ("mainPanel"));
		Do ("wait 0.02");
		Assert.True (Active ("quitPanel"));
		Do ("key Escape", "wait 0.02");
		Assert.True (Active ("mainPanel") && !Active ("quitPanel"));
		// The fish panel is checked before the quit prompt, and only it closes.
		GameObject.Find ("MainMenu").GetComponent<MainMenu> ().quitPanel.SetActive (true);
		Do ("click MainMenu Buttons play", "click MainMenu Buttons back");
		Assert.True (Active ("mainPanel") && Active ("quitPanel") && !Active ("FishSelectionPanel"));
		// This back, with the fish panel gone, takes the quit branch and hides the main panel
		// while the prompt stays.
		Do ("click MainMenu Buttons back");
		Assert.True (!Active ("mainPanel") && Active ("quitPanel"));
	}

	[Fact]
	public void ChosenSkinIsPreviewedAndWornInTheLevel ()
	{
		Menu ();
		Do ("click MainMenu Buttons text3");
		Assert.Equal ("Skin3", Get<SkinnedMeshRenderer> ("CurrentFishSkin").material.name);
		// The preview choice survives the scene change, and the player's renderer in the level
		// wears the same material.
		Do ("click MainMenu Play", "wait 0.02", "click LevelSelection LoadLevel 1", "wait 0.04");
		Assert.Equal ("Skin3", Get<SkinnedMeshRenderer> ("PlayerSkin").material.name);
	}

	[Fact]
	public void BuyingSkinsSpendsCoinsAndUnlocks ()
	{
		Menu (("coins", 1000));
		// A locked skin is bought directly when affordable: 1000 minus 400 leaves 600 and tex2 is
		// saved as 1; buy then charges another 400, leaving 200.
		Do ("click MainMenu Buttons Ltext2");
		Assert.Equal (600, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("tex2"));
		Assert.True (Active ("text2") && !Active ("Ltext2"));
		Do ("click MainMenu Buttons buy");
		Assert.Equal (200, PlayerPrefs.GetInt ("coins"));
	}

	[Fact]
	public void SkinCostsItsPriceOnlyWhenTheCoinsSuffice ()
	{
		Menu (("coins", 399));
		// With 399 coins neither the locked-skin click nor buy charges anything; the message shows
		// and the skin stays locked, though it is still previewed.
		Do ("click MainMenu Buttons Ltext3", "click MainMenu Buttons buy");
		Assert.Equal (399, PlayerPrefs.GetInt ("coins"));
		Assert.True (Active ("notEnoughCoins") && Active ("Ltext3"));
		Assert.Equal ("Skin3", Get<SkinnedMeshRenderer> ("CurrentFishSkin").material.name);
		PlayerPrefs.SetInt ("coins", 800);
		// With 800 saved, the same click takes the balance to 0 and unlocks the skin.
		Do ("click MainMenu Buttons Ltext3");
		Assert.Equal (0, PlayerPrefs.GetInt ("coins"));
		Assert.True (Active ("text3"));
	}

	[Fact]
	public void SoundButtonTogglesSavesAndPausesAudio ()
	{
		Menu ();
		// Each click flips the saved flag between 0 and 1 and pauses or resumes the listener to
		// match.
		Do ("click MainMenu Buttons sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.True (AudioListener.pause);
		Assert.Equal ("off", Get<Image> ("soundBtn").sprite.name);
		Do ("click MainMenu Buttons sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void LinksOpenTheirStorePages ()
	{
		Menu ();
		string printed = Printed ("click MainMenu Buttons rateUs", "click MainMenu FishGame", "click MainMenu SimulationGame", "click MainMenu Buttons more");
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.hungry.wild.shark.sim", printed);
		Assert.Contains ("id=com.cylaza.swim.simulation.deepseadive", printed);
		Assert.Contains ("id=com.markhor.formularacingfever2016", printed);
		Assert.Contains ("MoreButton Pressed", printed);
	}

	[Fact]
	public void RemoveAdsIsSavedAndHiddenOnlyWhenPaid ()
	{
		Menu ();
		// Without a paid answer nothing changes: removeads stays 0 and the button stays visible.
		Do ("click MainMenu removeAdds");
		Assert.Equal (0, PlayerPrefs.GetInt ("removeads"));
		Assert.True (Active ("removeAds"));
		InappPurchases.answersPaid = true;
		Do ("click MainMenu removeAdds");
		Assert.Equal (1, PlayerPrefs.GetInt ("removeads"));
		Assert.False (Active ("removeAds"));
		Do ("click MainMenu Play", "wait 0.04");
		// Once removeads is saved, loading a level prints no ad call, unlike the interstitial the
		// level selection test sees.
		Assert.DoesNotContain ("ads:", Printed ("click LevelSelection LoadLevel 1"));
	}

	[Fact]
	public void AllLevelsUnlockOnlyWhenPaidAndStayUnlocked ()
	{
		Menu ();
		// The unpaid request leaves level 2 locked and the level key at 0.
		Do ("click MainMenu Play", "wait 0.04", "click LevelSelection unlockAllLevels");
		Assert.False (Get<Button> ("Level2").interactable);
		Assert.Equal (0, PlayerPrefs.GetInt ("level"));
		Assert.True (Active ("unlockLevels"));
		InappPurchases.answersPaid = true;
		Do ("click LevelSelection unlockAllLevels");
		Assert.All (Enumerable.Range (1, 5), i => Assert.True (Get<Button> ("Level" + i).interactable));
		Assert.False (Active ("unlockLevels"));
		// Returning through the menu rebuilds the selection screen, and all five buttons are still
		// enabled, so the unlock lasts beyond the open scene.
		Do ("click LevelSelection Back", "wait 0.02", "click MainMenu Play", "wait 0.04");
		Assert.All (Enumerable.Range (1, 5), i => Assert.True (Get<Button> ("Level" + i).interactable));
	}

	[Fact]
	public void LevelSelectUnlocksSetsTheQuotaAndOpensTheLevel ()
	{
		Menu (("level", 2));
		Do ("click MainMenu Play", "wait 0.04");
		// A saved level of 2 enables buttons up to Level3, one past it, while Level4 stays locked.
		Assert.True (Get<Button> ("Level3").interactable);
		Assert.False (Get<Button> ("Level4").interactable);
		string printed = Printed ("click LevelSelection NumberOfPersons 3", "click LevelSelection NumberOfBoat 2", "click LevelSelection LoadLevel 1");
		Assert.Contains ("ads: ShowInterstitial", printed);
		Assert.True (Active ("LoadingScreen"));
		// The choices are read from level_Selection's statics right after the clicks, before the
		// scene changes 0.02 s later.
		Assert.Equal ((1, 3, 2), (level_Selection.currentLevel, level_Selection.currentPerson, level_Selection.currentBoat));
		Do ("wait 0.02");
		Assert.Equal ("GamePlay", Engine.sceneName);
		// OnNext returns to level selection, and Back from there reaches the menu.
		Do ("click Scripts OnNext", "wait 0.02", "click LevelSelection Back", "wait 0.02");
		Assert.Equal ("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void LevelActivatesItsBoatsAndThePanelsWork ()
	{
		Level (persons: 2);
		// Level 1 enables only its first boat group, and the quota of 2 shows in the No label.
		Assert.True (Active ("Boats1") && !Active ("Boats2"));
		Assert.Equal ("2", Get<Text> ("No").text);
		Assert.True (Active ("gamePlayPanel") && !Active ("startTextPanel"));
		Do ("click Scripts OnPause");
		Assert.True (Active ("pausePanel") && !Active ("gamePlayPanel"));
		Assert.Equal (0, Time.timeScale);
		Do ("click Scripts OnResume");
		Assert.Equal (1, Time.timeScale);
		// Time runs for a second before the restart, after which the start text panel is shown
		// again.
		Do ("wait 1", "click Scripts OnRestart", "wait 0.02");
		Assert.True (Active ("startTextPanel"));
		Assert.Contains ("ad rewarded", Printed ("click Scripts RewardedAd"));
		// Leaving through OnNext while paused still restores timeScale to 1 on the selection
		// screen.
		Do ("click Scripts OnPause", "click Scripts OnNext", "wait 0.02");
		Assert.Equal (("level_Select", 1f), (Engine.sceneName, Time.timeScale));
	}

	[Fact]
	public void MainMenuFromPauseReachesTheMenu ()
	{
		Level ();
		// The 4.04 s wait is needed before MainMenu is current, the same span the splash takes.
		Do ("click Scripts OnPause", "click Scripts OnMainMenu", "wait 4.04");
		Assert.Equal ("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void JoystickAndAnimatorSwimTheShark ()
	{
		Level ();
		// The axis, the Forward animator value and the held up button give the animator horizontal
		// 1, speed factor 1 and the Up and Locomotion flags; after a second the shark has moved
		// right and forward and the camera has followed.
		Do ("axis Horizontal 1", "param Player Forward 5", "click Player OnVerticalButtonDown", "wait 1");
		var animator = Get<Animator> ("Player");
		Assert.Equal (1, animator.GetFloat (AnimatorHashes._horizontal));
		Assert.Equal (1, animator.GetFloat (AnimatorHashes._speedFactor));
		Assert.True (animator.GetBool ("Up") && animator.GetBool ("Locomotion"));
		var position = GameObject.Find ("Player").transform.position;
		Assert.True (position.x > 0.5f && position.z > 2);
		Assert.True (Get<Transform> ("Camera").position.z > -9);
	}

	[Fact]
	public void WaterBandPushesAndDepthSetsFogAndClamp ()
	{
		Level ();
		var player = GameObject.Find ("Player").transform;
		// An x of 500 is clamped to 220, and y of 61 lies where the player is pushed up past 61.3
		// within 0.2 s; fog is expected on then and off a second later.
		player.position = new Vector3 (500, 61, 0);
		Do ("wait 0.2");
		Assert.True (player.position.y > 61.3f);
		Assert.Equal (220, player.position.x);
		Assert.True (RenderSettings.fog);
		Do ("wait 1");
		Assert.False (RenderSettings.fog);
		// With the down button held, the same height of 61 now moves the player below 60.7.
		Do ("click Player OnNegVerticalDown");
		player.position = new Vector3 (0, 61, 0);
		Do ("wait 0.2");
		Assert.True (player.position.y < 60.7f);
	}

	[Fact]
	public void JumpButtonIsOnNearTheSurfaceAndLandingSplashes ()
	{
		Level ();
		var player = GameObject.Find ("Player").transform;
		Do ("wait 0.02");
		Assert.False (Get<Button> ("JumpButton").interactable);
		// At y 65 the jump button turns on within a frame; it is off at the start height and after
		// a jump, until waterinstansiate spawns the splash.
		player.position = new Vector3 (0, 65, 0);
		Do ("wait 0.02");
		Assert.True (Get<Button> ("JumpButton").interactable);
		Do ("click Player OnJumpButtonDown", "wait 0.02");
		Assert.False (Get<Button> ("JumpButton").interactable);
		Do ("click Player waterinstansiate");
		Assert.True (Active ("Splash(Clone)"));
		Do ("wait 0.02");
		Assert.True (Get<Button> ("JumpButton").interactable);
		Do ("wait 1");
		Assert.False (Active ("Splash(Clone)"));
	}

	[Fact]
	public void HealthDrainsIntoTheBar ()
	{
		Level ();
		Player.Set ("_foodDemage", 20f);
		Do ("wait 1");
		// 20 per second for one second from 100 gives 80, within 0.5, and the bar's fill drops
		// from full to no less than 0.8.
		Assert.Equal (80, Player._currentHealth, 0.5f);
		Assert.InRange (Get<Image> ("HealthBar").fillAmount, 0.8f, 0.999f);
	}

	[Fact]
	public void FailPanelComesThreeSecondsAfterHealthRunsOut ()
	{
		Level ();
		Player._currentHealth = 0;
		// Absent at 2.96 s and present by 3.02 s brackets the three-second delay; failing also
		// hides the gameplay panel and stops time.
		Do ("wait 2.96");
		Assert.False (Active ("FailPanel"));
		Do ("wait 0.06");
		Assert.True (Active ("FailPanel") && !Active ("gamePlayPanel"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void EatingPeopleMeetsTheQuotaAndCompletesTheLevel ()
	{
		Level (persons: 2);
		// Eating needs a contact from touch plus the eat button; the first person leaves 1 of the
		// quota of 2.
		Do ("touch Player Person1", "click Player OnEatButtonDown", "wait 0.1");
		Assert.Equal ("1", Get<Text> ("countText").text);
		// The second person drops the count to 0, and the complete panel follows between 0.96 and
		// 1.02 s later.
		Do ("leave Player Person1", "wait 1", "touch Player Person2", "click Player OnEatButtonDown", "wait 0.96");
		Assert.Equal ("0", Get<Text> ("countText").text);
		Assert.False (Active ("gameCompletePanel"));
		Do ("wait 0.06");
		Assert.True (Active ("gameCompletePanel") && !Active ("gamePlayPanel"));
		// Completion saves level 1 and 400 coins, and ScoreText shows the coins.
		Assert.Equal ((1, 400, "400"), (PlayerPrefs.GetInt ("level"), PlayerPrefs.GetInt ("coins"), Get<Text> ("ScoreText").text));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void RemainingCountAndQuotaAndTheLevelSavedOnlyWhenHigher ()
	{
		Level (persons: 3, ("level", 3));
		// Touching alone eats nothing: the label still shows the quota of 3 until the eat button
		// is pressed.
		Do ("touch Player Person1", "wait 0.1");
		Assert.Equal ("3", Get<Text> ("countText").text);
		Do ("click Player OnEatButtonDown", "wait 2");
		Assert.Equal ("2", Get<Text> ("countText").text);
		Assert.False (Active ("gameCompletePanel"));
		// Calling levelComplete directly with level 3 already saved keeps it at 3, while 400 coins
		// are still added.
		GameObject.Find ("Player").GetComponent<playerEatingFishScript> ().levelComplete ();
		Assert.Equal ((3, 400), (PlayerPrefs.GetInt ("level"), PlayerPrefs.GetInt ("coins")));
	}

	[Fact]
	public void EatingAFishHealsSevenOncePerContact ()
	{
		Level ();
		Player._currentHealth = 50;
		// One fish heals 7, from 50 to 57; a second press on the same fish after 1.2 s adds
		// nothing.
		Do ("touch Player Fish1", "click Player OnEatButtonDown", "wait 1.2", "click Player OnEatButtonDown", "wait 0.5");
		Assert.Equal (57, Player._currentHealth);
		// A new fish contact allows one more 7, giving 64.
		Do ("leave Player Fish1", "touch Player Fish2", "wait 0.6", "click Player OnEatButtonDown", "wait 0.1");
		Assert.Equal (64, Player._currentHealth);
	}

	[Fact]
	public void BittenShipSinksAndGoesWhileAnUntouchedOneKeepsItsHeight ()
	{
		Level ();
		var ship = GameObject.Find ("Ship");
		ship.transform.position = new Vector3 (0, 60, 60);
		// The bitten ship sits at height 66 within the first second; shortly after, gravity is on,
		// constraints are cleared and its clamp and school scripts are off, so it falls below 63
		// within a second and is removed with its gunman 1.5 s later, while Boats1 stays.
		Do ("wait 0.02", "touch Player ShipCollider", "wait 0.96");
		Assert.Equal (66, ship.transform.position.y);
		Do ("wait 0.06");
		var body = ship.GetComponent<Rigidbody> ();
		Assert.True (body.useGravity && body.constraints == RigidbodyConstraints.None);
		Assert.False (ship.GetComponent<clampscriptforShip> ().enabled || ship.GetComponent<SchoolChild> ().enabled);
		Do ("wait 1");
		Assert.True (ship.transform.position.y < 63);
		Do ("wait 1.5");
		Assert.False (Active ("Ship") || Active ("Gunman"));
		Assert.True (Active ("Boats1"));
	}

	[Fact]
	public void GunmanFacesAndShootsThePlayerWhileInRangeAndDies ()
	{
		Level ();
		// Each contact costs the player 10 health and turns the gunman to face the player, within
		// 0.05 of the unit direction.
		Do ("touch Gunman Player", "wait 0.02");
		Assert.Equal (90, Player._currentHealth);
		var gunman = GameObject.Find ("Gunman").transform;
		var toPlayer = GameObject.Find ("Player").transform.position - gunman.position;
		Assert.True ((gunman.forward - toPlayer * (1 / toPlayer.magnitude)).magnitude < 0.05f);
		// Leaving contact stops the firing animation; touching again costs another 10.
		Do ("wait 1", "leave Gunman Player", "wait 0.02");
		Assert.False (Get<Animator> ("Gunman").GetBool ("isFire"));
		Do ("touch Gunman Player", "wait 0.02");
		Assert.Equal (80, Player._currentHealth);
		// Zero health sets the isdead animator flag by the next frame.
		Get<shooting> ("Gunman").Health = 0;
		Do ("wait 0.02");
		Assert.True (Get<Animator> ("Gunman").GetBool ("isdead"));
	}
}
