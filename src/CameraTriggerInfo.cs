using UnityEngine;

/// <summary>
/// Marks a CAM trigger with the camera preset that Camera2d holds while the car is inside.
/// </summary>
public class CameraTriggerInfo : MonoBehaviour
{
    public int index;
}
