// World and stage maps, a stage fight replayed from the PKInfo the server sends,
// quick challenge, activity instances, the guide; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// The local player's id: the attacker of every Pk, and the winner unless a test passes another
	/// id.
	/// </summary>
	const int Me = 10001;

	// the host's data set with the test's fields merged in, then from the start to the main menu and into the instance scene
	static WorldMapUI EnterInstances(GameRun game, string init = "{}", string login = "{}")
	{
		// Newtonsoft's MergeArrayHandling.Merge merges arrays index by index, so an array from
		// Progress overwrites the host's entries at the same positions and keeps any entries
		// beyond them.
		foreach ((string resp, string json) in new[] { ("GetPlayerGameInitialInfoResp", init), ("LoginGameResp", login) })
		{
			game.HostData(resp, json, MergeArrayHandling.Merge);
		}
		game.EnterMainMenu();
		game.TouchBuilding("instance");
		// Both the scene change and the world map component are required before the map is read.
		Assert.True(game.RunUntil(() => Application.loadedLevelName == "InstanceScene" && game.Find<WorldMapUI>() != null));
		game.Frames(2);
		return game.Find<WorldMapUI>();
	}

	static StageMap OpenInstance(GameRun game, WorldMapUI map, int index)
	{
		// Entries of the first group's star list open instances: index 0 opens the first instance
		// and index 1 the second.
		game.Tap(map.UI_InstanceBtns[0].m_starList[index], "OnClick");
		game.Frames(2);
		return game.Find<StageMap>();
	}

	/// <summary>
	/// stars comes in triples of instance id, stage id and star level, one grade per triple, so its
	/// length must be a multiple of three. Progress(1, 1, 1, 1, 3) gives a furthest point of
	/// instance 1 stage 1 and a single three-star grade for that stage, all in mode 1.
	/// </summary>
	static string Progress(int instance, int stage, params int[] stars)
	{
		string grades = "";
		for (int i = 0; i < stars.Length; i += 3)
			grades += (i > 0 ? "," : "") + "{\"instancesStageInfo\":{\"instancesInfo\":{\"instancesId\":" + stars[i] + ",\"instancesMode\":1},\"stageId\":" + stars[i + 1] + "},\"starLevel\":" + stars[i + 2] + "}";
		return "{\"instancesFinishMaxDepthInfoList\":[{\"instancesInfo\":{\"instancesId\":" + instance + ",\"instancesMode\":1},\"stageId\":" + stage + "}],\"instancesStageGradeList\":[" + grades + "]}";
	}

	static NPCInfo Npc(int player, int pos, int hp)
	{
		// Max and starting hp are equal; player 0 stands for the monster side and gets its own
		// name.
		return new NPCInfo { playerInfoId = player, npcId = 1001, npcName = player == 0 ? "野怪" : "向日葵", npcPos = (byte)pos, maxHp = hp, defaultHp = hp, attackType = 1, defaultAnger = 100 };
	}

	static DeltaAffect Delta(int type, int value, int hpType = 0)
	{
		// Shown by default. In these tests type 1 changes hp, type 2 changes rage, and hpType
		// picks the suffix of the floated number.
		return new DeltaAffect { deltaType = (byte)type, deltaValue = value, isShow = 1, affectHpType = (byte)hpType };
	}

	/// <summary>
	/// One action from slot 5 to slot 5: the attacker gains 200 of type 2 and the target takes
	/// -damage of type 1.
	/// </summary>
	static BattleInfo Hit(int from, int to, int damage)
	{
		return new BattleInfo
		{
			attacker = new Attacker { playerInfoId = from, npcPos = 5, showSkillList = new List<ShowSkill>(), buffList = new List<SkillBuffEffect>(), deltaAffectList = new List<DeltaAffect> { Delta(2, 200) } },
			buffList = new List<SkillBuffEffect>(),
			affectTargetNpcList = new List<AffectTargetNpc> { new AffectTargetNpc { playerInfoId = to, npcPos = 5, deltaAffectList = new List<DeltaAffect> { Delta(1, -damage) } } }
		};
	}

	// two rounds: we hit 500, they hit 300; we hit 500 more and the monster (800 hp) falls
	static PKInfo Pk(int winner = Me, int resister = 0)
	{
		// winner is the id the settle compares against; resister 0 means a monster fight. Our 1000
		// hp end at 700, and the 800-hp monster takes 1000.
		return new PKInfo
		{
			starLevel = 3, winPlayerInfoId = winner, attackerPlayerNBDelta = 120,
			attackerPlayerInfo = new PlayerInfo { playerInfoId = Me }, resisterPlayerInfo = new PlayerInfo { playerInfoId = resister },
			attackerNpcInfoList = new List<NPCInfo> { Npc(Me, 5, 1000) }, resisterNpcInfoList = new List<NPCInfo> { Npc(resister, 5, 800) },
			skillTargetList = new List<SkillTarget>(),
			roundInfoList = new List<RoundInfo> {
				new RoundInfo { battleInfoList = new List<BattleInfo> { Hit(Me, resister, 500), Hit(resister, Me, 300) } },
				new RoundInfo { battleInfoList = new List<BattleInfo> { Hit(Me, resister, 500) } } }
		};
	}

	static List<PlayerPlantUpgradeInfo> Exp()
	{
		// One plant at level 13 gaining 30; the settle screens have to show 13 and +30.
		return new List<PlayerPlantUpgradeInfo> { new PlayerPlantUpgradeInfo { playerPlantId = "p1", npcId = 1001, level = 13, deltaExp = 30 } };
	}

	static SettleUI WaitSettle(GameRun game)
	{
		SettleUI settle = null;
		// The settle counts as ready only once its item label has text; the assignment inside the
		// lambda passes the found settle out.
		Assert.True(game.RunUntil(() => (settle = game.Find<SettleUI>()) != null && settle.UI_LabelItem.text != "", 3000));
		return settle;
	}

	[Fact]
	public void WorldMapOpensTheStageMapOfAnInstanceAndRefusesALockedStage()
	{
		using (GameRun game = new GameRun())
		{
			WorldMapUI map = EnterInstances(game);
			UIInstanceGroupBtnWidget open = map.UI_InstanceBtns[0], closed = map.UI_InstanceBtns[1];
			// The first instance is open and the second is still under its cloud. In the first
			// instance, stage one is marked as being fought and stage two cannot be pressed.
			Assert.False(open.m_cloud.activeSelf);
			Assert.True(closed.m_cloud.activeSelf);
			Assert.True(open.m_starList[0].m_fighting.gameObject.activeSelf);
			Assert.False(open.m_starList[1].GetComponent<UIButton>().isEnabled);

			StageMap stages = OpenInstance(game, map, 0);
			// The stage map opens on 1-1 with 48 of 60 physical.
			Assert.True(game.Shows("1-1") && game.Shows("草原入口") && game.Shows("10%") && game.Shows("48/60"));
			Assert.True(stages.UI_StageBtns[1].GetComponent<MenuGroupItem>().mNoPress);
			Assert.False(stages.UI_StageBtns[2].gameObject.activeSelf);

			// a tap on the locked stage leaves the open one chosen
			game.Tap(stages.m_stageList.m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("草原入口") && !game.Shows("向日葵王"));

			// the arrows turn the stage map a page (five stages) and back; the first page has no left arrow
			Assert.False(game.Tap(stages.m_leftBtn, "OnClick"));
			game.Tap(stages.m_rightBtn, "OnClick");
			game.Frames(2);
			// One page to the right moves the panel to -620 and swaps which arrow is shown.
			Assert.Equal(-620f, stages.m_panel.transform.localPosition.x);
			Assert.True(stages.m_leftBtn.gameObject.activeSelf && !stages.m_rightBtn.gameObject.activeSelf);
			game.Tap(stages.m_leftBtn, "OnClick");
			game.Frames(2);
			Assert.Equal(0f, stages.m_panel.transform.localPosition.x);
			Assert.True(stages.m_rightBtn.gameObject.activeSelf && !stages.m_leftBtn.gameObject.activeSelf);

			// the task flag opens the tasks
			game.Tap(stages.m_TaskFlag, "OnClick");
			// One task request is sent and, since the host has no tasks, the empty-list text is
			// shown.
			Assert.True(game.RunUntil(() => game.Sent<GetTaskReq>().Count == 1 && game.Find<QuestTask>() != null && game.Shows("当前暂无任务信息")));
		}
	}

	[Fact]
	public void AStageFightIsReplayedFromThePkInfoThenSettledAndTheNextStageShown()
	{
		using (GameRun game = new GameRun())
		{
			StageMap stages = OpenInstance(game, EnterInstances(game), 0);
			// The first answer is an error: its message is shown and the scene stays, but the
			// request still counts below.
			game.Answer(new PKNPCResp { errorCode = 3, errorMessage = "队伍不能为空" });
			game.Tap(stages, "onNormalBattleClicked");
			Assert.True(game.RunUntil(() => game.Shows("队伍不能为空"), 200));
			Assert.Equal("InstanceScene", Application.loadedLevelName);

			// three rounds (they hit 300 again in the second): a VIP may skip the fight from the third
			PKInfo pk = Pk();
			pk.roundInfoList.Insert(1, new RoundInfo { battleInfoList = new List<BattleInfo> { Hit(0, Me, 300) } });
			game.Answer(new PKNPCResp { pkInfo = pk, livePlantLeveInfoList = Exp() });
			game.Tap(stages, "onNormalBattleClicked");
			// Two requests, the failed one and this one; the second carries instance 1, mode 1,
			// stage 1 and two team entries.
			Assert.True(game.RunUntil(() => game.Sent<PKNPCReq>().Count == 2, 200));
			PKNPCReq sent = game.Sent<PKNPCReq>()[1];
			Assert.Equal((1, 1, 1, 2), (sent.instancesStageInfo.instancesInfo.instancesId, sent.instancesStageInfo.instancesInfo.instancesMode, sent.instancesStageInfo.stageId, sent.palyerArrayInfoList.Count));
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "BattleScene", 200));
			// The stage already counts as cleared when the answer arrives, before the fight is
			// played.
			Assert.True(UserInstanceData.GetInstance().IsStageCleared(1, 1, 1));

			// the scene has started before the next tap: the skip button is hidden until its round
			BattleUI battle = game.Find<BattleUI>();
			Assert.False(game.Tap(battle.UI_Skip_Btn, "OnClick"));
			Assert.True(game.RunUntil(() => battle.UI_Skip_Btn.gameObject.activeSelf, 3000));
			// The skip button appears at round index 2, the third round, which exists only because
			// of the inserted round.
			Assert.Equal(2, BattleProcess.getInstance().getCurrectRoundIndex());
			game.Tap(battle.UI_Skip_Btn, "OnClick");
			game.Frames(1);
			Assert.False(battle.gameObject.activeSelf);
			SettleUI settle = WaitSettle(game);
			// starLevel 3 lights the third star; the 120 gold comes from attackerPlayerNBDelta,
			// and 13 and +30 come from Exp.
			Assert.Equal("Battle_Win", settle.UI_SingleTitle.GetComponent<UISprite>().spriteName);
			Assert.True(game.RunUntil(() => settle.UI_StarRoot.Stars[2].spriteName == "Battle_Star_2", 300));
			Assert.True(game.Shows("金币 x120") && game.Labels().Contains("13") && game.Shows("+30"));
			game.Tap(settle, "onCloseClicked");
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "InstanceScene" && game.Find<StageMap>() != null, 300));
			game.Frames(2);
			// Back on the map the next stage, 1-2, is selected, and the first stage's button shows
			// its third star lit.
			Assert.True(game.Shows("1-2") && game.Shows("向日葵王"));
			Assert.Equal("Level_Star_2", game.Find<StageMap>().UI_StageBtns[0].m_UIStageStarShow.m_starList[2].spriteName);
		}
	}

	[Fact]
	public void QuickChallengeOfAClearedStageSettlesTheBatch()
	{
		using (GameRun game = new GameRun())
		{
			// Stage 1-1 is cleared with three stars, so the map opens on the stage after it.
			StageMap stages = OpenInstance(game, EnterInstances(game, Progress(1, 1, 1, 1, 3)), 0);
			// the next stage, not cleared, has no quick battle
			Assert.False(game.Shows("快速战斗"));
			game.Tap(stages.UI_QuickBattleBtn, "OnClick");
			Assert.False(game.Shows("快速战斗次数"));
			game.Tap(stages.m_stageList.m_MenuGroup[0].transform, "OnClick");
			Assert.True(game.Shows("快速战斗"));
			game.Tap(stages.UI_QuickBattleBtn, "OnClick");
			QuickChallenge quick = game.Find<QuickChallenge>();
			// One run by default, with 48 physical to spend.
			Assert.True(game.Shows("快速战斗次数： 1") && game.Shows("当前剩余体力： 48"));

			// An error answer shows its message; the request still counts, so the real one below
			// is the second.
			game.Answer(new QuickPKNPCResp { errorCode = 5, errorMessage = "背包已满" });
			game.Tap(quick, "OnStartChallenge");
			Assert.True(game.RunUntil(() => game.Shows("背包已满"), 300));

			game.Tap(stages.UI_QuickBattleBtn, "OnClick");
			// The right slider raises the count to two, which the request carries as quickPkTimes.
			game.Tap(quick, "OnRightSlider", quick.gameObject);
			game.Answer(new QuickPKNPCResp { winTimes = 2, attackerPlayerNBDelta = 240, livePlantLeveInfoList = Exp(),
				playerPlantExpDeltaList = new List<PlayerPlantExpDelta> { new PlayerPlantExpDelta { playerPlantId = "p1", deltaExp = 60 } } });
			game.Tap(quick, "OnStartChallenge");
			SettleUI settle = WaitSettle(game);
			QuickPKNPCReq sent = game.Sent<QuickPKNPCReq>()[1];
			Assert.Equal((1, 1, 2), (sent.instancesStageInfo.instancesInfo.instancesId, sent.instancesStageInfo.stageId, sent.quickPkTimes));
			// Two wins and no losses in the batch title; 240 gold, and +60 from
			// playerPlantExpDeltaList.
			Assert.Equal(("2", "0"), (settle.UI_BatchTitleWin.text, settle.UI_BatchTitleLose.text));
			Assert.True(game.Shows("金币 x240") && game.Shows("+60"));
			// Physical drops from 48 to 38 after the batch.
			Assert.Equal(38, UserData.GetInstance().GetPlayerInfo().physical);
		}
	}

	[Fact]
	public void ActivityInstanceRefusesAClearedOneAndFightsTheNext()
	{
		using (GameRun game = new GameRun())
		{
			// the host's gold activity (a cleared instance, then one to fight, each with its drops) and a second of four instances
			string gems = "";
			// Four instances, ids 103 to 106, stages 1 to 4, all in mode 3, each with one drop.
			for (int i = 1; i <= 4; i++)
				gems += (i > 1 ? "," : "") + "{\"instancesId\":" + (102 + i) + ",\"instancesMode\":3,\"instancesStageId\":" + i + ",\"consumePhysical\":10,\"challengeNum\":3,"
					+ "\"activityInstancesTabDropInfo\":[{\"goodsIcon\":101,\"goodsName\":\"进化石\",\"goodsDesc\":\"宠物进化所需的材料\"}]}";
			game.HostData("GetActivityInstancesResp", "{\"activityInstancesTabInfoList\":[{\"tabId\":\"t2\",\"tabName\":\"宝石周\",\"instancesName\":\"宝石副本\",\"endTime\":\"12-31\","
				+ "\"activityInstancesTabBasicInfoList\":[" + gems + "]}]}");
			EnterInstances(game);
			game.Tap(game.Find<InstanceSceneManager>(), "showActivityInstance");
			ActivityInstance activity = game.Find<ActivityInstance>();
			Assert.True(game.RunUntil(() => game.Shows("金币副本"), 200));
			// The activity list is requested once, on opening.
			Assert.Single(game.Sent<GetActivityInstancesReq>());
			ActivityInstanceItem[] items = activity.DragGrid.GetComponentsInChildren<ActivityInstanceItem>();
			// In the host's tab the first item is marked cleared and the second starts selected.
			Assert.True(items[0].m_clearSigh.gameObject.activeSelf);
			Assert.True(items[1].m_selectAnim.gameObject.activeSelf);

			game.Tap(items[0], "OnClick");
			game.Tap(activity, "OnStartChallenge");
			Assert.True(game.Shows("该副本已通关，请挑战其他副本"));
			// Challenging a cleared item shows a message and sends nothing.
			Assert.Empty(game.Sent<PKActivityInstancesReq>());

			game.Tap(items[1], "OnClick");
			// The second drop of the selected item shows its name and its description.
			game.Tap(items[1].m_dropGoodsList[1], "OnClick");
			Assert.True(game.Shows("体力药水") && game.Shows("使用后恢复20点体力"));
			game.Answer(new PKActivityInstancesResp { pkInfo = Pk(), challengeNum = 2, physicalValue = 38, livePlantLeveInfoList = Exp() });
			game.Tap(activity, "OnStartChallenge");
			Assert.True(game.RunUntil(() => game.Sent<PKActivityInstancesReq>().Count == 1, 200));
			PKActivityInstancesReq sent = game.Sent<PKActivityInstancesReq>()[0];
			// The request names tab t1 and the second item: instance 102, mode 3, stage 2.
			Assert.Equal(("t1", 102, 3, 2), (sent.tabId, sent.instancesId, (int)sent.instancesMode, (int)sent.instancesStageId));
			game.Tap(WaitSettle(game), "onCloseClicked");
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "InstanceScene" && game.Shows("金币副本"), 300));
			// Still one list request: after the return the list shows challengeNum 2 and physical
			// 38, both from the fight's answer.
			Assert.Single(game.Sent<GetActivityInstancesReq>());
			activity = game.Find<ActivityInstance>();
			Assert.Equal("2", activity.DragGrid.GetComponentsInChildren<ActivityInstanceItem>()[1].m_challengeNum.text);
			Assert.Equal(38, UserData.GetInstance().GetPlayerInfo().physical);
			game.Tap(activity.m_physicsBar, "OnClick");
			// The physical bar opens the refill dialog, which shows 38 of 60.
			Assert.True(game.RunUntil(() => game.Find<HealthComplement>() != null && game.Shows("38[FFFFFF]/60")));

			// the second activity's tab shows its own instances, one page of three: the arrows scroll to the fourth and
			// back, the left one hidden on the first page
			game.Tap(activity.m_tabMenu.m_MenuGroup[1].transform, "OnClick");
			game.Frames(1);
			Assert.True(game.Shows("宝石副本") && !game.Shows("金币副本"));
			Assert.False(game.Tap(activity.m_leftScrollBtn.transform, "OnClick"));
			game.Tap(activity.m_rightScrollBtn.transform, "OnClick");
			game.Frames(2);
			// One step right moves the panel to -205, which brings the fourth instance into view
			// and hides the right arrow.
			Assert.Equal(-205f, activity.DragPanel.transform.localPosition.x);
			Assert.True(activity.m_leftScrollBtn.activeSelf && !activity.m_rightScrollBtn.activeSelf);
			game.Tap(activity.m_leftScrollBtn.transform, "OnClick");
			game.Frames(2);
			Assert.Equal(0f, activity.DragPanel.transform.localPosition.x);
		}
	}

	[Fact]
	public void AGuideThatABattleStartsEndsInTheSettleAndOpensTheArena()
	{
		using (GameRun game = new GameRun())
		{
			// guide 1 done: the arena's building stays locked until guide 2
			game.HostData("LoginGameResp", "{\"has_finish_guide_id\":1}");
			Assert.True(game.EnterMainMenu());
			game.TouchBuilding("match");
			// The arena building stays shut, with a message naming guide 2.
			Assert.True(game.RunUntil(() => game.Shows("完成新手引导2后开启竞技场")));
			game.Frames(30);
			game.TouchBuilding("instance");
			Assert.True(game.RunUntil(() => game.Find<WorldMapUI>() != null));
			game.Frames(2);
			StageMap stages = OpenInstance(game, game.Find<WorldMapUI>(), 0);
			// The fight's answer carries guideId 2, and the guide's talk then appears on the
			// settle screen.
			game.Answer(new PKNPCResp { pkInfo = Pk(), guideId = 2, livePlantLeveInfoList = Exp() });
			game.Tap(stages, "onNormalBattleClicked");
			SettleUI settle = WaitSettle(game);
			GuideManager guide = GuideManager.getInstance();
			Assert.True(guide.IsGuidingState() && game.Shows("草原深处的向日葵王在等着你。"));
			game.Tap(game.Find<BattleDemoTalk>(), "OnClick");
			game.Frames(1);
			Assert.False(guide.IsGuidingState());
			// Tapping the talk ends the guide and records 2 as the newest guide.
			Assert.Equal(2, guide.GetGuideNewestId());

			game.Tap(settle, "onCloseClicked");
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "InstanceScene" && game.Find<WorldMapUI>() != null, 300));
			game.Tap(game.Find<WorldMapUI>(), "OnMyCityClicked", game.Find<WorldMapUI>().gameObject);
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "MainMenuScene" && game.Find<MainMenu>() != null));
			game.Frames(2);
			game.TouchBuilding("match");
			// The arena building now loads MatchScene.
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "MatchScene" && game.Find<MatchMainLayer>() != null));
		}
	}

	[Fact]
	public void GuideStepsFollowConstGuideFromTheMainMenuToTheWorldMap()
	{
		using (GameRun game = new GameRun())
		{
			// a new player's guide 1: a dialog, the finger on the team button with its highlight, the team drag of the
			// second plant (one plant in the team), its save and the close, then the model over the world map's building,
			// each ended by the player's own tap
			game.HostData("LoginGameResp", "{\"guideId\":1,\"has_finish_guide_id\":0}");
			// Replace rather than Merge, so the team array holds only p1 and slot 5 is free for
			// the drag of p2.
			game.HostData("GetPlayerGameInitialInfoResp", "{\"playerArrayInfoList\":[{\"array_pos\":1,\"player_plant_id\":\"p1\"}]}", MergeArrayHandling.Replace);
			Assert.True(game.EnterMainMenu());
			GuideManager guide = GuideManager.getInstance();
			Assert.True(game.RunUntil(() => game.Shows("欢迎来到植物世界，跟我来看看吧。")));
			game.Tap(game.Find<BattleDemoTalk>(), "OnClick");
			game.Frames(1);
			UIGuideStepLayer step = game.Find<UIGuideStepLayer>();
			Assert.True(step != null && game.Find<UIGuideSelectLayer>() != null && game.Find<BattleDemoTalk>() == null);
			// After the talk, step 1 puts the finger and the highlight on the team button.
			Assert.Equal(1, guide.GetGuideStepId());

			// The touch lands inside the step's click rectangle.
			game.Touch(GameObject.Find("MainMenu/ArrayBtn"), step.m_clickRect);
			Assert.True(game.RunUntil(() => game.Find<Team>() != null && game.Find<UITeamGuideLayer>() != null));
			Assert.Null(game.Find<UIGuideStepLayer>());
			ManageArrayAndProperty team = game.Find<ManageArrayAndProperty>();
			PlantTests.Drag(game, "p2", team.m_managePlantArrayEx.cellTransforms[5]);
			// the save on the team tab: the team layer's confirm (the platforms' save is the other tab's)
			game.Tap(game.Find<Team>(), "OnConfirmArrayClicked");
			// The save is finished once its request has gone out and the waiting state has ended;
			// the model over the building appears only after the team screen closes.
			Assert.True(game.RunUntil(() => game.Sent<ResetFightProArrayReq>().Count == 1 && !Waiting.IsInWaiting()));
			Assert.Null(game.Find<UIGuideModelItem>());
			game.Tap(game.Find<Team>(), "OnExitClicked");
			game.Frames(2);
			Assert.NotNull(game.Find<UIGuideModelItem>());
			// Only the instance building keeps a menu item.
			Assert.Equal("instance", Assert.Single(GameObject.Find("3DButton").GetComponentsInChildren<MainMenuItemInfo>()).m_itemInfo);
			// the guide turned the main menu's buttons and the chat strip off: their taps are refused
			game.Tap(game.Find<MainMenu>().UI_PhysicsBar, "OnClick");
			game.Tap(game.Find<MainMenu>().UI_FriendBtn, "OnClick");
			game.Tap(game.Find<UIChatRoomJustShowLayer>().m_Expand.transform, "OnClick");
			game.Frames(5);
			// No refill dialog, still a single friend request, and no chat room.
			Assert.True(game.Find<HealthComplement>() == null && game.Sent<GetFriendReq>().Count == 1 && game.Find<UIChatRoomLayer>() == null);
			game.TouchBuilding("instance");
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "InstanceScene" && game.Find<WorldMapUI>() != null));
			game.Frames(2);
			Assert.False(guide.IsGuidingState());
			// Reaching the world map ends guide 1 and records it as the newest guide.
			Assert.Equal(1, guide.GetGuideNewestId());
		}
	}

	// ---- rules ----

	[Fact]
	public void BattleProcessWalksRoundsAndActionsWithTheLeftSideChosenByPlayerId()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMainMenu();
			BattleProcess process = BattleProcess.getInstance();
			List<int> rounds = new List<int>();
			process.m_onRoundChange += r => rounds.Add(r);
			// The player is both attacker and resister; the left side gets the resister's 800-hp
			// monster and the advance numbers from the third argument.
			process.setPKInfo(Pk(0, Me), new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo> { new PkAdvanceNumInfo { npcPos = 5, advanceNum = 2 } });
			Assert.True(process.isLeftPlayer(Me));
			Assert.Equal(800, Assert.Single(process.getLeftNpcInfoList()).maxHp);
			Assert.Equal(2, process.getLeftAdvanceNumInfoList()[0].advanceNum);
			List<int> damage = new List<int>();
			// Walks every action of every round; each action's first target delta is its damage.
			while (process.nextRound())
				while (process.nextAction()) damage.Add(process.getCurrectAction().affectTargetNpcList[0].deltaAffectList[0].deltaValue);
			Assert.Equal(new[] { -500, -300, -500 }, damage);
			// The round event fires once per round, with 1 and then 2.
			Assert.Equal(new[] { 1, 2 }, rounds);
			Assert.False(process.nextAction());

			process.setPKInfo(Pk(), new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo>());
			Assert.True(process.isLeftPlayer(Me) && process.isMySelf(Me) && !process.isMySelf(0));
			// A watched fight: attacker 8 is on the left, and 7, the winner and resister, counts
			// as self.
			PKInfo watched = Pk(7, 7);
			watched.attackerPlayerInfo.playerInfoId = 8;
			process.setPKInfo(watched, new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo>());
			Assert.True(process.isLeftPlayer(8) && process.isMySelf(7) && !process.isMySelf(0));
		}
	}

	[Fact]
	public void BattleNpcClampsHpAndRageAndFloatsTextByAffectType()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMainMenu();
			BattleProcess.getInstance().setPKInfo(Pk(), new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo>());
			GameObject model = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/model/Plant/default"));
			BattleNPC npc = model.AddComponent<BattleNPC>();
			HUDAltasNum hud = new GameObject("hud").AddComponent<HUDAltasNum>();
			npc.initCharacter(Npc(Me, 5, 1000), hud, model.GetComponent<PlantBar>(), BattleConfig.BattleSide.LeftSide);
			// Starting from 1000 hp, -300 +50 -20 -10 +5 -5 -7 leaves 713. Rage starts at 100, and
			// +2000 stops at 1000. Each hp delta floats its value with the suffix of its hpType
			// from 1 to 6, and hpType 0 adds no suffix. The rage delta floats nothing.
			npc.affectHpAndRage(new List<DeltaAffect> { Delta(1, -300, 4), Delta(1, 50, 1), Delta(1, -20, 2), Delta(1, -10, 3), Delta(1, 5, 5), Delta(1, -5, 6), Delta(1, -7), Delta(2, 2000) });
			Assert.Equal((713, 1000), (npc.getCurrectHp(), npc.getCurrectRage()));
			List<string> texts = new List<string>();
			foreach (AtlasNum n in hud.GetComponentsInChildren<AtlasNum>()) texts.Add(n.mValue);
			Assert.Equal(new[] { "-300暴击", "50回复", "-20格挡", "-10抵抗", "5吸血", "-5反伤", "-7" }, texts);
			// Hp cannot go above maxHp, and rage cannot go below 0.
			npc.affectHpAndRage(new List<DeltaAffect> { Delta(1, 5000), Delta(2, -5000) });
			Assert.Equal((1000, 0), (npc.getCurrectHp(), npc.getCurrectRage()));
			// isShow defaults to 0: hp drops to 0 and no number floats, so the count is the seven
			// numbers above plus the one for +5000.
			npc.affectHpAndRage(new List<DeltaAffect> { new DeltaAffect { deltaType = 1, deltaValue = -9999 } });
			Assert.Equal(0, npc.getCurrectHp());
			Assert.Equal(8, hud.GetComponentsInChildren<AtlasNum>().Length);
		}
	}

	/// <summary>
	/// Each row gives the battle type, the winner id, the draw flag, the expected settle title
	/// (null for no settle) and the scene that follows.
	/// </summary>
	[Theory]
	[InlineData(BattleConfig.BattleType.PVE_Normal, 1, 0, "Battle_Win", "InstanceScene")]
	[InlineData(BattleConfig.BattleType.PVE_Boss, 0, 0, "Battle_Lose", "InstanceScene")]
	[InlineData(BattleConfig.BattleType.PVE_Cave_Normal, 1, 1, "Battle_Lose", "MysteryCaveScene")]
	[InlineData(BattleConfig.BattleType.PVP_Normal, 7, 0, "Battle_Lose", "MatchScene")]
	[InlineData(BattleConfig.BattleType.PVP_Match, Me, 0, "Battle_Win", "EnrollMatchPlayerListScene")]
	[InlineData(BattleConfig.BattleType.PVE_WorldBoss, 0, 0, null, "WorldBossScene")]
	public void TheSettleWinRuleAndWhereToGoNextFollowTheBattleType(BattleConfig.BattleType type, int winner, int draw, string title, string next)
	{
		using (GameRun game = new GameRun())
		{
			StageMap stages = OpenInstance(game, EnterInstances(game), 0);
			// Resister 7 for the PVP types, and 0, the monster side, for the rest.
			PKInfo pk = Pk(winner, type >= BattleConfig.BattleType.PVP_Normal && type <= BattleConfig.BattleType.PVP_Match ? 7 : 0);
			pk.pkEqual = (byte)draw;
			BattleProcess.getInstance().setPKInfo(pk, new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo>());
			BattleProcess.getInstance().setBattleType(type);
			PVEBattleInfo.getInstance().initWithPKNPCResp(new PKNPCResp { pkInfo = pk, livePlantLeveInfoList = Exp() });
			PVPBattleInfo.getInstance().initWithPVPPKResp(new PKPvPResp { pkInfo = pk });
			CommonFunc.LoadNewLevel("BattleScene");
			BattleSceneManager battle = null;
			// Either the battle UI has been hidden for the settle, or, when there is no settle,
			// the scene has already moved on.
			Assert.True(game.RunUntil(() => (battle = game.Find<BattleSceneManager>()) != null && !battle.UI_Battle.gameObject.activeSelf || Application.loadedLevelName == next, 3000));
			if (title != null)
			{
				Assert.Equal(title, battle.UI_Settle.UI_SingleTitle.GetComponent<UISprite>().spriteName);
				game.Tap(battle.UI_Settle, "onCloseClicked");
				game.Frames(3);
			}
			// While the next scene is still loading, the loader's target level is compared
			// instead.
			Assert.Equal(next, Application.loadedLevelName == "LoadingScene" ? AsynLoadingSceneManager.GetInstance().GetTargetLevelName() : Application.loadedLevelName);
		}
	}

	[Fact]
	public void StageMapLocksByProgressAndLevelAndTheWorldMapFlagsPerfectInstances()
	{
		using (GameRun game = new GameRun())
		{
			// the second instance's stars of its other mode don't count for its perfect flag
			string otherMode = ",{\"instancesStageInfo\":{\"instancesInfo\":{\"instancesId\":2,\"instancesMode\":2},\"stageId\":3},\"starLevel\":3}"
				+ ",{\"instancesStageInfo\":{\"instancesInfo\":{\"instancesId\":2,\"instancesMode\":2},\"stageId\":4},\"starLevel\":1}";
			// Instance 2 stage 3 is the furthest point. The grades are three stars for instance 1
			// stages 1 and 2 and two stars for instance 2 stage 3, plus two mode-2 grades. The
			// player is level 1.
			WorldMapUI map = EnterInstances(game, Progress(2, 3, 1, 1, 3, 1, 2, 3, 2, 3, 2).Replace("]}", otherMode + "]}"), "{\"playerInfo\":{\"level\":1}}");
			StageStarNum first = map.UI_InstanceBtns[0].m_starList[0], second = map.UI_InstanceBtns[0].m_starList[1];
			// Instance 1, all three-star, is flagged perfect; instance 2 is in progress and not
			// perfect; the third entry cannot be pressed.
			Assert.True(first.m_finish.gameObject.activeSelf && first.m_perfect.gameObject.activeSelf);
			Assert.True(second.m_fighting.gameObject.activeSelf && !second.m_perfect.gameObject.activeSelf);
			Assert.False(map.UI_InstanceBtns[0].m_starList[2].GetComponent<UIButton>().isEnabled);

			StageMap stages = OpenInstance(game, map, 1);
			UIStageBtnWidget cleared = stages.UI_StageBtns[0], next = stages.UI_StageBtns[1];
			// A two-star grade lights two of its three stars.
			Assert.Equal(new[] { "Level_Star_2", "Level_Star_2", "Level_Star_1" }, Array.ConvertAll(cleared.m_UIStageStarShow.m_starList, s => s.spriteName));
			Assert.False(cleared.UI_LevelRequire.gameObject.activeSelf || cleared.GetComponent<MenuGroupItem>().mNoPress);
			// The next stage wants level 2, so it is greyed, cannot be pressed, and shows the
			// level it needs.
			Assert.True(next.UI_LevelRequire.gameObject.activeSelf && next.GetComponent<MenuGroupItem>().mNoPress);
			Assert.Equal("Lv.2" + StringInfo.getString(StringInfo.STR_OPEN), next.UI_LevelRequire.text);
			Assert.Equal(Color.grey, next.UI_StageIcon.color);
			Assert.True(game.Shows("2-2"));
		}
	}

	[Fact]
	public void AMainMenuButtonThatAGuideLocksTellsWhichGuideOpensIt()
	{
		using (GameRun game = new GameRun())
		{
			game.HostData("LoginGameResp", "{\"has_finish_guide_id\":0}");
			Assert.True(game.EnterMainMenu());
			// With no guide finished, the skill button names the guide that opens it, and the
			// scene does not change.
			game.Tap(GameObject.Find("MainMenu/SkillBtn").GetComponent<UIButtonMessage>(), "OnClick");
			Assert.True(game.Shows("完成新手引导1后开启技能"));
			game.Frames(5);
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
		}
	}
}
