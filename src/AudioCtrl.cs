/*
 * Holds six AudioSource references (purchase, chest tap, coin, collection, merge and new-top
 * sounds) and exposes them through the static _instance. Awake sets the instance, and Start fills
 * the fields from child objects.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If several AudioCtrl objects exist, the last one to wake is the one every
    /// caller reaches.
    /// </summary>
    public static AudioCtrl _instance; //实例化

    public AudioSource BuyAudio; //购买音效
    public AudioSource ClickBoxAudio; //点击宝箱音效
    public AudioSource CoinAudio; //金币音效
    public AudioSource CollectanAudio; //合成图鉴音效
    public AudioSource MergerAudio; //合成时音效
    public AudioSource NewTopAudio; //创造新顶级时音效

    void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start replaces any inspector assignment. Each named child must exist, or GetComponent is
        // called on a null Find result and throws.
        BuyAudio = transform.Find("BuyAudio").GetComponent<AudioSource>();
        ClickBoxAudio = transform.Find("ClickBoxAudio").GetComponent<AudioSource>();
        CoinAudio = transform.Find("CoinAudio").GetComponent<AudioSource>();
        CollectanAudio = transform.Find("CollectanAudio").GetComponent<AudioSource>();
        MergerAudio = transform.Find("MergerAudio").GetComponent<AudioSource>();
        NewTopAudio = transform.Find("NewTopAudio").GetComponent<AudioSource>();
    }

    //播放购买音效
    public void PlayBuyAudio()
    {
        // AudioSource.Play restarts a clip that is already playing, so rapid calls cut the
        // previous sound short.
        BuyAudio.Play();
    }
    //播放点击宝箱音效
    public void PlayClickBoxAudio()
    {
        ClickBoxAudio.Play();
    }
    //播放金币音效
    public void PlayCoinAudio()
    {
        CoinAudio.Play();
    }
    //播放合成图鉴音效
    public void PlayCollectanAudio()
    {
        CollectanAudio.Play();
    }
    //播放播放合成时音效
    public void PlayMergerAudio()
    {
        MergerAudio.Play();
    }
    //播放创造新顶级音效
    public void PlayNewTopAudio()
    {
        NewTopAudio.Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
