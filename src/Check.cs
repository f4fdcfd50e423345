/*
 * Each frame, when both text fields are assigned, writes the current horizontal and vertical
 * cross-platform input axis values into them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
public class Check : MonoBehaviour
{
	[Header("Input Texts")]
	[SerializeField]
	private Text _horizontal;

	[SerializeField]
	private Text _vertical;

	private void Update ()
	{
		if (_horizontal != null && _vertical != null) {
			_horizontal.text = CrossPlatformInputManager.GetAxis ("Horizontal").ToString ();
			_vertical.text = CrossPlatformInputManager.GetAxis ("Vertical").ToString ();
		}
	}
}
