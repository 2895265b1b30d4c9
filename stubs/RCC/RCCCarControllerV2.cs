// Stand-in for the car controller plug-in's RCCCarControllerV2: whether the player may drive, and
// the speed in km/h read off the car's Rigidbody, which the host moves. Not its code.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;

    void FixedUpdate()
    {
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
    }
}
