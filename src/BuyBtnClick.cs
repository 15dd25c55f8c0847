using UnityEngine;

public class BuyBtnClick : MonoBehaviour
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
        // Item ID is the text after the first "_" in the parent's name, e.g. "Item_7" gives 7.
        // With no "_" the whole name is parsed.
        ID = int.Parse(transform.parent.name.Substring(transform.parent.name.IndexOf("_") + 1));
        GameCtrl._instance.BuyGoods(ID);
    }
}
