/// <summary>
/// Holds the game's player-facing Chinese text as public fields, grouped by screen: hero names and
/// descriptions, login, skills, gold mine, rankings, shop and bag, arena, mail, cave, VIP, events,
/// matches, battle log and chat. Other code reads the fields directly, and getString at the end
/// hands back whatever string it is given. Many messages are split into numbered fragments that
/// read as one sentence only when joined in order, with numbers or names placed between them. Some
/// fragments open a bracketed hex tag that the next fragment closes with [-]. The eight hero pairs
/// are constants, and every other entry is a static field that can be reassigned at runtime.
/// </summary>
public class StringInfo
{
    /// <summary>
    /// Each hero has a NAME and a DESC constant with the same number, 1 to 8, and each name puts a
    /// title before " - " and the personal name after it. Because these are const, the compiler
    /// copies their text into every assembly that references them. Editing one therefore means
    /// rebuilding those assemblies, and no runtime assignment can change it.
    /// </summary>
    public const string PLAYER_1_NAME = "游侠 - 阿拉贡";
    public const string PLAYER_1_DESC = "身背重剑，游走在原野间，惩善扬恶，妖妖们追随的偶像。";
    public const string PLAYER_2_NAME = "角斗士 - 托尔";
    public const string PLAYER_2_DESC = "身怀绝技，力大如牛，妖妖之间流传着许多他的故事。";
    public const string PLAYER_3_NAME = "神枪手 - 范海辛";
    public const string PLAYER_3_DESC = "腰间藏枪，百步传扬，战功无数，被妖妖们誉为神枪手。";
    public const string PLAYER_4_NAME = "魔导师 - 兰斯";
    public const string PLAYER_4_DESC = "修习强大的自然魔法， 冷静又有亲和力，与妖妖们相处十分融洽。";
    public const string PLAYER_5_NAME = "王女 - 安妮";
    public const string PLAYER_5_DESC = "稀有的白魔法继承者，常为妖妖们疗伤，外表可爱，内心坚毅。";
    public const string PLAYER_6_NAME = "格斗师 - 蕾欧娜";
    public const string PLAYER_6_DESC = "拳速如流星，坚强乐观，妖妖们传言，她的拳头快的看不见。";
    public const string PLAYER_7_NAME = "巡猎者 - 凯特琳";
    public const string PLAYER_7_DESC = "双枪女侠，美丽而迅捷，擅长拘捕坏蛋，一直受到妖妖们的爱戴。";
    public const string PLAYER_8_NAME = "召唤师 - 娜美";
    public const string PLAYER_8_DESC = "动作敏捷，身手矫健，适应各种环境，常与妖妖们为伍。";

    /// <summary>
    /// From here on, the entries are ordinary static fields that are read at runtime. Any
    /// assignment to one changes what every later read returns.
    /// </summary>
    public static string STR_INPUT_NICKNAME = "请输入您的游戏昵称.";
    /// <summary>
    /// The length limits exist only inside this text, and nothing in this class enforces them. If
    /// the allowed lengths change, this message and STR_PLANT_NAME_INVALID_TIP have to be edited by
    /// hand to match.
    /// </summary>
    public static string STR_NICKNAME_INVALID = "昵称长度应为英文字符3-8，简体中文字符2-4";
    public static string STR_BEGIN_GAME = "开始游戏";
    public static string STR_GET_AWARD_SUC = "领取奖励成功";
    /// <summary>
    /// The five-day figure is literal text and is not tied to any value in this class.
    /// </summary>
    public static string STR_CONTINUE_LOGIN_TIP = "保持连续登录5天以上，每天可以领取大量金币和钻石哦~";

    public static string STR_SKILL_STUDY_SUC = "技能学习成功.";
    public static string STR_SKILL_UPDATE_SUC = "技能升级成功.";
    public static string STR_SKILL_EQUIP_SUC = "技能装备成功.";
    public static string STR_INITIATIVE_SKILL = "主动技能";
    public static string STR_UNACTIVE_SKILL = "被动技能";
    /// <summary>
    /// The value opens its own tag and closes it with [-] in the same string, so it can be shown
    /// alone without relying on a neighbouring fragment.
    /// </summary>
    public static string STR_UPGRADE_SKILL_ARRIVE_MAX_LEVEL = "[ff0000]此技能已达最大等级[-]";
    public static string STR_STUDY_SKILL = "您可以学习此技能.";
    /// <summary>
    /// The \n is a real line break inside the string, so the message always spans two lines.
    /// </summary>
    public static string STR_NO_UNACTIVE_SKILL = "您还没有学习可装备的被动技能\n请到技能界面学习";
    public static string STR_NO_GEM = "您还没有宝石";

    /// <summary>
    /// These are two halves of one phrase: LIMIT_1 goes before a level number and LIMIT_2 after it.
    /// For example, LIMIT_1 + 10 + LIMIT_2 reads as "player level 10 can open".
    /// </summary>
    public static string GOLD_OPEN_FRIENDS_LEVEL_LIMIT_1 = "玩家等级";
    public static string GOLD_OPEN_FRIENDS_LEVEL_LIMIT_2 = "可开启";
    public static string STR_OPEN = "开启";
    
