namespace SporeAI
{
    /// <summary>
    /// Shared AI events. Every field starts with an empty handler, so an invoke with no subscriber
    /// is safe; subscribers check that the controller passed is their own.
    /// </summary>
    public static class Delegates
    {
        public delegate void D_Controller(ISporeAIController controller);
        public delegate void D_Beetle(WalkingFood.Beetle beetle);
        public delegate void D_Enemy(Enemy enemy);
        public delegate void D_ChangeBehaviour(ISporeAIController delegateOwner, Handler.BehaviourType type, IBehaviourObject behObject);
        public delegate void D_ChangeControlSystem(ISporeAIController controller, ControlSystem controlSystem);

        /// <summary>
        /// A monster came into the controller's detection radius.
        /// </summary>
        public static D_Controller Behaviour_DetectedEnemyInDetectionZone = delegate { };

        /// <summary>
        /// A monster left the controller's detection radius (or died there).
        /// </summary>
        public static D_Controller Behaviour_OnEnemyLeftFollowZone = delegate { };

        public static D_Controller Behaviour_OnControllerSpawned = delegate { };

        public static D_Beetle Behaviour_OnBeetleDeath = delegate { };

        /// <summary>
        /// A bot ate a prey.
        /// </summary>
        public static D_Enemy Behaviour_OnWalkingFoodDeath = delegate { };

        /// <summary>
        /// Sets the behaviour of delegateOwner's handler; behObject is the monster to run from.
        /// </summary>
        public static D_ChangeBehaviour ChangeBotBehaviour = delegate { };

        public static D_ChangeControlSystem ChangeBotControllSystem = delegate { };
    }
}
