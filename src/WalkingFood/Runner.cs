/*
 * Runner is a fleeing food creature steered by the SporeAI handler. While idle it alternates
 * random walk and pause periods. When enemy monsters are detected it picks the nearest one, runs
 * straight away from it for a random time, then asks to return to Idle. Timing intervals and base
 * stats can be overridden from RemoteSettings. Damage lowers Health, and crossing each of five
 * health fractions drops remains once per life. At zero health, or on an accepted collision with a
 * monster, it plays an effect and respawns through the inherited Spawn, which raises the spawn
 * event that OnRunnerSpawned uses to restore health and re-arm the drops.
 */
using System;
using System.Linq;
using System.Text;
using System.Timers;
using SporeAI;
using static SporeAI.ControlSystem;
using UnityEngine;
namespace WalkingFood
{
    public class Runner : WalkingFood, ISporeAIController
    {
        public static string RS_PrefixType = "Runners_";
        
        private Vector3 _actualDirection;
        private enum eMovementMode { Walking, Staying }
        private eMovementMode _MovementMode = eMovementMode.Staying;
        /// <summary>
        /// Each Interval array is a [min, max] pair passed to Random.Range. A remote override
        /// replaces an array only when at least two values parse.
        /// </summary>
        private float[] IntervalWalkingTimeInOneDirection = new[]{3.0f, 5.0f};
        private float walkingTimer = -1.0f;
        private float[] IntervalStayingTime = new[] { 1.0f, 2.0f };
        private float stayingTimer = -1.0f;
        private float[] IntervalRunAwayTime = new[] { 2.0f, 5.0f };
        /// <summary>
        /// Once a flee starts, DecideAboutBehaviour is ignored for this many seconds, so new
        /// detection events can't redirect or cancel the run.
        /// </summary>
        private float AfterStartRunAwayIgnoringDecideTime = 5.0f;
        /// <summary>
        /// Both timers count down by Time.deltaTime, and -1 means not yet started.
        /// </summary>
        private float runAwayTimer = -1.0f;
        private float ignoringDecideTimer = -1.0f;
        private float MaxHealth = 300;
        public float Health = 300;
        /// <summary>
        /// Holds one flag per health threshold, with index 0 to 4 matching 80, 60, 40, 20 and 5
        /// percent. Each drop happens once per life, and the flags are cleared on respawn.
        /// </summary>
        private bool[] isPresentSpawned = new bool[5];

