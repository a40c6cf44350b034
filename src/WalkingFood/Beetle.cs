/*
 * Walking prey that moves in groups: a beetle follows its leader through FollowedBy and otherwise
 * wanders in a random direction through the shared MotionSystem. On death it disables itself and
 * broadcasts Behaviour_OnBeetleDeath, so beetles in the same group gain speed and drop it as
 * leader; it then re-enables and respawns. Base parameters and the speed bonus are read from
 * RemoteSettings under the Beetles_ prefix at Start and on each settings update while enabled.
 * Event handlers are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;

namespace WalkingFood
{
    public class Beetle : WalkingFood, ISporeAIController
    {
        public static string RS_PrefixType = "Beetles_";
        public Beetle FollowedBy = null;
        public int GroupID;
        private Vector3 _ActualDirection = Vector3.zero;
        /// <summary>
        /// Speed bonus from deaths of same-group beetles; it is added to SpeedIdle and reset to 0
        /// on this beetle's own death.
        /// </summary>
        private float SpeedSum = 0f;
        private float AmountSpeedForDeathOtherBeetle = 1.5f;

        private void Awake()
        {
            BaseAwake();
        }

        private void Start()
        {
            // Remote parameters are applied before BaseStart and the first Spawn.
            HandleRemoteUpdate();

            BaseStart();
            Spawn(this);
        }

        private void Update()
        {
            BaseUpdate();
        }

        public void OnDeath()
        {
            EffectsManager.Link.SpawnEffect(EffectsManager.eType.MonsterDamage, GetTransform().position);
            SpeedSum = 0;
            
            // Disabling runs OnDisable first, so this beetle is unsubscribed and does not add the
            // bonus for its own death.
            gameObject.SetActive(false);
            SporeAI.Delegates.Behaviour_OnBeetleDeath.Invoke(this);
            // Back at once like the other prey; enabled first so that its own OnBeetleSpawned
            // hears the spawn and places it by its leader.
            gameObject.SetActive(true);
            Spawn(this);
        }

        public float GetActualSpeed()
        {
            // Example: SpeedIdle 3 after two group deaths at 1.5 each gives 3 + 3 = 6.
            return SpeedIdle + SpeedSum;
        }

        public float GetBasicSpeed()
        {
            return SpeedIdle;
        }

        public void Move(Vector3 direction)
        {
            if (MotionSystem == null)
            {
                return;
            }
            // With a leader more than 2 units away, the beetle steers toward it; within 2 units it
            // keeps its current heading.
            if(FollowedBy != null)
            {
                if (Vector3.Distance(GetTransform().position, FollowedBy.GetTransform().position) > 2f)
                {
                    Vector3 dir = Helper.GenerateDirectionFromPosition(GetTransform().position,
                        FollowedBy.GetTransform().position);
                    SetActualDirection(dir);
                }
                else
                {
                    SetActualDirection(_ActualDirection);
                }
            }
            else
            {
                // A leaderless beetle picks a random heading only when it has none, so it keeps
                // that heading until a collision changes it.
                if (_ActualDirection == Vector3.zero)
                {
                    SetActualDirection(Helper.GetRandomDirection(GetTransform()));
                }
            }

            if (_ActualDirection.magnitude == 0)
            {
                // A zero heading passes 0 as the actual speed; otherwise the boosted speed is
                // passed along with the basic one.
                MotionSystem.Move(new StandartPhysics.MoveParams(this, _ActualDirection, GetBasicSpeed(), 0, AnimationController));
            }
            else
            {
                MotionSystem.Move(new StandartPhysics.MoveParams(this, _ActualDirection, GetBasicSpeed(), GetActualSpeed(), AnimationController));
            }
        }

        public bool IsCanMove()
        {
            return true;
        }

        public void DecideAboutBehaviour(ISporeAIController controller)
        {
            // Ignores events about other controllers and takes no further action for its own.
            if (!gameObject.Equals(controller.GetTransform().gameObject))
            {
                return;
            }
        }

        public void OnBeetleDeath(Beetle whoDeath)
        {
            // Deaths in other groups give no bonus and do not clear the leader.
            if (whoDeath.GroupID != GroupID)
            {
                return;
            }
            if (FollowedBy != null && whoDeath != null && FollowedBy.Equals(whoDeath))
            {
                FollowedBy = null;
            }
            SpeedSum += AmountSpeedForDeathOtherBeetle;
        }

        public void OnBeetleSpawned(ISporeAIController controller)
        {
            // The spawn event is shared by all controllers, so only the event for this beetle's
            // own controller is handled.
            if (!controller.Equals(Handler.Controller))
            {
                return;
            }

            if (FollowedBy != null)
            {

                // A follower is placed next to its leader, offset by twice the direction Helper
                // returns for the leader's position and the origin, with its heading cleared.
                Vector3 dir = Helper.GenerateDirectionFromPosition(FollowedBy.GetTransform().position, Vector3.zero) * 2f;

                SetActualDirection(Vector3.zero);
                GetTransform().position = FollowedBy.GetTransform().position + dir;
            }
            controller.GetTransform().gameObject.SetActive(true);
        }

        private void OnChangedBotBehaviour(ISporeAIController delegateOwner, SporeAI.Handler.BehaviourType type,
            IBehaviourObject behObject = null)
        {
            if (!delegateOwner.Equals(Handler.Controller))
            {
                return;
            }
            // Any behaviour change for this beetle resets its idle goal.
            Handler.IdleBehaviourHandler.ResetGoal();
        }

        private void OnEnable()
        {
            SporeAI.Delegates.Behaviour_DetectedEnemyInDetectionZone += DecideAboutBehaviour;
            SporeAI.Delegates.Behaviour_OnEnemyLeftFollowZone += DecideAboutBehaviour;
            SporeAI.Delegates.ChangeBotBehaviour += OnChangedBotBehaviour;
            SporeAI.Delegates.Behaviour_OnBeetleDeath += OnBeetleDeath;
            SporeAI.Delegates.Behaviour_OnControllerSpawned += OnBeetleSpawned;
            RemoteSettings.Updated += HandleRemoteUpdate;
        }

        private void OnDisable()
        {
            SporeAI.Delegates.Behaviour_DetectedEnemyInDetectionZone -= DecideAboutBehaviour;
            SporeAI.Delegates.Behaviour_OnEnemyLeftFollowZone -= DecideAboutBehaviour;
            SporeAI.Delegates.ChangeBotBehaviour -= OnChangedBotBehaviour;
            SporeAI.Delegates.Behaviour_OnBeetleDeath -= OnBeetleDeath;
            SporeAI.Delegates.Behaviour_OnControllerSpawned -= OnBeetleSpawned;
            RemoteSettings.Updated -= HandleRemoteUpdate;
        }

        private void HandleRemoteUpdate()
        {
            // Common parameters arrive as one string under Beetles_CommonParams and are parsed
            // into ints for SetBaseParams.
            int[] commonParams =
            Helper.ReadDataFromStringToInt(RemoteSettings.GetString(RS_PrefixType + "CommonParams"));
            SetBaseParams(commonParams);

            // Falls back to the current value when the key is missing.
            AmountSpeedForDeathOtherBeetle =
               RemoteSettings.GetFloat(RS_PrefixType + "AmountSpeedForDeathOtherBeetle", AmountSpeedForDeathOtherBeetle);



        }

        private void OnCollisionEnter(Collision other)
        {
            if (other == null)
            {
                return;
            }
            
            // The direction check below still runs after a death and respawn in the same call.
            if (BaseOnCollisionEnter(other))
            {
                OnDeath();
            }

            //It Needs to changed direction
            if (other.gameObject.tag == "LevelBorder"
                || other.gameObject.tag == "Trap_GigantCrab"
                || other.gameObject.tag == "Decoration"
                || other.gameObject.tag == "Trap_BuffRock")
            {
                // Borders, the giant crab, decorations and buff rocks each give a new random
                // heading.
                SetActualDirection(Helper.GetRandomDirection(GetTransform()));
            }
        }

        public void SetActualDirection(Vector3 dir)
        {
            _ActualDirection = dir;
        }
    }
}
