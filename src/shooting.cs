/*
 * Makes an enemy shooter react to the player. While the collider tagged Player is inside its
 * trigger, Update turns eric toward the object named Player and keeps isFire on. Leaving any
 * trigger turns isFire off, and health at or below zero fires the dead trigger on every frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class shooting : MonoBehaviour
{

	[SerializeField]
	private  GameObject currenttarget;
	[SerializeField]
	private bool isFish=false;
	[SerializeField]
	private bool reducehealth=false;
	public Animator shootinganim;
	public GameObject eric;
	public GameObject muzzle;
	public float Health=100f;

	[SerializeField]
	protected GameObject player;

	public Rigidbody rigid;

	// Use this for initialization
	void Start ()
	{

		player = GameObject.Find("Player");
		isFish =false;



	}

	// Update is called once per frame
	void Update ()
	{
		if (currenttarget != null) {
			if (isFish) {
				Quaternion rot = Quaternion.LookRotation (player.transform.position - eric.transform.position);
				// Slerp clamps t at 1, and 50 × deltaTime reaches 1 at a 0.02 s frame, so the turn
				// is close to instant.
				eric.transform.rotation = Quaternion.Slerp (eric.transform.rotation, rot, Time.deltaTime * 50);

				shootinganim.SetBool ("isFire", true);




			} 
			else {
				shootinganim.SetBool ("isFire", false);
			}
		}
		if(Health<=0)
		{
			shootinganim.SetTrigger ("dead");
		}

	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player") {
			isFish = true;
			currenttarget = col.gameObject;

		}

	}
	void OnTriggerExit (Collider col)
	{
		isFish = false;
		currenttarget = null;
		shootinganim.SetBool ("isFire", false);
	}


}
