/*
 * Holds an Animator with precomputed hashes for its states and parameters, plus latch flags that
 * the systems use to run one-off steps once per cycle.
 */
using UnityEngine;

public class PlayerAnimatorData : MonoBehaviour
{
	public Animator anim;
    /// <summary>
    /// State hashes use the Layer.State full path so they can be compared with
    /// GetCurrentAnimatorStateInfo(...).fullPathHash.
    /// </summary>
    public int IdleShotState {get;} = Animator.StringToHash("Shot.Empty");
    public int KnifeState {get;} = Animator.StringToHash("Shot.Knife");
    public int ComeIn {get;} = Animator.StringToHash("Base.ComeIn");
    public int ComeOut {get;} = Animator.StringToHash("Base.ComeOut");
    public int IdleState {get;} = Animator.StringToHash("Base.SniperIdle");
    public int EmptyState {get;} = Animator.StringToHash("Base.Empty");

    /// <summary>
    /// These parameter hashes are passed to SetBool, SetTrigger and SetFloat.
    /// </summary>
    public int ComeInParam {get;} = Animator.StringToHash("ComeIn");
    public int ComeInTrigger {get;} = Animator.StringToHash("ComeTrigger");
    public int StartTrigger { get; } = Animator.StringToHash("Start");
    public int DieTrigger { get; } = Animator.StringToHash("Die");
    public int ShotParam {get;} = Animator.StringToHash("Shot");
    public int AimParam {get;} = Animator.StringToHash("AimAngle");
    /// <summary>
    /// Each flag is set when its step runs and cleared by whatever re-arms it: oncePerShot to
    /// oncePerShot3 pace enemy shots, oncePerShot6 to oncePerShot8 pace timing triggers, and
    /// oncePerShot11 paces the aim spread.
    /// </summary>
    public bool oncePerShot {get;set;}
    public bool oncePerShot2 {get;set;}
    public bool oncePerShot3 {get;set;}
    public bool oncePerShot4 {get;set;}
    public bool oncePerShot5 {get;set;}
    public bool oncePerShot6 {get;set;}
    public bool oncePerShot7 {get;set;}
    public bool oncePerShot8 {get;set;}
    public bool oncePerShot9 {get;set;}
    public bool oncePerShot10 {get;set;}
    public bool oncePerShot11 {get;set;}
}
