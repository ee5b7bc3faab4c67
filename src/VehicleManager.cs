/*
 * Tags a named child object "Maincar" and passes that object to the camera controller.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour {

    public CameraController cam;

    void Start()
    {

    }

    void Update()
    {
        
    }
    public void GetVehicle(string name)
    {
        // The name must match a direct child.
        this.transform.Find(name).transform.tag = "Maincar";
       cam.SetDefaultCamPos(this.transform.Find(name).gameObject);
    }
}
