/*
 * Sets up one wall group. Every wall gets a wrong nearby number, then one random wall shows the
 * sum, gets DesByTouch, and rightOne shows the problem. Each frame the group moves left at the
 * shared speed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WallCTRL : MonoBehaviour
{
    public static float speed=3f;

    public List<GameObject> walls;
    //数据
    public int a, b ,sum;
    //随机代表墙壁里是真的数字的wall
    private int randNum;
    //随机数
    private int tepNum;

    public GameObject rightOne;

    
    private void Start()
    {
        // Integer Range excludes its maximum, so a and b are 1 to 10 and sum is 2 to 20.
        a = Random.Range(1, 11);
        b = Random.Range(1, 11);
        sum = a + b;

        randNum = Random.Range(0, walls.Count);
        //这里应该不会成死循环（sum-5 sum+6）区间确保能随机到除sum外的数
        foreach (var item in walls)
        {
            do
            {
                // Picks from sum-5 to sum+5 and retries on sum; for example, sum 7 gives decoys 2
                // to 12 except 7.
                tepNum = Random.Range(sum - 5, sum + 6);
                item.GetComponentInChildren<Text>().text = tepNum.ToString();

            } while (tepNum == sum);
           
        }

        TrueOne(walls[randNum]);
    }
    //设置正确答案的wall
    private void TrueOne(GameObject g)
    {
        g.GetComponentInChildren<Text>().text = sum.ToString();
        //添加DesByTouch脚本
        g.AddComponent<DesByTouch>();
        //显示题目
        rightOne.GetComponentInChildren<Text>().text = a.ToString() + "+" + b.ToString();

    }
    //移动
    private void Update()
    {
        // Velocity is reapplied every frame, so slider changes to speed also reach walls already
        // moving.
        GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;

    }
}
