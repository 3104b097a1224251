using UnityEngine;

public class PickupRotation : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Spins about Y at 10 degrees per second, scaled by deltaTime so the rate does not depend
        // on frame rate.
        transform.Rotate(0, 10 * Time.deltaTime, 0);
    }
}