    /// <summary>
    /// Fragment 2 ends with an open tag and fragment 3 starts with [-], so the time placed between
    /// them sits inside that tag. Showing either piece alone leaves its tag unmatched.
    /// </summary>
    public static string STR_TAKE_INSTRUCTION_2 = "物品将于：[ff9900]";
    public static string STR_TAKE_INSTRUCTION_3 = "[-] 丢弃";

    /// <summary>
    /// Six pieces build one upgrade message: TIP_1 + old output + TIP_2 + new output + TIP_3 +
    /// TIP_4 + TIP_5 + diamond cost + TIP_6. With the values 100, 150 and 20, it reads as output
    /// rising from 100 to 150 gold, followed on a new line by the cost of 20 inside the tag that
    /// TIP_5 opens and TIP_6 closes.
    /// </summary>
    public static string STR_GOLD_UPDATE_TIP_1 = "产量将从";
    public static string STR_GOLD_UPDATE_TIP_2 = "金币提升至";
    public static string STR_GOLD_UPDATE_TIP_3 = "金币。";
    public static string STR_GOLD_UPDATE_TIP_4 = "\n升级需要:\n";
    public static string STR_GOLD_UPDATE_TIP_5 = "[08B9AD]【钻石】x";
    public static string STR_GOLD_UPDATE_TIP_6 = "[-]\n";
    /// <summary>
    /// Short button labels keep spaces between their characters. Those spaces are part of the
    /// value, so comparing against the unspaced word will not match.
    /// </summary>
    public static string STR_UPGRADE = "升  级";

    public static string STR_GOLD_UPDATE_NEED_PLAYER_LEVEL_1 = "升级需要玩家[08B9AD]等级";
    public static string STR_GOLD_UPDATE_NEED_PLAYER_LEVEL_2 = "[-]";

    public static string STR_GOLD_MAX_LEVEL = "金矿达到最大等级";

    /// <summary>
    /// NO_COIN_1 holds the same text as STR_GOLD_SPEED_INFO_1, but it is a separate field, so
    /// editing one leaves the other unchanged.
    /// </summary>
    public static string STR_GOLD_SPEED_INFO_NO_COIN_1 = "您确定用[08B9AD]【钻石】x";
    public static string STR_GOLD_SPEED_INFO_NO_COIN_2 = "[-],加速金矿吗？";
    
    /// <summary>
    /// Three prompts cover the speed-up cost mix. The NO_COIN pair names only diamonds, this
    /// three-piece set names diamonds and then gold, and the NO_DIAMOND pair names only gold. In
    /// each set, every amount goes between a fragment ending in an open tag and one starting with
    /// [-].
    /// </summary>
    public static string STR_GOLD_SPEED_INFO_1 = "您确定用[08B9AD]【钻石】x";
    public static string STR_GOLD_SPEED_INFO_2 = "[-],[08B9AD]【金币】x";
    public static string STR_GOLD_SPEED_INFO_3 = "[-]加速金矿吗？";
    public static string STR_GOLD_SPEED_INFO_NO_DIAMOND_1 = "您确定用[08B9AD]【金币】x";
	public static string STR_GOLD_SPEED_INFO_NO_DIAMOND_2 = "[-]加速金矿吗？";

    public static string STR_SPEED = "加  速";
    /// <summary>
    /// The value ends with "+", so the gold amount is appended directly after it with no space.
    /// </summary>
    public static string STR_GOLD_ADD = "金币+";
    

    public static string STR_TITLE_CAVE = "挑战排行";
    public static string STR_LOADMORE = "加载更多";
    public static string STR_RANK_TIP_1 = "本排行榜一小时更新一次!";
    public static string STR_NOT_RANKED = "未上榜";
    public static string STR_NO_RANK_INFO = "此排行榜无信息";
    public static string STR_NO_MORE_INFO = "无更多信息";

    public static string STR_ALERT_TITLE = "提  示";
    public static string STR_DIAMOND = "钻石";
    public static string STR_COIN = "金币";

    public static string STR_NET_ERR = "您的网络不稳定，请检查之后，重新连接!";
    public static string STR_CANCEL = "取  消";
    public static string STR_OK = "确  定";
    public static string STR_CONFIRM = "确  认";
    public static string STR_COMMON_CHARGE = "充  值";
    public static string STR_BACK = "返  回";
    /// <summary>
    /// This is the unit for ten thousand, so a number shown with it must already be divided by
    /// 10000. For example, 35000 becomes 3.5 followed by this character.
    /// </summary>
    public static string STR_TEN_THOUSAND = "万";
    public static string STR_DIAMOND_NOT_ENOUGH = "您所持有的钻石不足，是否立即充值？";

    public static string STR_ARRAY_CONFIRM = "出  战";
    public static string STR_RESET_SUC = "阵型重置成功";
    public static string STR_RESET_FAIL = "阵型重置失败";

