/*
 * Floating number spawned by DesByTouch. It shows num, drifts toward a fixed point once SelfDes
 * runs, and adds num to the score when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleNumCtrl : MonoBehaviour
{
    public int num;
    private bool isAddingScroe = false;
    private Vector3 ScroePos = new Vector3(-7, 11, 0);

    private void Start()
    {
        GetComponentInChildren<Text>().text = num.ToString();
    }

    public void SelfDes()
    {
        Destroy(gameObject, 1.2f);
        isAddingScroe = true;
    }
    private void Update()
    {
        if (isAddingScroe)
        {
            transform.position = Vector3.Lerp(transform.position, ScroePos, 0.02f);
        }
    }
    private void OnDestroy()
    {
        GameTools.init().scoreNum.num += num;
    }

}
