/*
 * Holds the result of one fight in a singleton that is created on first use, and replays it step
 * by step. setPKInfo must run first. It stores the PKInfo and puts the local player's side on the
 * left, or the attacker's side when the local player is not in the fight. It also keys each side's
 * NPC data by position and resets the round and action cursors to -1. The scene registers one
 * BattleNPC per position, then drives nextRound and nextAction in nested loops and reads each step
 * through getCurrectAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleProcess {

    public delegate void DEL_OnRoundChange( int round );
    /// <summary>
    /// Raised only from nextRound, with the round counted from 1, so the first round is reported as
    /// 1.
    /// </summary>
    public event DEL_OnRoundChange m_onRoundChange;


    private static BattleProcess m_Instance;


    /**
     * PkAdvanceNumInfo
     */
    private List<PkAdvanceNumInfo> m_leftAdvanceNumInfoList = new List<PkAdvanceNumInfo>();
    /// <summary>
    /// Returns the list object itself. setPKInfo replaces it with the caller's list for whichever
    /// side ends up on the left.
    /// </summary>
    public List<PkAdvanceNumInfo> getLeftAdvanceNumInfoList(){
        return m_leftAdvanceNumInfoList;
    }

    private List<PkAdvanceNumInfo> m_rightAdvanceNumInfoList = new List<PkAdvanceNumInfo>();

    public List<PkAdvanceNumInfo> getRightAdvanceNumInfoList(){
        return m_rightAdvanceNumInfoList;
    }

    private PlayerInfo m_LeftPlayer;

    private BattleProcess(){}

    /// <summary>
    /// The same instance persists until destroy clears it, so data from one battle stays until the
    /// next setPKInfo replaces it.
    /// </summary>
    public static BattleProcess getInstance() {
        if (m_Instance == null) {
            m_Instance = new BattleProcess ();
        }
        return m_Instance;
    }

    public static void destroy() {
        if (m_Instance == null) {
            return;
        }
        m_Instance = null;
    }

    /// <summary>
    /// When the local player is the attacker or the resister, only their own id gives true.
    /// Otherwise the viewer is a spectator: any nonzero id gives true and 0 gives false.
    /// </summary>
    public bool isMySelf( int playerId ){
        if( (m_Pkinfo.resisterPlayerInfo.playerInfoId == UserData.GetInstance().GetPlayerInfoId())
         || (m_Pkinfo.attackerPlayerInfo.playerInfoId == UserData.GetInstance().GetPlayerInfoId() ) ){
            if( playerId == UserData.GetInstance().GetPlayerInfoId() ){
                return true;
            }
             return false;
        }
        else{
            //玩家是观众
            if( playerId == 0 ){//PVE
                 return false;
            }
             else{//PVP
                 return true;
            }
        }
    }

    private BattleConfig.BattleType m_BattleType;
    /// <summary>
    /// Read by the battle scene to keep the skip button hidden for every round.
    /// </summary>
    private bool m_HideSkip;
    public void setBattleType( BattleConfig.BattleType type ){
        m_BattleType = type;
    }

    public void setHideSkipBattle(bool hide) {
        m_HideSkip = hide;
    }

    public bool isHideSkipBattle() {
        return m_HideSkip;
    }

    private PKInfo m_Pkinfo;
    private Dictionary<int, NPCInfo> m_LeftPlantsInfo = new Dictionary<int, NPCInfo>();
    private Dictionary<int, NPCInfo> m_RightPlantsInfo = new Dictionary<int, NPCInfo>();


    /// <summary>
    /// Dictionary.Add throws if two NPCs on one side share an npcPos. The BattleNPC maps are
    /// cleared here but refilled only through addLeftBattleNpc and addRightBattleNpc, so they stay
    /// empty until the scene has loaded its models.
    /// </summary>
    public void setPKInfo( PKInfo pkinfo, List<PkAdvanceNumInfo> attackerPkAdvanceNumInfoList, List<PkAdvanceNumInfo> resisterPkAdvanceNumInfoList ) {
        m_RightPlants.Clear();
        m_LeftPlants.Clear();
        m_LeftPlantsInfo.Clear ();
        m_RightPlantsInfo.Clear ();
        // Both cursors start at -1, so the first nextRound moves to round 0 and the first
        // nextAction to action 0.
        m_CurrectAction = -1;
        m_CurrectRound = -1;
        m_Pkinfo = pkinfo;

        // The resister goes left only when that is the local player. In every other case, a
        // spectator included, the attacker goes left, and the advance lists and NPC maps swap to
        // match.
        if (pkinfo.resisterPlayerInfo.playerInfoId == UserData.GetInstance().GetPlayerInfoId()) {
            m_LeftPlayer = pkinfo.resisterPlayerInfo;

            m_leftAdvanceNumInfoList = resisterPkAdvanceNumInfoList;
            m_rightAdvanceNumInfoList = attackerPkAdvanceNumInfoList;

            foreach (NPCInfo npcinfo in pkinfo.resisterNpcInfoList) {
                m_LeftPlantsInfo.Add ((int)npcinfo.npcPos, npcinfo);
            }
            foreach (NPCInfo npcinfo in pkinfo.attackerNpcInfoList) {
                m_RightPlantsInfo.Add ((int)npcinfo.npcPos, npcinfo);
            }
        } else {
            m_LeftPlayer = pkinfo.attackerPlayerInfo;

            m_leftAdvanceNumInfoList = attackerPkAdvanceNumInfoList;
            m_rightAdvanceNumInfoList = resisterPkAdvanceNumInfoList;

            foreach (NPCInfo npcinfo in pkinfo.attackerNpcInfoList) {
                m_LeftPlantsInfo.Add ((int)npcinfo.npcPos, npcinfo);
            }
            foreach (NPCInfo npcinfo in pkinfo.resisterNpcInfoList) {
                m_RightPlantsInfo.Add ((int)npcinfo.npcPos, npcinfo);
            }
        }
    }

    public int getBackGroundId() {

        return m_Pkinfo.backGround;
    }

    /// <summary>
    /// Compares against the left player fixed in setPKInfo. Any id that does not match, an unknown
    /// one included, counts as the right side.
    /// </summary>
    public bool isLeftPlayer( int playerInfoId ){
        if (m_LeftPlayer.playerInfoId == playerInfoId) {
            return true;
        }
        return false;
    }
        
    /// <summary>
    /// Returns a live view of the dictionary values, so it reflects any later setPKInfo call.
    /// </summary>
    public ICollection<NPCInfo> getLeftNpcInfoList() {
        return m_LeftPlantsInfo.Values;
    }
    public ICollection<NPCInfo> getRightNpcInfoList() {
        return m_RightPlantsInfo.Values;
    }
    /// <summary>
    /// The indexer throws KeyNotFoundException when no NPC stands at pos.
    /// </summary>
    public NPCInfo getLeftNpcInfo( int pos ) {
        return m_LeftPlantsInfo[pos];
    }
    public NPCInfo getRightNpcInfo( int pos ) {
        return m_RightPlantsInfo[pos];
    }
    public NPCInfo getNpcInfo( int playerInfoId, int pos ){
        if (isLeftPlayer (playerInfoId)) {
            return getLeftNpcInfo (pos);
        }
        return getRightNpcInfo (pos);
    }

    private int m_CurrectRound;
    private int m_CurrectAction;

    /// <summary>
    /// Only a pkEqual value of exactly 1 counts as a draw.
    /// </summary>
    public bool isDrawGame(){
        if (m_Pkinfo.pkEqual == 1) {
            return true;
        }
        return false;
    }

    public int getWinnerId(){
        return m_Pkinfo.winPlayerInfoId;
    }

    public int getStarLevel(){
        return m_Pkinfo.starLevel;
    }

    /// <summary>
    /// Both deltas are the attacker's values, whichever side the local player is on.
    /// </summary>
    public int getDeltaMoney() {
        return m_Pkinfo.attackerPlayerNBDelta;
    }

    public int getDeltaHonorPoint() {
        return m_Pkinfo.attackerPlayerHonorPointDelta;
    }
    /// <summary>
    /// Example: with three rounds the cursor goes -1, 0, 1, 2 over three calls that return true,
    /// and the fourth call returns false. Each new round rewinds the action cursor to -1. Any
    /// exception, such as from a missing PKInfo or round list, is logged and returned as false,
    /// which ends the replay loop.
    /// </summary>
    public bool nextRound(){
        try{
            if (m_CurrectRound < (m_Pkinfo.roundInfoList.Count - 1) ) {
                m_CurrectAction = -1;
                m_CurrectRound++;
                if (m_onRoundChange != null) {
                    m_onRoundChange (m_CurrectRound + 1);
                }
                return true;
            }
        }catch(Exception e){
            if( e != null ){
                Debug.LogError( "BattleHandle.nextRound fail:"+e.Message );
            }
        }
        return false;
    }

    public int getCurrectRoundIndex(){
        return m_CurrectRound;
    }

    /// <summary>
    /// Counts the actions of the current round. If called before any nextRound, index -1 throws
    /// inside the try block and the call returns false.
    /// </summary>
    public bool nextAction(){
        try{
            if (m_CurrectAction < (m_Pkinfo.roundInfoList[m_CurrectRound].battleInfoList.Count-1)) {
                m_CurrectAction++;
                return true;
            }
        }
        catch(Exception e){
            if( e != null ){
                Debug.LogError( "BattleHandle.nextAction fail:"+e.Message );
            }
        }
        return false;
    }

    /// <summary>
    /// Has no bounds check, so it is valid only after nextAction has returned true for the current
    /// round.
    /// </summary>
    public BattleInfo getCurrectAction(){
        return m_Pkinfo.roundInfoList [m_CurrectRound].battleInfoList[m_CurrectAction];
    }

    private Dictionary<int, BattleNPC> m_LeftPlants = new Dictionary<int, BattleNPC>();
    private Dictionary<int, BattleNPC> m_RightPlants = new Dictionary<int, BattleNPC>();
    public void addLeftBattleNpc( int pos, BattleNPC npc ){
        m_LeftPlants.Add (pos, npc);
    }

    public void addRightBattleNpc( int pos, BattleNPC npc ){
        m_RightPlants.Add (pos, npc);
    }

    /// <summary>
    /// Throws KeyNotFoundException if the scene never registered a BattleNPC for that position.
    /// </summary>
    public BattleNPC getBattleNpc( int playerInfoId, int pos ){
        if (playerInfoId == m_LeftPlayer.playerInfoId) {
            return m_LeftPlants[pos];
        }
        return m_RightPlants[pos];
    }

    public BattleConfig.BattleType getBattleType() {

        return m_BattleType;
    }


    /// <summary>
    /// Scans the list and returns the first entry with that skillId, or null when none matches.
    /// </summary>
    public SkillTarget getSkillTarget( int skillId ){
        foreach (SkillTarget info in m_Pkinfo.skillTargetList) {
            if( info.skillId == skillId ){
                return info;
            }
        }
        return null;
    }

}
