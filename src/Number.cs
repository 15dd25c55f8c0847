using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only declares a numeric part and a unit suffix, and defines no behaviour.
/// </summary>
public class Number : MonoBehaviour
{
    float numberPart;     //数值部分 
    string unitPart;      //单位部分 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
