/*
 * A per-frame coroutine spawns a Cube prefab under UI Root every timeSize seconds. Each cube gets
 * a random x across the top and has its Rigidbody drag set from cubeDrag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeCtrl : MonoBehaviour
{

    [Range(1f, 100f)]
    public int cubeDrag = 1;
    [Range(1f, 10f)]
    public int timeSize = 10;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CreateCubeCtrl());
    }

    private void CreateCube()
    {
        CubeItem cube = GameObject.Instantiate(Resources.Load<CubeItem>("Cube"), GameObject.Find("UI Root").transform);
        // Integer Random.Range excludes the maximum, so x runs from -330 to 329.
        cube.transform.localPosition = new Vector3(Random.Range(-330, 330), 670, 0);
        cube.GetComponent<Rigidbody>().drag = cubeDrag;
    }

    //添加cube
    IEnumerator CreateCubeCtrl()
    {
        float timeCount = 0;
        while (true)
        {
            if (timeCount < timeSize)
            {
                timeCount += Time.deltaTime;
            }
            else
            {
                // Resetting to zero drops any overshoot, so each interval runs slightly over
                // timeSize.
                timeCount = 0;
                CreateCube();
            }


            yield return null;
        }
    }
}
