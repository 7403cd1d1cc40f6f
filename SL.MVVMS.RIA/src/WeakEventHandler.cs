using System;
using System.Reflection;

namespace SL.MVVMS.RIA
{
    public sealed class WeakEventHandler<TEventArgs> where TEventArgs : EventArgs {

        readonly WeakReference _targetReference;
        readonly MethodInfo _method;

        public WeakEventHandler(NotificationEventHandler<TEventArgs> callback)
        {
            _method = callback.Method;
            // Only the target is held weakly, so the subscriber can be collected while this
            // wrapper stays subscribed.
            _targetReference = new WeakReference(callback.Target, true);
        }

        public void Handler(object sender, TEventArgs e)
        {
            object target = _targetReference.Target;

            if (target != null || _method.IsStatic)
            {
                // The delegate is rebuilt on every call, and a failed bind throws. A static
                // callback has no target and is bound with none.
                var callback = (Action<object, TEventArgs>)Delegate.CreateDelegate(typeof(Action<object, TEventArgs>), target, _method, true);

                if (callback != null)
                    callback(sender, e);
            }
        }
    }
}
