/*
 * Acts as a trigger zone that ends the game. Walls entering it are removed. When the player
 * enters, the player and every Wall-tagged object are destroyed, and isEnd is set so GameCtrl
 * stops spawning. The end menu then replaces the pause button.
 */
using UnityEngine;

public class DeadCtrl : MonoBehaviour
{
    //结束菜单
    public GameObject endMeun;

    public GameObject[] walls;

    public bool isEnd;
    private void Start()
    {
        Application.targetFrameRate = 120;
        endMeun.SetActive(false) ;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Wall"))
        {
            Destroy(collision.gameObject);
        }

        if (collision.CompareTag("Player"))
        {
            Destroy(collision.gameObject);
            walls = GameObject.FindGameObjectsWithTag("Wall");
            foreach(GameObject g in walls)
            {
                Destroy(g);
            }
            isEnd = true;
            endMeun.SetActive(true);
            GameTools.init().puaseBtn.gameObject.SetActive(false);
        }
    }
}
