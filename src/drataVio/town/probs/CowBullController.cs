/*
 * Makes an animal play idle look animations at random intervals. A promise timer, ticked in
 * Update, waits 5 to 15 seconds and then fires a trigger. The next wait starts at Start and each
 * time OnAnimationExit reports an animation exit.
 */
using drataVio.animations;
using UnityEngine;

namespace drataVio.town.probs
{
	public class CowBullController : MonoBehaviour, IAnimationExitListener
	{
		public Animator animator;

		private readonly RSG.IPromiseTimer _promiseTimer = new RSG.PromiseTimer();

		private static readonly int ANIMATOR_LOOK_AROUND = Animator.StringToHash("lookAround");
		private static readonly int ANIMATOR_LOOK_DOWN = Animator.StringToHash("lookDown");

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
			// The integer Random.Range excludes its upper bound, so the result is 1 or 2, giving
			// each animation even odds.
			animator.SetTrigger(Random.Range(1, 3) > 1 ? ANIMATOR_LOOK_AROUND : ANIMATOR_LOOK_DOWN);
		}
	}
}
