using UnityEngine;

/// <summary>
/// Keeps this object at the offset from its target that it had at start.
/// </summary>
public class FixedRelativePosition : MonoBehaviour
{
    public Transform target;
    private Vector3 offset;

    void Start()
    {
        offset = transform.position - target.position;
    }

    void Update()
    {
        transform.position = target.position + offset;
    }
}
