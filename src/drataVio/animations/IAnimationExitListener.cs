/*
 * Receives OnAnimationExit calls with the animator, the exited state's info and its layer index.
 */
using UnityEngine;

namespace drataVio.animations
{
	public interface IAnimationExitListener
	{
		void OnAnimationExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);
	}
}
