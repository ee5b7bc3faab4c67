using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        // Keeps the arrow pointing at the level's objective.
        transform.LookAt(target);
    }
}
