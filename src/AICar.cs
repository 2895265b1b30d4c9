/*
 * Drives a physics car along a linked chain of RoadPoint waypoints: it turns toward the current
 * point each frame and moves on to point.next once it is within 3 units.
 */
using UnityEngine;

public class AICar : MonoBehaviour
{
    public RoadPoint point;
    private Vector3 oldRotation;
    private Vector3 saveangle;
    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
        if(point==null)
        {
            return;
        }
        // LookAt only yields a heading. The old rotation is restored and pitch and roll are
        // zeroed, so the car yaws toward the point at no more than 100 degrees per second.
        oldRotation = transform.eulerAngles;
        transform.LookAt(point.transform);
        saveangle = transform.eulerAngles;
        transform.eulerAngles = oldRotation;
        saveangle.x = 0;
        saveangle.z = 0;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(saveangle), 100 * Time.deltaTime);
        if (Vector3.Distance(transform.position, point.transform.position) < 3)
        {
            point = point.next;
        }
    }
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);
    }
}
