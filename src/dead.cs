using UnityEngine;

/// <summary>
/// Marks the animator as dead on entering this state.
/// </summary>
public class dead : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetBool ("isdead", true);

	}

}
