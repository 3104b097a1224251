/*
 * Sets the assigned camera's vertical field of view to 60 degrees on Start.
 */
using UnityEngine;
public class CameraControl : MonoBehaviour
{ 
    public GameObject target;
    public Camera cam;

    void Start()
    {
        cam.fieldOfView = 60;
    }
}
