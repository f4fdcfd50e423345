/*
 * Builds single objects by hand, attaches one script to each, sets its fields by name and advances
 * the engine frame by frame, so each script is checked outside the scenes. Engine.Reset starts
 * each test from an empty world, and the assembly-wide attribute keeps every test from running in
 * parallel, since the engine, input axes and script statics are shared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Scripts that run on their own objects, built here and driven through the engine's frames.
/// </summary>
public class WorldTests
{
	static GameObject At (string name, float x, float y, float z)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	/// <summary>
	/// Steps one Engine.step frame at a time until done holds or time runs out, then checks done
	/// once more, so a condition met on the last frame still counts.
	/// </summary>
	static bool Until (Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done (); t += Engine.step)
			Engine.Frame ();
		return done ();
	}

	[Fact]
	public void BoatSteersThroughPointsAToHAndBackToA ()
	{
		Engine.Reset ();
		var boat = new GameObject ("Ship").AddComponent<Movementpoints> ();
		boat.speed = 40;
		var points = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			// Eight points on a circle of radius 20, 45 degrees apart, go into the fields pointa
			// to pointh.
			points [i] = At ("Point" + i, 20 * MathF.Cos (i * MathF.PI / 4), 0, 20 * MathF.Sin (i * MathF.PI / 4));
			boat.Set ("point" + "abcdefgh" [i], points [i]);
		}
		for (int i = 0; i < 8; i++) {
			// Reaching point i raises the flag for the next letter, pB for pointa and pA after
			// pointh, closing the loop; each must come within 5 s with the boat within 1.5 of the
			// point.
			var next = typeof (Movementpoints).GetField ("p" + "BCDEFGHA" [i]);
			Assert.True (Until (() => (bool)next.GetValue (boat), 5));
			Assert.True ((boat.transform.position - points [i].transform.position).magnitude < 1.5f);
		}
	}

	[Fact]
	public void CameraClosesInOnItsTargetAndSwitchesAtHeight65 ()
	{
		Engine.Reset ();
		var player = At ("Player", 0, 50, 0);
		var low = At ("CamTarget1", 0, 50, 0);
		var high = At ("CamTarget2", 0, 70, 0);
		var camera = new GameObject ("Camera").AddComponent<PlayerCamera> ();
		camera.Set ("_cameraDistanceFromPlayer", 10f).Set ("_cameraFollowDamping", 5f).Set ("_cameraRotationalDamping", 5f);
		camera._cameraTargetTransform = camera._cameraTargetTransform1 = low.transform;
		camera._cameraTargetTransform2 = high.transform;
		camera.PLayer = player.transform;
		// The camera starts at the origin, 50 from the low target, so after 0.2 s it should have
		// closed in yet still be farther than 11.
		Engine.Run (0.2f);
		float gap = (camera.transform.position - low.transform.position).magnitude;
		Assert.InRange (gap, 11, 49);
		Engine.Run (2);
		// Two seconds later it settles at the set distance of 10, no farther than before.
		Assert.InRange ((camera.transform.position - low.transform.position).magnitude, 9.9f, Math.Min (gap, 10.1f));
		player.transform.position = new Vector3 (0, 65, 0);
		Engine.Run (2);
		// At player height 65 the camera switches to the high target at y 70.
		Assert.Equal (70, camera.transform.position.y, 0.1f);
	}

	[Fact]
	public void SimpleControllerDrainsHealthClampsAndFogsBelowTheSurface ()
	{
		Engine.Reset ();
		var fish = At ("Fish", 500, 30, 0);
		fish.AddComponent<Animator> ();
		var bar = new GameObject ("HealthBar").AddComponent<Image> ();
		var control = fish.AddComponent<PlayerControl1> ();
		foreach (var (field, value) in new [] { ("_maximumHealth", 100f), ("_foodDemage", 10f), ("_upperWaterMax", 65.6f), ("_upperWaterMin", 62f), ("_underwaterMax", 60f) })
			control.Set (field, value);
		control.Set ("_healthBarForeground", bar);
		// With maximum 100 and damage 10 per second, one second leaves the bar's x scale at 0.9; x
		// of 500 is clamped to 184, and y of 30, below the underwater bound of 60, turns fog on.
		Engine.Run (1);
		Assert.Equal (0.9f, bar.transform.localScale.x, 0.01f);
		Assert.Equal (184, fish.transform.position.x);
		Assert.True (RenderSettings.fog);
	}

	[Fact]
	public void CheckShowsTheAxesOnlyWithBothLabels ()
	{
		Engine.Reset ();
		var horizontal = new GameObject ("Horizontal").AddComponent<Text> ();
		var vertical = new GameObject ("Vertical").AddComponent<Text> ();
		new GameObject ("Check").AddComponent<Check> ().Set ("_horizontal", horizontal).Set ("_vertical", vertical);
		var alone = new GameObject ("Alone").AddComponent<Text> ();
		new GameObject ("Half").AddComponent<Check> ().Set ("_horizontal", alone);
		CrossPlatformInputManager.SetAxis ("Horizontal", 0.5f);
		CrossPlatformInputManager.SetAxis ("Vertical", -1);
		// One frame updates the labels, and the axes are zeroed right after so later tests do not
		// inherit them; a Check with only a horizontal label writes nothing.
		Engine.Frame ();
		CrossPlatformInputManager.SetAxis ("Horizontal", 0);
		CrossPlatformInputManager.SetAxis ("Vertical", 0);
		Assert.Equal ((0.5f).ToString (), horizontal.text);
		Assert.Equal ((-1f).ToString (), vertical.text);
		Assert.Equal ("", alone.text);
		var map = new GameObject ("Map");
		// MarkerGroup's rect is a RectTransform and the very transform of its object.
		Assert.IsType<RectTransform> (map.AddComponent<MarkerGroup> ().MarkerGroupRect);
		Assert.Same (map.transform, map.GetComponent<MarkerGroup> ().MarkerGroupRect);
	}
}
