using UnityEngine;

/// <summary>
/// Tutorial panel controller. Its child views View_1 to View_7 are toggled here and by HandCtrl.
/// </summary>
public class HelpCtrl : MonoBehaviour
{
    Transform helpHand;
    float t = 0;
    // Use this for initialization
    void Start()
    {
        helpHand = GameCtrl._instance.handCtrl.transform;
    }

    /// <summary>
    /// 销毁自己
    /// </summary>
    public void DestroySelf()
    {
        Destroy(helpHand.gameObject);
    }

    /// <summary>
    /// 帮助页1
    /// </summary>
    public void Help1()
    {
        transform.Find("View_1").gameObject.SetActive(false);
        transform.Find("View_2").gameObject.SetActive(true);
        // Leaving page 1 opens page 2 and drops a box on the second landing point, at index 1.
        BoxCtrl.CreateBox(1, GameCtrl._instance.pointsCtrl[1]);

    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
