/*
 * Plain parameter holders for movement. MoveParams bundles a physics controller, an animation
 * controller, a direction and two speeds. MoveAnimationParams pairs an animation controller with a
 * speed, and both constructors only assign fields.
 */
using UnityEngine;


namespace StandartPhysics
{
	public class MoveParams
	{
		public IStandartPhysics physicsController;

		public IAnimationController animationController;

		public Vector3 direction;

		public float basicSpeed;

		public float Speed;

        public MoveParams(IStandartPhysics physicsController, Vector3 direction, float basicSpeed, float Speed, IAnimationController animationController)
        {
            this.physicsController = physicsController;
            this.animationController = animationController;
            this.direction = direction;
            this.basicSpeed = basicSpeed;
            this.Speed = Speed;
        }
	}

	public class MoveAnimationParams
	{
		public IAnimationController animatorController;

		public float Speed;

        /// <summary>
        /// The animationSpeed argument is stored in the Speed field.
        /// </summary>
        public MoveAnimationParams(IAnimationController animatorController, float animationSpeed)
        {
            this.animatorController = animatorController;
            this.Speed = animationSpeed;
        }
	}
}
