using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splash scene that waits four seconds, then opens the main menu.
/// </summary>
public class loading : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("MainMenuDelay");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public IEnumerator MainMenuDelay()
	{
		yield return new WaitForSeconds (4);
		Application.LoadLevel ("MainMenu");
	}
}
