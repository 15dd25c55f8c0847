// Replacement for the NGUI kit (not NGUI itself): a small working version of the widgets, grid,
// buttons and drag and drop that the game uses. Nothing is drawn; a disabled widget counts as hidden.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth;
    public int width = 100;
    public int height = 100;

    /// <summary>
    /// There are no textures here, so the size stays as it is.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    float sliderValue;

    /// <summary>
    /// Kept in 0..1.
    /// </summary>
    public float value
    {
        get { return sliderValue; }
        set { sliderValue = Math.Max(0f, Math.Min(1f, value)); }
    }
}

/// <summary>
/// Each time it is enabled, lays out its active children in sibling order in its next Update,
/// cellWidth apart across and cellHeight down, maxPerLine to a row (0: one row), then turns off.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    void Update()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                int row = maxPerLine > 0 ? n / maxPerLine : 0;
                int column = maxPerLine > 0 ? n % maxPerLine : n;
                child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0f);
                n++;
            }
        }
        enabled = false;
    }
}

[Serializable]
public class EventDelegate
{
    public delegate void Callback();
    Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.callback();
        }
    }
}

/// <summary>
/// Runs its onClick list on the OnClick message that a tap sends.
/// </summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

/// <summary>
/// A drag is the host sending OnDragDropStart, then OnDragDropRelease(surface); the release ends
/// the drag with OnDragDropEnd.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDragDropStart()
    {
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        OnDragDropEnd();
    }

    protected virtual void OnDragDropEnd()
    {
    }
}
