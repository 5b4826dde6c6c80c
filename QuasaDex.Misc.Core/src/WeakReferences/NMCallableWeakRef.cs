/*
 * Holds a reference that does not keep its target alive, and runs callbacks only while the target
 * still exists. Target reads null once the object is collected, or when null was passed in.
 */
using System;

namespace QuasaDex.Misc.Core.WeakReferences
{
    public class NMCallableWeakRef<TRefType> where TRefType : class
    {
        private WeakReference<TRefType> _weakReference;

        public NMCallableWeakRef(TRefType target)
        {
            Target = target;
        }

        public void CallWithNullSafeTarget(Action<TRefType> callback)
        {
            // Reading Target once into a local keeps the object strongly held for the whole
            // callback; if the target is gone, the callback is simply not called.
            var target = Target;
            if (target != null)
            {
                callback(target);
            }
        }

        public TRefType Target
        {
            get
            {
                TRefType result;
                if (_weakReference != null && _weakReference.TryGetTarget(out result))
                {
                    return result;
                }

                return null;
            }
            private set
            {
                if (value == null)
                {
                    _weakReference = null;
                }
                else
                {
                    _weakReference = new WeakReference<TRefType>(value);
                }
            }
        }
    }
}
