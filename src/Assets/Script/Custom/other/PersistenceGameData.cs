/*
 * Loads game configuration tables from a SQLite database and answers lookups against them through
 * one lazily created shared instance. The first GetInstance call runs the constructor. It reads
 * the packaged database bytes from the resource manager, deletes any existing copy in the writable
 * resource directory, writes a fresh copy there and opens a connection to it. Each query method
 * builds a SELECT string, puts a platform-dependent prefix on every table name, and maps the rows
 * into typed objects through getDataObject. Single-row lookups return the first mapped row, or
 * null when nothing matches. List lookups return the mapped list unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏数据的持久化
/// </summary>
public class PersistenceGameData
{
    /// <summary>
    /// 词典(单例)-数据持久化
    /// </summary>
    private static PersistenceGameData m_instance;

    /// <summary>
    /// 连接数据库
    /// </summary>
    private TaltaNex.Database.JR_SQLiteConnection m_connection;

    /// <summary>
    /// 构造函数，进入游戏的时候调用, 根据编译后的数据重新创建数据库
    /// </summary>
    private PersistenceGameData()
    {
        // Each new instance re-copies the database file and opens a fresh connection, so a
        // GetInstance call after destroy starts from the packaged data again. m_connection is set
        // only once this call returns.
        GetNewDBBaseAndOpenDb();
    }

    /// <summary>
    /// 获取数据库的前缀
    /// </summary>
    /// <returns></returns>
    private string GetPrefixDBName()
    {
        // This uses the same platform test as GetBaseDbFileName, so prefixed table names are
        // always paired with base_ios.db. On the iOS player, macOS player and macOS editor, a
        // query for cap_plant reads ios_cap_plant.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            return "ios_";
        }
        else
        {
            // On every other platform table names are used as written, so cap_plant is queried
            // directly.
            return string.Empty;
        }
    }

    /// <summary>
    /// 获取数据库名字
    /// </summary>
    /// <returns></returns>
    private string GetBaseDbFileName()
    {
        // The returned name does two jobs: it is the resource name read from the resource manager
        // and the file name written into the writable directory.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            return "base_ios.db";
        }
        else
        {
            return "base.db";
        }
    }

    /// <summary>
    /// 创建数据库
    /// </summary>
    private void GetNewDBBaseAndOpenDb()
    {
        // The whole packaged database is loaded as one byte block, and res_content is then handed
        // to CreateFile as the new file's content.
        TaltaNex.Beans.JR_ResData resData =
            TaltaNex.Resource.JR_ResourceManager.getInstance().getResourceByteFlow(GetBaseDbFileName());

        //解压到可读写目录
        Debug.Log("create new base.db");
        // The file name is joined by plain concatenation, so the path from GetTCardResPath has to
        // end with its own separator for the file to land inside that directory.
        string dstDBPath = GlobalConfig.GetInstance().GetTCardResPath() + GetBaseDbFileName();
        // Deleting any earlier copy first means every start rebuilds the database from the
        // packaged bytes. Anything written into the old file is lost.
        if (System.IO.File.Exists(dstDBPath))
        {
            System.IO.File.Delete(dstDBPath);
        }
        //数据文件创建
        FileUtil.GetInstance().CreateFile(dstDBPath, resData.res_content);

        // The connection is created only after the file exists at dstDBPath, because that is the
        // file it opens.
        m_connection = new TaltaNex.Database.JR_SQLiteConnection();
        m_connection.openByDefaultPwd(dstDBPath);
    }

    /// <summary>
    /// 销毁连接资源
    /// </summary>
    ~PersistenceGameData()
    {
        // This runs only when the garbage collector finalizes the instance, for example after
        // destroy has dropped the static reference and nothing else holds it. That is the only
        // place the connection is closed.
        if (m_connection != null)
        {
            m_connection.close();
            m_connection = null;
        }
    }

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static PersistenceGameData GetInstance()
    {
        // The first call creates the instance, which copies the database and opens the connection.
        // Later calls return the same object until destroy clears it.
        if (m_instance == null)
        {
            m_instance = new PersistenceGameData();
        }
        return m_instance;
    }

    /// <summary>
    /// 销毁实例
    /// </summary>
    public static void destroy()
    {
        // Does nothing when no instance has been created yet.
        if (m_instance == null)
        {
            return;
        }
        Debug.Log("PersistenceGameData destroy");
        // Only the static reference is cleared. The old connection stays open until its finalizer
        // runs, and the next GetInstance builds a new instance that recreates the database file.
        m_instance = null;
    }

    /// <summary>
    /// 获取副本组列表
    /// </summary>
    /// <returns></returns>
    public List<cap_instance_group> GetInstanceGroupList()
    {
        // string.Format gets no arguments here, so the built text is used as is. Groups come back
        // ordered by group_id ascending.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_instance_group order by group_id asc");
        return m_connection.getDataObject<cap_instance_group>(sqliteCmd);
    }

    /// <summary>
    /// 获取对应副本组的副本列表
    /// </summary>
    /// <param name="groupId"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public List<cap_instance> GetInstanceListByGroupId(int groupId, int mode)
    {
        // Joins groups, instances and the mapping table. An instance is returned when a mapping
        // row links it to groupId and its own mode equals mode. For example, groupId 3 and mode 1
        // give every mapped instance of group 3 in mode 1. Only t2 columns are selected, so each
        // row maps cleanly to cap_instance, ordered by instance_id.
        string sqliteCmd = string.Format("select t2.* from " + GetPrefixDBName() + "cap_instance_group t1," + GetPrefixDBName() + "cap_instance t2, " + GetPrefixDBName() + "cap_instance_group_mapping t3 where t1.group_id = t3.group_id and t2.instance_id = t3.instance_id and t1.group_id= {0} and t2.mode = {1} order by t2.instance_id asc", groupId, mode);
        return m_connection.getDataObject<cap_instance>(sqliteCmd);
    }

    /// <summary>
    /// 根据副本id获取对应的关卡信息
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public List<cap_instance_stage> GetStageListByInstanceIdAndMode(int instanceId, int mode)
    {
        // Stages are filtered by both instance and mode and ordered by stage_id, so callers get
        // them in stage order.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_instance_stage where instance_id = {0} and mode = {1} order by stage_id asc", instanceId, mode);
        return m_connection.getDataObject<cap_instance_stage>(sqliteCmd);
    }

    /// <summary>
    /// 获取副本组信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public cap_instance_group GetInstanceGroupInfo(int id)
    {
        // This stays null when no row matches, so callers have to handle a missing group.
        cap_instance_group instanceGroup = null;
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_instance_group where group_id = {0}", id);
        List<cap_instance_group> list = m_connection.getDataObject<cap_instance_group>(sqliteCmd);
        // If several rows share a group_id, only the first row SQLite returns is kept. No ORDER BY
        // fixes which one that is.
        if (list.Count > 0)
        {
            instanceGroup = list[0];
        }

        return instanceGroup;
    }

    /// <summary>
    /// 获取副本信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public cap_instance GetInstanceInfo(int id, int mode)
    {
        cap_instance info = null;
        // Both id and mode must match, so the same instance_id in another mode is a different row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_instance where instance_id = {0} and mode = {1}", id, mode);
        List<cap_instance> list = m_connection.getDataObject<cap_instance>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }

        return info;
    }

    /// <summary>
    /// 获取副本关卡信息
    /// </summary>
    /// <param name="instance_id"></param>
    /// <param name="stage_id"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public cap_instance_stage GetStageInfo(int instance_id, int stage_id, int mode)
    {
        cap_instance_stage info = null;
        // A stage is identified by the three values together. A matching stage_id under another
        // instance or mode is not returned.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_instance_stage where instance_id = {0} and stage_id = {1} and mode = {2}", instance_id, stage_id, mode);
        List<cap_instance_stage> list = m_connection.getDataObject<cap_instance_stage>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }

        return info;
    }

    /// <summary>
    /// 根据材料id获取材料
    /// </summary>
    /// <param name="materialId"></param>
    /// <returns></returns>
    public cap_material GetMaterialById(int materialId)
    {
        cap_material material = null;
        // Returns null when no cap_material row has this material_id.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_material where material_id={0}", materialId);
        List<cap_material> list = m_connection.getDataObject<cap_material>(sqliteCmd);
        if (list.Count > 0)
        {
            material = list[0];
        }

        return material;
    }

    /// <summary>
    /// 根据魔法id获取魔法
    /// </summary>
    /// 
    public cap_magic GetMagicById(int magicId)
    {
        cap_magic magic = null;
        // Returns null when no magic row has this magic_id. Duplicate ids yield the first row
        // returned.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_magic where magic_id={0}", magicId);
        List<cap_magic> list = m_connection.getDataObject<cap_magic>(sqliteCmd);
        if (list.Count > 0)
        {
            magic = list[0];
        }

        return magic;
    }

    /// <summary>
    /// 根据植物id获取植物 
    /// </summary>
    /// <param name="plant_id"></param>
    /// <returns></returns>
    public cap_plant GetPlantById(int plant_id)
    {
        cap_plant plant = null;
        // Returns null when no plant row has this plant_id.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant where plant_id={0}", plant_id);
        List<cap_plant> list = m_connection.getDataObject<cap_plant>(sqliteCmd);
        if (list.Count > 0)
        {
            plant = list[0];
        }

        return plant;
    }

    public List<cap_plant> GetAllPlantList()
    {
        // Ordered by SQLite's rowid, which follows the stored row order and not plant_id.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant order by rowid asc");
        return m_connection.getDataObject<cap_plant>(sqliteCmd);
    }

    public cap_plant_evolution getPlantEvolutionInfoById(int plant_id)
    {
        cap_plant_evolution dataInfo = null;
        // Matches on src_plant_id, not on the evolution row's own id. Only the first matching row
        // is kept, and null is returned when there is none.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_evolution where src_plant_id={0}", plant_id);
        List<cap_plant_evolution> list = m_connection.getDataObject<cap_plant_evolution>(sqliteCmd);
        if (list.Count > 0)
        {
            dataInfo = list[0];
        }

        return dataInfo;
    }

    public List<cap_plant_evolution_cost> getPlantEvolutionCostListById(int plant_evolution_id)
    {
        // Takes an evolution row's id, not a plant id, and returns every cost row for it. No ORDER
        // BY is applied.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_evolution_cost where plant_evolution_id={0}", plant_evolution_id);
        return m_connection.getDataObject<cap_plant_evolution_cost>(sqliteCmd);
    }

    public List<cap_plant_skill> getPlantSkillByFamilyAndNature(int family, int skill_nature)
    {
        // Ordered by pos, so the skills for one family and nature come back in position order.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill where family={0} and skill_nature={1} order by pos asc", family, skill_nature);
        return m_connection.getDataObject<cap_plant_skill>(sqliteCmd);
    }

    public List<cap_plant> getPlantListByFamilyId(int familyId)
    {
        // Every plant of the family is returned with no ordering, and the list is empty for an
        // unknown family.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant where family={0}", familyId);
        return m_connection.getDataObject<cap_plant>(sqliteCmd);
    }

    public List<cap_plant_skill> getAllPlantSkillList()
    {
        // Returns the whole skill table with no filter or ordering.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill");
        return m_connection.getDataObject<cap_plant_skill>(sqliteCmd);
    }

    public List<cap_plant_skill> getPlantSkillByFamily(int family)
    {
        // Same table as getPlantSkillByFamilyAndNature, but without the nature filter or the pos
        // ordering.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill where family={0}", family);
        return m_connection.getDataObject<cap_plant_skill>(sqliteCmd);
    }
    public cap_plant_skill getPlantSkillById(int skill_id)
    {
        cap_plant_skill skillInfo = null;
        // Returns null when no skill row has this skill_id.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill where skill_id={0}", skill_id);
        List<cap_plant_skill> list = m_connection.getDataObject<cap_plant_skill>(sqliteCmd);
        if (list.Count > 0)
        {
            skillInfo = list[0];
        }
        return skillInfo;
    }

    public List<cap_plant_skill_study> getPlantSkillStudyListByLevelId(int level)
    {
        // Runs the same query as getPlantSkillStudyListByLevel. Both return every study row at the
        // given skill_level.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill_study where skill_level={0}", level);
        return m_connection.getDataObject<cap_plant_skill_study>(sqliteCmd);
    }

    public cap_plant_skill_study getPlantSkillStudyById(int skill_id, int skill_level)
    {
        cap_plant_skill_study studyInfo = null;
        // A study row is keyed by the skill and level together. For example, skill 10 at level 2
        // returns only that pair's row, or null.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill_study where skill_id= {0} and skill_level={1}", skill_id, skill_level);
        List<cap_plant_skill_study> list = m_connection.getDataObject<cap_plant_skill_study>(sqliteCmd);
        if (list.Count > 0)
        {
            studyInfo = list[0];
        }
        return studyInfo;
    }

    public List<cap_plant_skill_study> getPlantSkillStudyListByLevel(int skill_level)
    {
        // Same query text as getPlantSkillStudyListByLevelId.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_plant_skill_study where skill_level={0}", skill_level);
        return m_connection.getDataObject<cap_plant_skill_study>(sqliteCmd);
    }

    public const_buy_event getBuyEventById(int event_id)
    {
        const_buy_event eventInfo = null;
        // Matched on the id column. Null is returned when there is no such event.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_buy_event where id={0}", event_id);
        List<const_buy_event> list = m_connection.getDataObject<const_buy_event>(sqliteCmd);
        if (list.Count > 0)
        {
            eventInfo = list[0];
        }
        return eventInfo;
    }

    public const_plant_max_value getPlantMaxValueById(int plantid)
    {
        const_plant_max_value info = null;
        // Returns null when the plant has no max-value row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_plant_max_value where plant_id={0}", plantid);
        List<const_plant_max_value> list = m_connection.getDataObject<const_plant_max_value>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public const_task GetTaskById(int task_id)
    {
        const_task taskInfo = null;
        // Matched on task_id. Duplicates yield the first row returned.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_task where task_id={0}", task_id);
        List<const_task> list = m_connection.getDataObject<const_task>(sqliteCmd);
        if (list.Count > 0)
        {
            taskInfo = list[0];
        }
        return taskInfo;
    }

    // 获取对应副本id和关卡id的任务
    public const_task getTaskByInstanceAndStageId(int instanceId, int stageId, int talkType)
    {
        const_task taskInfo = null;

        // Instance, stage and talk_type must all match. For example, 2, 5 and 1 yields the first
        // such task row, or null.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_task where instance_id={0} and stage_id={1} and talk_type={2}", instanceId, stageId, talkType);
        List<const_task> list = m_connection.getDataObject<const_task>(sqliteCmd);
        if (list.Count > 0)
        {
            taskInfo = list[0];
        }
        return taskInfo;
    }

    public cap_gold_ore_level getGoldOreLevel(int level)
    {
        cap_gold_ore_level goldInfo = null;

        // Returns null for a level with no row in the table.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_gold_ore_level where level={0}", level);
        List<cap_gold_ore_level> list = m_connection.getDataObject<cap_gold_ore_level>(sqliteCmd);
        if (list.Count > 0)
        {
            goldInfo = list[0];
        }
        return goldInfo;
    }

    public List<const_evolution_roadmap> getPlantEvalRoadmap(int plant_id)
    {
        // The subquery finds the roadmap_id of plant_id's row, and the outer query returns every
        // row of that roadmap ordered by roadmap_index. If plant_id has no row, the subquery
        // yields NULL and the list is empty. If several rows hold plant_id, SQLite uses the first
        // value the subquery returns.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_evolution_roadmap where roadmap_id = (select roadmap_id from " + GetPrefixDBName() + "const_evolution_roadmap where plant_id={0}) order by roadmap_index asc", plant_id);
        return m_connection.getDataObject<const_evolution_roadmap>(sqliteCmd);
    }

    public List<cap_guide> getGuideList()
    {
        // Returns the whole guide table in stored order.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_guide ");
        return m_connection.getDataObject<cap_guide>(sqliteCmd);
    }

    public List<const_guide> getGuildByGuildIdAndStep(int guildId, int step, int isBeginFromMain)
    {
        // All three columns must match, and isBeginFromMain is compared as an int against
        // iIsBeginFromMain.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_guide where guide_id={0} and step={1} and iIsBeginFromMain={2}", guildId, step, isBeginFromMain);
        return m_connection.getDataObject<const_guide>(sqliteCmd);
    }

    public List<const_guide_dialog> getDialogInfoByDialogId(int dialogId)
    {
        // Returns every row for the dialog with no ordering, unlike getDialogContentByDialogId,
        // which orders by step.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_guide_dialog where dialog_id={0}", dialogId);
        return m_connection.getDataObject<const_guide_dialog>(sqliteCmd);
    }

    public const_guide_step getGuideStepInfoByGuideStepId(int guideStepId)
    {
        const_guide_step info = null;

        // Returns null when guideStepId has no row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_guide_step where guideStepId={0}", guideStepId);
        List<const_guide_step> list = m_connection.getDataObject<const_guide_step>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public const_guide_select getSelectGuideInfo(int modelId)
    {
        const_guide_select item = null;
        // modelId is matched against the guideSelectId column.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_guide_select where guideSelectId={0}", modelId);
        List<const_guide_select> list = m_connection.getDataObject<const_guide_select>(sqliteCmd);
        if (list.Count > 0)
        {
            item = list[0];
        }
        return item;
    }

    public const_guide_model getModelGuideStepInfoByGuideStepId(int modelGuideId)
    {
        const_guide_model info = null;

        // Matched on modelGuideId in the model table. Null is returned when absent.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_guide_model where modelGuideId={0}", modelGuideId);
        List<const_guide_model> list = m_connection.getDataObject<const_guide_model>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public const_function_limit getLimitInfoByFunctionId(int id)
    {
        const_function_limit info = null;
        // Keyed by function_id. Null means the function has no limit row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_function_limit where function_id={0}", id);
        List<const_function_limit> list = m_connection.getDataObject<const_function_limit>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public List<const_tip_content> getFunctionTips()
    {
        // Tips come back ordered by tip_id ascending.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_tip_content order by tip_id asc");
        return m_connection.getDataObject<const_tip_content>(sqliteCmd);
    }

    public cap_family_desc GetFamilyDescByFamilyId(int familyId)
    {
        cap_family_desc info = null;
        // Returns null when the family has no description row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_family_desc where family_id={0}", familyId);
        List<cap_family_desc> list = m_connection.getDataObject<cap_family_desc>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public cap_const_skill_affect getSkillAffect(int skillId, int skillLevel)
    {
        cap_const_skill_affect info = null;
        // Skill and level must both match. A skill with no row at that level gives null.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_const_skill_affect where skill_id = {0} and skill_level = {1}", skillId, skillLevel);
        List<cap_const_skill_affect> list = m_connection.getDataObject<cap_const_skill_affect>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public const_evolution_level getLevelInfoByProcess(int plantProcess)
    {
        const_evolution_level info = null;
        // Finds the level row whose process equals plantProcess exactly. Values between rows
        // return null.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_evolution_level where process = {0}", plantProcess);
        List<const_evolution_level> list = m_connection.getDataObject<const_evolution_level>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public const_battledemo_dialog getBattleDemoDialogByPhaseAndRound(int phase, int round)
    {
        const_battledemo_dialog info = null;
        // Phase and round must both match. For example, phase 1 and round 3 returns the first row
        // for that pair.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_battledemo_dialog where appear_phase = {0} and appear_round={1}", phase, round);
        List<const_battledemo_dialog> list = m_connection.getDataObject<const_battledemo_dialog>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public List<const_dialog_content> getDialogContentByDialogId(int dialogId)
    {
        // Ordered by dialog_step, so lines come back in the order they are shown.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_dialog_content where dialog_id = {0} order by dialog_step asc", dialogId);
        return m_connection.getDataObject<const_dialog_content>(sqliteCmd);
    }

    public List<cap_repository_unlock> getMaterialWarehouseCost(int beginIndex, int endIndex)
    {
        // Both bounds are inclusive and repo_type is fixed at 3. For example, beginIndex 1 and
        // endIndex 4 returns grid positions 1 through 4, and a begin greater than the end returns
        // an empty list.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_repository_unlock where grid_pos>={0} and grid_pos<={1} and repo_type=3", beginIndex, endIndex);
        return m_connection.getDataObject<cap_repository_unlock>(sqliteCmd);
    }

    public List<cap_repository_unlock> getItemWarehouseCost(int beginIndex, int endIndex)
    {
        // Same inclusive range rule as getMaterialWarehouseCost, but with repo_type fixed at 2.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_repository_unlock where grid_pos>={0} and grid_pos<={1} and repo_type=2", beginIndex, endIndex);
        return m_connection.getDataObject<cap_repository_unlock>(sqliteCmd);
    }

    public const_vip_level_charge getVipLevelChargeInfo(int vipLevel)
    {
        const_vip_level_charge info = null;
        // Returns null for a VIP level with no charge row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_vip_level_charge where vip_level = {0}", vipLevel);
        List<const_vip_level_charge> list = m_connection.getDataObject<const_vip_level_charge>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public const_award_info getAwardInfo(int awardId)
    {
        const_award_info info = null;
        // Returns null when award_id has no row.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_award_info where award_id = {0}", awardId);
        List<const_award_info> list = m_connection.getDataObject<const_award_info>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public List<cap_plant_partner_info> GetPlantPartnerList(int plantId)
    {
        // Joins partner info with the plant-to-partner table and returns each partner linked to
        // plantId. Duplicate link rows for the same partner produce duplicate entries.
        string sqliteCmd = string.Format("select t1.* from " + GetPrefixDBName() + "cap_plant_partner_info t1," + GetPrefixDBName() + "const_evo_plant_partner t2 where t1.partner_id = t2.partner_id and t2.plant_id = {0}", plantId);
        return m_connection.getDataObject<cap_plant_partner_info>(sqliteCmd);
    }

    public const_property_limit GetPropertyLimitInfoByType(int type)
    {
        const_property_limit info = null;
        // The type argument is compared with the property_id column.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "const_property_limit where property_id = {0}", type);
        List<const_property_limit> list = m_connection.getDataObject<const_property_limit>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public cap_property_array_lv_info GetPropertyArrayLvInfo(int type, int level)
    {
        cap_property_array_lv_info info = null;
        // Array type and level must both match. Null is returned when the pair is absent.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_property_array_lv_info where array_type = {0} and array_level = {1}", type, level);
        List<cap_property_array_lv_info> list = m_connection.getDataObject<cap_property_array_lv_info>(sqliteCmd);
        if (list.Count > 0)
        {
            info = list[0];
        }
        return info;
    }

    public cap_gemstone_property GetGemAddedProperty(int gemId, int gemLevel)
    {
        cap_gemstone_property nature = null;
        // Gem and level must both match. For example, gem 5 at level 3 gives that row, or null.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_gemstone_property where gem_id = {0} and gem_level={1}", gemId, gemLevel);
        List<cap_gemstone_property> list = m_connection.getDataObject<cap_gemstone_property>(sqliteCmd);
        if (list.Count > 0)
        {
            nature = list[0];
        }
        return nature;
    }

    public cap_gemstone GetGemStoneInfo(int gemId)
    {
        cap_gemstone nature = null;
        // Returns the gem's base row, or null for an unknown gem_id.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_gemstone where gem_id = {0}", gemId);
        List<cap_gemstone> list = m_connection.getDataObject<cap_gemstone>(sqliteCmd);
        if (list.Count > 0)
        {
            nature = list[0];
        }
        return nature;
    }

    public List<cap_original_gem> GetCutGemInfoList()
    {
        // Ordered by original_gem_type ascending.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_original_gem order by original_gem_type asc");
        return m_connection.getDataObject<cap_original_gem>(sqliteCmd);
    }

    public List<cap_gemstone_grid_open> GetGemSlotOpenInfoList()
    {
        // Slot rows come back ordered by grid_id ascending.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_gemstone_grid_open order by grid_id asc");
        return m_connection.getDataObject<cap_gemstone_grid_open>(sqliteCmd);
    }

    public List<cap_material_achieve_type> GetMaterialAchieveList()
    {
        // Ordered by material_id, so all rows for one material are grouped together.
        string sqliteCmd = string.Format("select * from " + GetPrefixDBName() + "cap_material_achieve_type order by material_id asc");
        return m_connection.getDataObject<cap_material_achieve_type>(sqliteCmd);
    }
}
