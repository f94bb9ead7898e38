/*
 * When the player hits the wall that shows the right sum, this spawns a floating number, destroys
 * the whole wall group and sends the player dashing right.
 */
using UnityEngine;
using UnityEngine.UI;

public class DesByTouch : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        { 
            ShowFX();
            //销毁上三级父物体（整组墙壁）
            Destroy(transform.parent.parent.parent.gameObject);
            //让玩家直接冲向右方
            collision.gameObject.GetComponent<Movement>().dashPos = collision.transform.position + Vector3.right * 1.2f;
        }
    }
    private void ShowFX()
    {
        GameObject f = Instantiate(GameTools.init().hitfx, transform.position + Vector3.back, Quaternion.identity);
        // WallCTRL.TrueOne set this text to the sum, so the effect carries that score value.
        f.GetComponent<SimpleNumCtrl>().num = int.Parse(GetComponentInChildren<Text>().text);
    }
}
