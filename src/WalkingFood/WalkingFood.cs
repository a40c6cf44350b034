/*
 * WalkingFood is the shared base for food creatures steered by SporeAI bots. BaseAwake caches
 * components and builds the motion and animation helpers, so subclasses must call it before
 * anything uses Handler, the collider or the rigidbody. Spawn switches the creature to standard
 * physics and Idle, repositions it, clears its velocity and announces the spawn.
 * BaseOnCollisionEnter is the shared eating rule: a Player or Enemy that touches it gains
 * RewardHP, a Player also gains DNA into PlayerPrefs counters, and the caller learns whether the
 * contact counted.
 */
using SporeAI;
using UnityEngine;
using UnityEngine.UI;
namespace WalkingFood
{ 
    public class WalkingFood : WorldObjectSpawner, IBehaviourObject, IStandartPhysics
    {
        public GameObject PrefabObject;
        public SporeAI.Handler Handler;
        public int RewardDNA;
        public int RewardHP;
        /// <summary>
        /// These default speeds apply until SetBaseParams overrides them.
        /// </summary>
        public float SpeedIdle = 4f;
        public float SpeedRun = 6f;
        public StandartPhysics.Motion MotionSystem;
        public Rigidbody rigidBody;
        public CapsuleCollider Collider;
        public Vector3 ColliderRadius;
        public AnimationController AnimationController;
        private Transform _transform;
        public WalkingFood() { }
        public void BaseAwake()
        {
            rigidBody = GetComponent<Rigidbody>();
            Collider = GetComponent<CapsuleCollider>();
            ColliderRadius = GetObjectRadius(gameObject);
            Handler = GetComponent<SporeAI.Handler>();
            MotionSystem = new StandartPhysics.Motion();
            AnimationController = new AnimationController(gameObject);
            _transform = transform;
        }
        public void BaseStart()
        {

        }
        public void BaseUpdate()
        {

        }
        /// <summary>
        /// Reads fields by position in the order RewardDNA, RewardHP, SpeedIdle, SpeedRun, setting
        /// only those present. For example, [5, 20] sets both rewards and keeps the default speeds.
        /// The values arrive as ints, so remote speeds are whole numbers.
        /// </summary>
        public void SetBaseParams(int[] arrayParams)
        {
            if (arrayParams.Length > 0)
            {
                RewardDNA = arrayParams[0];
            }
            if (arrayParams.Length > 1)
            {
                RewardHP = arrayParams[1];
            }
            if (arrayParams.Length > 2)
            {
                SpeedIdle = arrayParams[2];
            }
            if (arrayParams.Length > 3)
            {
                SpeedRun = arrayParams[3];
            }
        }
        /// <summary>
        /// Behaviour is set to Idle before the object is moved. Velocity is cleared after the move
        /// so no momentum carries over. The spawn event fires after that, so listeners such as
        /// Runner.OnRunnerSpawned run once the creature is in place.
        /// </summary>
        public void Spawn(ISporeAIController controller)
        {
            Delegates.ChangeBotControllSystem.Invoke(controller, SporeAI.ControlSystem.StandartPhysics);
            Delegates.ChangeBotBehaviour.Invoke(controller, SporeAI.Handler.BehaviourType.Idle, null);
            Handler.IdleBehaviourHandler.ResetGoal();

            SpawnObject(gameObject, ColliderRadius, GameConstants.DistanceEnemySpawnRegardingPlayer, 5f);

            rigidBody.velocity = Vector3.zero;

            Delegates.Behaviour_OnControllerSpawned.Invoke(controller);

            IgnoreAllWormsCollider();
        }
        /// <summary>
        /// Turns off physics contact between this collider and each collider in TrapsManager's
        /// PoolGigantWorms. This runs on every spawn.
        /// </summary>
        public void IgnoreAllWormsCollider()
        {
            foreach (TrapFirework tf in TrapsManager.Link.PoolGigantWorms)
            {
                Physics.IgnoreCollision(Collider, tf.GetCollider(), true);
            }
        }
        public Vector3 GetPosition()
        {
            return this.transform.position;
        }
        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
        public Transform GetTransform() {
            return this._transform;
        }
        public Rigidbody GetRigidbody()
        {
            return rigidBody;
        }

        public IAnimationController GetAnimationController()
        {
            return AnimationController;
        }

        public StandartPhysics.Motion GetMotionSystem()
        {
            return MotionSystem;
        }

        public bool IsBotVisitOnCemetery()
        {
            return true;
        }
        /// <summary>
        /// A Slider-tagged collider counts as a valid contact but gives no reward.
        /// </summary>
        public bool BaseOnCollisionEnter(Collision other) {
            if (other == null)
                { return false; }
            if (other.collider.tag == "Player" || other.collider.tag == "Enemy" || other.collider.tag == "Slider")
            {
                if (other.collider.tag == "Player")
                {
                    // A Player-tagged collider is expected to carry a Player component.
                    Player player = other.collider.GetComponent<Player>();
                    player.AddHealth(RewardHP);
                    // The multiplier is 1 by default and 2 with either the buff or the ability
                    // alone. With both it becomes 4 (2 + 2), so a RewardDNA of 10 yields 40.
                    int multiplier = 1;
                    if (player.Buffs.IsBuffActive(Buffs.BuffsType.Double_dna)) {
                        multiplier = 2;
                    }
                    if (player.Abilities.IsNowUsedAbility(Abilities.eType.Double_DNA)) {
                        if (multiplier > 1)
                        {
                            multiplier += 2;
                        } else
                        {
                            multiplier = 2;
                        }

                    }
                    if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Classic)
                    {
                        // In Classic mode DNA is also added to the player's saved total. Other
                        // modes only add to the per-round and per-level counters.
                        player.PlayerData.AddPlayerDNA(RewardDNA * multiplier);
                        PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + RewardDNA * multiplier);
                        PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + RewardDNA * multiplier);
                    } else if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger)
                    {
                        PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + RewardDNA * multiplier);
                        PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + RewardDNA * multiplier);
                        // Scavenger and other modes raise OnDNAUpdated after the counters change,
                        // while the Classic branch does not.
                        GameInterfaceDelegates.OnDNAUpdated.Invoke();
                    } else
                    {
                        
                        PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + RewardDNA * multiplier);
                        PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + RewardDNA * multiplier);
                        GameInterfaceDelegates.OnDNAUpdated.Invoke();
                    }
                    // The win check reads the round total after this pickup was added, so the
                    // pickup that reaches the target ends the round. The message shows double the
                    // round total.
                    if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger
                        && PlayerPrefs.GetInt("Data_GotDNAperRound") 
                        >= GameModeManager.Link.ActualNeedMoneyForWinScavengerMode()) {

                        GameModeManager.Link.OnPlayerWin("You win! You get " + PlayerPrefs.GetInt("Data_GotDNAperRound")*2 + " DNA");
                    }

                } else if (other.collider.tag == "Enemy")
                {
                    // An enemy eating the food gains RewardHP but no DNA, and
                    // Behaviour_OnWalkingFoodDeath is raised for that enemy.
                    Enemy enemy = other.collider.GetComponent<Enemy>();
                    enemy.AddHealth(RewardHP);
                    Delegates.Behaviour_OnWalkingFoodDeath.Invoke(enemy);
                }
                return true;
            }
            return false;
        }
    }
}