    public static string STR_EXIT = "退  出";
    public static string STR_SAVE = "保  存";
    public static string STR_EXIT_ALERT_1 = "请选择宠物之后再退出";
    public static string STR_EXIT_ALERT_2 = "是否保存当前宠物阵型？";

    /// <summary>
    /// PLANT_ARRAY_1 + level + _2 + count + _3 reads, for example, "player level reaching 20 can
    /// field 3 pets". Fragments _1 and _2 each end with an open tag that the next fragment's [-]
    /// closes.
    /// </summary>
    public static string STR_PLANT_ARRAY_1 = "玩家等级达到[ffffff]";
    public static string STR_PLANT_ARRAY_2 = "[-]级，可出战[ffffff]";
    public static string STR_PLANT_ARRAY_3 = "[-]个宠物";
    /// <summary>
    /// The allowed pet count goes between the two pieces.
    /// </summary>
    public static string STR_PLANT_BATTLE_TEAM_NUM_ARRIVE_MAX_1 = "哎呀,你当前等级只能出战";
    public static string STR_PLANT_BATTLE_TEAM_NUM_ARRIVE_MAX_2 = "个宠物";

    public static string STR_GET_TASK_FAIL = "获取任务信息失败";
    public static string STR_NO_TASK = "当前暂无任务信息";

    public static string STR_SUBMIT_SUC = "任务提交成功";

    public static string STR_CAN_NOT_DO_TASK = "关卡无法挑战，请先打通前面的关卡";

    /// <summary>
    /// The level number goes between the two pieces, inside the tag that TIP_1 opens and TIP_2
    /// closes right after the level character.
    /// </summary>
    public static string STR_LEVELUP_TIP_1 = "恭喜你升级到[70ff07]";
    public static string STR_LEVELUP_TIP_2 = "级[-],\n再接再厉,拯救世界,非你莫属！";

    public static string STR_ERROR = "出错啦:(";

    public static string STR_RENAME_TITLE = "改名";
    /// <summary>
    /// The eight-character limit and the ten-diamond price exist only as text here, and this class
    /// supplies neither to any check.
    /// </summary>
    public static string STR_RENAME_CONTENT = "[FFFFFF]请输入您要修改的宠物名字，最多8个字符。\n改名一次需要[-]【钻石x10】";
    public static string STR_INPUT_NAME = "请输入名字";
    public static string STR_RENAME = "更  改";     
    public static string STR_NAME_MUST_NOT_EMPTY = "名字不能为空";
    public static string STR_PLANT_NAME_INVALID_TIP = "宠物昵称长度应为英文字符3-8，简体中文字符2-4";
    public static string STR_CHANGE_PLANTNAME_SUC = "名字修改成功";

    public static string STR_SELL = "卖  出";
    public static string STR_USE = "使  用";
    public static string STR_BATCH_USE = "批量使用";
    public static string STR_COMPOSE = "合  成";
    public static string STR_PURCHASE = "购 买";

    public static string STR_SELL_OK = "卖出成功.";
    /// <summary>
    /// Read as WILL_UNLOCK_1 + slot count + _2 + diamond cost + _3. For example, 5 and 50 give
    /// "will unlock 5 slots, costs 50 diamonds."
    /// </summary>
    public static string STR_WILL_UNLOCK_1 = "将解锁";
    public static string STR_WILL_UNLOCK_2 = "格，需支付";
    public static string STR_WILL_UNLOCK_3 = "钻石。";

    public static string STR_EXPIRETIME = "过期时间：";

    /// <summary>
    /// The three-hour period is literal text and is not read from any value here.
    /// </summary>
    public static string STR_TAKE_INSTRUCTION = "临时保管物品3小时,请玩家及时领取";

    public static string STR_SELL_PRICE = "售价：";

    public static string STR_TAB_GOODS = "物品";
    public static string STR_TAB_PACKAGES = "礼包";
    public static string STR_TAB_HORNOR = "荣誉";
    public static string STR_TAB_PANIC_BUY = "抢购";

    public static string STR_SHOP = "商城";
    public static string STR_TAKE = "领 取";
    public static string STR_QUICK_TAKE = "快速领取";

    public static string STR_MAGIC = "道具";
    public static string STR_MATERIAL = "材料";
    public static string STR_TEMP = "临时";
    public static string STR_MY_PACKAGE = "我的背包";
    
    public static string STR_TAKE_TITLE = "恭喜您领取获得：";
    public static string STR_TAKE_SUC = "领取成功";
    public static string STR_WAREHOUSE_FULL = "背包已满，东西放入临时背包，请及时处理";
    public static string STR_PURCHASE_OK = "购买成功";

    public static string STR_CHARGE_TIP = "活动：首次充值，可获得双倍钻石奖励！每位玩家仅限1次。";
    public static string STR_ONLY_SELL = "仅售";
    public static string STR_CHARGE = "充值";
    public static string STR_CHARGE_REQ_SUC = "充值申请已经提交，5分钟后在邮箱中查询充值结果。";
	public static string STR_CHARGE_FAILED = "充值失败，请稍后再试";

