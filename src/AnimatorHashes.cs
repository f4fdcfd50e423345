using UnityEngine;

/// <summary>
/// Ids of the animator parameters that the player controllers set and read.
/// </summary>
public static class AnimatorHashes
{
	public static readonly int _horizontal = Animator.StringToHash ("Horizontal");
	public static readonly int _vertical = Animator.StringToHash ("Vertical");
	public static readonly int _speedFactor = Animator.StringToHash ("SpeedFactor");
	public static readonly int _locomotion = Animator.StringToHash ("Locomotion");
	public static readonly int _forward = Animator.StringToHash ("Forward");
	public static readonly int _height = Animator.StringToHash ("Height");
	public static readonly int _up = Animator.StringToHash ("Up");
	public static readonly int _down = Animator.StringToHash ("Down");
}
