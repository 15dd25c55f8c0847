using UnityEngine;

public class FreeBtnClick : MonoBehaviour
{
    private int ID;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnClick()
    {
        // Item ID is the text after the first "_" in the parent's name, e.g. "Item_3" gives 3.
        ID = int.Parse(transform.parent.name.Substring(transform.parent.name.IndexOf("_") + 1));
        GameCtrl._instance.goodsCtrl.ClickFree(ID);
    }
}