    public static string STR_LOGIN_TIMEOUT = "登录超时，请重新登录";
    public static string STR_RELOGIN = "重  登";
    public static string STR_RETRY = "重  试";
    public static string STR_EXIT_GAME = "确定离开游戏？";
    public static string STR_CONNECT_SERVER_FAILED = "连接服务器失败";

	//platform sdk resource
	public static string STR_RESOURCE_BEGIN_UPDATE = "检查资源更新，请稍候...";
	public static string STR_RESOURCE_UPDATING = "更新资源中，请稍候...";
	public static string STR_NO_TCARD = "请插入手机存储卡";
	/// <summary>
	/// This has the same wording as STR_RESOURCE_BEGIN_UPDATE apart from an ASCII comma in place of
	/// the full-width one, yet it is a separate field.
	/// </summary>
	public static string STR_CHECK_SDK_RESOURCE = "检查资源更新,请稍候...";
	public static string STR_COPY_SDK_RESOURCE = "释放资源，不会有流量消耗，请稍候...";
	public static string STR_COPY_SDK_RESOURCE_FAILED = "释放资源出现问题，请重新安装游戏";
	
	public static string STR_LACK_RESOURCE_UPDATE_ALL = "下载";
	public static string STR_LACK_RESOURCE_UPDATE_NOT_DOWNLOAD = "以后再说";
	public static string STR_LACK_RESOURCE_UPDATE_TIP_CONTENT = "检测到有需要更新的资源，为获得更佳的游戏体验，建议你下载。";
	public static string STR_LACK_RESOURCE_UPDATE_ALL_TIP_CONTENT = "选择“下载”会退出游戏，是否确认更新？";

    /// <summary>
    /// A defence report is BE_ATTACKED_1 + attacker name + BE_ATTACKED_2, followed by one outcome:
    /// EQUAL, WIN, or FAILED plus the new rank. The name sits inside the tag that _1 opens and _2
    /// closes.
    /// </summary>
    public static string STR_PVP_BE_ATTACKED_1 = "[4ED404]我[-] 遭到 [FE0000]";
    public static string STR_PVP_BE_ATTACKED_2 = "[-] 偷袭,\n";
    public static string STR_PVP_BE_ATTACKED_EQUAL = "大战300回合不分胜负！";
    public static string STR_PVP_BE_ATTACKED_WIN = "幸亏技高一筹, 狠狠的教训了他, 获得胜利！";
    public static string STR_PVP_BE_ATTACKED_FAILED = "毫无防备, 最终落败！[AE1BF3]排名降至 [-]";
    public static string STR_PVP_ATTACK_1 = "[4ED404]我[-] 找 [FE0000]";
    public static string STR_PVP_ATTACK_2 = "[-] 挑战,";
    /// <summary>
    /// ATTACK_EQUAL and ATTACK_FAILED both end with "+", so the honour points gained, such as 5,
    /// are appended right after them.
    /// </summary>
    public static string STR_PVP_ATTACK_EQUAL = "\n大战300回合不分胜负！[1BF4AA]荣誉积分[-] +";
    /// <summary>
    /// A win reads WIN_1 + opponent + WIN_2 + new rank + WIN_3 + honour points.
    /// </summary>
    public static string STR_PVP_ATTACK_WIN_1 = "[4ED404]我[-] 完美的战胜了 [FE0000]";
    public static string STR_PVP_ATTACK_WIN_2 = "[-] ,\n打的他满地找牙, [AE1BF3]排名升至[-] ";
    public static string STR_PVP_ATTACK_WIN_3 = ", [1BF4AA]荣誉积分[-] +";
    public static string STR_PVP_ATTACK_FAILED = "\n可惜只差一招, 不幸落败！排名不变, [1BF4AA]荣誉积分[-] +";
    /// <summary>
    /// The BACK and FORWARD pairs wrap a count of places in parentheses. For example, BACK_1 + 3 +
    /// BACK_2 reads "(dropped 3 places)". The two closing pieces hold identical text in separate
    /// fields.
    /// </summary>
    public static string STR_PVP_BACK_1 = "(后退了";
    public static string STR_PVP_BACK_2 = "名)";
    public static string STR_PVP_FORWARD_1 = "(前进了";
    public static string STR_PVP_FORWARD_2 = "名)";
    /// <summary>
    /// The daily summary is built from eight pieces: challenges made, times challenged, wins,
    /// losses, draws, win rate, honour total and current rank, each value following its piece.
    /// INFO_7 starts with "%", so the win rate is inserted as a bare number such as 62 and the
    /// percent sign comes from the text.
    /// </summary>
    public static string STR_PVP_TOTAL_INFO_1 = "今天你总共挑战[4ED404]";
    public static string STR_PVP_TOTAL_INFO_2 = "[-]次！被其他玩家挑战[4ED404]";
    public static string STR_PVP_TOTAL_INFO_3 = "[-]次！\n[4ED404]胜利：[-]";    
    public static string STR_PVP_TOTAL_INFO_4 = " [FE0000]  失败[-]：";
    public static string STR_PVP_TOTAL_INFO_5 = " [2CA5DD]  平[-]：";
    public static string STR_PVP_TOTAL_INFO_6 = " [DADD1F]  胜率[-]：";
    public static string STR_PVP_TOTAL_INFO_7 = "%\n[1BF4AA]累计获得荣誉积分[-]：";
    public static string STR_PVP_TOTAL_INFO_8 = "\n[DADD1F]当前竞技场排名[-]：";
    public static string STR_PVP_NO_EVENT = "今天您无战报信息";
    /// <summary>
    /// EVENT_NUM_1 + count + EVENT_NUM_2 serves a non-zero count. EVENT_NUM_0 is a complete
    /// sentence for zero, with no number inserted.
    /// </summary>
    public static string STR_EVENT_NUM_1 = "最近 [4ED404]";
    public static string STR_EVENT_NUM_2 = "[-] 条挑战纪录:";
    public static string STR_EVENT_NUM_0 = "最近没有挑战纪录";
    /// <summary>
    /// The value ends with "x", so the diamond cost is appended right after it.
    /// </summary>
    public static string STR_PVP_COST_DIAMOND = "您今天免费挑战次数已用完，继续挑战将消耗【钻石】x";
    public static string STR_CHALLENGE = "挑  战";
    /// <summary>
    /// This is the Chinese discount unit: an 8 before it means paying 80% of the price.
    /// </summary>
    public static string STR_DISCOUNT = "折";

