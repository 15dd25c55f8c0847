/*
 * Represents one landing point and persists what it holds in PlayerPrefs under "Point_" plus its
 * ID. The value is -1 for empty, 0 for a box, and a positive spinner level otherwise. Init loads
 * that state, plays a one-shot light animation and rebuilds the box or spinner. SpinnerItem and
 * other callers then change the state through SetPointState, which saves immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointItem : MonoBehaviour
{
    public int ID;
    public int isHaveItem;
    public SpinnerItem spinner;
    public UISprite light;

    public int width = 160;
    public int height = 165;

    // Use this for initialization
    public void Init(int _id)
    {
        ID = _id;
        light = transform.Find("light").GetComponent<UISprite>();

        StartCoroutine("LightAnimation");

        // With no saved key, the point starts empty (-1).
        isHaveItem = PlayerPrefs.GetInt("Point_" + ID, -1);
        gameObject.name = "Point" + _id;

        UpdateShow();
    }

    //开放落点
    public void OpenPoint()
    {
        gameObject.SetActive(true);
        StartCoroutine("LightAnimation");
    }

    IEnumerator LightAnimation()
    {
        float t = 0;
        int i = 1;
        while (true)
        {
            t += Time.deltaTime;
            if (t > 0.05f)
            {
                t = 0;
                light.spriteName = "landlight_" + i;
                i++;
                // Frames 1 to 9 are assigned 0.05 s apart. Frame 9 is set and the light disabled
                // in the same step, so the run lasts about 0.45 s.
                if (i == 10)
                {
                    light.enabled = false;
                    break;
                }
            }
            yield return null;
        }
    }

    private void UpdateShow()
    {
        if (isHaveItem == 0)
        {
            BoxCtrl.CreateBox(1, this);
        }

        if (isHaveItem > 0)
        {
            spinner = Instantiate(Resources.Load<SpinnerItem>("Spinner"), transform);
            spinner.Init(isHaveItem, this);

        }
    }
    
    //设置落点内容
    public void SetPointState(int _state)
    {
        isHaveItem = _state;
        PlayerPrefs.SetInt("Point_" + ID, isHaveItem);
    }

    public void SetPointState(int _state,SpinnerItem _spinner)
    {
        spinner = _spinner;
        isHaveItem = _state;
        PlayerPrefs.SetInt("Point_" + ID , isHaveItem);
    }

    /// <summary>
    /// Saving again here covers callers such as SpinnerItem.DragToSpinner that assign isHaveItem
    /// directly without calling SetPointState.
    /// </summary>
    private void OnDisable()
    {
        PlayerPrefs.SetInt("Point_" + ID, isHaveItem);
    }
    
    private void OnApplicationPause(bool isPause)
    {
        PlayerPrefs.SetInt("Point_" + ID, isHaveItem);
    }
}
