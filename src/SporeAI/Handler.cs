using System.Collections.Generic;
using UnityEngine;

namespace SporeAI
{
    /// <summary>
    /// AI of a prey or bot on the same object as its controller: each frame it keeps the monsters
    /// near the controller and moves the controller in the direction of the current behaviour.
    /// </summary>
    public class Handler : MonoBehaviour
    {
        public enum BehaviourType
        {
            Idle,
            RunAway
        }

        /// <summary>
        /// Monsters whose collider comes within this distance are in the detection zone.
        /// </summary>
        public float DetectionRadius = 6f;

        /// <summary>
        /// An idle walk picks a new goal once it is this close to the old one.
        /// </summary>
        public float GoalReachedDistance = 1f;

        public ISporeAIController Controller;
        public DetectionArea DetectionAreaHandler;
        public IdleBehaviour IdleBehaviourHandler;
        public RunAwayBehaviour RunAwayHandler;
        private BehaviourType _behaviour = BehaviourType.Idle;

        /// <summary>
        /// The object handed with the behaviour: the monster to run from.
        /// </summary>
        public IBehaviourObject BehaviourObject;

        private void Awake()
        {
            Controller = GetComponent<ISporeAIController>();
            DetectionAreaHandler = new DetectionArea();
            IdleBehaviourHandler = new IdleBehaviour(this);
            RunAwayHandler = new RunAwayBehaviour(this);
        }

        private void Start()
        {
            IdleBehaviourHandler.ResetGoal();
        }

        private void OnEnable()
        {
            Delegates.ChangeBotBehaviour += OnChangedBotBehaviour;
        }

        private void OnDisable()
        {
            Delegates.ChangeBotBehaviour -= OnChangedBotBehaviour;
        }

        private void Update()
        {
            DetectionAreaHandler.Detect(this);

            if (Controller.IsCanMove())
            {
                Controller.Move(GetBehaviourDirection());
            }
        }

        private void OnChangedBotBehaviour(ISporeAIController delegateOwner, BehaviourType type, IBehaviourObject behObject)
        {
            if (!delegateOwner.Equals(Controller))
            {
                return;
            }
            _behaviour = type;
            BehaviourObject = behObject;
        }

        private Vector3 GetBehaviourDirection()
        {
            Vector3 position = Controller.GetTransform().position;
            if (_behaviour == BehaviourType.RunAway)
            {
                return RunAwayHandler.GetDirection(position);
            }
            return IdleBehaviourHandler.GetDirection(position);
        }

        /// <summary>
        /// Unit vector from one point toward another on the XZ plane.
        /// </summary>
        private static Vector3 FlatDirection(Vector3 from, Vector3 to)
        {
            return Helper.GenerateDirectionFromPosition(new Vector3(from.x, 0f, from.z), new Vector3(to.x, 0f, to.z));
        }

        public class DetectionArea
        {
            public DetectedEnemies DetectedEnemyInArea = new DetectedEnemies();

            /// <summary>
            /// Refreshes the zone (living monsters other than the handler's own) and raises one
            /// event for each monster that came in or left.
            /// </summary>
            internal void Detect(Handler handler)
            {
                List<Monster> found = new List<Monster>();
                Collider[] colliders = Physics.OverlapSphere(handler.Controller.GetTransform().position,
                    handler.DetectionRadius, -1, QueryTriggerInteraction.UseGlobal);
                foreach (Collider col in colliders)
                {
                    Monster monster = col.GetComponent<Monster>();
                    if (monster != null && monster.gameObject != handler.gameObject
                        && monster.MonsterStatus == Monster.eMonsterStatus.Alive && !found.Contains(monster))
                    {
                        found.Add(monster);
                    }
                }

                List<Monster> zone = DetectedEnemyInArea.EnemiesInDetectedZone;
                int came = 0;
                int left = 0;
                foreach (Monster monster in found)
                {
                    if (!zone.Contains(monster))
                    {
                        came++;
                    }
                }
                foreach (Monster monster in zone)
                {
                    if (!found.Contains(monster))
                    {
                        left++;
                    }
                }
                zone.Clear();
                zone.AddRange(found);

                for (int i = 0; i < left; i++)
                {
                    Delegates.Behaviour_OnEnemyLeftFollowZone.Invoke(handler.Controller);
                }
                for (int i = 0; i < came; i++)
                {
                    Delegates.Behaviour_DetectedEnemyInDetectionZone.Invoke(handler.Controller);
                }
            }
        }

        public class DetectedEnemies
        {
            public List<Monster> EnemiesInDetectedZone = new List<Monster>();
        }

        public class IdleBehaviour
        {
            // The point on the field the idle walk heads for (y = 0).
            private Vector3 _goal;
            private Handler _handler;

            public IdleBehaviour(Handler handler)
            {
                _handler = handler;
            }

            public bool IsIdleBehaviour
            {
                get { return _handler._behaviour == BehaviourType.Idle; }
            }

            public void ResetGoal()
            {
                _goal = Helper.GetRandomPointOnGameField();
            }

            internal Vector3 GetDirection(Vector3 position)
            {
                if (Vector3.Distance(new Vector3(position.x, 0f, position.z), _goal) <= _handler.GoalReachedDistance)
                {
                    ResetGoal();
                }
                return FlatDirection(position, _goal);
            }
        }

        public class RunAwayBehaviour
        {
            private Handler _handler;

            public RunAwayBehaviour(Handler handler)
            {
                _handler = handler;
            }

            public bool IsRunAway()
            {
                return _handler._behaviour == BehaviourType.RunAway;
            }

            internal Vector3 GetDirection(Vector3 position)
            {
                return FlatDirection(_handler.BehaviourObject.GetPosition(), position);
            }
        }
    }
}
