/*
 * Builds each scene's objects in code when Engine loads it. Register pairs each name with a
 * builder in build order, so index 0 is the loading scene that Program loads first. Builders
 * create objects through Make, attach scripts and assign the fields that a scene file would set,
 * using Set where a field may be non-public. Awake runs inside AddComponent, before these
 * assignments, while Start runs on the next frame, after all of them. Objects join Engine.objects
 * as they are made, so the build order fixes the order of Start calls and which object
 * GameObject.Find returns first.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes in build order, built in code with the objects their scripts use and the values
/// a scene file would hold.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.AddScene ("Loading_Scene", () => Make ("Loading").AddComponent<loading> ());
		Engine.AddScene ("MainMenu", Menu);
		Engine.AddScene ("level_Select", LevelSelect);
		Engine.AddScene ("GamePlay", GamePlay);
	}

	/// <summary>
	/// Sets a serialized field by name, as a scene file does for private ones too.
	/// </summary>
	public static T Set<T> (this T component, string field, object value)
	{
		// GetField looks on typeof(T), the static type at the call; a wrong name gives null and a
		// NullReferenceException. SetValue does not convert, so float fields need 1f rather than
		// 1.
		typeof (T).GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (component, value);
		return component;
	}

	/// <summary>
	/// The parent is set first and then the world position is assigned, so x, y and z are world
	/// coordinates, even for a child.
	/// </summary>
	static GameObject Make (string name, bool active = true, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject (name);
		o.SetActive (active);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static T With<T> (string name, bool active = true, GameObject parent = null) where T : Component => Make (name, active, parent).AddComponent<T> ();

	/// <summary>
	/// Each call makes four new materials, so the menu and the player never share one.
	/// </summary>
	static Material[] Skins () => new [] { new Material { name = "Skin1" }, new Material { name = "Skin2" }, new Material { name = "Skin3" }, new Material { name = "Skin4" } };

	static void Menu ()
	{
		var o = Make ("MainMenu");
		var menu = o.AddComponent<MainMenu> ();
		menu.audio = o.AddComponent<AudioSource> ();
		menu.Set ("inapp", o.AddComponent<InappPurchases> ());
		menu.mainPanel = Make ("mainPanel");
		// Panels that begin hidden are made inactive, so Find and Show skip them until a script
		// turns them on.
		menu.FishSelectionPanel = Make ("FishSelectionPanel", false);
		menu.quitPanel = Make ("quitPanel", false);
		menu.settingPanel = Make ("settingPanel", false);
		menu.notEnoughCoins = Make ("notEnoughCoins", false);
		menu.musicBtn = With<Image> ("musicBtn").gameObject;
		menu.soundBtn = With<Image> ("soundBtn").gameObject;
		menu.ScoreText = With<Text> ("ScoreText");
		menu.TotalCoins = With<Text> ("TotalCoins");
		menu.text1 = With<Button> ("text1");
		menu.text2 = With<Button> ("text2", false);
		menu.text3 = With<Button> ("text3", false);
		menu.text4 = With<Button> ("text4", false);
		menu.Ltext1 = With<Button> ("Ltext1");
		menu.Ltext2 = With<Button> ("Ltext2");
		menu.Ltext3 = With<Button> ("Ltext3");
		menu.Ltext4 = With<Button> ("Ltext4");
		menu.CurrentFish = Make ("CurrentFish");
		With<SkinnedMeshRenderer> ("CurrentFishSkin", parent: menu.CurrentFish);
		menu.removeAds = Make ("removeAds");
		menu.FishTexture = Skins ();
		// Both fields hold the same array, so a change through one shows through the other.
		menu.soundONOff = menu.musicONOff = new [] { new Sprite { name = "on" }, new Sprite { name = "off" } };
		menu.FishPrices = new List<int> { 0, 400, 800, 1200 };
		menu.SelectedFish = 2;
	}

	static void LevelSelect ()
	{
		var o = Make ("LevelSelection");
		var select = o.AddComponent<level_Selection> ();
		select.audio = o.AddComponent<AudioSource> ();
		select.Set ("inapp", o.AddComponent<InappPurchases> ());
		select.levels = Make ("levels");
		// Level1 to Level5 are added under levels in order, so child i is Level i+1, and all of
		// them begin not interactable.
		for (int i = 1; i <= 5; i++)
			With<Button> ("Level" + i, parent: select.levels).interactable = false;
		select.LoadingScreen = Make ("LoadingScreen", false);
		select.unlockLevels = Make ("unlockLevels");
	}

	static void GamePlay ()
	{
		var scripts = Make ("Scripts");
		var game = scripts.AddComponent<GamePlayScript> ();
		game.audio = scripts.AddComponent<AudioSource> ();
		game.startTextPanel = Make ("startTextPanel");
		game.gamePlayPanel = Make ("gamePlayPanel", false);
		game.pausePanel = Make ("pausePanel", false);
		game.gameCompletePanel = Make ("gameCompletePanel", false);
		game.FailPanel = Make ("FailPanel", false);
		game.Map = Make ("Map", false);
		game.Map.AddComponent<MarkerGroup> ();
		game.No = With<Text> ("No");
		game.TotalBoats = Make ("TotalBoats");
		// Only Boats1 (GetChild(0) below) gets a ship; Boats2 to Boats5 stay empty and inactive.
		for (int i = 1; i <= 5; i++)
			Make ("Boats" + i, false, game.TotalBoats);
		var boats = game.TotalBoats.transform.GetChild (0).gameObject;

		// A ship patrols a ring of points at the surface, with a gunman on board.
		var ship = Make ("Ship", parent: boats, y: 66, z: 60);
		// Rigidbody's FixedUpdate moves it only while constraints are None, so FreezeAll keeps the
		// ship from falling.
		ship.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		ship.AddComponent<clampscriptforShip> ();
		ship.AddComponent<SchoolChild> ();
		var patrol = ship.AddComponent<Movementpoints> ();
		patrol.speed = 5;
		// The points form a ring of radius 30 about (0, 66, 60), 45° apart: i=0 gives (0, 66, 90),
		// i=2 gives (30, 66, 60), i=4 gives (0, 66, 30). They are children of boats, not of the
		// ship, so they stay put as it moves.
		for (int i = 0; i < 8; i++)
			patrol.Set ("point" + "abcdefgh" [i], Make ("Point" + "ABCDEFGH" [i], parent: boats, x: 30 * System.MathF.Sin (i * System.MathF.PI / 4), y: 66, z: 60 + 30 * System.MathF.Cos (i * System.MathF.PI / 4)));
		Make ("ShipCollider", parent: ship, y: 66, z: 60).AddComponent<Collider> ().gameObject.tag = "ShipCollider";
		var gunman = Make ("Gunman", parent: ship, y: 68, z: 60);
		var gun = gunman.AddComponent<shooting> ();
		gunman.AddComponent<attack> ();
		gun.eric = gunman;
		gun.shootinganim = gunman.AddComponent<Animator> ();
		// A trigger or bool named isFire or dead now enters the state carrying that behaviour.
		gun.shootinganim.AddState ("isFire", new shoot ());
		gun.shootinganim.AddState ("dead", new dead ());
		gunman.AddComponent<Collider> ();

		// The name must be exactly Player, because attack looks it up with GameObject.Find.
		var player = Make ("Player", y: 50);
		player.tag = "Player";
		var control = player.AddComponent<PlayerControl> ();
		var eating = player.AddComponent<playerEatingFishScript> ();
		player.AddComponent<Animator> ().AddState ("Bite", new eatCheckerAnim ());
		player.AddComponent<Collider> ();
		Make ("PlayerSkin", parent: player, y: 50).AddComponent<SkinnedMeshRenderer> ();
		eating.fishJaw = Make ("Jaw", parent: player, y: 50, z: 2);
		var target1 = Make ("CamTarget1", parent: player, y: 53);
		var target2 = Make ("CamTarget2", parent: player, y: 68);
		control.SharkRoot = player;
		control.jumpParticleEffects = Make ("Splash");
		control.jumpButton = With<Button> ("JumpButton");
		control._healthBarForeground = With<Image> ("HealthBar");
		// One AudioSource is shared by the game, the player control and the eating script.
		control.audio = eating.audio = game.audio;
		control.fishMaterial = Skins ();
		// Each value is a float literal, because Set's SetValue would reject an int for a float
		// field.
		control.Set ("_foodDemage", 1f).Set ("_attackDemage", 10f).Set ("_waterSectionSwitchFactor", 2f)
			.Set ("_upperWaterMin", 62f).Set ("_upperWaterMax", 65.6f).Set ("_underwaterMax", 60f);
		eating.scripts = scripts;
		eating.countText = With<Text> ("countText");
		eating.ScoreText = With<Text> ("ScoreText");
		eating.BloodEffect = Make ("Blood");
		foreach (var name in new [] { "Fish1", "Fish2", "Person1", "Person2", "Person3" }) {
			var food = Make (name, y: 50, z: 10);
			// Fish1 and Fish2 get the Food tag, and the three persons get Humanfood; all five sit
			// 10 units ahead of the player.
			food.tag = name.StartsWith ("Fish") ? "Food" : "Humanfood";
			food.AddComponent<SchoolChild> ();
			food.AddComponent<Animation> ();
			food.AddComponent<Collider> ();
		}

		// The camera starts 10 behind the player and level with CamTarget1 at y 53, matching the
		// distance of 10 set below.
		var camera = Make ("Camera", y: 53, z: -10).AddComponent<PlayerCamera> ();
		camera.Set ("_cameraDistanceFromPlayer", 10f).Set ("_cameraFollowDamping", 5f).Set ("_cameraRotationalDamping", 5f);
		// CamTarget1 fills both fields; CamTarget2 lies 15 higher, at y 68.
		camera._cameraTargetTransform = camera._cameraTargetTransform1 = target1.transform;
		camera._cameraTargetTransform2 = target2.transform;
		camera.PLayer = player.transform;
		var check = Make ("Check").AddComponent<Check> ();
		check.Set ("_horizontal", With<Text> ("Horizontal", parent: check.gameObject)).Set ("_vertical", With<Text> ("Vertical", parent: check.gameObject));
	}
}
