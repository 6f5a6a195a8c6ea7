/*
 * Lights the first starNum star sprites and dims the rest, so 2 stars on a row of 3 lights two of
 * them.
 */
using UnityEngine;

public class UIStageStarShow : MonoBehaviour {
    public UISprite[] m_starList;

    public void ShowStar(int starNum) {
        for (int i = 0; i < m_starList.Length; i++) {
            if (i < starNum) {
                m_starList[i].spriteName = "Level_Star_2";
            } else {
                m_starList[i].spriteName = "Level_Star_1";
            }
        }
    }
}