    public static string STR_CONTINUE_GAME = "继续游戏";
    public static string STR_CURRENT_SERVER_SELECT = "当前选择";
    public static string STR_SERVER_LIST = "可选服务器";

    public static string STR_NEW_TOUR_TIP = "英雄\n开始新的冒险旅程吗？";
    public static string STR_NEW_TOUR = "新的旅程";

    public static string STR_MAIL_SENDER = "发件人：";
    public static string STR_MAIL_TITLE = "标   题：";
    /// <summary>
    /// Each count goes between _1 and _2, inside the tag that _1 opens and _2 closes.
    /// </summary>
    public static string STR_MAIL_TOTAL_NUM_1 = "共 [ffdb00]";
    public static string STR_MAIL_TOTAL_NUM_2 = "[-] 封";
    public static string STR_MAIL_UNREAD_NUM_1 = "未读 [ffdb00]";
    public static string STR_MAIL_UNREAD_NUM_2 = "[-] 封";
    public static string STR_DEL_MAIL = "您确定要删除此邮件？";

    public static string STR_CAVE_TITLE = "神秘洞穴";
    /// <summary>
    /// The runs of spaces in this entry, STR_FREE_RESET, STR_FEE_RESET and STR_STAGE_NUM are part
    /// of the values. Trimming or collapsing them changes the width of the text.
    /// </summary>
    public static string STR_MAX_STAGE = "历史最高记录          关";
    public static string STR_FREE_RESET = "今日免费重置次数       次";
    public static string STR_FEE_RESET = "今日付费重置次数       次";
    public static string STR_QUICK_CHALLENGE = "快速战斗";
    public static string STR_RESET = "重  置";
    public static string STR_STAGE_NUM = "第         关";
    public static string STR_TOBE_VIP = "成为VIP";
    public static string STR_TOBE_VIP_TIP = "快速战斗为VIP特有功能。还等什么呢，快点加入我们把。";
    public static string STR_NORMAL_CHALLENGE = "手动挑战";
    public static string STR_CHALLENGE_UNAVAILABLE_TIP1 = "当前关卡未通关，不可快速挑战。";
    public static string STR_CHALLENGE_UNAVAILABLE_TIP2 = "你已达最后关卡，请重置";
    public static string STR_CAVE_RESET_TIP1 = "你确定要重置吗，重置后将回到第一关。";
    public static string STR_CAVE_RESET_TIP2 = "今日重置次数已用完，请明日再来！";
    /// <summary>
    /// TIP3 + diamond cost + TIP4 forms the question about a paid reset.
    /// </summary>
    public static string STR_CAVE_RESET_TIP3 = "今日免费重置次数已用完，是否愿意花费";
    public static string STR_CAVE_RESET_TIP4 = "钻石重置？";

    public static string STR_LOST = "掉落";

    public static string STR_ATTACK_TYPE_NEAR = "近战";
    public static string STR_ATTACK_TYPE_FAR = "远程";
	
	/// <summary>
	/// The six family names are numbered 0 to 5. Nothing here maps a number to its field, so code
	/// that picks one by number needs its own mapping, and a new family needs a new field.
	/// </summary>
	public static string STR_FAMILY_0 = "通用";
	public static string STR_FAMILY_1 = "风系";
	public static string STR_FAMILY_2 = "火系";
	public static string STR_FAMILY_3 = "水系";
	public static string STR_FAMILY_4 = "神系";
	public static string STR_FAMILY_5 = "鬼系";

