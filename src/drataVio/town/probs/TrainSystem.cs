/*
 * Runs a train that appears every 45 to 180 seconds and crosses from start to end, then hides and
 * waits again. Progress is elapsed time times speed, used as a 0 to 1 value that drives the
 * position curve, the wheel animation curve and the smoke and steam particle times together.
 */
using RSG;
using UnityEngine;

namespace drataVio.town.probs
{
	public class TrainSystem: MonoBehaviour
	{
		public  GameObject train;
		public AnimationCurve positionCurve;
		public Transform start;
		public Transform end;

		public Animator trainAnimator;
		public AnimationCurve wheeleCurve;

		public ParticleSystem smoke;
		public ParticleSystem steam;

		public float speed;

		private static readonly int ANIMATOR_WHEEL_SPEED = Animator.StringToHash("wheelSpeed");
		private readonly RSG.IPromiseTimer _promiseTimer = new RSG.PromiseTimer();

		private void Update()
		{
			_promiseTimer.Update(Time.deltaTime);
		}

		private void Start()
		{
			train.transform.position = start.position;
			train.SetActive(false);
			WaitForNextTrain().Done();
		}

		private RSG.IPromise WaitForNextTrain()
		{
			return _promiseTimer.WaitFor(Random.Range(45f, 180f))
				.Then(StartTrain);
		}

		private IPromise StartTrain()
		{
			train.SetActive(true);
			return _promiseTimer.WaitUntil((timeData)=>
			{
				// Example: a speed of 0.05 makes a crossing take 20 seconds. The wait ends once
				// the progress reaches 1.
				var time = timeData.elapsedTime * speed;
				smoke.time = time;
				steam.time = time;
				trainAnimator.SetFloat(ANIMATOR_WHEEL_SPEED, wheeleCurve.Evaluate(time));
				train.transform.position = Vector3.Lerp(start.position, end.position, positionCurve.Evaluate(time));
				return time >= 1f;
			})
				.Then(()=>
				{
					train.SetActive(false);
				})
				.Then(WaitForNextTrain);
		}
	}
}
