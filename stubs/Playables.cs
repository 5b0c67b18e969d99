// A stand-in for the engine: empty types for SpeedMixer's fields, in the namespaces its usings name.
namespace Unity.Collections
{
    public struct NativeArray<T>
    {
    }
}

namespace UnityEngine.Animations
{
    public struct TransformStreamHandle
    {
    }
}

namespace UnityEngine.Experimental.Animations
{
    public struct AnimationScriptPlayable
    {
    }
}

namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
    }
}

namespace UnityEngine.Jobs
{
    /// <summary>
    /// Nothing uses it; SpeedMixer's using needs the namespace to hold a type.
    /// </summary>
    public struct TransformAccessArray
    {
    }
}
