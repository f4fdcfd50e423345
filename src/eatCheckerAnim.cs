/*
 * An animator state hook: entering the state sets playerEatingFishScript.isEating and leaving it
 * clears it, and that flag gates eating there.
 */
using UnityEngine;

public class eatCheckerAnim : StateMachineBehaviour
{

 	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
                playerEatingFishScript.isEating = true;
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		
                playerEatingFishScript.isEating = false;	
    }
}
