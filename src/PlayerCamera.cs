/*
 * Makes the camera trail whichever of two target transforms is active, easing position and
 * rotation in LateUpdate so it moves after the player has.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
	[HeaderAttribute ("Camera Follow Attributes")]
	[SerializeField]
	float			_cameraDistanceFromPlayer;
	[SerializeField]
	float			_cameraFollowDamping;
	[SerializeField]
	float			_cameraRotationalDamping;
	public Transform		_cameraTargetTransform,_cameraTargetTransform1,_cameraTargetTransform2;
	public Transform PLayer;
	
   
	void Start ()
	{
        
	}
	

	void LateUpdate ()
	{

        follow();
        smoothLookAt();

        // The target is swapped after follow and smoothLookAt have run, so crossing a height of 65
        // takes effect on the next frame.
        if (PLayer.transform.position.y < 65)
        {
            _cameraTargetTransform = _cameraTargetTransform1;
        }
        else
        {
            _cameraTargetTransform = _cameraTargetTransform2;
        }
      



	}


	void smoothLookAt()
	{
		Quaternion _cameraRotation = Quaternion.LookRotation (_cameraTargetTransform.forward);
		this.transform.rotation = Quaternion.Slerp (this.transform.rotation, _cameraRotation, Time.deltaTime * _cameraRotationalDamping);
	}

	void follow()
	{
		     // Aims for a point _cameraDistanceFromPlayer behind the target along the camera's own
		     // forward; with follow damping 5 and a 0.02 s frame, it closes 10% of the gap.
		     this.transform.position = Vector3.Lerp (this.transform.position, _cameraTargetTransform.position - this.transform.forward * _cameraDistanceFromPlayer, Time.deltaTime * _cameraFollowDamping);
	}
}
