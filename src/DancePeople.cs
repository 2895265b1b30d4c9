using UnityEngine;

/// <summary>
/// A passenger waiting at a stop. Sent on a route, it walks the points in turn and at the last one
/// boards the bus, which deactivates it.
/// </summary>
public class DancePeople : MonoBehaviour
{
    public float speed = 3;
    private Transform[] route;
    private int nowPoint;

    public void WalkToTarget(Transform[] points)
    {
        route = points;
        nowPoint = 0;
    }

    void Update()
    {
        if (route == null)
        {
            return;
        }
        if (nowPoint < route.Length)
        {
            transform.position = Vector3.MoveTowards(transform.position, route[nowPoint].position, speed * Time.deltaTime);
            if (transform.position == route[nowPoint].position)
            {
                nowPoint++;
            }
        }
        if (nowPoint == route.Length)
        {
            gameObject.SetActive(false);
        }
    }
}
