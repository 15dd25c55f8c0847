/*
 * Sets up landing points for a test scene. Awake gives each PointItem under LandingPoints a
 * 1-based ID and collects it, and Start initializes the box controller after every Awake has run.
 * GetRandomPoint returns a random empty point, or null when every point is taken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestGameCtrl : MonoBehaviour
{
    PointItem[] points;
    BoxCtrl boxCtrl;
    public static TestGameCtrl _instance;

    public List<PointItem> pointsCtrl = new List<PointItem>();

    private void Awake()
    {
        _instance = this;

        points = transform.Find("LandingPoints").GetComponentsInChildren<PointItem>();
        for (int i = 0; i < points.Length; i++)
        {
            points[i].Init(i + 1);
            pointsCtrl.Add(points[i]);
        }
        boxCtrl = transform.Find("boxCtrl").GetComponent<BoxCtrl>();
    }

    // Use this for initialization
    void Start()
    {
        boxCtrl.Init();
    }

    public PointItem GetRandomPoint()
    {
        List<PointItem> list = new List<PointItem>();
        for (int i = 0; i < pointsCtrl.Count; i++)
        {
            if (pointsCtrl[i].isHaveItem == -1)
            {
                list.Add(pointsCtrl[i]);
            }
        }
        if (list.Count == 0)
        {
            return null;
        }
        // The integer Range excludes its upper bound, so with 3 empty points the index is 0, 1 or
        // 2, and every empty point can be chosen.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
