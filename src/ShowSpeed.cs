/*
 * Copies the slider value into this Text only when the shown integer differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowSpeed : MonoBehaviour
{
    public Slider wSpeed;
    private void Update()
    {
        if (System.Convert.ToInt32(GetComponent<Text>().text) != wSpeed.value)
        {

            GetComponent<Text>().text = wSpeed.value+"";
        }
    }
}
