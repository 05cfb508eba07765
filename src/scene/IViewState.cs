/*
 * A view's state: entered and left relative to another state, snapshotted, and tied to a view and
 * a camera.
 */
using System;

namespace scene
{
    public interface IViewState
    {
        void OnEnter(IViewState origin);
        void OnLeave(IViewState target);
        IViewState MakeSnapshot();
        void SetEnterAction(Action enter);
        IView GetView();
        ACameraController GetViewCamera();
        CameraState GetCameraState();
        IViewState Updated { get; set; }
    }
}
