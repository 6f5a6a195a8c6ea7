// Mystery cave, world boss, gold mine, arena and matches; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own GameRun and registers replies with Answer before the tap or call that
/// sends the matching request; Sent&lt;T&gt;() returns the requests of type T so their fields and
/// counts can be checked. The assertions lean on one balance rule: balanceType 2 sets the player's
/// diamond and balanceType 1 sets billingMoney.
/// </summary>
public class ModesTests
{
	// the player the host's data set logs in, with the test's fields merged in
	static void Player(GameRun game, string json)
	{
		// The json must be an object; it becomes the playerInfo value, so {"diamond":3000} starts
		// the player with 3000 diamonds.
		game.HostData("LoginGameResp", "{\"playerInfo\":" + json + "}");
	}

	// from the start to the main menu, then a tap on the building that opens the scene
	static T Open<T>(GameRun game, string building, string scene) where T : Component
	{
		Assert.True(game.EnterMainMenu());
		// The building is only touched once the continue-login request has gone out and no wait
		// indicator is up; after two more frames the component is looked up again rather than
		// reused from the wait.
		Assert.True(game.RunUntil(() => game.Sent<GetContinueLoginReq>().Count > 0 && !Waiting.IsInWaiting()));
		game.TouchBuilding(building);
		Assert.True(game.RunUntil(() => Application.loadedLevelName == scene && game.Find<T>() != null && !Waiting.IsInWaiting()));
		game.Frames(2);
		return game.Find<T>();
	}

	/// <summary>
	/// Player id that Pk always puts on the attacking side; a winner equal to it means our side
	/// wins.
	/// </summary>
	const int Me = 10001;

	// one round: our plant (1000 hp) hits the other side's for 800, it falls
	static PKInfo Pk(int winner = Me, int resister = 0)
	{
		// Every npc is the same plant at position 5 with 1000 max and starting hp, told apart only
		// by the owning player id.
		Func<int, NPCInfo> npc = id => new NPCInfo { playerInfoId = id, npcId = 1001, npcName = "向日葵", npcPos = 5, maxHp = 1000, defaultHp = 1000, attackType = 1, defaultAnger = 100 };
		return new PKInfo
		{
			starLevel = 3, winPlayerInfoId = winner, attackerPlayerNBDelta = 120,
			attackerPlayerInfo = new PlayerInfo { playerInfoId = Me }, resisterPlayerInfo = new PlayerInfo { playerInfoId = resister },
			attackerNpcInfoList = new List<NPCInfo> { npc(Me) }, resisterNpcInfoList = new List<NPCInfo> { npc(resister) },
			skillTargetList = new List<SkillTarget>(),
			roundInfoList = new List<RoundInfo> { new RoundInfo { battleInfoList = new List<BattleInfo> { new BattleInfo {
				// The attacker is always the winner and the hit lands on the other side: Pk(Me, 8)
				// has player 10001 hit player 8's plant, while Pk(0) has player 0 hit ours. The
				// single delta of -1000 equals the npc's full hp.
				attacker = new Attacker { playerInfoId = winner, npcPos = 5, showSkillList = new List<ShowSkill>(), buffList = new List<SkillBuffEffect>(), deltaAffectList = new List<DeltaAffect>() },
				buffList = new List<SkillBuffEffect>(),
				affectTargetNpcList = new List<AffectTargetNpc> { new AffectTargetNpc { playerInfoId = winner == Me ? resister : Me, npcPos = 5,
					deltaAffectList = new List<DeltaAffect> { new DeltaAffect { deltaType = 1, deltaValue = -1000, isShow = 1 } } } } } } } }
		};
	}

	static List<PlayerPlantUpgradeInfo> Exp()
	{
		// One surviving plant, p1, at level 13 with 30 exp gained, used as the level list of cave
		// replies.
		return new List<PlayerPlantUpgradeInfo> { new PlayerPlantUpgradeInfo { playerPlantId = "p1", npcId = 1001, level = 13, deltaExp = 30 } };
	}

	// the battle scene replays the fight to its settle panel; closing it goes back to the scene named
	static void FightAndBack(GameRun game, string scene, bool settle = true)
	{
		// The battle scene must load within 300 frames; the replay and the return each get up to
		// 3000.
		Assert.True(game.RunUntil(() => Application.loadedLevelName == "BattleScene", 300));
		// Callers pass false when the fight ends without a settle panel to close, as the world
		// boss test does.
		if (settle)
		{
			SettleUI ui = null;
			// The panel counts as ready only once its label text is non-empty.
			Assert.True(game.RunUntil(() => (ui = game.Find<SettleUI>()) != null && ui.UI_LabelItem.text != "", 3000));
			game.Tap(ui, "onCloseClicked");
		}
		Assert.True(game.RunUntil(() => Application.loadedLevelName == scene && !Waiting.IsInWaiting(), 3000));
		game.Frames(3);
	}

