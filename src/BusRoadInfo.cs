using UnityEngine;

/// <summary>
/// Holds the path points handed to passengers as their walking route.
/// </summary>
public class BusRoadInfo : MonoBehaviour
{
    public Transform[] list;
    // Use this for initialization
    void Start()
    {
	
	}
	


}
