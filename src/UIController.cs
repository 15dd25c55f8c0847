using UnityEngine;

public class UIController : MonoBehaviour
{
    private UIButton button;
    void Awake( )
    {
        // Needs an active object named "Button" in the scene at Awake, otherwise GetComponent is
        // called on null.
        button = GameObject.Find("Button").GetComponent<UIButton>();
    }
    // Start is called before the first frame update
    void Start()
    {
        button.onClick.Add(new EventDelegate(onButtonClick));
    }

    void onButtonClick()
    {
        Debug.Log("触发按钮点击事件。");
    }
}
