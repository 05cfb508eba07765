/*
 * Base for a navigation state that pairs a view with a camera pose; subclasses supply DoEnter and
 * DoLeave. OnEnter activates the view before DoEnter and then runs a one-shot custom action.
 * OnLeave deactivates the view only when the target uses a different view, so moving between
 * states of one view keeps it visible.
 */
using System;
using JetBrains.Annotations;
using drataVio.core;
using UnityEngine;

using EnterDelegate = System.Action;
using RestoreDelegate = System.Action;

namespace scene
{
    public abstract class AViewState : IViewState
    {
        protected readonly IView view;

        protected CameraState cameraState;
        private EnterDelegate customEnterAction;

        protected AViewState(IView view, CameraState cameraState)
        {
            this.view = view;
            this.cameraState = cameraState;
        }

        public CameraState GetCameraState()
        {
            return cameraState;
        }

        public IView GetView()
        {
            return view;
        }

        public ACameraController GetViewCamera()
        {
            return view.GetCamera();
        }

        public virtual IViewState MakeSnapshot()
        {
            // Captures the camera's present pose into this same object, so coming back to this
            // state later restores the pose it had on leaving.
            cameraState = GetViewCamera().GetState();
            return this;
        }

        public void SetEnterAction(EnterDelegate enter)
        {
            customEnterAction = enter;
        }

        public void OnEnter(IViewState origin)
        {
            view.SetActive(true);

            DoEnter(origin);

            if (customEnterAction != null)
            {
                customEnterAction();
                customEnterAction = null;
            }
        }

        public void OnLeave(IViewState target)
        {
            DoLeave(target);

            if (view != target.GetView())
                view.SetActive(false);
        }


        protected abstract void DoEnter(IViewState origin);
        protected abstract void DoLeave(IViewState target);

        public IViewState Updated { get; set; }

        public override string ToString()
        {
            Type type = GetType();

            // For example, a DefaultState nested in TownController with a pending enter action
            // prints "TownController.DefaultState*".
            return (type.IsNested ? type.DeclaringType.Name + "." : string.Empty) + type.Name + (customEnterAction != null ? "*" : "");
        }
    }
} // namespace scene
