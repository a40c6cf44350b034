/*
 * Moves a physics body one frame along a direction, drives its walk animation from the ratio of
 * current to basic speed, and turns the body smoothly toward the direction of travel, keeping the
 * last angle so it goes on facing the same way when stopped.
 */
using UnityEngine;

namespace StandartPhysics
{
    public class Motion
    {
        /// <summary>
        /// The last yaw target in degrees, reused as the target whenever the direction is zero.
        /// </summary>
        float _oldTurnAngle;

        /// <summary>
        /// Преместить объект в конкретном направлении
        /// </summary>
        public void Move(MoveParams moveParams)
        {
            // шаг дистанции

            Vector3 point = moveParams.physicsController.GetTransform().position + moveParams.direction * Time.deltaTime * 0.4f * moveParams.Speed;

            //Передвинуть продвижения
            if (moveParams.physicsController.GetRigidbody() != null)
            {
                // Without a Rigidbody the object neither moves nor turns, and only the animation
                // updates. Example: direction (1,0,0), Speed 5 and deltaTime 0.02 move the body
                // 0.02·0.4·5 = 0.04 units.
                moveParams.physicsController.GetRigidbody().MovePosition(point);
            }

            // Анимация блуждания

            MoveAnimationStatus(new MoveAnimationParams(moveParams.animationController, moveParams.direction.magnitude * (moveParams.Speed / moveParams.basicSpeed)));

            // Повернуться в направлении
            TurnTowardsMove(moveParams.physicsController, moveParams.direction.x * (-1), moveParams.direction.z, moveParams.Speed);
        }

        /// <summary>
        /// Включить анимацию блуждания
        /// </summary>
        public void MoveAnimationStatus(MoveAnimationParams animParams)
        {

            if (animParams.animatorController == null) { return; }

            if (animParams.Speed > 0)
            {
                // Passes the speed ratio with the flag on; at zero speed the animator gets 1 with
                // the flag off.
                animParams.animatorController.Move(animParams.Speed, true);
            }
            else
            {
                animParams.animatorController.Move(1f, false);
            }
        }
        internal void TurnTowardsMove(IStandartPhysics physicsController, float dirX, float dirZ, float speedMul)
        {
            float ang = _oldTurnAngle;
            if ((dirX != 0 || dirZ != 0))
            {
                // Move negates X before this call. Direction (0,0,1) gives atan2(1,0) = 90°, minus
                // 90 = 0° (facing +Z); direction (1,0,0) gives atan2(0,-1) = 180°, minus 90 = 90°
                // (facing +X).
                ang = Mathf.Atan2(dirZ, dirX) * Mathf.Rad2Deg - 90f;
            }
            else
            {
                _oldTurnAngle = ang;
            }

            if (physicsController.GetRigidbody() != null)
            {
                // The Lerp factor is deltaTime·4·speedMul, for example 0.02·4·5 = 0.4 of the
                // remaining turn per frame; Quaternion.Lerp clamps it at 1, so at high speeds the
                // body snaps to the target.
                physicsController.GetRigidbody().MoveRotation(Quaternion.Lerp(physicsController.GetTransform().rotation, Quaternion.Euler(0, (ang), 0), Time.deltaTime * 4 * speedMul));
            }
            _oldTurnAngle = ang;
        }
    }
}
