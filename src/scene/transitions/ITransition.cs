/*
 * A change from one view state to another, finished when the returned promise resolves.
 */
using RSG;

namespace scene.transitions
{
    public interface ITransition
    {
        IPromise Run(IViewState origin, IViewState target);
    }
}
