using UnityEngine;
using System.Collections;

public class MainMenuTestAnimation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
      

    }
    
    void OnClick()
    {
        PlayOperation(this.gameObject);
    }
    void PlayOperation(GameObject item)
    {
    }

    IEnumerator delayShowNewWindow(GameObject item,float time)
    {
        yield return new WaitForSeconds(time);
        
     
       
    }
  
}
