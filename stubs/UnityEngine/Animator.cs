// Plain stand-in for Unity's Animator: nothing is animated. It records the state last played, the
// triggers and parameters set, and reports a state length the host gave it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // One named parameter (bool, trigger or float); kept in a list so Instantiate copies it.
        class Parameter
        {
            public string name;
            public float number;
            public bool flag;
        }

        class StateLength
        {
            public string state;
            public float seconds;
        }

        List<Parameter> values = new List<Parameter>();
        List<StateLength> lengths = new List<StateLength>();
        string currentState;

        public bool applyRootMotion;

        // The controller's parameters; Unity reads them from the controller, here the host sets them.
        public AnimatorControllerParameter[] parameters { get; set; } = new AnimatorControllerParameter[0];

        public int parameterCount => parameters.Length;

        /// <summary>Host side: how long the named state lasts (0 when not given).</summary>
        public void SetStateLength(string stateName, float seconds)
        {
            StateLength found = lengths.Find(l => l.state == stateName);
            if (found == null) lengths.Add(found = new StateLength { state = stateName });
            found.seconds = seconds;
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
        }

        // Ends playback of a recording; there is none here.
        public void StopPlayback()
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            StateLength found = currentState == null ? null : lengths.Find(l => l.state == currentState);
            return new AnimatorStateInfo(currentState, found != null ? found.seconds : 0f);
        }

        Parameter Find(string name, bool create)
        {
            Parameter p = values.Find(v => v.name == name);
            if (p == null && create) values.Add(p = new Parameter { name = name });
            return p;
        }

        // No transition consumes a trigger here, so it stays set; GetBool reads it.
        public void SetTrigger(string name) => Find(name, true).flag = true;

        public void SetBool(string name, bool value) => Find(name, true).flag = value;
        public bool GetBool(string name) => Find(name, false)?.flag ?? false;

        public void SetFloat(string name, float value) => Find(name, true).number = value;
        public float GetFloat(string name) => Find(name, false)?.number ?? 0f;
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float length)
        {
            this.state = state;
            this.length = length;
        }

        public float length { get; }

        public bool IsName(string name) => state != null && state == name;
    }
}
