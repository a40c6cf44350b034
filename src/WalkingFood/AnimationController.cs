/*
 * Thin wrapper around the Animator on the given object; Move sets its playback speed and the
 * isMoved flag, and MoveAnimationStatus does nothing.
 */
using UnityEngine;

namespace WalkingFood
{
	public class AnimationController : IAnimationController
	{
		public GameObject _object;
		public Animator Animator;
	
		public AnimationController(GameObject obj)
		{
			_object = obj;
			Animator = _object.GetComponent<Animator>();
		}
		
		public void MoveAnimationStatus(Vector3 dir)
		{
		}
		
		public void Move(float speed, bool status)
		{
			Animator.speed = speed;
			Animator.SetBool("isMoved", status);
		}
	}
}
