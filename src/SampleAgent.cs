using UnityEngine;
using UnityEngine.AI;

public class SampleAgent : MonoBehaviour
{
    public Transform target1;
    public Transform target2;
    public Transform target3;
    public Transform target4;
    public Transform target5;

    private NavMeshAgent agent;
    // Use this for initialization
    void Start ()
    {
        // Requires a NavMeshAgent on this same GameObject.
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update ()
    {
        // Repeated each frame so the agent keeps following target1 as it moves.
        agent.SetDestination(target1.position);
    }
}
