/*
 * Daily task row that extends TaskItem with one star sprite per taskStar point, laid out in its
 * own grid.
 */
using UnityEngine;

public class TaskDailyItem : TaskItem {

    public UIGrid m_grid;
    
    public override void initTaskItem (TaskInfo info, int index, QuestTask manager) 
    {
        base.initTaskItem (info, index, manager);
        for (int i = 0; i < info.taskStar; i ++) {
            GameObject starSprite = new GameObject ();
            starSprite.layer = 8;
            UISprite sprite = starSprite.AddComponent<UISprite> ();
           
           sprite.transform.parent = m_grid.transform;
           
           // Scale is set after parenting so the 24 by 24 size is in the grid's local space.
           sprite.transform.localScale = new Vector3 (24, 24, 1);
           QuestTask questTask = NGUITools.FindInParents<QuestTask> (gameObject);
           sprite.atlas = questTask.m_TaskAltas;
           sprite.spriteName = "Star_BG_2";
        }
        
        m_grid.Reposition ();
        
    }
}