        public Runner() { }
        private void Awake()
        {
            BaseAwake();
        }
        private void Start()
        {
            // Remote values are read before the first Spawn, so base params and intervals are
            // already set by then.
            HandleRemoteUpdate();

            BaseStart();

            Spawn(this);
        }
        private void Update()
        {
            BaseUpdate();

            // This timer ticks every frame whatever the behaviour, unlike the walk, stay and flee
            // timers, which only tick inside GetBehaviourDirection.
            if (ignoringDecideTimer > 0)
            {
                ignoringDecideTimer -= Time.deltaTime;
            }
        }
        public void OnDeath()
        {
            EffectsManager.Link.SpawnEffect(EffectsManager.eType.Death, GetTransform().position);
            Spawn(this);
        }
        public float GetActualSpeed()
        {
            if (Handler.IdleBehaviourHandler.IsIdleBehaviour)
            {
                return SpeedIdle;
            } else {
                return SpeedRun;
            }
        }
        public float GetBasicSpeed()
        {
            return SpeedIdle;
        }
        /// <summary>
        /// The direction argument is discarded and replaced by GetBehaviourDirection, which also
        /// advances the movement timers. Calling Move more than once a frame would run those timers
        /// faster.
        /// </summary>
        public void Move(Vector3 direction)
        {
            if (MotionSystem == null)
            { return; }
            _actualDirection = GetBehaviourDirection();
            direction = _actualDirection;
            // While Staying the direction is zero, so the actual speed passed is 0 instead of
            // GetActualSpeed.
            if (direction.magnitude == 0) {
                MotionSystem.Move(new StandartPhysics.MoveParams(this, direction, GetBasicSpeed(), 0, AnimationController));
            } else {
                MotionSystem.Move(new StandartPhysics.MoveParams(this, direction, GetBasicSpeed(), GetActualSpeed(), AnimationController));
            }
        }
        /// <summary>
        /// In idle it runs a two-state machine. Walking counts walkingTimer down, then switches to
        /// Staying with a zero direction for a random pause (1–2 s by default). When Staying ends,
        /// it picks a new random horizontal unit direction for 3–5 s. For example, a walk time
        /// drawn at 4 s lasts about 4 s of per-frame Move calls before the next pause.
        /// </summary>
        private Vector3 GetBehaviourDirection()
        {
            

            if (Handler.IdleBehaviourHandler.IsIdleBehaviour) {

                if (_MovementMode == eMovementMode.Walking)
                {
                    if (walkingTimer > 0)
                    {
                        walkingTimer -= Time.deltaTime;
                    } else
                    {
                        _MovementMode = eMovementMode.Staying;
                        _actualDirection = Vector3.zero;
                        stayingTimer = UnityEngine.Random.Range(IntervalStayingTime[0], IntervalStayingTime[1]);
                    }
                } else if (_MovementMode == eMovementMode.Staying)
                {
                    if (stayingTimer > 0)
                    {
                        stayingTimer -= Time.deltaTime;
                    } else
                    {
                        _MovementMode = eMovementMode.Walking;
                        // Normalizing the random x/z pair gives a unit direction, so walk speed
                        // does not depend on the values drawn. y stays 0, keeping movement
                        // horizontal.
                        _actualDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), 
                            0, UnityEngine.Random.Range(-1f, 1f)).normalized;
                        walkingTimer = UnityEngine.Random.Range(IntervalWalkingTimeInOneDirection[0], 
                            IntervalWalkingTimeInOneDirection[1]);
                    }
                }

            } else if (Handler.RunAwayHandler.IsRunAway()) {
                // While fleeing, the direction set in DecideAboutBehaviour is kept until
                // runAwayTimer runs out. It then switches to Walking with a fresh walk time, still
                // heading the flee direction, and requests Idle.
                if (runAwayTimer > 0)
                {
                    runAwayTimer -= Time.deltaTime;
                } else
                {
                    _MovementMode = eMovementMode.Walking;
                    walkingTimer = UnityEngine.Random.Range(IntervalWalkingTimeInOneDirection[0], IntervalWalkingTimeInOneDirection[1]);
                    Delegates.ChangeBotBehaviour.Invoke(this, SporeAI.Handler.BehaviourType.Idle, null);
                }
            }
            return _actualDirection;
        }
        public bool IsCanMove()
        {
            return true;
        }
        /// <summary>
        /// Reacts only to events for this Runner's own object, and not while the ignore window is
        /// open. With no detected enemies it requests Idle. Otherwise it picks the nearest enemy by
        /// distance to its bodyTransform; for example, enemies at 4 and 7 units select the first
        /// one.
        /// </summary>
        public void DecideAboutBehaviour(ISporeAIController controller)
        {
            if (this.gameObject != controller.GetTransform().gameObject)
            {
                return;
            }
            if (ignoringDecideTimer > 0)
            {
                return;
            }
            if (Handler.DetectionAreaHandler.DetectedEnemyInArea.EnemiesInDetectedZone.Count < 1)
            {
                Delegates.ChangeBotBehaviour.Invoke(this, SporeAI.Handler.BehaviourType.Idle, null);
                return;
            }
            Monster selectedEnemy = null;
            // Enemies 999 units or more away can never be chosen, so selectedEnemy may stay null
            // and no flee starts.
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
                // The flee vector negates the Helper direction from this position to the enemy's.
                // It is computed once, so it stays fixed for the whole flee even if the enemy
                // moves.
                _actualDirection = Helper.GenerateDirectionFromPosition(GetTransform().position, selectedEnemy.GetTransform().position) * (-1f);
                runAwayTimer = UnityEngine.Random.Range(IntervalRunAwayTime[0], IntervalRunAwayTime[1]);
                // The ignore window opens together with the flee, so repeated detection events
                // can't re-pick a target mid-run.
                ignoringDecideTimer = AfterStartRunAwayIgnoringDecideTime;
                Delegates.ChangeBotBehaviour.Invoke(this, SporeAI.Handler.BehaviourType.RunAway, selectedEnemy);
            }
        }
        /// <summary>
        /// Every behaviour change for this controller resets the idle handler's goal, whatever the
        /// new type.
        /// </summary>
        private void OnChangedBotBehaviour(ISporeAIController delegateOwner, SporeAI.Handler.BehaviourType type, IBehaviourObject behObject = null)
        {
            if (!delegateOwner.Equals(Handler.Controller))
            {
                return;
            }
            Handler.IdleBehaviourHandler.ResetGoal();
        }
        /// <summary>
        /// Handlers are attached only while the Runner is enabled, and OnDisable removes the same
        /// set. A disabled Runner therefore ignores detection, behaviour, spawn and remote-setting
        /// events.
        /// </summary>
        private void OnEnable()
        {
            Delegates.Behaviour_DetectedEnemyInDetectionZone += DecideAboutBehaviour;
            Delegates.Behaviour_OnEnemyLeftFollowZone += DecideAboutBehaviour;
            Delegates.ChangeBotBehaviour += OnChangedBotBehaviour;
            Delegates.Behaviour_OnControllerSpawned += OnRunnerSpawned;
            RemoteSettings.Updated += HandleRemoteUpdate;
        }
        private void OnDisable()
        {
            Delegates.Behaviour_DetectedEnemyInDetectionZone -= DecideAboutBehaviour;
            Delegates.Behaviour_OnEnemyLeftFollowZone -= DecideAboutBehaviour;
            Delegates.ChangeBotBehaviour -= OnChangedBotBehaviour;
            Delegates.Behaviour_OnControllerSpawned -= OnRunnerSpawned;
            RemoteSettings.Updated -= HandleRemoteUpdate;
        }
        /// <summary>
        /// Raised from Spawn through Behaviour_OnControllerSpawned; spawns of other controllers are
        /// ignored. It restores full health and re-arms all five drop thresholds.
        /// </summary>
        public void OnRunnerSpawned(ISporeAIController controller)
        {
            if (!controller.Equals(Handler.Controller))
            {
                return;
            }

            Health = MaxHealth;
            for (int i = 0; i < isPresentSpawned.Length; i++)
            {
                isPresentSpawned[i] = false;
            }
        }
        /// <summary>
        /// Each remote key is the type prefix plus a suffix. Array settings keep their current
        /// values unless two or more floats parse. The float setting falls back to its current
        /// value when the key is missing.
        /// </summary>
        private void HandleRemoteUpdate()
        {
            int[] intParams = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(RS_PrefixType + "CommonParams"));
            SetBaseParams(intParams);
            float[] floatParams = Helper.ReadDataFromStringToFloat(RemoteSettings.GetString(RS_PrefixType + "IntervalWalkingTimeInOneDireciton"));
            if (floatParams.Length > 1)
            {
                IntervalWalkingTimeInOneDirection = floatParams;
            }
            floatParams = Helper.ReadDataFromStringToFloat(RemoteSettings.GetString(RS_PrefixType + "IntervalStayingTime"));
            if (floatParams.Length > 1)
            {
                IntervalStayingTime = floatParams;
            }
            floatParams = Helper.ReadDataFromStringToFloat(RemoteSettings.GetString(RS_PrefixType + "IntervalRunAwayTime"));
            if (floatParams.Length > 1)
            {
                IntervalRunAwayTime = floatParams;
            }
            AfterStartRunAwayIgnoringDecideTime = RemoteSettings.GetFloat(RS_PrefixType + "AfterStartRunAwayIgnoringDecideTime", AfterStartRunAwayIgnoringDecideTime);
        }
        public void TakeDamage(float damage)
        {
            SetHealth(Health - damage);
        }
        /// <summary>
        /// Clamps at 0, then checks the tiers from the lowest fraction up, so one big hit can
        /// trigger several drops. For example, with MaxHealth 300, a 250 hit from full leaves a
        /// ratio of 50/300 ≈ 0.167. That passes the 0.2, 0.4, 0.6 and 0.8 checks, giving four
        /// presents, but not the 0.05 check.
        /// </summary>
        private void SetHealth(float hp)
        {
            if (hp <= 0)
            {
                hp = 0;
            }
            Health = hp;

            float ratio = Health / MaxHealth;
            // The lowest tier drops three presents at once, each made of three remains.
            if (ratio <= 0.05f && !isPresentSpawned[4]) 
            {
                SpawnPresent();
                SpawnPresent();
                SpawnPresent();
                isPresentSpawned[4] = true;
            }
            if (ratio <= 0.2f && !isPresentSpawned[3])
            {
                isPresentSpawned[3] = true;
                SpawnPresent();
            }
            if (ratio <= 0.4f && !isPresentSpawned[2])
            {
                isPresentSpawned[2] = true;
                SpawnPresent();
            }
            if (ratio <= 0.6f && !isPresentSpawned[1])
            {
                isPresentSpawned[1] = true;
                SpawnPresent();
            }
            if (ratio <= 0.8f && !isPresentSpawned[0])
            {
                isPresentSpawned[0] = true;
                SpawnPresent();
            }
            // Death is checked after the drops, so a killing blow first drops every tier not yet
            // reached.
            if (hp <= 0)
            {
                OnDeath();
            }
        }
        /// <summary>
        /// Only collisions with an object carrying a Monster component count. If the base handler
        /// accepts the collider's tag, one extra present drops before the respawn.
        /// </summary>
        private void OnCollisionEnter(Collision other)
        {
            if (other == null)
            {
                return;
            }
            Monster monster = other.collider.GetComponent<Monster>();
            if (monster == null)
            {
                return;
            }
            if (BaseOnCollisionEnter(other))
            {
                SpawnPresent();
                OnDeath();
            }
        }
        /// <summary>
        /// A present is three remains spawned at random offsets between 0 and 1 on x and z from
        /// this position, each with arguments 10 and true.
        /// </summary>
        private void SpawnPresent()
        {
            for (int i = 0; i < 3; i++)
            {
                FoodManager.Link.SpawnMonsterRemains(
                        this.transform.position + new Vector3(
                            UnityEngine.Random.Range(0, 1f), 0, UnityEngine.Random.Range(0, 1f)), 10, true);
            }
        }
    }
}
