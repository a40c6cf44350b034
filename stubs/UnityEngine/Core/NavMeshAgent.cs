// Stand-in for Unity's UnityEngine.AI namespace (NavMeshAgent); nothing uses it, `using UnityEngine.AI;` needs the namespace.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
    }
}
