/*
 * Holds a 0–1 blend weight written each frame by PlayerAnimationSystem, serialized animation
 * paths, and fields for a playable-graph mixer.
 */
using System;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Experimental.Animations;
using UnityEngine.Jobs;
using UnityEngine.Playables;
public class SpeedMixer : MonoBehaviour {
    [Range(0,1),SerializeField]
    private float weight;
    /// <summary>
    /// The setter does not clamp, so only the inspector range bounds this value.
    /// </summary>
    public float Weight {
        get => weight;
        set => weight = value;
    }
    [SerializeField]
    private string idleAnimPath, runAnimPath, idleSniperPath, idleSniperShotPath, idleSniperKnifePath;

    private NativeArray<TransformStreamHandle> m_Handles;
    private NativeArray<float> m_BoneWeight;


    PlayableGraph m_PlayableGraph;
    AnimationScriptPlayable m_CustomMixerPlayable;
}
