/*
 * Fills one rank row; damage is a fraction shown as a percent, so 0.5 gives "50.00%".
 */
using UnityEngine;

public class WorldBossRankItem : MonoBehaviour {

  public UILabel m_rank;

  public UILabel m_name;

  public UILabel m_percent;

  public void SetInfo(int rank, string name, float damage, int total) {
    m_percent.text = string.Format("{0:F2}", damage * 100) + "%";

    m_name.text = name;

    m_rank.text = string.Empty + rank;
  }
}
