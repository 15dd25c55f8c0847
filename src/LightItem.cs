/*
 * Blinks a sprite from a coroutine in a 0.4 s cycle: off until the timer passes 0.2 s, then on
 * until it passes 0.4 s, then reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LightItem : MonoBehaviour
{
    UISprite uis;
    float twinkleTime;
    float aTime = 0.2f;

    // Use this for initialization
    void Start()
    {
        // A random start phase between 0 and 0.2 s keeps several lights from blinking in step.
        twinkleTime = UnityEngine.Random.Range(0, aTime);
        uis = transform.GetComponent<UISprite>();
        StartCoroutine("Twinkle");
    }

    IEnumerator Twinkle() { 
        while(true)
        {
            twinkleTime += Time.deltaTime;
            if (twinkleTime > aTime)
            {
                uis.enabled = true;
            }
            if (twinkleTime > aTime * 2)
            {
                twinkleTime = 0;
                uis.enabled = false;
            }
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
