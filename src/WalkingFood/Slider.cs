/*
 * Slider is a simpler WalkingFood creature under SporeAI control. It spawns on Start and moves in
 * the direction the controller gives, at idle or run speed. When enemies are detected it requests
 * RunAway from the nearest one and leaves the steering to the handler. Only the base params come
 * from RemoteSettings. Any collision the base handler accepts ends in an effect and a respawn
 * through Spawn.
 */
using System;
using System.Linq;
using System.Text;
using SporeAI;
using static SporeAI.ControlSystem;
using UnityEngine;
namespace WalkingFood
{
    public class Slider : WalkingFood, ISporeAIController
    { 
        public static string RS_PrefixType = "Sliders_";

        public Slider() { }
        private void Awake()
        {
            BaseAwake();
        }
        private void Start()
        {
            // Remote base params are applied before the first Spawn.
            HandleRemoteUpdate();

            BaseStart();

            Spawn(this);
        }
        /// <summary>
        /// Death reuses the same object through Spawn instead of destroying it.
        /// </summary>
        public void OnDeath()
        {
            EffectsManager.Link.SpawnEffect(EffectsManager.eType.MonsterDamage, GetTransform().position);
            Spawn(this);
        }
        private void Update()
        {
            BaseUpdate();
        }
        private void HandleRemoteUpdate()
        {
            int[] intParams = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(RS_PrefixType + "CommonParams"));
            SetBaseParams(intParams);
        }
        public float GetActualSpeed()
        {
            if (Handler.IdleBehaviourHandler.IsIdleBehaviour)
            {
                return SpeedIdle;
            }
            else
            {
                return SpeedRun;
            }
        }

        public float GetBasicSpeed()
        {
            return SpeedIdle;
        }

        /// <summary>
        /// Unlike Runner, the given direction is used as is, and the actual speed is passed even
        /// when that direction is zero.
        /// </summary>
        public void Move(Vector3 direction)
        {
            if (MotionSystem == null)
            { return; }
            MotionSystem.Move(new StandartPhysics.MoveParams(this, direction, GetBasicSpeed(), GetActualSpeed(), AnimationController));
        }
        public bool IsCanMove()
        {
            return true;
        }
        /// <summary>
        /// Ignores events for other objects and requests Idle when nothing is detected. Otherwise
        /// it hands the nearest enemy closer than 999 units to the RunAway behaviour. There is no
        /// ignore window, so each new detection can re-pick the target.
        /// </summary>
        public void DecideAboutBehaviour(ISporeAIController controller)
        {
            if (this.gameObject != controller.GetTransform().gameObject)
            {
                return;
            }
            if (Handler.DetectionAreaHandler.DetectedEnemyInArea.EnemiesInDetectedZone.Count < 1)
            {
                Delegates.ChangeBotBehaviour.Invoke(this, SporeAI.Handler.BehaviourType.Idle, null);
                return;
            }
            Monster selectedEnemy = null;
            float distance = 999f;
            foreach (Monster enemy in Handler.DetectionAreaHandler.DetectedEnemyInArea.EnemiesInDetectedZone)
            {
                float tempDistance = Vector3.Distance(GetTransform().position, enemy.bodyTransform.position);
                if (tempDistance < distance)
                {
                    selectedEnemy = enemy;
                    distance = tempDistance;
                }

            }
            if (selectedEnemy != null)
            {
                Delegates.ChangeBotBehaviour.Invoke(this, SporeAI.Handler.BehaviourType.RunAway, selectedEnemy);
            }
        }
        /// <summary>
        /// Resets the idle goal on every behaviour change addressed to this controller.
        /// </summary>
        private void OnChangedBotBehaviour(ISporeAIController delegateOwner, SporeAI.Handler.BehaviourType type, IBehaviourObject behObject = null)
        {
            if (!delegateOwner.Equals(Handler.Controller))
            {
                return;
            }
            Handler.IdleBehaviourHandler.ResetGoal();
        }
        private void OnEnable()
        {
            Delegates.Behaviour_DetectedEnemyInDetectionZone += DecideAboutBehaviour;
            Delegates.Behaviour_OnEnemyLeftFollowZone += DecideAboutBehaviour;
            Delegates.ChangeBotBehaviour += OnChangedBotBehaviour;
            RemoteSettings.Updated += HandleRemoteUpdate;
        }
        private void OnDisable()
        {
            Delegates.Behaviour_DetectedEnemyInDetectionZone -= DecideAboutBehaviour;
            Delegates.Behaviour_OnEnemyLeftFollowZone -= DecideAboutBehaviour;
            Delegates.ChangeBotBehaviour -= OnChangedBotBehaviour;
            RemoteSettings.Updated -= HandleRemoteUpdate;
        }
        /// <summary>
        /// Unlike Runner, no Monster component is required: acceptance rests only on the base tag
        /// check, and no present drops.
        /// </summary>
        private void OnCollisionEnter(Collision other)
        {
            if (other == null)
            {
                return;
            }
            if(BaseOnCollisionEnter(other))
            {
                OnDeath();
            }
        }
    }
}
