/*
 * Makes a horse play random animations: after a 5 to 15 second wait on its own promise timer, it
 * fires either a look-around or a moving trigger. The first wait starts at Start, and each later
 * wait starts when OnAnimationExit reports an animation exit.
 */
using drataVio.animations;
using UnityEngine;
using RSG;

namespace drataVio.town.probs
{
	public class HorseController : MonoBehaviour, IAnimationExitListener
	{
		public Animator animator;

		private readonly RSG.IPromiseTimer _promiseTimer = new RSG.PromiseTimer();

		private static readonly int ANIMATOR_LOOK_AROUND = Animator.StringToHash("lookAround");
		private static readonly int ANIMATOR_MOVING = Animator.StringToHash("moving");

		private void Update()
		{
			_promiseTimer.Update(Time.deltaTime);
		}

		private void Start()
		{
			WaitAndStartNextAnimation().Done();
		}

		public void OnAnimationExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			WaitAndStartNextAnimation().Done();
		}

		private RSG.IPromise WaitAndStartNextAnimation()
		{
			return _promiseTimer.WaitFor(Random.Range(5f, 15f))
				.Then(() =>
				{
					HandleNextAnimation();
				});
		}

		private void HandleNextAnimation()
		{
			// The integer Random.Range gives 1 or 2 here, so each trigger has an even chance.
			animator.SetTrigger(Random.Range(1, 3) > 1 ? ANIMATOR_LOOK_AROUND : ANIMATOR_MOVING);
		}
	}
}