    public static string STR_HEALTHCOMPLEMENT_HEALTHFULL_TOAST = "您的体力值已满！";
    /// <summary>
    /// The message says zero is not an accepted amount, but this class performs no such check.
    /// </summary>
    public static string STR_HEALTHCOMPLEMENT_WRONG_VALUE = "补充体力值不能为0！";
    /// <summary>
    /// Read as SUCCESS_1 + amount restored + SUCCESS_2 + amount still buyable today + SUCCESS_3.
    /// For example, 60 and 120 give "restored 60 stamina, 120 more can be bought today".
    /// </summary>
    public static string STR_HEALTHCOMPLEMENT_COMPLEMENT_SUCCESS_1 = "成功补充";
    public static string STR_HEALTHCOMPLEMENT_COMPLEMENT_SUCCESS_2 = "点体力!今日您还可以购买体力";
    public static string STR_HEALTHCOMPLEMENT_COMPLEMENT_SUCCESS_3 = "点";
    public static string STR_HEALTHCOMPLEMENT_TIP = "提升VIP等级能购买更多体力！";
    public static string STR_HEALTHCOMPLEMENT_TITLE_AND_VALUE = "补充体力";
    public static string STR_HEALTHCOMPLEMENT_DIAMOND_COST = "[FFFFFF]需要花费:[-]";
    public static string STR_HEALTHCOMPLEMENT_OK_BUTTON = "补  充";
    public static string STR_PHYSICAL_NOT_ENOUGH = "您当前体力不足！";

    public static string STR_VIP_ISNOTVIP = "您当前不是VIP";
    /// <summary>
    /// Read as LEVELANDENDTIME_1 + VIP level + _2 + end date, with both values sitting inside tags
    /// that the next piece closes.
    /// </summary>
    public static string STR_VIP_LEVELANDENDTIME_1 = " 当前VIP至尊等级为 [FFFFFF]";
    public static string STR_VIP_LEVELANDENDTIME_2 = "[-] 级，截止至 [FFFFFF]";
    public static string STR_VIP_MAX_LEVEL = "您的VIP等级已达最大等级";
    public static string STR_VIP_GRAB_TIP = "左右滑动查看各级VIP特权";
    public static string STR_VIP_TOTAL_DIAMOND = "累计充值：";
    public static string STR_VIP_BECOME_VIP = "恭喜您成为会员！";
    /// <summary>
    /// Read as BUY_VIP_1 + diamond amount + _2 + item + _3. The amount sits inside the tag that _1
    /// opens and _2 closes.
    /// </summary>
    public static string STR_VIP_BUY_VIP_1 = "您确定用[0CE1CF]【钻石";
    public static string STR_VIP_BUY_VIP_2 = "】[-]购买";
    public static string STR_VIP_BUY_VIP_3 = "吗?";
    /// <summary>
    /// These are suffixes placed after the year, month and day numbers when a date is written out.
    /// </summary>
    public static string STR_VIP_DATE_YEAR = "年";
    public static string STR_VIP_DATE_MONTH = "月";
    public static string STR_VIP_DATE_DAY = "日";
    public static string STR_VIP_GRAB_TOTAL = "级VIP享受特权";
    public static string STR_VIP_DATA_ERROR = "数据出错";

    public static string STR_ACTIVITY_CURRENT_NUM_1 = "当前可参加";
    public static string STR_ACTIVITY_CURRENT_NUM_2 = "个活动";
    public static string STR_ACTIVITY_DETAIL_TITLE = "详  情";
    public static string STR_ACTIVITY_TIME = "活动时间:";
    public static string STR_ACTIVITY_CONTENT = "活动内容:";
    public static string STR_ACTIVITY_PRIZE = "活动奖励:";
    public static string STR_ACTIVITY_GET_PRIZE_TIP = "恭喜您领取获得:";
    /// <summary>
    /// This joins a start and an end, as in start + STR_MIDDLE + end for an activity period.
    /// </summary>
    public static string STR_MIDDLE = "至";
    public static string STR_ACTIVITY_DOING = "进行中";
    public static string STR_ACTIVITY_NOT_COMPLETE = "未完成";
    /// <summary>
    /// STR_ACTIVITY_TAKE holds the already-claimed status, while STR_ACTIVITY_NOT_TAKE holds the
    /// spaced claim button label.
    /// </summary>
    public static string STR_ACTIVITY_TAKE = "已领取";
    public static string STR_ACTIVITY_NOT_TAKE = "领  取";

    public static string STR_PLAYERINFO_TITLE = "玩家资料";
    public static string STR_PLAYERINFO_ID_MANAGET_BUTTON = "账号管理";
    public static string STR_PLAYERINFO_CHANGE_ID_BUTTON = "账号切换";
    public static string STR_PLAYERINFO_CHANGE_ID_TIP = "确定切换账号?";

    public static string STR_STAGE_BATTLE_BUTTON = "进入战斗";
    public static string STR_STAGE_QUICK_BATTLE_BUTTON = "快速战斗";