	[Fact]
	public void MysteryCaveResetsForDiamondsUntilNoneAreLeftThenQuickAndNormalChallenges()
	{
		using (GameRun game = new GameRun())
		{
			// Stage 12 is the best passed and the player stands on 13; one free and one paid reset
			// are used, leaving no free reset and one paid one.
			game.Answer(new GetMysteryCaveResp { playerMysteryCaveInfo = new PlayerMysteryCaveInfo { passMaxStage = 12, currentStage = 13, usedFreeResetTimes = 1, usedFeeResetTimes = 1 } });
			MysteryCave cave = Open<MysteryCave>(game, "mysterycave", "MysteryCaveScene");
			Assert.True(game.RunUntil(() => cave.MaxStage.text == "12", 300));
			Assert.True(game.Shows("今日付费重置次数") && cave.ResetNum.text == "1" && cave.stage_name[2].text == "13");
			Assert.Equal(new[] { "WanderCave_Image_1", "WanderCave_Image_1", "WanderCave_Image_2", "WanderCave_Image_2", "WanderCave_Image_3" }, Array.ConvertAll(cave.stage_icon, s => s.spriteName));

			// The reply puts the player back on stage 1 with both paid resets used and 300
			// diamonds left.
			game.Answer(new ResetMysteryCaveResp { playerMysteryCaveInfo = new PlayerMysteryCaveInfo { passMaxStage = 12, currentStage = 1, usedFreeResetTimes = 1, usedFeeResetTimes = 2 },
				balanceInfo = new BalanceInfo { balanceType = 2, balance = 300 } });
			game.Tap(cave, "OnReset", cave.gameObject);
			// With the free reset gone, the paid reset costs 50 diamonds and asks first; TapDialog
			// confirms.
			Assert.True(game.Shows("免费重置次数已用完，是否愿意花费50钻石重置？"));
			game.TapDialog();
			Assert.True(game.RunUntil(() => cave.stage_name[0].text == "1", 300));
			Assert.Single(game.Sent<ResetMysteryCaveReq>());
			// The diamond count equals the reply's balanceType 2 value, 300, and the remaining
			// reset count reads 0.
			Assert.Equal((300u, "0"), (UserData.GetInstance().GetPlayerInfo().diamond, cave.ResetNum.text));
			// With no reset of either kind left, the second tap is refused on the client: the
			// message shows and no second request is sent.
			game.Tap(cave, "OnReset", cave.gameObject);
			Assert.True(game.Shows("今日重置次数已用完，请明日再来！"));
			game.TapDialog();
			Assert.Single(game.Sent<ResetMysteryCaveReq>());

			// The quick fight's settle panel shows the plant's exp delta as +90 and detalNb as 500
			// gold, and the current stage reads 13, one past the best passed stage of 12.
			game.Answer(new QuickChallengeCaveResp { passMaxStage = 12, detalNb = 500, livePlantLeveInfoList = Exp(), prizeInfo = new List<PrizeInfo>(),
				playerPlantExpDeltaList = new List<PlayerPlantExpDelta> { new PlayerPlantExpDelta { playerPlantId = "p1", deltaExp = 90 } }, balanceInfoList = new List<BalanceInfo>() });
			game.Tap(cave.quickChallenge, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<SettleUI>() != null && game.Shows("+90"), 600));
			Assert.True(game.Shows("金币 x500") && cave.stage_name[2].text == "13");

			// A normal challenge on stage 13 that our side wins.
			game.Answer(new PKNPCResp { pkInfo = Pk(), livePlantLeveInfoList = Exp() });
			game.Tap(cave, "OnChallenge", cave.gameObject);
			FightAndBack(game, "MysteryCaveScene");
			PKNPCReq sent = game.Sent<PKNPCReq>()[0];
			// The request names instance 100 in mode 2 at stage 13. Returning from the fight sends
			// no new GetMysteryCaveReq, yet the best stage shows 13 because the win was on a stage
			// past the old best, and slot 2's icon changes to WanderCave_Image_1.
			Assert.Equal((100, 2, 13), (sent.instancesStageInfo.instancesInfo.instancesId, (int)sent.instancesStageInfo.instancesInfo.instancesMode, (int)sent.instancesStageInfo.stageId));
			Assert.Single(game.Sent<GetMysteryCaveReq>());
			Assert.Equal(("13", "WanderCave_Image_1"), (game.Find<MysteryCave>().MaxStage.text, game.Find<MysteryCave>().stage_icon[2].spriteName));
		}
	}

	[Fact]
	public void WorldBossRestsUntilItAppearsThenBattleCryAndAFightThatClearsTheCdForDiamonds()
	{
		using (GameRun game = new GameRun())
		{
			// the first boss of the day appears 20 s after the server time the game starts from, the second much later
			game.Answer(new GetDailyWorldBossResp { bossInfo = new List<WorldBossBasicInfo> {
				new WorldBossBasicInfo { bossId = 9002, bossName = "夜魔", appearTime = 36000000, stayTime = 3600000 },
				new WorldBossBasicInfo { bossId = 9001, bossName = "树妖", appearTime = 20000, stayTime = 3600000 } } });
			Assert.True(game.EnterMainMenu());
			// the building, hidden until the day's bosses are known, shows
			Assert.True(game.RunUntil(() => GameObject.Find("3DButton/worldboss") != null));
			// The detail carries its own bossId 1001, but every request below still sends 9001,
			// the id picked from the day's list.
			WorldBossDetailInfo detail = new WorldBossDetailInfo { basicBossInfo = new WorldBossBasicInfo { bossId = 1001, bossName = "树妖", appearTime = 20000, stayTime = 3600000 },
				totalHp = 100000, bossStatus = 2, cd_time = 600000, challenge_num = 7, selfDamage = 1500, damageRate = 0.015f };
			game.Answer(new GetWorldBossResp { bossDetailInfo = detail, rankList = new List<WorldBossChallengeRank> { new WorldBossChallengeRank { rank = 1, playerNickname = "Rosa", damage = 0.2f } } });
			game.TouchBuilding("worldboss");
			UIWorldBossLayer boss = null;
			// The layer opens in the waiting state, with the countdown to the appearance.
			Assert.True(game.RunUntil(() => (boss = game.Find<UIWorldBossLayer>()) != null && game.Shows("距离Boss出现还剩")));
			// 9001 is chosen although it is second in the list, as its appearTime is the earlier
			// one.
			Assert.Equal(9001, game.Sent<GetWorldBossReq>()[0].bossId);
			// damageRate 0.015 prints as 1.50% and the rank's damage 0.2 as 20.00%, both with two
			// decimals.
			Assert.True(game.Shows("[ffd200]BOSS[-] 树妖") && game.Shows("轻伤") && game.Shows("1.50%") && game.Shows("1500") && game.Shows("Rosa") && game.Shows("20.00%"));
			game.Tap(boss.m_battle, "OnClick");
			// While the boss rests, both the fight button and the battle cry only show a message.
			Assert.True(game.Shows("BOSS正在休息，不可挑战"));
			game.Tap(boss.m_uiBattleCry.m_cryBtn, "OnClick");
			Assert.True(game.Shows("请耐心等待BOSS出现"));

			// Waits up to 2000 frames for the 20 s to pass, after which the countdown switches to
			// the boss's escape time.
			Assert.True(game.RunUntil(() => game.Shows("距离Boss逃走时间还有"), 2000));
			game.Answer(new BattleCryResp { balanceInfo = new BalanceInfo { balanceType = 2, balance = 340 } });
			game.Tap(boss.m_uiBattleCry.m_cryBtn, "OnClick");
			game.TapDialog();
			// The cry is confirmed and sent, after which the selection mark shows.
			Assert.True(game.RunUntil(() => boss.m_uiBattleCry.m_select.gameObject.activeSelf, 300));
			Assert.Equal(9001, game.Sent<BattleCryReq>()[0].bossId);
			// one cry a boss: the button is off
			game.Tap(boss.m_uiBattleCry.m_cryBtn, "OnClick");
			Assert.Null(game.Find<DialogText>());

			// Pk(0) makes player 0 the winner and attacker; the reply leaves 320 diamonds.
			game.Answer(new PkWorldBossResp { pkInfo = Pk(0), balanceInfo = new BalanceInfo { balanceType = 2, balance = 320 } });
			game.Tap(boss.m_battle, "OnClick");
			// The cd of 600000 ms is still running, so the fight first offers to clear it for 20
			// diamonds.
			Assert.True(game.Shows("您确定用20钻石消除CD时间吗?"));
			game.TapDialog();
			// The same detail object is changed and answered again, so the layer's refetch after
			// the fight shows cd 0 and 2500 damage.
			detail.cd_time = 0; detail.selfDamage = 2500;
			game.Answer(new GetWorldBossResp { bossDetailInfo = detail, rankList = new List<WorldBossChallengeRank>() });
			FightAndBack(game, "WorldBossScene", false);
			Assert.True(game.RunUntil(() => game.Shows("2500"), 300));
			// Both the fight and the second detail request carry 9001, and the diamond count is
			// the fight reply's 320.
			Assert.Equal((9001, 9001), (game.Sent<PkWorldBossReq>()[0].bossId, game.Sent<GetWorldBossReq>()[1].bossId));
			Assert.Equal(320u, UserData.GetInstance().GetPlayerInfo().diamond);
		}
	}

	static GoldOreInfo Ore(int id, int level, int status, long cd = 0)
	{
		// Builds an ore whose id, level and status are narrowed to bytes, with open limit 20 and
		// upgrade step 10 on every ore.
		return new GoldOreInfo { oreId = (byte)id, oreLevel = (byte)level, oreStatus = (byte)status, oreCdLeftTime = cd, openOrePlayerLevelLimit = 20, upgradeOrePlayerLevelStepLimit = 10 };
	}

	[Fact]
	public void GoldMineExploitsSpeedsUpAndUpgradesAnOreButNotOneAlreadyUpgrading()
	{
		using (GameRun game = new GameRun())
		{
			Player(game, "{\"diamond\":3000}");
			// Statuses as the assertions use them: 2 can be exploited, 3 is cooling down and can
			// be sped up, 4 is upgrading, 1 can be opened and 0 is locked behind the player level.
			// Cds are milliseconds, so 1500000 is 25 minutes.
			game.Answer(new GetPlayerGoldOreResp { golds = new List<GoldOreInfo> { Ore(1, 1, 2), Ore(2, 1, 3, 1500000), Ore(3, 2, 4, 600000), Ore(4, 1, 1), Ore(5, 1, 0) } });
			UIGoldLayer gold = Open<UIGoldLayer>(game, "gold", "GoldScene");
			Assert.True(game.RunUntil(() => gold.m_goldItems[0].m_level.text == "LV.1", 300));
			// 25 minutes left show as 25 or, once time has passed, 24.
			Assert.Matches("^2[45]分", gold.m_goldItems[1].m_leftTime.text);
			Assert.Equal((1800000L, "玩家等级20可开启"), (gold.m_goldItems[1].m_info.oreCdLeftTime, gold.m_goldItems[4].m_tipContent.text));
			// an ore not yet opened shows no level; opened, its tip goes
			Assert.Equal(2, game.Labels().FindAll(l => l == "LV.1").Count);
			// Only the two opened level-1 ores show LV.1; tapping the openable fourth ore sends
			// OpenGoldOreReq for oreId 4, and its label then makes three.
			game.Tap(gold.m_goldItems[3], "OnClick");
			Assert.True(game.RunUntil(() => game.Labels().FindAll(l => l == "LV.1").Count == 3 && !game.Labels().Contains("开启"), 300));
			Assert.Equal(4, game.Sent<OpenGoldOreReq>()[0].oreId);

			// An upgrading ore answers a tap with the upgrading message.
			game.Tap(gold.m_goldItems[2], "OnClick");
			Assert.True(game.Shows("金矿正在升级"));

			// Exploiting ore 1 yields 100 gold and puts it into status 3, and billingMoney becomes
			// the balanceType 1 value 12100.
			game.Answer(new ExploitGoldOreResp { balanceInfo = new BalanceInfo { balanceType = 1, balance = 12100 } });
			game.Tap(gold.m_goldItems[0], "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("金币+100"), 300));
			Assert.Equal((1, 3, 12100u), (game.Sent<ExploitGoldOreReq>()[0].oreId, gold.m_goldItems[0].m_info.oreStatus, UserData.GetInstance().GetPlayerInfo().billingMoney));

			// A cooling ore opens the upgrade and speed-up panel; button 0 is the speed-up, priced
			// at 3 diamonds for 25 minutes.
			game.Tap(gold.m_goldItems[1], "OnClick");
			Assert.True(gold.m_goldUpgradOrSpeedCD.gameObject.activeSelf);
			game.Tap(gold.m_buttonMessage[0], "OnClick");
			Assert.True(game.Shows("您确定用[08B9AD]【钻石】x3[-],加速金矿吗？"));
			game.Answer(new FinishCdResp { balancess = new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = 2997 } } });
			game.TapDialog();
			Assert.True(game.RunUntil(() => gold.m_goldItems[1].m_info.oreStatus == 2, 300));
			// FinishCdReq names the ore as refId 2 with type 1; afterwards the ore is back to
			// status 2.
			Assert.Equal((2, 1), (game.Sent<FinishCdReq>()[0].refId, (int)game.Sent<FinishCdReq>()[0].type));

			game.Tap(gold.m_goldItems[0], "OnClick");
			// Button 1 upgrades: level 1 to 2 doubles output from 100 to 200 gold for 2000
			// diamonds.
			game.Tap(gold.m_buttonMessage[1], "OnClick");
			Assert.True(game.Shows("产量将从100金币提升至200金币。") && game.Shows("【钻石】x2000"));
			game.Answer(new UpgradeGoldAltarResp { balanceInfo = new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = 997 } } });
			game.TapDialog();
			Assert.True(game.RunUntil(() => gold.m_goldItems[0].m_info.oreStatus == 4, 300));
			Assert.Matches("^(01时00|59)分", gold.m_goldItems[0].m_leftTime.text);
			// The upgrade starts a one-hour cd (3600000 ms), and diamonds go 3000 - 3 - 2000 =
			// 997, matching the reply's balance.
			Assert.Equal((3600000L, 997u), (gold.m_goldItems[0].m_info.oreCdLeftTime, UserData.GetInstance().GetPlayerInfo().diamond));
			Assert.Equal(1, game.Sent<UpgradeGoldAltarReq>()[0].oreId);
		}
	}

	static GetPvPListResp Rivals(int free, int cost)
	{
		// Rank 57 with two rivals at ranks 50 and 55; free sets the remaining free fights and cost
		// sets the diamond price of a paid one.
		return new GetPvPListResp { rank = 57, leftPKTimes = (byte)free, extraPKCost = (short)cost, pvpHistPkList = new List<PvpHistoryResult>(), m_pvpDailyAggregate = new PVPDailyAggregate(),
			pvpPlayerInfoList = new List<PvpPlayerInfo> { new PvpPlayerInfo { playerInfoId = 7, nickName = "Rosa", level = 14, rank = 50 }, new PvpPlayerInfo { playerInfoId = 8, nickName = "Ivy", level = 11, rank = 55 } } };
	}

	[Fact]
	public void ArenaRefusesAPaidFightWithoutDiamondsThenFightsARivalComesBackToTheListAndLeaves()
	{
		using (GameRun game = new GameRun())
		{
			// 10 diamonds are less than the 20 a paid fight costs.
			Player(game, "{\"diamond\":10}");
			MatchMainLayer main = Open<MatchMainLayer>(game, "match", "MatchScene");
			game.Answer(Rivals(0, 20));
			game.Tap(main, "OnSoloItem", main.gameObject);
			MatchLayer arena = game.Find<MatchLayer>();
			Assert.True(game.RunUntil(() => game.Shows("Rosa") && game.Shows("当前排名 [ffff00]57[-]"), 300));
			Assert.False(main.contentView.activeSelf);
			// While the arena list is open, the exit button does not leave MatchScene.
			game.Tap(main.exitButton.transform, "OnClick");
			game.Frames(1);
			Assert.Equal("MatchScene", Application.loadedLevelName);
			game.Tap(arena.m_listParent.GetChild(0), "OnClick");
			// With no free fight left, the paid price is asked first, then the shortage, and no
			// PKPvPReq is sent.
			Assert.True(game.Shows("您今天免费挑战次数已用完，继续挑战将消耗【钻石】x20"));
			game.TapDialog();
			Assert.True(game.Shows("您所持有的钻石不足，是否立即充值？"));
			Assert.Empty(game.Sent<PKPvPReq>());

			game.Tap(arena, "Close");
			game.Frames(1);
			Assert.True(main.contentView.activeSelf);
			game.Answer(Rivals(3, 20));
			// Both replies are queued before the tap: the list with 3 free fights, and a fight
			// against player 8 that we win.
			game.Answer(new PKPvPResp { pkInfo = Pk(Me, 8), deltaExp = 12 });
			game.Tap(main, "OnSoloItem", main.gameObject);
			arena = game.Find<MatchLayer>();
			Assert.True(game.RunUntil(() => game.Shows("今日免费挑战次数 [00ff00]3[-]"), 300));
			// Child 1 is the second rival, rank 55, which the request sends as dstRank.
			game.Tap(arena.m_listParent.GetChild(1), "OnClick");
			game.Answer(Rivals(2, 20));
			FightAndBack(game, "MatchScene");
			Assert.True(game.RunUntil(() => game.Shows("今日免费挑战次数 [00ff00]2[-]"), 300));
			PKPvPReq sent = game.Sent<PKPvPReq>()[0];
			Assert.Equal((55, 2), (sent.dstRank, sent.srcPalyerArrayInfoList.Count));
			// Three list requests are sent: one for each opening of the arena and one for the
			// refresh after the fight, which the list answered with 2 free fights fills.
			Assert.Equal(3, game.Sent<GetPvPListReq>().Count);
			game.Tap(game.Find<MatchLayer>(), "Close");
			game.Frames(1);
			game.Tap(game.Find<MatchMainLayer>().exitButton.transform, "OnClick");
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "MainMenuScene", 300));
		}
	}

	static MatchInfo Match(string id, string name, int state, int allow)
	{
		// As the tests use them, state 0 with allow 0 refuses enrolment, state 0 with allow 1
		// accepts it, state 1 is running and state 2 is closed.
		return new MatchInfo { matchId = id, matchName = name, matchState = (byte)state, allow_enroll = (byte)allow, matchTime = "20:00", joinMoney = 100, joinMoneyUnitName = "金币", match_plant_desc = name + "说明", prizeInfoDesc = "钻石x100", matchEnrollLimitDesc = "" };
	}

	[Fact]
	public void MatchListRefusesAClosedEnrolmentThenEnrollsAndShowsTheHonourHistory()
	{
		using (GameRun game = new GameRun())
		{
			MatchMainLayer main = Open<MatchMainLayer>(game, "match", "MatchScene");
			game.Answer(new GetMatchListResp { extractPkCostDiamond = 30, matchList = new List<MatchInfo> { Match("m1", "春季赛", 0, 0), Match("m2", "夏季赛", 0, 1), Match("m3", "新人赛", 2, 1) } });
			game.Tap(main, "OnEnrollMatch", main.gameObject);
			UIEnrollMatchListLayer list = null;
			Assert.True(game.RunUntil(() => (list = game.Find<UIEnrollMatchListLayer>()) != null && game.Shows("夏季赛"), 300));
			game.Frames(1);
			// The list starts on the first match, m1, whose enrolment is closed.
			game.Tap(list.m_enroll, "OnClick");
			Assert.True(game.Shows("报名已截止"));
			// a closed match shows 已关闭 in place of its enrol button
			game.Tap(list.m_parentMenuGroup.m_MenuGroup[2].GetComponent<MenuGroupItem>(), "OnClick");
			// On the closed match, the 已关闭 button shows 比赛已关闭 without opening the enrol layer.
			game.Tap(list.m_enroll, "OnClick");
			game.Tap(list.m_hasClosed, "OnClick");
			Assert.True(game.Shows("比赛已关闭") && game.Find<UIEnrollLayer>() == null);
			game.Tap(list.m_parentMenuGroup.m_MenuGroup[1].GetComponent<MenuGroupItem>(), "OnClick");
			Assert.True(game.Shows("夏季赛说明"));
			// with no plant that may play, the layer's enrol button is off
			game.Answer(new GetPlayerMatchArrayResp { palyerArrayInfoList = new List<PlayerArrayInfo>(), availablePlantIdList = new List<SimpleString>(), illegalPlantInfoList = new List<IllegalPlantInfo>() });
			game.Tap(list.m_enroll, "OnClick");
			UIEnrollLayer enroll = null;
			Assert.True(game.RunUntil(() => (enroll = game.Find<UIEnrollLayer>()) != null && game.Shows("没有可参加该竞技场的宠物") && !Waiting.IsInWaiting(), 300));
			game.Tap(enroll.m_enroll, "OnClick");
			Assert.Null(game.Find<DialogText>());
			game.Tap(enroll, "Close", enroll.gameObject);
			game.Frames(1);
			// One plant, p3, at position 5, out of two available; this second array request names
			// m2.
			game.Answer(new GetPlayerMatchArrayResp { palyerArrayInfoList = new List<PlayerArrayInfo> { new PlayerArrayInfo { array_pos = 5, player_plant_id = "p3" } }, availablePlantIdList = new List<SimpleString> { new SimpleString("p1"), new SimpleString("p3") }, illegalPlantInfoList = new List<IllegalPlantInfo>() });
			game.Tap(list.m_enroll, "OnClick");
			Assert.True(game.RunUntil(() => (enroll = game.Find<UIEnrollLayer>()) != null && game.Sent<GetPlayerMatchArrayReq>().Count == 2 && !Waiting.IsInWaiting(), 300));
			Assert.Equal("m2", game.Sent<GetPlayerMatchArrayReq>()[1].matchId);
			game.Tap(enroll.m_enroll, "OnClick");
			// Enrolling first warns that a plant cannot play both arena kinds at once; the confirm
			// sends EnrollMatchReq.
			Assert.True(game.Shows("同一个宠物不能同时参加单挑竞技场和综合竞技场，是否确认报名?"));
			game.Answer(new EnrollMatchResp { balanceInfo = new BalanceInfo { balanceType = 1, balance = 11900 } });
			game.TapDialog();
			Assert.True(game.RunUntil(() => game.Shows("报名成功！"), 300));
			EnrollMatchReq sent = game.Sent<EnrollMatchReq>()[0];
			Assert.Equal(("m2", "p3"), (sent.matchId, sent.palyerArrayInfoList[0].player_plant_id));
			// The match row switches to enrolled with one entrant and the enter button shows;
			// billingMoney takes the reply's 11900.
			Assert.True(game.Shows("[9cff00]已报名[-]") && game.Shows("报名人数：[fd0000]1[-]") && list.m_enterMatch.gameObject.activeSelf);
			Assert.Equal(11900u, UserData.GetInstance().GetPlayerInfo().billingMoney);

			game.Answer(new GetMatchHonorListResp { playerMatchHonorInfoList = new List<PlayerMatchHornorInfo> {
				new PlayerMatchHornorInfo { matchName = "冬季赛", matchTime = "12-01", playerDetailList = new List<PlayerHornorInfo> { new PlayerHornorInfo { rank = 1, nickname = "Rosa" }, new PlayerHornorInfo { rank = 2, nickname = "Sunny" } } },
				new PlayerMatchHornorInfo { matchName = "秋季赛", matchTime = "09-01", playerDetailList = new List<PlayerHornorInfo>() } } });
			// History replaces the list's content, so 夏季赛 no longer shows.
			game.Tap(list, "ShowHistory", list.gameObject);
			UIHistoryHornorListLayer history = list.m_matchHistoryLayer;
			Assert.True(game.RunUntil(() => game.Shows("冬季赛") && game.Shows("第2名： Sunny"), 300));
			Assert.True(game.Shows("历史赛况") && game.Shows("12-01") && !game.Shows("夏季赛"));
			game.Frames(1);
			game.Tap(history.m_parentMenuGroup.m_MenuGroup[1].GetComponent<MenuGroupItem>(), "OnClick");
			// A past match with no ranked players reads as cancelled for too few entrants.
			Assert.Equal("比赛人数不足，比赛取消", history.m_historyContent.text);
		}
	}

	[Fact]
	public void AMatchNotStartedCannotBeEnteredOneInProgressFightsChangesTheTeamAndShowsTheEvents()
	{
		using (GameRun game = new GameRun())
		{
			MatchMainLayer main = Open<MatchMainLayer>(game, "match", "MatchScene");
			// Both matches are marked enrolled; m1 is in state 0 and m2 in state 1.
			MatchInfo later = Match("m1", "春季赛", 0, 1), now = Match("m2", "夏季赛", 1, 1);
			later.hasEnroll = now.hasEnroll = 1;
			game.Answer(new GetMatchListResp { extractPkCostDiamond = 30, matchList = new List<MatchInfo> { later, now } });
			game.Tap(main, "OnEnrollMatch", main.gameObject);
			UIEnrollMatchListLayer list = null;
			Assert.True(game.RunUntil(() => (list = game.Find<UIEnrollMatchListLayer>()) != null && game.Shows("夏季赛"), 300));
			game.Frames(1);
			// The list starts on m1, which has not begun, so entering is refused.
			game.Tap(list.m_enterMatch, "OnClick");
			Assert.True(game.Shows("比赛未开始"));

			GetMatchRankListResp ranks = new GetMatchRankListResp { rank = 9, matchPlantName = "仙人掌", leftFreePkTimes = 2, pvpHistPkList = new List<PvpHistoryResult> {
					new PvpHistoryResult { time = "10:05", active = 1, pkResult = 1, otherNickName = "Rosa", postRank = 8, deltaExp = 5 } },
				pvpDailyAggregate = new PVPDailyAggregate { activePkRound = 3, winRound = 2, loseRound = 1, deltaExp = 15 },
				playerMatchRankList = new List<PlayerMatchRank> { new PlayerMatchRank { playerInfoId = 6, nickName = "Ivy", plantName = "向日葵", iconId = 1001, level = 15, rank = 7 },
					new PlayerMatchRank { playerInfoId = 7, nickName = "Rosa", iconType = 1, level = 14, rank = 8 } } };
			// ranks is answered here for the player list and again before the fight, for the
			// refresh afterwards.
			game.Answer(ranks);
			game.Tap(list.m_parentMenuGroup.m_MenuGroup[1].GetComponent<MenuGroupItem>(), "OnClick");
			game.Tap(list.m_enterMatch, "OnClick");
			UIEnrollMatchPlayerListLayer players = null;
			Assert.True(game.RunUntil(() => (players = game.Find<UIEnrollMatchPlayerListLayer>()) != null && game.Shows("Rosa") && !Waiting.IsInWaiting(), 300));
			Assert.True(game.Shows("当前排名 [80e905]9[-] 名") && game.Shows("免费挑战次数 [80e905]2[-] 次"));
			Assert.Equal("m2", game.Sent<GetMatchRankListReq>()[0].matchId);

			game.Tap(players, "OnEvent", players.gameObject);
			// The events layer turns 2 wins of 3 rounds into 66%, cut rather than rounded, and
			// shows the one active win as a rise to rank 8.
			Assert.True(game.Shows("胜率[-]：66%") && game.Shows("最近 [4ED404]1[-] 条挑战纪录:") && game.Shows("排名升至[-] 8"));
			game.Tap(game.Find<UIEventLayer>(), "Close");

			game.Answer(new GetPlayerMatchArrayResp { palyerArrayInfoList = new List<PlayerArrayInfo> { new PlayerArrayInfo { array_pos = 5, player_plant_id = "p3" } }, resetPayType = 2, resetPayMoney = 20,
				availablePlantIdList = new List<SimpleString> { new SimpleString("p3") }, illegalPlantInfoList = new List<IllegalPlantInfo>() });
			game.Tap(players, "SetPlantArray", players.gameObject);
			UIEnrollLayer team = null;
			Assert.True(game.RunUntil(() => (team = game.Find<UIEnrollLayer>()) != null && game.Shows("更换宠物") && game.Shows("设置你要参加比赛的宠物"), 300));
			game.Frames(1);
			// Opening the team layer must log no exception.
			Assert.DoesNotContain(Debug.Errors, e => e.Contains("Exception:"));
			game.Answer(new SetPlayerMatchPropertyArrayResp { balanceInfo = new BalanceInfo { balanceType = 2, balance = 350 } });
			game.Tap(team.m_enroll, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("阵型重置成功"), 300));
			SetPlayerMatchPropertyArrayReq set = game.Sent<SetPlayerMatchPropertyArrayReq>()[0];
			// The reset request carries m2, plant p3 and five property slots.
			Assert.Equal(("m2", "p3", 5), (set.matchId, set.palyerArrayInfoList[0].player_plant_id, set.propertyArrayPlantList.Count));
			game.Tap(team, "Close", team.gameObject);

			// Ivy stands as her plant, with her name under it
			game.Answer(new MatchPKResp { pkInfo = Pk(Me, 6) });
			game.Answer(ranks);
			// The first player item is rank 7, sent as dstRank; after the fight the answered ranks
			// fill the list again, so a second rank request goes out.
			game.Tap(game.Find<UIEnrollMatchPlayerItem>().m_click, "OnClick");
			FightAndBack(game, "EnrollMatchPlayerListScene");
			Assert.True(game.RunUntil(() => game.Shows("Rosa"), 300));
			MatchPKReq pk = game.Sent<MatchPKReq>()[0];
			Assert.Equal(("m2", 7), (pk.matchId, pk.dstRank));
			Assert.Equal(2, game.Sent<GetMatchRankListReq>().Count);
		}
	}

	// ---- rules ----

	[Fact]
	public void TheWorldBossBuildingSaysTheBossIsDeadWhenTheDayHasNoBossLeft()
	{
		using (GameRun game = new GameRun())
		{
			// An empty day still counts as a shown boss list, so the building appears; touching it
			// reports the boss dead and sends no detail request.
			game.Answer(new GetDailyWorldBossResp { bossInfo = new List<WorldBossBasicInfo>() });
			Assert.True(game.EnterMainMenu());
			Assert.True(game.RunUntil(() => DailyBossInfo.getInstance().GetIsBossShow()));
			game.TouchBuilding("worldboss");
			Assert.True(game.RunUntil(() => game.Shows("世界BOSS已死，请明日再挑战")));
			Assert.Empty(game.Sent<GetWorldBossReq>());
		}
	}

	/// <summary>
	/// Rows traced: (12,13,0,0) is not a boss stage, resets free (cost 0) and has no quick fight,
	/// as 13 is past 12. In (12,10,1,0), stage 10 is a boss, the free reset is used so the next
	/// costs 50, and quick fights are allowed as 10 is within 12. (12,15,1,2) is a boss with no
	/// reset left (cost -1) and no quick fight.
	/// </summary>
	[Theory]
	[InlineData(12, 13, 0, 0, false, 0, false)]
	[InlineData(12, 10, 1, 0, true, 50, true)]
	[InlineData(12, 15, 1, 2, true, -1, false)]
	public void MysteryCaveDataMakesEveryFifthStageABossAndCostsResetsFreeThenPaidThenNone(int max, int current, int free, int fee, bool boss, int cost, bool quick)
	{
		MysteryCaveData cave = MysteryCaveData.GetInstance();
		cave.InitMysteryCaveData(new PlayerMysteryCaveInfo { passMaxStage = (short)max, currentStage = (short)current, usedFreeResetTimes = (short)free, usedFeeResetTimes = (short)fee });
		Assert.Equal((boss, cost, quick), (cave.IsBossStage(), cave.GetResetCost(), cave.IsQuickChallengeAvailable()));
		// The day allows one free and two paid resets; the counters are those limits minus the
		// used counts.
		Assert.Equal((1 - free, 2 - fee), (cave.FreeResetTimes, cave.FeeResetTimes));
	}

	[Fact]
	public void MysteryCaveShowsNoQuickChallengeBeforeStageTen()
	{
		using (GameRun game = new GameRun())
		{
			game.Answer(new GetMysteryCaveResp { playerMysteryCaveInfo = new PlayerMysteryCaveInfo { passMaxStage = 5, currentStage = 6 } });
			MysteryCave cave = Open<MysteryCave>(game, "mysterycave", "MysteryCaveScene");
			Assert.True(game.RunUntil(() => cave.MaxStage.text == "5", 300));
			// With the best stage at 5, only the normal challenge label shows, and the quick
			// button sends nothing.
			Assert.True(game.Shows("挑  战") && !game.Shows("快速战斗"));
			game.Tap(cave.quickChallenge, "OnClick");
			Assert.True(game.Find<DialogText>() == null && game.Sent<QuickChallengeCaveReq>().Count == 0);
		}
	}

	[Fact]
	public void MysteryCaveQuickChallengeGoesPastTheHighestStageAndAWinOnANewStageRaisesIt()
	{
		MysteryCaveData cave = MysteryCaveData.GetInstance();
		// Stage steps traced: false moves 5 to 6 and leaves 12; true jumps to 13, one past the
		// best; false at 13 wins a new stage, so the best becomes 13 and the current 14. A null
		// info leaves the state as it was.
		cave.InitMysteryCaveData(new PlayerMysteryCaveInfo { passMaxStage = 12, currentStage = 5 });
		cave.UpdateCurrentStage(false);
		Assert.Equal((12, 6), (cave.MaxStage, cave.CurrentStage));
		cave.UpdateCurrentStage(true);
		Assert.Equal((12, 13), (cave.MaxStage, cave.CurrentStage));
		cave.UpdateCurrentStage(false);
		Assert.Equal((13, 14), (cave.MaxStage, cave.CurrentStage));
		cave.InitMysteryCaveData(null);
		Assert.Equal(14, cave.CurrentStage);
	}

	static string CloseDialog(GameRun game, bool ok = false)
	{
		// Reads the open dialog's text, then confirms it when ok is true or closes it otherwise,
		// and lets one frame pass.
		DialogText dialog = game.Find<DialogText>();
		string text = dialog.UI_Context.text;
		if (ok) game.TapDialog(); else game.Tap(dialog, "onCloseClicked");
		game.Frames(1);
		return text;
	}

	[Fact]
	public void GoldOreUpgradeNeedsTheNextLevelRowThePlayerLevelStepAndDiamondsAndSpeedUpCostsPerStartedTenMinutesTillTheCdEnds()
	{
		using (GameRun game = new GameRun())
		{
			// Three cooling ores at levels 1 to 3, with 25, 20 and 1 minutes left.
			game.Answer(new GetPlayerGoldOreResp { golds = new List<GoldOreInfo> { Ore(1, 1, 3, 1500000), Ore(2, 2, 3, 1200000), Ore(3, 3, 3, 60000) } });
			UIGoldLayer gold = Open<UIGoldLayer>(game, "gold", "GoldScene");
			Assert.True(game.RunUntil(() => gold.m_goldItems[2].m_level.text == "LV.3", 300));
			string[] speed = new string[3], upgrade = new string[3];
			for (int i = 0; i < 3; i++)
			{
				game.Tap(gold.m_goldItems[i], "OnClick");
				game.Tap(gold.m_buttonMessage[0], "OnClick");
				speed[i] = CloseDialog(game);
				game.Tap(gold.m_buttonMessage[1], "OnClick");
				// Only the first ore's upgrade is confirmed, which brings up the diamond shortage
				// as a third dialog; the other upgrades are closed.
				upgrade[i] = CloseDialog(game, i == 0);
				if (i == 0) Assert.Equal("您所持有的钻石不足，是否立即充值？", CloseDialog(game));
			}
			// Speed-up costs one diamond per started ten minutes: 25 min gives 3, 20 min gives 2
			// and 1 min gives 1.
			Assert.Equal(new[] { "x3[", "x2[", "x1[" }, Array.ConvertAll(speed, t => t.Substring(t.IndexOf("x"), 3)));
			// Level 1 shows the price of the next level, level 2 is held back by the player level
			// it needs, and level 3 reports the maximum level.
			Assert.Equal(("产量将从100金币提升至200金币。\n升级需要:\n[08B9AD]【钻石】x2000[-]\n", "升级需要玩家[08B9AD]等级21[-]", "金矿达到最大等级"), (upgrade[0], upgrade[1], upgrade[2]));
			Assert.Empty(game.Sent<UpgradeGoldAltarReq>());
			// a tap in the frame that the third ore's last minute runs out, before the ore shows it ready: the speed-up is off
			SynchroTimer.getInstance().setCurrectServerTime((SynchroTimer.getInstance().getCurrectServerTime() + 60) * 1000);
			game.Tap(gold.m_goldItems[2], "OnClick");
			game.Tap(gold.m_buttonMessage[0], "OnClick");
			Assert.Null(game.Find<DialogText>());
			// the title bar's exit first closes the open ore panel, then leaves for the main menu
			game.Tap(gold.m_wallAndCloseAndTitle.m_exit, "OnClick");
			Assert.True(game.Find<UIGoldLayer>() != null && !gold.m_goldUpgradOrSpeedCD.gameObject.activeSelf);
			game.Tap(gold.m_wallAndCloseAndTitle.m_exit, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<MainMenu>() != null && game.Find<UIGoldLayer>() == null));
		}
	}

	/// <summary>
	/// Boss 9001 is on from 100 s to 160 s and 9002 from 300 s to 360 s, listed out of order. At 50
	/// s 9001 is awaited (state 2, next 0); at 120 s it is on (state 1, next 9002); at 200 s 9002
	/// is awaited (state 2, next 0); at 320 s it is on (state 1); at 400 s both have gone (state
	/// 3).
	/// </summary>
	[Theory]
	[InlineData(50, 9001, 2, 0)]
	[InlineData(120, 9001, 1, 9002)]
	[InlineData(200, 9002, 2, 0)]
	[InlineData(320, 9002, 1, 9002)]
	[InlineData(400, 9002, 3, 9002)]
	public void DailyBossInfoPicksTheBossShowingOrNextAndItsStateByServerTime(int second, int boss, int state, int next)
	{
		using (GameRun game = new GameRun())
		{
			DailyBossInfo daily = DailyBossInfo.getInstance();
			daily.SetBossShowTime(new List<WorldBossBasicInfo> { new WorldBossBasicInfo { bossId = 9002, appearTime = 300000, stayTime = 60000 }, new WorldBossBasicInfo { bossId = 9001, appearTime = 100000, stayTime = 60000 } });
			// setCurrectServerTime takes milliseconds.
			SynchroTimer.getInstance().setCurrectServerTime(second * 1000L);
			Assert.Equal(boss, daily.GetWorldBossID());
			Assert.Equal(state, daily.m_worldBossLayerShowData.m_bossState);
			// Only 9002, the later boss, is the last; once the list is emptied, any id counts as
			// last and the layer can no longer be entered.
			Assert.Equal(boss == 9002, daily.IsLastBossId(boss));
			Assert.Equal(next, daily.GetNextBossId());
			Assert.True(daily.EnterWorldBossLayerCheck());
			daily.SetBossShowTime(new List<WorldBossBasicInfo>());
			Assert.True(daily.IsLastBossId(boss) && !daily.EnterWorldBossLayerCheck());
		}
	}

	/// <summary>
	/// 2 wins of 3 rounds give 66%, cut not rounded; 1 of 4 counts draws as rounds and gives 25%;
	/// no rounds gives 100%.
	/// </summary>
	[Theory]
	[InlineData(2, 1, 0, "66%")]
	[InlineData(1, 1, 2, "25%")]
	[InlineData(0, 0, 0, "100%")]
	public void TheMatchWinRateIsWinsOverAllRoundsAndFullWithNoneCounted(int win, int lose, int equal, string rate)
	{
		using (GameRun game = new GameRun())
		{
			GetMatchRankListResp resp = new GetMatchRankListResp { pvpDailyAggregate = new PVPDailyAggregate { winRound = win, loseRound = lose, equalRound = equal },
				pvpHistPkList = new List<PvpHistoryResult> { new PvpHistoryResult { time = "10:05", active = 0, pkResult = 0, otherNickName = "Rosa" } } };
			CommonFunc.ShowEvent(resp, 9, false);
			Assert.Contains("胜率[-]：" + rate, game.Find<UIEventLayer>().m_eventInfo.text);
			// With no history entries, the layer reports no battle report for today and no recent
			// challenge.
			resp.pvpHistPkList.Clear();
			CommonFunc.ShowEvent(resp, 9, false);
			Assert.True(game.Shows("今天您无战报信息") && game.Shows("最近没有挑战纪录"));
		}
	}
}
