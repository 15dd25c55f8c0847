using UnityEngine;

/// <summary>
/// Turns the "BangMark" child on whenever at least one shop item can be bought.
/// </summary>
public class BangMarkCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsShowBangMark())
        {
            transform.Find("BangMark").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BangMark").gameObject.SetActive(false);
        }
    }
    //判断是否展示可购买的标记
    private bool IsShowBangMark()
    {
        for(int i = 0; i < GameCtrl._instance.goodsCtrl.goodsItem.Length; i++)
        {
            if(GameCtrl._instance.goodsCtrl.goodsItem[i].price < GameCtrl._instance.numCoin)
            {
                return true;
            }
        }

        return false;
    }
}
