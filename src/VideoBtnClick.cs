using UnityEngine;

public class VideoBtnClick : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// NGUI sends OnClick as a message to this object when its collider is clicked, and this
    /// handler does nothing.
    /// </summary>
    void OnClick()
    {
    }

}
