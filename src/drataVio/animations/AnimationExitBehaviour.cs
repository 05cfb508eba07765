using UnityEngine;

namespace drataVio.animations
{
	/// <summary>
	/// Put on the animator's states: tells the listeners on the animator's object when a state ends.
	/// </summary>
	public class AnimationExitBehaviour : StateMachineBehaviour
	{
		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			foreach (IAnimationExitListener listener in animator.GetComponents<IAnimationExitListener>())
				listener.OnAnimationExit(animator, stateInfo, layerIndex);
		}
	}
}
