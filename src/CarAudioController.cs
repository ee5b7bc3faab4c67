/*
 * Holds a vehicle's maximum and current fuel as two public values.
 */
using UnityEngine;

public class CarAudioController : MonoBehaviour
{
    public float MaxFuel;
    public float currentFuel;
}