    public static string STR_NO_MATCH = "暂无争霸赛。";
    public static string STR_MATCH_CANCEL = "比赛人数不足，比赛取消";
    public static string STR_NO_MATCH_HISTROY = "暂无历史赛况";
    public static string STR_MATCH_NO_PLANT = "没有可参加该竞技场的宠物";
    /// <summary>
    /// Each match state closes its own tag, so it can be used alone as a status label.
    /// </summary>
    public static string STR_MATCH_STATE_NOT_BEGIN = "[fdff00]报名中[-]";
    public static string STR_MATCH_STATE_HAS_ENROLL = "[9cff00]已报名[-]";
    public static string STR_MATCH_STATE_MATCHING = "[9cff00]进行中[-]";
    public static string STR_MATCH_STATE_MATCH_CLOSE = "[ff0000]已关闭[-]";
    /// <summary>
    /// The value ends with a space after the closing tag, so a name appended directly is still
    /// separated from the label.
    /// </summary>
    public static string STR_PLAYER = "[0029ff]玩家[-] ";
    public static string STR_ENROLL_MATCH_ENROLL = "争霸赛报名";
    public static string STR_ENROLL_HISTORY_MATCH = "历史赛况";
    public static string STR_ENROLL_MATCH_TITLE = "争霸赛";
    public static string STR_YOU_WIN = "恭喜你赢了";
    public static string STR_YOU_LOST = "你输了";
    public static string STR_YOU_EQUAL = "平局";
    /// <summary>
    /// MATCH_TITLE holds the same text as STR_ENROLL_MATCH_TITLE in a separate field.
    /// </summary>
    public static string MATCH_TITLE = "争霸赛";
    public static string MATCH_TIP = "每天23：45会确定排名情况，可以在领奖界面领取当日排名奖励";
    public static string MATCH_EXTRA_COST = "额外挑战每次消耗";
    public static string MATCH_FREE_NUM = "今日免费挑战次数";
    public static string MATCH_TIME = "次";
    public static string MATCH_CURRENT_RANK = "当前排名";
    public static string MATCH_NO = "名";

	/// <summary>
	/// These are battle log words that sit next to numbers. For example, BUFFLAST + 2 + BUFFROUND
	/// reads "lasts 2 rounds".
	/// </summary>
	public static string STR_PKLOG_TRIGGER_SKILL = "普通攻击触发技能";
	public static string STR_PKLOG_USE_SKILL = "使用技能";
	public static string STR_PKLOG_DAMAGE = "造成伤害";
	public static string STR_PKLOG_RECOVER = "回复";
	public static string STR_PKLOG_LIFE = "生命";
	public static string STR_PKLOG_UP = "提升";
	public static string STR_PKLOG_DOWN = "降低";
	public static string STR_PKLOG_WUFANG = "物防";
	public static string STR_PKLOG_MOFANG = "魔防";
	public static string STR_PKLOG_GONGJI = "攻击";
	public static string STR_PKLOG_GEDANG = "格挡";
	public static string STR_PKLOG_DIKANG = "抵抗";
	public static string STR_PKLOG_BAOJI = "暴击";
	public static string STR_PKLOG_BUFFLAST = "持续";
	public static string STR_PKLOG_BUFFROUND = "回合";
    public static string STR_PKLOG_HPUP = "每回合回复HP";
    public static string STR_PKLOG_HPDOWN = "每回合减少HP";
    public static string STR_PKLOG_RAGEUP = "每回合回复怒气";
    public static string STR_PKLOG_RAGEDOWN = "每回合减少怒气";
    public static string STR_PKLOG_ATKUP = "攻击提升";
    public static string STR_PKLOG_ATKDOWN = "攻击下降";
    public static string STR_PKLOG_DAMUP = "受到的伤害提升";
    public static string STR_PKLOG_DAMDOWN = "受到的伤害下降";

    public static string STR_SETTLE_GOLD = "金币";
    public static string STR_SETTLE_HONOR = "荣誉";

    public static string STR_LOTTERY_TAKE_TITLE = "恭喜中奖：";

    public static string STR_DIAMOND_LOTTERY_TAKE_TITLE = "恭喜您获得：";

    public static string STR_NO_NOTICE_TITLE = "无公告";
    public static string STR_NO_NOTICE_DES = "暂无公告";

    public static string STR_LOCK_TIP = "被锁定的宠物不会被融合，想要解除锁定状态需要再次点击按钮解锁。\n是否需要锁定该宠物？";
    public static string STR_UNLOCK_TIP = "解锁后宠物将允许被融合，\n是否需要解锁该宠物？";
    public static string STR_LOCK_BUTTON_TEXT = "锁  定";
    public static string STR_UNLOCK_BUTTON_TEXT = "解  锁";

    public static string STR_NOVICEAWARD_TITLE = "七天登陆礼包";
    public static string STR_GET_NORMAL_AWARD_SUCCESS_TOAST = "领取成功，请到物品背包中查看！";
    public static string STR_GET_PET_AWARD_SUCCESS_TOAST = "领取成功，请到伙伴中查看！";

