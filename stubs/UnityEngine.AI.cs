// Stand-in for UnityEngine.AI's NavMeshAgent: it records its destination; there is no navigation mesh and no path finding.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
