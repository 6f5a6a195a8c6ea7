/*
 * On Start, scales this object to the screen size plus 200 pixels each way, at least 900 by 500;
 * 640x360 gives 900 by 560.
 */
using UnityEngine;


public class UIScreenFull : MonoBehaviour 
{
    
    void Start()
    {

        float tmpvalue = Screen.width + 200 ;
        float tmpvalue1 = Screen.height+200;
        if (tmpvalue < 900)
        {
            tmpvalue = 900;
        }
        if (tmpvalue1 < 500)
        {
            tmpvalue1 = 500;
        }
        gameObject.transform.localScale = new Vector3(tmpvalue, tmpvalue1, transform.localScale.z);

    }
    
    void Update()
    { 

    }
   
}