    public static string STR_TREASURE_TITLE = "荒岛寻宝";
    public static string STR_TREASURE_CLOSE_TIP = "目前不在活动时间，请留意活动公告~";
    /// <summary>
    /// The dashes are literal characters, and nothing in this class replaces them with numbers.
    /// </summary>
    public static string STR_TREASURE_CLOSE_ITEM_DESC = "连续--天\n每天可获得超值奖励哦\n累计可领取价值------钻石奖励";
    /// <summary>
    /// Read as BUY_TIME_TIP_1 + start + BUY_TIME_TIP_2 + end. _2 closes the first tag with [-] and
    /// reopens one for the end time.
    /// </summary>
    public static string STR_TREASURE_BUY_TIME_TIP_1 = "购买时间：[FFFFFF]";
    public static string STR_TREASURE_BUY_TIME_TIP_2 = "[-] 至 [FFFFFF]";
    public static string STR_TREASURE_GET_TIME_TIP_2 = "领取时间截止：[FFFFFF]";
    /// <summary>
    /// Read as CONFIRM_1 + diamond cost + _2 + chest name + _3.
    /// </summary>
    public static string STR_TREASURE_BUY_CONFIRM_1 = "每次活动只能购买一种宝箱，\n\n确定花费";
    public static string STR_TREASURE_BUY_CONFIRM_2 = "钻石购买";
    public static string STR_TREASURE_BUY_CONFIRM_3 = "宝箱？";

    public static string STR_FRIEND_IDOL_RANK_DAY_REFRESH_TIP = "每天凌晨0:15刷新排行";
    public static string STR_FRIEND_IDOL_RANK_WEEK_REFRESH_TIP = "每周一凌晨0:15刷新排行";

    public static string STR_FRIEND_ACCEPT_REQUEST_TOAST = "已接受您的好友请求。";

    /// <summary>
    /// Read as TIP_1 + charge amount + _2 + days + _3 + daily diamonds + _4 + total + _5, with _6
    /// placed after a multiplier. For example, 30 days at 100 a day gives a total of 3000.
    /// </summary>
    public static string STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_1 = "一次性充值";
    public static string STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_2 = "块，除了本身充值获得钻石外，";
    public static string STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_3 = "天每天可领取";
    public static string STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_4 = "钻石，共计";
    public static string STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_5 = "钻石。";
    public static string STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_6 = "倍惊天大返利，不容错过！";
    public static string STR_CHARGE_RETURN_AWARD_NOT_OPEN_TIP = "活动暂未开启，敬请期待。";
    public static string STR_CHARGE_RETURN_AWARD_NOT_CHARGE_TIP = "活动未激活，快充值吧！";
    /// <summary>
    /// The day number goes between the two pieces, giving "day n diamond reward".
    /// </summary>
    public static string STR_CHARGE_RETURN_AWARD_CHARGE_TIP_1 = "第";
    public static string STR_CHARGE_RETURN_AWARD_CHARGE_TIP_2 = "天钻石奖励";

    /// <summary>
    /// Read as TIP_1 + TIP_2 + VIP level + TIP_3 + VIP level + TIP_4 + name + TIP_5 or TIP_6.
    /// Alternatively, TIP_7 + name + TIP_8 replaces the ending from TIP_4 on.
    /// </summary>
    public static string STR_VIP_DIALOG_TIP_1 = "对不起，您不是VIP";
    public static string STR_VIP_DIALOG_TIP_2 = "玩家，需先升级到VIP";
    public static string STR_VIP_DIALOG_TIP_3 = "以上（含VIP";
    public static string STR_VIP_DIALOG_TIP_4 = "），才可使用";
    public static string STR_VIP_DIALOG_TIP_5 = "出战。";
    public static string STR_VIP_DIALOG_TIP_6 = "出阵。";
    public static string STR_VIP_DIALOG_TIP_7 = "），才可对";
    public static string STR_VIP_DIALOG_TIP_8 = "进行养成";
    public static string STR_VIP_DIALOG_BUTTON_TEXT = "马上充值获赠VIP";

    public static string STR_ACTIVE = "已激活";
    public static string STR_NOT_ACTIVE = "未激活";

    /// <summary>
    /// The required star count goes between PARTNER_1 and PARTNER_2.
    /// </summary>
    public static string STR_PARTNER_1 = "宠物需要进化到";
    public static string STR_PARTNER_2 = "星才可以开启组合！";

    public static string STR_TALK_NICKNAME = "对方昵称";
    public static string STR_GETTING_INFO = "信息正在获取中，请稍候重试";
    public static string STR_FRIEND_IS_NOT_ONLINE = "该好友不在线";
    public static string STR_PRIVATE_TALK_INPUT_NICKNAME = "请输入私聊对象昵称";
    public static string STR_PRIVATE_TALK_INPUT_CONTENT = "请输入需要发送的内容。";
    public static string STR_TALK_BLOCKED = "您已经被禁言,请联系GM";
    public static string STR_TALK_TOO_QUICK = "您的发言过于频繁，请休息一会儿，稍后尝试";
    /// <summary>
    /// The three-second wait is literal text and is not taken from any value here.
    /// </summary>
    public static string STR_TALK_TOO_QUICK2 = "您的操作太频繁，请3秒后重试";

    /// <summary>
    /// Returns its argument as is, with no lookup or translation. A null argument comes back as
    /// null, and getString(STR_OK) is the same reference as STR_OK.
    /// </summary>
    public static string getString(string str)
    {
        return str;
    }
}
