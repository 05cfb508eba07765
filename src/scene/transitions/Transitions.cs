/*
 * Run always calls OnLeave on the origin before OnEnter on the target. It then places the target
 * view's camera using the target's camera state. When panning, the promise is the one PanTo
 * returns; otherwise it is already resolved. The two shared instances carry only the pan flag.
 * InstantTo forwards INSTANT and the restore action to GameController.NextView.
 */
using System;
using RSG;

namespace scene.transitions
{
    /// <summary>
    /// INSTANT puts the target's camera in place at once, PAN moves it there.
    /// </summary>
    public class Transitions : ITransition
    {
        public static readonly ITransition INSTANT = new Transitions(false);
        public static readonly ITransition PAN = new Transitions(true);

        private readonly bool _pan;

        private Transitions(bool pan)
        {
            _pan = pan;
        }

        public IPromise Run(IViewState origin, IViewState target)
        {
            origin.OnLeave(target);
            target.OnEnter(origin);

            if (_pan)
                return target.GetViewCamera().PanTo(target.GetCameraState());

            target.GetViewCamera().SetState(target.GetCameraState());
            return Promise.Resolved();
        }

        public static void InstantTo(IViewState target, Action restore)
        {
            GameController.instance.NextView(INSTANT, target, restore);
        }
    }
}
