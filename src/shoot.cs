using UnityEngine;

/// <summary>
/// Calls attack.attacking when the shooting state starts, so the animator timing controls when
/// shots fire.
/// </summary>
public class shoot : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.GetComponent<attack> ().attacking ();
	}
}
