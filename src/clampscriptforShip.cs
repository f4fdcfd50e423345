using UnityEngine;

/// <summary>
/// Holds the ship at the height it starts at, the water surface; playerEatingFishScript disables it
/// so that a bitten ship can sink.
/// </summary>
public class clampscriptforShip : MonoBehaviour
{
	float surfaceHeight;

	void Start ()
	{
		surfaceHeight = transform.position.y;
	}

	void LateUpdate ()
	{
		Vector3 position = transform.position;
		position.y = surfaceHeight;
		transform.position = position;
	}
}
