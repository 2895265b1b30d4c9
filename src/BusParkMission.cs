/*
 * Runs a bus stop. On start it removes 3 or 4 random passengers. Once ParkOK receives the parked
 * spot's object, it sends the remaining passengers one at a time, every 2 seconds, along that
 * BusRoadInfo path. When all passengers are inactive, it destroys itself and posts
 * BusPeopleGoInOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusParkMission : MonoBehaviour
{
    public List<DancePeople> list;
    public BusRoadInfo info;
    int nowindex;
    // Use this for initialization
    void Start()
    {
        // Integer Random.Range excludes the max, so count is 3 or 4. The list must hold at least
        // that many entries, or the indexing fails.
        int count = Random.Range(3, 5);
        for(int i=0;i<count;i++)
        {
            int delindex = Random.Range(0,list.Count);
            Destroy(list[delindex].gameObject);
            list.RemoveAt(delindex);
        }
        Invoke("Init", 0.1f);
    }

    private void Init()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodAdd");
    }
    private void ParkOK(GameObject obj)
    {
        detect = true;
        info = obj.GetComponent<BusRoadInfo>();
        list[nowindex].WalkToTarget(info.list);
        UITween.ShowTween("OpenBusDoor");
        Invoke("NextPeople",2);
        transform.localScale = Vector3.zero;
    }
    
    void NextPeople()
    {
        nowindex++;
        if (nowindex < list.Count)
        {
            list[nowindex].WalkToTarget(info.list);
            Invoke("NextPeople", 2);
        }
    }
    
    bool detect = false;
    // Update is called once per frame
    void Update()
    {
        // detect becomes true only in ParkOK, so the all-inactive check starts only after boarding
        // has begun.
        if (detect == false) return;
        for(int i=0;i<list.Count;i++)
        {
            if(list[i].gameObject.activeSelf)
            {
                return;
            }
        }
        Destroy(gameObject);
        UITween.HideTween("OpenBusDoor");
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }
}
