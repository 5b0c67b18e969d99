// A stand-in for the engine: an animator that runs a controller's states and transitions, with no clips.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    public class Animator : Behaviour
    {
        class Layer
        {
            public string name, state;
            public float time;
        }

        class Transition
        {
            public int layer, trigger;
            public string from, to, condition;
            public bool value;
            public float exitTime;
        }

        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        readonly List<Transition> transitions = new List<Transition>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly HashSet<int> triggers = new HashSet<int>();

        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary>
        /// Controller data: a layer and its default state; state hashes are "layer name.state".
        /// </summary>
        public void AddLayer(int layer, string name, string defaultState)
        {
            layers[layer] = new Layer { name = name, state = defaultState };
        }

        /// <summary>
        /// Controller data: a transition on a trigger, which it consumes, and a bool's value when
        /// one is named; with no trigger, after exitTime seconds in the state.
        /// </summary>
        public void AddTransition(int layer, string from, string to, string trigger = null, string condition = null, bool value = false, float exitTime = 0)
        {
            transitions.Add(new Transition
            {
                layer = layer, from = from, to = to, trigger = trigger == null ? 0 : StringToHash(trigger),
                condition = condition, value = value, exitTime = exitTime
            });
        }

        public void SetTrigger(int id) => triggers.Add(id);
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(int id) => bools.GetValueOrDefault(id);
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(int id) => floats.GetValueOrDefault(id);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer layer = layers[layerIndex];
            return new AnimatorStateInfo { fullPathHash = StringToHash(layer.name + "." + layer.state) };
        }

        /// <summary>
        /// Takes, on each layer, the first transition out of its state whose conditions hold.
        /// </summary>
        internal void Step(float deltaTime)
        {
            foreach (KeyValuePair<int, Layer> pair in layers)
            {
                Layer layer = pair.Value;
                layer.time += deltaTime;
                Transition taken = transitions.FirstOrDefault(t => t.layer == pair.Key && t.from == layer.state && Holds(t, layer));
                if (taken != null)
                {
                    triggers.Remove(taken.trigger);
                    layer.state = taken.to;
                    layer.time = 0;
                }
            }
        }

        bool Holds(Transition t, Layer layer)
        {
            if (t.trigger == 0)
            {
                return layer.time >= t.exitTime;
            }
            return triggers.Contains(t.trigger) && (t.condition == null || GetBool(StringToHash(t.condition)) == t.value);
        }
    }
}
