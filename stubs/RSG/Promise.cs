// Promise library stand-in (RSG): a promise without a value, settled once, chained with Then and Catch.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace RSG
{
    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Then(Func<IPromise> onResolved);
        IPromise Catch(Action<Exception> onRejected);
        void Done();
        void Done(Action onResolved);
    }

    public interface IPendingPromise
    {
        void Resolve();
        void Reject(Exception ex);
    }

    public class Promise : IPromise, IPendingPromise
    {
        private List<Action> _handlers = new List<Action>();
        private bool _settled;
        private Exception _error;

        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise Rejected(Exception ex)
        {
            var promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        public void Resolve()
        {
            Settle(null);
        }

        public void Reject(Exception ex)
        {
            Settle(ex ?? throw new ArgumentNullException(nameof(ex)));
        }

        public IPromise Then(Action onResolved)
        {
            return Chain(() => { onResolved(); return null; }, null);
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            return Chain(onResolved, null);
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            return Chain(() => null, onRejected);
        }

        public void Done()
        {
            Done(() => { });
        }

        /// <summary>
        /// A rejection that reaches here is thrown to whoever settled the promise.
        /// </summary>
        public void Done(Action onResolved)
        {
            // RSG does not throw an unhandled rejection from Done; it passes it to its
            // Promise.UnhandledException event.
            OnSettled(() =>
            {
                if (_error != null)
                    ExceptionDispatchInfo.Capture(_error).Throw();
                onResolved();
            });
        }

        private void Settle(Exception error)
        {
            // Settling a second time throws InvalidOperationException here, whereas RSG throws its
            // own PromiseStateException.
            if (_settled)
                throw new InvalidOperationException("The promise is already settled.");
            _settled = true;
            _error = error;
            var handlers = _handlers;
            _handlers = null;
            foreach (var handler in handlers)
                handler();
        }

        private void OnSettled(Action handler)
        {
            if (_settled)
                handler();
            else
                _handlers.Add(handler);
        }

        /// <summary>
        /// The returned promise settles outside the try, so that a Done further down throws
        /// through instead of rejecting this link a second time.
        /// </summary>
        private IPromise Chain(Func<IPromise> onResolved, Action<Exception> onRejected)
        {
            var next = new Promise();
            OnSettled(() =>
            {
                Exception error = _error;
                Promise inner = null;
                try
                {
                    // A callback that returns an IPromise other than this Promise class fails the
                    // cast below, whereas RSG accepts any IPromise.
                    if (error == null)
                        inner = (Promise)onResolved();
                    else if (onRejected != null)
                    {
                        onRejected(error);
                        error = null;
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (inner != null)
                    inner.OnSettled(() => next.Settle(inner._error));
                else
                    next.Settle(error);
            });
            return next;
        }
    }
}
