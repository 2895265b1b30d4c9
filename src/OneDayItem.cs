using UnityEngine;

/// <summary>
/// One day of the daily bonus cycle; the number of them is the length of the cycle.
/// </summary>
public class OneDayItem : MonoBehaviour
{
}
