/*
 * Lazily created singleton that caches the world boss detail and its challenge rank list. It also
 * holds a flag for whether the page must wait for a refresh when entered.
 */
using System.Collections.Generic;

public class WorldBossData {
  public static WorldBossData m_instance;

  private WorldBossDetailInfo m_bossDetailInfo;

  private List<WorldBossChallengeRank> m_rankList;

  private bool m_isNeedFlash; //是否进该页面的时候需要等刷新

  public static WorldBossData getInstance() {
    if (m_instance == null) {
      m_instance = new WorldBossData();
    }

    return m_instance;
  }

  public bool GetIsNeedFlash() {
    return m_isNeedFlash;
  }

  public void SetIsNeedFlash(bool f) {
    m_isNeedFlash = f;
  }

  //临时使用
  public void SetBossDetailInfo(WorldBossDetailInfo worldBossDetailInfo) {
    m_bossDetailInfo = worldBossDetailInfo;
  }

  public void SetBossDetailInfoAndRankList(WorldBossDetailInfo worldBossDetailInfo,
       List<WorldBossChallengeRank> rankList) {
    m_bossDetailInfo = worldBossDetailInfo;

    m_rankList = rankList;
  }

  public WorldBossDetailInfo GetBossDetailInfo() {
    return m_bossDetailInfo;
  }

  /// <summary>
  /// Null until SetBossDetailInfoAndRankList has stored a list.
  /// </summary>
  public List<WorldBossChallengeRank> GetRankList() {
    return m_rankList;
  }
}
