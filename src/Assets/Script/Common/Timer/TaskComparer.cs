/*
 * Orders tasks by getNextRunTime ascending, so the task due earliest sorts first.
 */
using System.Collections.Generic;

// 按下一次执行时间从早到晚排序
public class TaskComparer : IComparer<BaseTimeTask> {
  public int Compare(BaseTimeTask x, BaseTimeTask y) {
    return x.getNextRunTime().CompareTo(y.getNextRunTime());
  }
}
