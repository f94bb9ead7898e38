using UnityEngine;
using UnityEngine.UI;

public class ShowScroe : MonoBehaviour
{
    public int num;
   private  Text text;
  
    void  Start()
    {
        // The score starts at 0 each time the scene is loaded.
        num = 0;
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void  Update()
    {
        text.text =  num.ToString();
    }
}
