/*
 * Reveals result stars: all effects are hidden at Start, and showStar, run as a coroutine, lights
 * the first star entries one at a time with a pop.
 */
using UnityEngine;
using System.Collections;

public class SettleStar : MonoBehaviour {

    public UISprite[] Stars;
    public GameObject[] effectList;

    void Start()
    {
        foreach (GameObject go in effectList)
            go.SetActive(false);
    }

    /// <summary>
    /// star must not exceed the length of Stars or effectList. After a 0.5 s delay each star takes
    /// 0.7 s, so 3 stars finish at 2.6 s. Each star drops to 80%, tweens to 120% over 0.1 s, and
    /// then tweens back to its original size over 0.2 s.
    /// </summary>
    public IEnumerator showStar(int star)
    {
        yield return new WaitForSeconds(0.5f);
        for(int i=0;i<star;++i)
        {
            effectList[i].SetActive(true);
            Stars[i].spriteName = "Battle_Star_2";
            Vector3 oldScale = Stars[i].transform.localScale;
            Stars[i].transform.localScale = new Vector3(oldScale.x * 0.8f, oldScale.y * 0.8f, oldScale.z * 0.8f);
            iTween.ScaleTo(Stars[i].gameObject, new Vector3(1.2f*oldScale.x,1.2f*oldScale.y,1.2f*oldScale.z), 0.1F);
            yield return new WaitForSeconds(0.1f);
            iTween.ScaleTo(Stars[i].gameObject, new Vector3(1.0f * oldScale.x, 1.0f * oldScale.y, 1.0f * oldScale.z), 0.2F);
            yield return new WaitForSeconds(0.6f);
        }
    
    }

}
