using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform target;
    public Vector3 defaultOffset = new Vector3(0, 5, -10);

    /// <summary>
    /// Follows the chosen vehicle from its default place behind it.
    /// </summary>
    public void SetDefaultCamPos(GameObject car)
    {
        target = car.transform;
        transform.position = target.position + defaultOffset;
    }
}
