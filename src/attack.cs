using UnityEngine;

/// <summary>
/// Sits on the gunman's animator object; shoot calls attacking each time the fire state starts, and
/// each call is one shot that hits the player.
/// </summary>
public class attack : MonoBehaviour
{
	GameObject player;

	void Start ()
	{
		// Requires an object named exactly "Player" in the scene, as shooting does.
		player = GameObject.Find ("Player");
	}

	public void attacking ()
	{
		player.GetComponent<PlayerControl> ().hitDemage ();
	}
}
