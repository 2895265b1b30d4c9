using UnityEngine;

/// <summary>
/// One point of a traffic route; next is the point after it, or null at the end.
/// </summary>
public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
}
