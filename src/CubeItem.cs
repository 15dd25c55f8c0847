/*
 * Removes each cube five seconds after it is enabled, or on its third collision if that comes
 * first.
 */
using UnityEngine;

public class CubeItem : MonoBehaviour
{
    //碰撞的次数
    private int CollideCount;
    private int CollideNum = 2;

    void Awake()
    {
      
    }

    void OnEnable()
    {
        Destroy(gameObject, 5f);
        CollideCount = 0;
    }

    void OnCollisionEnter(Collision col)
    {
        // The first two collisions are only counted; the third destroys the cube.
        if (CollideCount < CollideNum)
        {
            CollideCount += 1;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
