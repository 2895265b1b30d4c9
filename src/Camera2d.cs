/*
 * Follow-camera rig: the root snaps to the target, and the camera child eases toward one of the
 * preset transforms in cams. The preset is chosen by target speed, by a CAM-tagged trigger's
 * CameraTriggerInfo index, or fixed at index 3 by the ShakeCamera notification. Speed-based choice
 * is skipped while inside such a trigger or after a shake.
 */
using UnityEngine;
using DG.Tweening;
public class Camera2d : MonoBehaviour
{
    public Transform target;
    public Transform ccamera;
    public Transform[] cams;
    public int nowIndex;
    public float changeSpeed = 10;
    public float angleSpeed = 100;

    public float yPositionOffset;
    public float xangleOffset;
    public bool autoChange = true;
    public bool isInTriiger = false;
    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ShakeCamera");
    }
    
    private void ShakeCamera(NotificationCenter.Notification note)
    {
        ccamera.FindChild("Camera").DOShakePosition(2,1,20,90,false);
        nowIndex = 3;
        changeSpeed = 10;
        angleSpeed = 1000;
        // Turning autoChange off stops the speed checks in Update from replacing index 3 after the
        // shake.
        autoChange = false;
    }

    void Update()
    {
        transform.position = target.position;
        ccamera.localPosition = Vector3.Lerp(ccamera.localPosition, cams[nowIndex].localPosition, changeSpeed * Time.deltaTime);
        // Both factors are a speed times deltaTime. Quaternion.Lerp clamps its factor to 1, and
        // angleSpeed 100 reaches that at 10 ms per frame, so rotation effectively snaps to the
        // preset.
        ccamera.rotation = Quaternion.Lerp(ccamera.localRotation, cams[nowIndex].localRotation, angleSpeed * Time.deltaTime);
        if (isInTriiger)
        {
            
        }
        else
        {
            if (autoChange)
            {
                // Speed thresholds: up to 2 gives index 0, above 2 gives 1, and above 30 gives 2.
                // For example, 35 passes both later checks and ends at 2.
                if (target.GetComponent<Rigidbody>().velocity.magnitude <= 2)
                {
                    nowIndex = 0;
                }
                if (target.GetComponent<Rigidbody>().velocity.magnitude > 2)
                {
                    nowIndex = 1;
                }
                if (target.GetComponent<Rigidbody>().velocity.magnitude > 30)
                {
                    nowIndex = 2;
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag=="CAM")
        {
            isInTriiger = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CAM")
        {
            if(other.gameObject.GetComponent<CameraTriggerInfo>())
            {
                isInTriiger = true;
                // Only triggers that carry CameraTriggerInfo lock the view; a bare CAM-tagged
                // trigger leaves the speed-based choice active.
                nowIndex = other.gameObject.GetComponent<CameraTriggerInfo>().index;
            }
        }
    }
}
