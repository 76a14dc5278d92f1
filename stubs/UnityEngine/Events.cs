// Plain stand-in for Unity's UnityEngine.Events: UnityEvent and the UnityAction delegates, holding
// the listeners added from code and calling them in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Base of every UnityEvent. Listeners added at runtime are not copied by Instantiate.
    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> calls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            calls.Add(call);
        }

        // A copy, so listeners added or removed during a call wait for the next Invoke.
        internal Delegate[] Calls()
        {
            return calls.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
    }
}
