/*
 * Tracks which object a WheelCollider touches. It sends OnWheelHitEnter to a newly touched ground
 * object and OnWheelHitExit to the one the wheel leaves, so ground objects can react to wheel
 * contact.
 */
using UnityEngine;

/// <summary>
/// Wheel collider enter.
/// </summary>
public class WheelColiiderEnter : MonoBehaviour {

    public WheelCollider wheel;																													// Reference to the wheel collider.

    public bool hasHit;																															// Has hit ?
	public GameObject target;
	public WheelHit hit;																														// Sends raycast to ground.

	WheelFrictionCurve  forwardFrictionCurve;
	WheelFrictionCurve  sidewaysFrictionCurve;
	RCCCarControllerV2 carController;

    public PhysicMaterial groundMaterial;

	void Start () {
	
		// Without a WheelCollider on this object, the component disables itself, so Update never
		// runs.
		if (this.GetComponent<WheelCollider>() != null)wheel = this.GetComponent<WheelCollider>();else{enabled = false;}
		target = this.gameObject;
		carController = GetComponentInParent<RCCCarControllerV2>();
        // Requires a BoxCollider on the object holding RCCCarControllerV2.
        groundMaterial = carController.GetComponent<BoxCollider>().material;


    }
	
	void Update () {

		if(wheel.GetGroundHit(out hit)){

			// A switch from one ground object to another sends Exit to the old one and resets
			// hasHit, so Enter fires for the new one on this same frame.
			if(target != hit.collider.gameObject){
				target.SendMessage("OnWheelHitExit", SendMessageOptions.DontRequireReceiver);
				target = hit.collider.gameObject;
				hasHit = false;
			}
		
			if(!hasHit)
				hit.collider.gameObject.SendMessage("OnWheelHitEnter", SendMessageOptions.DontRequireReceiver);
			
			hasHit = true;

		}else{
			
			if(hasHit)
				target.SendMessage("OnWheelHitExit", SendMessageOptions.DontRequireReceiver);
			
			// With no ground hit, target falls back to the wheel's own object, so the next contact
			// with any collider counts as a new touch.
			target = this.gameObject;
			hasHit = false;

		}

    }

}
