using UnityEngine;

public class CloseParent : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Hides the parent and moves the tutorial on by one step.
    /// </summary>
    public void Help1Close()
    {
        transform.parent.gameObject.SetActive(false);
        GameCtrl._instance.isHelp++;
    }

    public void Close()
    {
        transform.parent.gameObject.SetActive(false);
        Debug.Log("Close" + transform.parent.gameObject.activeSelf);
    }

    public void Destroy()
    {
        Destroy(transform.parent.gameObject);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
