// Plants: owned list, lock, rename, detail, skills, strengthen, evolve, advance, team and property platforms,
// skill study; then the rules they rest on (total attributes and fight value, strengthen estimate, team size, platform income, study checks).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens its own GameRun in a using block and drives it only through taps, drags, typed
/// text and queued answers, then checks widgets, sent requests and the data singletons the screens
/// read.
/// </summary>
public class PlantTests
{
	/// <summary>
	/// Builds one plant's JSON: plantExp is level x 30, while expGap 300, effortExp 60 and the
	/// attributes (hp 1000, attack 200, defences 100 and 50, crit 0.1) are the same for every
	/// plant. `more` is spliced in right after isArray, so it must start with a comma; an empty
	/// `skills` gives four slots of skillId 0.
	/// </summary>
	static string Plant(string id, int plantId, int level, int isArray = 0, string more = "", string skills = "")
	{
		return "{\"playerPlantId\":\"" + id + "\",\"plantId\":" + plantId + ",\"nickName\":\"N" + id + "\",\"plantIconId\":" + plantId + ",\"plantLevel\":" + level
			+ ",\"plantExp\":" + level * 30 + ",\"expGap\":300,\"effortExp\":60,\"isArray\":" + isArray + more
			+ ",\"plantPropertyInfo\":{\"plantHp\":1000,\"plantAttack\":200,\"plantPhysicalDefence\":100,\"plantMagicDefence\":50,\"critProbability\":0.1},\"currentSkillInfoList\":["
			+ (skills == "" ? "{\"skillId\":0},{\"skillId\":0},{\"skillId\":0},{\"skillId\":0}" : skills) + "]}";
	}

	/// <summary>
	/// Four skill slots for p1, the same shape Plant builds by default: skill 101 at level 1 in the
	/// first slot and the other three empty.
	/// </summary>
	const string Skill101 = "{\"skillId\":101,\"skillLevel\":1},{\"skillId\":0},{\"skillId\":0},{\"skillId\":0}";

	// p1 and p2 in the team, p3 locked and at its level cap, p4 free; sent unsorted
	static readonly string Plants = "{\"plantInfoList\":[" + Plant("p4", 1001, 5) + "," + Plant("p3", 3001, 8, 0, ",\"isReachMaxLevel\":1") + ","
		+ Plant("p2", 2001, 10, 1) + "," + Plant("p1", 1001, 12, 1, "", Skill101) + "],\"playerPlantLockedInfoList\":[{\"playerPlantId\":\"p3\",\"locked\":1}],"
		+ "\"playerArrayInfoList\":[{\"array_pos\":5,\"player_plant_id\":\"p1\"},{\"array_pos\":2,\"player_plant_id\":\"p2\"}],"
		+ "\"skillInfoList\":[{\"skillId\":101,\"skillLevel\":1},{\"skillId\":1,\"skillLevel\":1},{\"skillId\":102,\"skillLevel\":1},{\"skillId\":103,\"skillLevel\":1}]}";

	// instance 2-4 cleared: platforms 1 to 3 open; p3 on the hp platform
	const string Platforms = ",\"instancesFinishMaxDepthInfoList\":[{\"instancesInfo\":{\"instancesId\":2,\"instancesMode\":1},\"stageId\":4}],\"playerPropertyArrayList\":["
		+ "{\"arrayType\":1,\"arrayLevel\":1,\"playerPlantId\":\"p3\"},{\"arrayType\":2,\"arrayLevel\":1,\"playerPlantId\":\"\"},{\"arrayType\":3,\"arrayLevel\":1,\"playerPlantId\":\"\"},"
		+ "{\"arrayType\":4,\"arrayLevel\":1,\"playerPlantId\":\"\"},{\"arrayType\":5,\"arrayLevel\":1,\"playerPlantId\":\"\"}]";

	/// <summary>
	/// TrimEnd('}') strips only the final brace because the character before it is ']', so `more`,
	/// which must start with a comma, lands inside the top-level object before the brace is put
	/// back; passing Platforms adds the cleared instance and the five platform entries.
	/// </summary>
	static string With(string more) { return Plants.TrimEnd('}') + more + "}"; }

	// the host's data set with the test's fields in place of its own, then from the start to the main menu
	static void Enter(GameRun game, string init = null, string login = "{}")
	{
		// The initial-info response is set first and the login response second;
		// MergeArrayHandling.Replace is the Json.NET setting under which an array in the test's
		// JSON replaces the host's array whole instead of being merged element by element.
		foreach ((string resp, string json) in new[] { ("GetPlayerGameInitialInfoResp", init ?? Plants), ("LoginGameResp", login) })
		{
			game.HostData(resp, json, MergeArrayHandling.Replace);
		}
		Assert.True(game.EnterMainMenu());
		// The run goes on until the waiting state clears, so the first tap of a test doesn't land
		// while a request is still pending.
		Assert.True(game.RunUntil(() => !Waiting.IsInWaiting()));
	}

	// the pet button of the main menu, then a tab of the plant scene (0 detail, 1 strengthen, 2 evolve)
	static PlantScene OpenPlants(GameRun game, int tab, string init = null, string login = "{}")
	{
		Enter(game, init, login);
		// The pet handler is given the menu's own game object as its argument.
		game.Tap(game.Find<MainMenu>(), "onPetClicked", game.Find<MainMenu>().gameObject);
		// Waiting for a list item and for the waiting state to clear means the plant list is built
		// before the scene is read.
		Assert.True(game.RunUntil(() => game.Find<UIPlantListItem>() != null && !Waiting.IsInWaiting()));
		PlantScene scene = game.Find<PlantScene>();
		game.Tap(scene.tabManager.m_MenuGroup[tab].transform, "OnClick");
		return scene;
	}

	static ManageArrayAndProperty OpenTeam(GameRun game, string init, string login = "{}")
	{
		Enter(game, init, login);
		game.Tap(GameObject.Find("MainMenu/ArrayBtn").transform, "OnClick");
		// The layer is looked up only after two frames have run.
		game.Frames(2);
		return game.Find<ManageArrayAndProperty>();
	}

	/// <summary>
	/// Collects the live components of type T through Unity's FindObjectsOfType; the tests index
	/// the result and compare it in order.
	/// </summary>
	static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	/// <summary>
	/// Holds once exactly `count` requests of type T have been sent and nothing is waiting; a count
	/// above the number actually sent never makes the condition true.
	/// </summary>
	static bool Answered<T>(GameRun game, int count = 1) { return game.RunUntil(() => game.Sent<T>().Count == count && !Waiting.IsInWaiting()); }

	/// <summary>
	/// A plant detail for queued answers: hp 1200, effortExp 150, isArray 1 and no skills, so a
	/// test can see the answered level, plantId or hp reach the screen.
	/// </summary>
	static PlayerPlantDetailInfo Detail(string id, int plantId, short level)
	{
		return new PlayerPlantDetailInfo { playerPlantId = id, plantId = plantId, nickName = "N" + id, plantIconId = (short)plantId, plantLevel = level, expGap = 300, effortExp = 150, isArray = 1,
			plantPropertyInfo = new PlantPropertyInfo { plantHp = 1200 }, currentSkillInfoList = new List<SkillInfo>() };
	}

	/// <summary>
	/// balanceType 1 is the balance the tests compare with billingMoney; the evolution answer uses
	/// 2 for the diamond balance.
	/// </summary>
	static BalanceInfo Gold(uint gold) { return new BalanceInfo { balanceType = 1, balance = gold }; }

	[Fact]
	public void OwnedPlantsAreListedTeamFirstByLevelWithStatesAndTheExpBar()
	{
		using (GameRun game = new GameRun())
		{
			PlantScene scene = OpenPlants(game, 0);
			// The fixture sends p4, p3, p2, p1; the expected order puts the two team plants first
			// by level (12, 10), then p3 (8, locked), then p4 (5), with A for a shown team icon
			// and L for a shown lock icon.
			Assert.Equal(new[] { "12A", "10A", "8L", "5" }, All<UIPlantListItem>().Select(i => i.m_plantLv.text
				+ (i.m_inArrayIcon.gameObject.activeSelf ? "A" : "") + (i.m_lockedIcon.gameObject.activeSelf ? "L" : "")));
			PlantBaseInfo info = scene.plantBaseInfoManager;
			// p1 is selected first; the expected 20.0% and 0.2 equal the fixture's effortExp 60
			// over expGap 300.
			Assert.Equal(("[ffffff]Np1[-]", "12", "20.0%", 0.2f), (info.plantName.text, info.plantLv.text, info.plantExp.text, info.plantExpBar.sliderValue));
			// a plant at its level cap shows no bar
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[2].transform, "OnClick");
			Assert.Equal(("等级已达上限", ""), (info.plantExpMax.text, info.plantExp.text));
		}
	}

	[Fact]
	public void LockingAPlantAsksThenSendsAndMarksIt()
	{
		using (GameRun game = new GameRun())
		{
			PlantScene scene = OpenPlants(game, 0);
			// Item 3 is p4, the plant with no lock and no team place.
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[3].transform, "OnClick");
			// Both answers are queued before any tap: the first lock request gets errorCode 3 with
			// its message, the second the default success, so p4 is marked only on the second
			// pass.
			game.Answer(new PlantLockedResp { errorCode = 3, errorMessage = "宠物不存在" });
			game.Answer(new PlantLockedResp());
			// Each pass must show the question, send one more request and wait for it, so i is
			// also the count of requests sent so far.
			for (int i = 1; i <= 2; i++)
			{
				game.Tap(scene.plantBaseInfoManager.lockButton.transform, "OnClick");
				Assert.True(game.Shows("是否需要锁定该宠物"));
				game.TapDialog();
				Assert.True(Answered<PlantLockedReq>(game, i));
				Assert.Equal(i == 2, PlayerPlantLockedData.getInstance().plantBeLocked("p4"));
			}
			Assert.True(game.Shows("宠物不存在") && game.Shows("宠物已被锁定"));
			// The second, successful request carries p4 and locked_type 1.
			PlantLockedReq req = game.Sent<PlantLockedReq>()[1];
			Assert.Equal(("p4", (byte)1), (req.playerPlantId, req.locked_type));
			// After locking, the list still puts p4 last, at index 3.
			Assert.True(All<UIPlantListItem>()[3].m_lockedIcon.gameObject.activeSelf);
		}
	}

	[Fact]
	public void RenamingChecksTheNameThenPaysTenDiamonds()
	{
		using (GameRun game = new GameRun())
		{
			PlantScene scene = OpenPlants(game, 0);
			ManagePlantRename rename = scene.PlantRenameManager;
			game.Tap(scene.plantBaseInfoManager.renameButton, "OnClick");
			Assert.True(rename.gameObject.activeSelf);
			// "Bo" has two characters, below the three to eight the message asks for, so no
			// request goes out; only the later "Bolt" one is counted.
			game.Type(rename.plantNameInput, "Bo");
			game.Tap(rename, "OnModifyPlantName");
			Assert.True(game.Shows("宠物昵称长度应为英文字符3-8"));
			game.Type(rename.plantNameInput, "Bolt");
			game.Tap(rename, "OnModifyPlantName");
			Assert.True(Answered<ModifyPlayerPlantNameReq>(game));
			ModifyPlayerPlantNameReq req = Assert.Single(game.Sent<ModifyPlayerPlantNameReq>());
			Assert.Equal(("p1", "Bolt"), (req.playerPlantId, req.nickName));
			// 340 is the diamond balance expected after the ten-diamond fee.
			Assert.Equal(340u, UserData.GetInstance().GetPlayerInfo().diamond);
			Assert.Equal("[ffffff]Bolt[-]", scene.plantBaseInfoManager.plantName.text);
			Assert.True(game.Shows("名字修改成功") && !rename.gameObject.activeSelf);
		}
	}

	[Fact]
	public void DetailShowsTotalAttributesAndSkillsAndKeepsTheFifthSlotShut()
	{
		using (GameRun game = new GameRun())
		{
			ManagePlantDetailInfo detail = OpenPlants(game, 0).plantDetailInfoManager;
			// skill 101 level 1: physical attack +25%
			Assert.Equal(new[] { "1000", "200[00ff00]+50[-]", "100", "50", "10%" }, new[] { detail.hp, detail.attack, detail.defense, detail.magic_defense, detail.crit }.Select(l => l.text));
			// Only slot 0 holds a skill; the other four show the unequipped text.
			Assert.Equal(new[] { "[ffff00]旋风斩[-]", "[ff0000]未装备[-]", "[ff0000]未装备[-]", "[ff0000]未装备[-]", "[ff0000]未装备[-]" },
				detail.skillCells.Select(c => c.GetComponentInChildren<UILabel>().text));
			Assert.True(detail.skillCells[4].GetComponent<CellIndex>().m_lock.gameObject.activeSelf);
			// Slot 1 opens the selection list with the passive-skill title, and it is cancelled
			// before the next tap.
			game.Tap(detail.skillCells[1], "OnClick");
			Assert.Equal("被动技能", detail.selectListManager.title.text);
			game.Tap(detail.selectListManager, "OnCancel");
			// The fifth slot only shows the third-stage message; the selection list stays closed.
			game.Tap(detail.skillCells[4], "OnClick");
			Assert.True(game.Shows("宠物需要进阶到第三阶段，才能开启该被动技能格。"));
			Assert.False(detail.selectListManager.gameObject.activeSelf);
		}
	}

	[Fact]
	public void EquippingAnActiveSkillOffersTheFamilysSkillsAndRefusesTheWrongDamageType()
	{
		using (GameRun game = new GameRun())
		{
			ManagePlantDetailInfo detail = OpenPlants(game, 0).plantDetailInfoManager;
			ManageSelectList list = detail.selectListManager;
			// Slot 0 offers the three skills of p1's family, all present in the fixture's
			// skillInfoList (101, 102, 103).
			game.Tap(detail.skillCells[0], "OnClick");
			SelectPlantSkillItem[] items = All<SelectPlantSkillItem>();
			Assert.Equal(new[] { "旋风斩", "风刃", "风暴" }, items.Select(i => i.skillName.text));
			// The third skill is refused with the magic-skill message, so no EquipSkillReq is sent
			// by the first attempt.
			game.Tap(items[2], "OnClick");
			game.Tap(list, "OnOk");
			Assert.True(game.Shows("当前宠物无法装备魔法技能"));
			game.Tap(detail.skillCells[0], "OnClick");
			// The list is built again on reopening, so its items are fetched anew.
			game.Tap(All<SelectPlantSkillItem>()[1], "OnClick");
			game.Tap(list, "OnOk");
			Assert.True(Answered<EquipSkillReq>(game));
			EquipSkillReq req = Assert.Single(game.Sent<EquipSkillReq>());
			// The request names the chosen 102 and the 101 it replaces in slot 0.
			Assert.Equal(("p1", 102, 101), (req.playerPlantId, req.skillId, req.replacedSkillId));
			Assert.True(game.Shows("技能装备成功."));
			Assert.Equal("[ffff00]风刃[-]", detail.skillCells[0].GetComponentInChildren<UILabel>().text);
		}
	}

	[Fact]
	public void StrengtheningEatsTheChosenFodderForGoldButNotAtTheLevelCap()
	{
		using (GameRun game = new GameRun())
		{
			PlantScene scene = OpenPlants(game, 1);
			ManagePlantMix mix = scene.plantMixManager;
			// Cell 0 opens the fodder list for p1.
			game.Tap(mix.plantCells[0], "OnClick");
			SelectPlantMixItem[] items = All<SelectPlantMixItem>();
			// the team plant is refused, the free one taken
			foreach (SelectPlantMixItem item in items) game.Tap(item, "OnClick");
			Assert.True(game.Shows("当前宠物已出战，不能被融合"));
			game.Tap(mix.selectListManager, "OnOk");
			// Estimate for p4 alone: 30% of its 150 exp is 45, plus 1 star squared x 100 gives
			// 145; gold is 100 x p1's level 12 x one fodder = 1200; diamonds 10.
			Assert.Equal(("[ffff00]145[-]", "1200", "10"), (mix.expMix.text.Split(' ').Last(), mix.moneyCost.text, mix.diamondCost.text));
			// Queued before OnGoldMix: gold becomes 10800 and p1 comes back at level 13.
			game.Answer(new StrengthenPlantResp { balanceInfo = Gold(10800), playerPlantDetailInfo = Detail("p1", 1001, 13), strengthenType = 1, detalExp = 145 });
			game.Tap(mix, "OnGoldMix");
			Assert.True(game.RunUntil(() => game.Shows("获得145经验")));
			StrengthenPlantReq req = Assert.Single(game.Sent<StrengthenPlantReq>());
			// The gold button sends payType 1 and p4 as the only fodder.
			Assert.Equal(("p1", "p4", (byte)1), (req.playerPlantId, string.Join(",", req.consumePlantIds.Select(s => s.m_str)), req.payType));
			// p4, eaten, is gone from the plant list.
			Assert.Equal(new[] { "p1", "p2", "p3" }, SpriteHouseData.GetInstance().GetPlantList().Select(p => p.plantInfo.playerPlantId));
			Assert.Equal((10800u, "13"), (UserData.GetInstance().GetPlayerInfo().billingMoney, scene.plantBaseInfoManager.plantLv.text));
			// With p4 gone the list is p1, p2, p3, so item 2 is now the capped p3.
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[2].transform, "OnClick");
			game.Tap(mix.plantCells[5], "OnClick");
			// A capped plant refuses fodder and asks to evolve first.
			Assert.True(game.Shows("等级已达上限，请先进化再融合"));
		}
	}

	[Fact]
	public void EvolvingBuysTheMissingMaterialThenShowsTheResultAndTheRoadmap()
	{
		using (GameRun game = new GameRun())
		{
			// Adds one of material 101 to the shared fixture.
			PlantScene scene = OpenPlants(game, 2, With(",\"materialInfoList\":[{\"materialNum\":1,\"materiallnfo\":{\"materialId\":101}}]"));
			ManagePlantEvolution evo = scene.plantEvolutionManager;
			// The red count marks the shortfall: the evolution wants two of material 101 and the
			// fixture holds one.
			Assert.Equal("[ff0000]2[-]/1", evo.materialNumLabel.text);
			// the material's icon tells where it drops
			game.Tap(evo.materialIcon, "OnClick");
			Assert.True(game.Shows("闯关 1-2 掉落"));
			game.Tap(evo, "OnStartEvolution");
			// The one missing piece is offered for 10 diamonds.
			Assert.True(game.Shows("进化材料不足，你愿意花费[11E700]10[-]钻石购买[11E700]1[-]个（进化石）进化宠物吗？"));
			PlayerPlantDetailInfo evolved = Detail("p1", 1002, 12);
			evolved.nickName = "金盏花";
			// Queued before the dialog is confirmed: the evolved plant (1002, the given name) and
			// both new balances.
			game.Answer(new EvolutionPlantResp { playerPlantInfo = evolved, nbBbalanceInfo = Gold(11000), diamondBalanceInfo = new BalanceInfo { balanceType = 2, balance = 340 } });
			game.TapDialog();
			Assert.True(Answered<EvolutionPlantReq>(game));
			EvolutionPlantReq req = game.Sent<EvolutionPlantReq>()[0];
			// The request carries p1 and evolution id 1.
			Assert.Equal(("p1", 1), (req.playerPlantId, req.plantEvolutionId));
			// The result panel shows the old nickname on the left and the answered plant on the
			// right, with Detail's hp 1200.
			Assert.Equal(("Np1", "金盏花", "1200"), (evo.evolutionResultManager.L_plantName.text, evo.evolutionResultManager.R_plantName.text, evo.evolutionResultManager.R_Hp.text));
			// The list's first entry now holds the evolved plantId 1002.
			Assert.Equal(1002, SpriteHouseData.GetInstance().GetPlantList()[0].plantInfo.plantId);
			Assert.Equal((11000u, 340u), (UserData.GetInstance().GetPlayerInfo().billingMoney, UserData.GetInstance().GetPlayerInfo().diamond));
			// the detail tab hides the evolution tab and the gem tab the screen opened on
			game.Tap(scene.tabManager.m_MenuGroup[0].transform, "OnClick");
			Assert.False(evo.gameObject.activeInHierarchy || scene.m_PlantEquipGemLayer.gameObject.activeInHierarchy);
			game.Tap(scene.plantDetailInfoManager, "OnEvolutionMap");
			// Two stages in the roadmap: the first's text gives level 10, the last has none.
			Assert.Equal(new[] { "等级 10 可进化", "" }, game.Find<ManageEvolutionMap>().mapGrid.GetComponentsInChildren<PlantBaseInfo>().Select(b => b.plantDesc.text));
		}
	}

	[Fact]
	public void AdvancingARarePlantNeedsTwoSixStarDeputiesAndConsumesThem()
	{
		using (GameRun game = new GameRun())
		{
			// Three level-60 plants of 4001 and 4002 with only p1 in the team; samePlantBonusRatio
			// 0.1 is the ratio the main slot's label later shows.
			PlantScene scene = OpenPlants(game, 2, "{\"samePlantBonusRatio\":0.1,\"plantInfoList\":[" + Plant("p1", 4001, 60, 1) + "," + Plant("p2", 4002, 60) + "," + Plant("p3", 4001, 60) + "]}");
			AdvancedLayer adv = scene.plantEvolutionManager.advancedLayer.GetComponent<AdvancedLayer>();
			// Stage 1 with a cost of 100 before any deputy is chosen.
			Assert.Equal(("100", "1阶"), (adv.advanceMoney.text, adv.m_advanceNum.text));
			game.Tap(adv, "onAdvancedEvent", adv.gameObject);
			// Advancing with no deputy only shows the message; nothing is sent.
			Assert.True(game.Shows("请添加副宠"));
			// a six-star plant's advance has no way back
			game.Tap(adv.m_back, "OnClick");
			Assert.True(adv.gameObject.activeSelf);
			// Each slot takes the first entry of its selection list.
			foreach (UIButton slot in new[] { adv.mainPlantButton, adv.deputyPlantButton })
			{
				game.Tap(slot, "OnClick");
				game.Tap(adv.selectListManager.listGrid.GetComponent<MenuGroup>().m_MenuGroup[0].transform, "OnClick");
				game.Tap(adv.selectListManager, "OnOk");
			}
			// The main label shows the 10% ratio, the deputy label 5%.
			Assert.Equal(("提升比例:10%", "提升比例:5%"), (adv.m_MainPetPointLabel.text, adv.m_DeputyPetPointLabel.text));
			game.Tap(adv, "onAdvancedEvent", adv.gameObject);
			// Queued before the confirmation: advance 1, ratio 0.15, level 62 and gold 11900.
			game.Answer(new PlantDoAdvanceResp { advanceNum = 1, additionProperty = 0.15f, playerPlantDetailInfo = Detail("p1", 4001, 62), balanceInfoList = new List<BalanceInfo> { Gold(11900) } });
			game.TapDialog();
			Assert.True(Answered<PlantDoAdvanceReq>(game));
			PlantDoAdvanceReq req = game.Sent<PlantDoAdvanceReq>()[0];
			// Stage 1 is sent with both deputies, p3 before p2.
			Assert.Equal(("p1", (byte)1, "p3,p2"), (req.mainPlayerPlantId, req.mainCurrentStage, string.Join(",", req.assistPlayerPlantIdList.Select(s => s.m_str))));
			// Both deputies are consumed, leaving only p1 in the list.
			user_plant main = Assert.Single(SpriteHouseData.GetInstance().GetPlantList());
			Assert.Equal((1, 0.15f, (short)62), (main.GetAdvanceNum(), SpriteHouseData.GetInstance().getPlayerPlantAdvanceInfoList()[0].additionProperty, main.plantInfo.plantLevel));
			// The stage label moves from 1阶 to 2阶.
			Assert.Equal((11900u, "2阶"), (UserData.GetInstance().GetPlayerInfo().billingMoney, adv.m_advanceNum.text));
		}
	}

	// a plant's cell dragged by the finger onto a place: a team place (1-9), or a platform on the platforms tab; the cell
	// under the owned plants, or under the team places or platforms (a plant already placed)
	internal static void Drag(GameRun game, string playerPlantId, Transform place, Component under = null)
	{
		// The cell is found by id among the cells under `under`, or the owned plants when null;
		// First throws if the plant isn't there, which fails the test.
		ManagePlantCell cell = (under ?? game.Find<ManageOwnedPlant>()).GetComponentsInChildren<ManagePlantCell>().First(c => c.GetPlantInfo().plantInfo.playerPlantId == playerPlantId);
		// The offset is the place's world position minus the cell's, so the finger ends on the
		// place.
		game.Drag(cell, place.position - cell.transform.position);
	}

	[Fact]
	public void ATeamTakesAsManyPlantsAsThePlayersLevelAllowsAndIsSaved()
	{
		using (GameRun game = new GameRun())
		{
			// Player level 3 allows two plants (see the team-size test), and p1 and p2 already
			// fill both.
			ManageArrayAndProperty team = OpenTeam(game, With(Platforms), "{\"playerInfo\":{\"level\":3}}");
			// each tab shows only its own plants: p3 on the hp platform takes no drag on the team tab, a team plant none on the platforms tab
			Assert.False(game.Drag(team.m_managePlantProperty.plantPropertyList[0].transform, Vector2.zero));
			// Place 9 refuses p4 because the team is full.
			Drag(game, "p4", team.m_managePlantArrayEx.cellTransforms[9]);
			Assert.True(game.Shows("哎呀,你当前等级只能出战2个宠物"));
			Assert.Equal(2, team.m_managePlantArrayEx.getPlantArrayInfo().Count);
			// on the platforms tab it lands on the open platform it is dropped on (1-3), never on the closed 4
			MenuGroup tabs = team.transform.Find("Tab").GetComponent<MenuGroup>();
			game.Tap(tabs.m_MenuGroup[1].transform, "OnClick");
			Assert.False(game.Drag(team.m_managePlantArrayEx.plantArrayList[0].transform, Vector2.zero));
			// Index 3 is the closed platform 4, so that drop leaves p4 in place; index 2 is
			// platform 3, where it lands.
			Drag(game, "p4", team.m_managePlantProperty.cellTransforms[3]);
			Drag(game, "p4", team.m_managePlantProperty.cellTransforms[2]);
			ManagePlantCell placed = team.m_managePlantProperty.GetComponentsInChildren<ManagePlantCell>().First(c => c.GetPlantInfo().plantInfo.playerPlantId == "p4");
			// Saving the platforms sends one ResetFightProArrayReq.
			game.Tap(team.m_managePlantProperty, "OnSaveProperty");
			Assert.True(Answered<ResetFightProArrayReq>(game));
			// Five entries in platform order: p3 kept on 1 and p4 added on 3.
			Assert.Equal("1:p3,2:,3:p4,4:,5:", string.Join(",", game.Sent<ResetFightProArrayReq>()[0].propertyArrayPlantList.Select(a => a.arrayType + ":" + a.playerPlantId)));
			game.Tap(tabs.m_MenuGroup[0].transform, "OnClick");
			// Back on the team tab p4, now on a platform, takes no drag.
			Assert.False(game.Drag(placed, Vector2.zero));
		}
		using (GameRun game = new GameRun())
		{
			ManageArrayAndProperty team = OpenTeam(game, With(Platforms));
			Team layer = game.Find<Team>();
			// 1260 is the power shown for the team as loaded, before any change.
			Assert.Equal("1260", layer.m_powerNum.text);
			// Place 4 takes p4, allowed at the host's level.
			Drag(game, "p4", team.m_managePlantArrayEx.cellTransforms[4]);
			// the partners tab of the plant shown
			game.Tap(team.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("阳光伙伴") && !team.plantInfoManager.gameObject.activeSelf);
			// p2, on place 2, moved to place 8
			Drag(game, "p2", team.m_managePlantArrayEx.cellTransforms[8], team.m_managePlantArrayEx);
			// p1 dropped on the owned plants' page leaves the team
			Drag(game, "p1", game.Find<OwnedPlantPage>().celltransforms[0], team.m_managePlantArrayEx);
			// the team tab saves through the exit's question: 保存
			game.Tap(layer, "OnExitClicked");
			// Confirming the exit question chooses the save.
			game.TapDialog();
			Assert.True(Answered<ResetFightProArrayReq>(game));
			ResetFightProArrayReq req = game.Sent<ResetFightProArrayReq>()[0];
			// p1 has left, p2 sits on 8 and p4 on 4.
			Assert.Equal("p2@8,p4@4", string.Join(",", req.palyerArrayInfoList.Select(a => a.player_plant_id + "@" + a.array_pos)));
			// The platforms are sent unchanged with the team.
			Assert.Equal("1:p3,2:,3:,4:,5:", string.Join(",", req.propertyArrayPlantList.Select(a => a.arrayType + ":" + a.playerPlantId)));
			Assert.True(game.Shows("阵型重置成功"));
			Assert.Equal(2, UserInstanceData.GetInstance().GetPlayerArray().Count);
			// p4's own record is marked as in the team.
			Assert.Equal(1, SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId("p4").plantInfo.isArray);
		}
	}

	[Fact]
	public void UpgradingAPlatformNeedsItsStoneAndRaisesItsLevel()
	{
		using (GameRun game = new GameRun())
		{
			ManageArrayAndProperty team = OpenTeam(game, With(Platforms));
			ManagePlantProperty platforms = team.m_managePlantProperty;
			ManageUpdateProperty upgrade = platforms.m_manageUpdateProperty;
			// the team tab doesn't show the platforms; on the platforms tab the upgrade button is off until a platform is
			// chosen, a team drag before it or not
			Assert.False(game.Tap(platforms.m_updatePropertyButton, "OnClick"));
			// A team drag before switching tabs; the button stays off after it.
			Drag(game, "p4", team.m_managePlantArrayEx.cellTransforms[9]);
			game.Tap(team.transform.Find("Tab").GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.False(game.Tap(platforms.m_updatePropertyButton, "OnClick"));
			// Choosing platform 1 turns the upgrade button on.
			game.Tap(platforms.cellTransforms[0], "OnClick");
			game.Tap(platforms.m_updatePropertyButton, "OnClick");
			Assert.True(upgrade.gameObject.activeSelf);
			// Level 1 to 2 needs one stone and none is held, hence the red 0.
			Assert.Equal(("LV.1", "LV.2", "[FFFFFF]1 / [-][FF0000]0[-]"), (upgrade.m_currentPropertyLv.text, upgrade.m_nextPropertyLv.text, upgrade.m_materialProcess.text));
			game.Tap(upgrade.m_updateButton, "OnClick");
			Assert.True(game.Shows("你升级所需的阵魂不足，请到商城购买！"));
			// The shortage is caught before sending: no upgrade request.
			Assert.Empty(game.Sent<PlayerPropertyArrayUpgradeReq>());
		}
		using (GameRun game = new GameRun())
		{
			// Two of material 103 this time.
			ManageArrayAndProperty team = OpenTeam(game, With(Platforms + ",\"materialInfoList\":[{\"materialNum\":2,\"materiallnfo\":{\"materialId\":103}}]"));
			ManagePlantProperty platforms = team.m_managePlantProperty;
			game.Tap(team.transform.Find("Tab").GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			game.Tap(platforms.cellTransforms[0], "OnClick");
			game.Tap(platforms.m_updatePropertyButton, "OnClick");
			// Queued before the tap: gold becomes 11500.
			game.Answer(new PlayerPropertyArrayUpgradeResp { balanceInfoList = new List<BalanceInfo> { Gold(11500) } });
			game.Tap(platforms.m_manageUpdateProperty.m_updateButton, "OnClick");
			Assert.True(Answered<PlayerPropertyArrayUpgradeReq>(game));
			PlayerPropertyArrayUpgradeReq req = game.Sent<PlayerPropertyArrayUpgradeReq>()[0];
			// The platform type and its current level are sent, with costDiamondUpgrade as the
			// screen sets it.
			Assert.Equal(((byte)1, (short)1, (byte)2), (req.arrayType, req.arrayLevel, req.costDiamondUpgrade));
			Assert.True(game.Shows("恭喜，阵位升级成功！"));
			Assert.Equal(2, UserInstanceData.GetInstance().GetPlayerProperty()[0].arrayLevel);
			// hp platform at level 2: 10% of p3's 1000 hp
			Assert.Equal(("100", "[09FE01]生命[-]LV.2"), (platforms.m_hpValue.text, platforms.cellTransformsTip[0].text));
			// One stone is spent: two become one.
			Assert.Equal((11500u, 1), (UserData.GetInstance().GetPlayerInfo().billingMoney, WarehouseMaterialData.GetInstance().GetMaterialInfoByMaterialId(103).materialInfo.materialNum));
		}
	}

	[Fact]
	public void SkillsAreStudiedThenUpgradedBuyingAMissingBook()
	{
		using (GameRun game = new GameRun())
		{
			// Skill 101 studied at level 1 and one book (material 102) held.
			Enter(game, With(",\"skillInfoList\":[{\"skillId\":101,\"skillLevel\":1}],\"materialInfoList\":[{\"materialNum\":1,\"materiallnfo\":{\"materialId\":102}}]"));
			game.Tap(GameObject.Find("MainMenu/SkillBtn").transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<SkillStudyAndUpdateLayer>() != null));
			game.Frames(2);
			SkillStudyAndUpdateLayer layer = game.Find<SkillStudyAndUpdateLayer>();
			// 101 shows level 1; 102 and 103 have empty level text, not studied.
			Assert.Equal(new[] { "101:1", "102:", "103:" }, All<StudySkillItem>().Select(i => i.m_cap_plant_skill.skill_id + ":" + i.m_skillLevel.text));
			// the second skill of the wind family: not studied yet
			game.Tap(layer.m_parent.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.Equal(("风刃", "学  习"), (layer.m_studySkillDetailInfo.m_skillName.text, layer.m_studySkillDetailInfo.m_studyOrUpgrade.text));
			// Queued before the tap: gold becomes 11900.
			game.Answer(new SkillStudyResp { balanceInfo = Gold(11900) });
			game.Tap(layer.m_studySkillDetailInfo.m_upgrade, "OnClick");
			Assert.True(Answered<SkillStudyReq>(game));
			Assert.Equal(102, game.Sent<SkillStudyReq>()[0].skillId);
			Assert.True(game.Shows("技能学习成功.") && SkillManager.getInstance().IsSkillStudyed(102));
			// Once studied the button reads upgrade.
			Assert.Equal(("升  级", 11900u), (layer.m_studySkillDetailInfo.m_studyOrUpgrade.text, UserData.GetInstance().GetPlayerInfo().billingMoney));
			// level 2 takes two books: the one missing is bought for 500 gold
			game.Tap(layer.m_studySkillDetailInfo.m_upgrade, "OnClick");
			// The price of the one missing book is 500 gold.
			Assert.True(game.Shows("技能材料不足，你愿意花费[11E700]500[-]金币购买[11E700]1[-]个(技能书)升级技能吗？"));
			game.TapDialog();
			Assert.True(Answered<PurchaseUpgradeSkillReq>(game));
			PurchaseUpgradeSkillReq req = game.Sent<PurchaseUpgradeSkillReq>()[0];
			// purType 1 is sent with skill 102.
			Assert.Equal((102, (byte)1), (req.skillId, req.purType));
			// Skill 102 reaches level 2 after the purchase.
			Assert.Equal(2, StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(102).m_skillInfo.skillLevel);
			// 风暴 can't be studied: its button is off
			game.Tap(layer.m_parent.GetComponent<MenuGroup>().m_MenuGroup[2].transform, "OnClick");
			// The button refuses the tap.
			Assert.False(game.Tap(layer.m_studySkillDetailInfo.m_upgrade, "OnClick"));
			// the fire family's tab
			game.Tap(layer.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			// The fire family's tab opens on its first skill.
			Assert.Equal("火球术", layer.m_studySkillDetailInfo.m_skillName.text);
		}
	}

	[Fact]
	public void TotalAttributesAddPlatformPartnersSkillsGemsThenAdvanceAndMakeTheFightValue()
	{
		using (GameRun game = new GameRun())
		{
			// a grown 1002 with 101 and 1 at level 1, in a team with 1001, 2001 and 3001 (partner 1: hp +10%), 2002 on the hp platform (5%),
			// two gems (hp +100, attack +20), advanced once (+10%)
			game.Data("GetPlayerGameInitialAddInfoResp", "{\"playerGemstoneDetailInfoList\":[{\"playerGemId\":\"g1\",\"gemId\":1,\"gemLevel\":1,\"playerPlantId\":\"p1\"},"
				+ "{\"playerGemId\":\"g2\",\"gemId\":2,\"gemLevel\":1,\"playerPlantId\":\"p1\"}]}");
			// p1 is a level-20 1002 holding skills 101 and 1; p5 sits on the hp platform and p1 is
			// advanced once.
			Enter(game, "{\"plantInfoList\":[" + Plant("p1", 1002, 20, 1, "", "{\"skillId\":101,\"skillLevel\":1},{\"skillId\":1,\"skillLevel\":1}") + "," + Plant("p2", 2001, 10, 1) + ","
				+ Plant("p3", 3001, 10, 1) + "," + Plant("p4", 1001, 10, 1) + "," + Plant("p5", 2002, 10, 3) + "],\"playerArrayInfoList\":[{\"array_pos\":1,\"player_plant_id\":\"p1\"},"
				+ "{\"array_pos\":2,\"player_plant_id\":\"p2\"},{\"array_pos\":3,\"player_plant_id\":\"p3\"},{\"array_pos\":4,\"player_plant_id\":\"p4\"}],"
				+ "\"playerPropertyArrayList\":[{\"arrayType\":1,\"arrayLevel\":1,\"playerPlantId\":\"p5\"}],\"playerPlantAdvanceInfoList\":[{\"playerPlantId\":\"p1\",\"advanceNum\":1,\"additionProperty\":0.1}]}");
			user_plant plant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId("p1");
			List<SkillInfo> skills = plant.plantInfo.currentSkillInfoList;
			PlantTotalAttribute rule = PlantTotalAttribute.GetInstance();
			Func<PartnersAddTotalAttribute, string> show = a => a.hp_promote + "/" + a.plant_attack + "/" + a.physical_attack_promote + "/" + a.magic_attack_promote + "/" + a.physical_defense_promote + "/" + a.magic_defense_promote;
			// hp 50 + 100 + 100 (+100 advance), physical attack 50 + 20 (+20), magic attack 20 (+20), physical defence 25 (+10), magic defence +5
			Assert.Equal("350/0/90/40/35/5", show(rule.GetPartnersAddTotalAttribute(plant, skills, UserInstanceData.GetInstance().GetPlayerArray(), null, null)));
			// Totals fold the additions into the base: hp 1000+350, attack 200+90, physical
			// defence 100+35, magic defence 50+5; the promote columns read zero.
			Assert.Equal("1350/290/0/0/135/55", show(rule.GetPlantTotalAttribute(plant, skills, UserInstanceData.GetInstance().GetPlayerArray(), null, null)));
			PlantTotalAtributeInfo shown = rule.GetPlantTotalAtribute(plant, skills, UserInstanceData.GetInstance().GetPlayerArray(), null, null);
			// The shown strings keep base and addition apart, crit staying 10%.
			Assert.Equal(("1000[00ff00]+350[-]", "200[00ff00]+90[-]", "10%"), (shown.plantHP, shown.plantAttack, shown.critProbability));
			// 809 is the fight value CommonFunc gives for this set-up.
			Assert.Equal(809, CommonFunc.GetPlantFightValue(plant));
			// out of the team: no platform income and no partner; without skills no skill bonus
			Assert.Equal("200/0/90/40/35/5", show(rule.GetPartnersAddTotalAttribute(plant, skills, new List<PlayerArrayInfo>(), null, null)));
			// Without skills, skill 101's share goes: physical attack 90 becomes 40, physical
			// defence 35 becomes 10.
			Assert.Equal("200/0/40/40/10/5", show(rule.GetPartnersAddTotalAttribute(plant, null, new List<PlayerArrayInfo>(), null, null)));
		}
	}

	[Fact]
	public void TheStrengthenEstimateWeighsFamilyAndStarsAndCostsByLevelAndCount()
	{
		using (GameRun game = new GameRun())
		{
			// list order: p1 (team), f3 1002 Lv10, f2 3001 Lv8, f1 1001 Lv5
			ManagePlantMix mix = OpenPlants(game, 1, "{\"plantInfoList\":[" + Plant("p1", 1001, 12, 1) + "," + Plant("f1", 1001, 5) + "," + Plant("f2", 3001, 8) + "," + Plant("f3", 1002, 10) + "]}").plantMixManager;
			// refreshAddedPlant takes list indexes; the helper returns the last word of the exp
			// text with gold and diamonds.
			Func<int[], string> estimate = fodder => { mix.refreshAddedPlant(fodder.ToList()); return mix.expMix.text.Split(' ').Last() + " " + mix.moneyCost.text + " " + mix.diamondCost.text; };
			// same family: 30% of its exp, else 20%; plus stars squared x 100; gold 100 x level x count, 10 diamonds each
			Assert.Equal("[ffff00]145[-] 1200 10", estimate(new[] { 3 }));
			// Index 2 is f2, 3001 Lv8, another family: 20% of 240 is 48, plus 100, 148.
			Assert.Equal("[ffff00]148[-] 1200 10", estimate(new[] { 2 }));
			// Index 1 is f3, 1002 Lv10: 30% of 300 is 90, and the rest, 400, is two stars squared
			// x 100.
			Assert.Equal("[ffff00]490[-] 1200 10", estimate(new[] { 1 }));
			// Three fodders: 145+148+490 = 783 exp, gold 100 x 12 x 3 = 3600, 30 diamonds.
			Assert.Equal("[ffff00]783[-] 3600 30", estimate(new[] { 1, 2, 3 }));
			// One icon for each fodder chosen.
			Assert.Equal(3, mix.plantIconParent.childCount);
		}
	}

	[Fact]
	public void TeamSizeFollowsThePlayersLevelAndOpenPlatformsGiveTheirShare()
	{
		using (GameRun game = new GameRun())
		{
			// platforms 1-3 open (2-4 cleared): hp 5% of p3, physical attack from a magic plant: none, magic attack 10% of p2; 4 closed
			Enter(game, With(",\"instancesFinishMaxDepthInfoList\":[{\"instancesInfo\":{\"instancesId\":2,\"instancesMode\":1},\"stageId\":4}],\"playerPropertyArrayList\":["
				+ "{\"arrayType\":1,\"arrayLevel\":1,\"playerPlantId\":\"p3\"},{\"arrayType\":2,\"arrayLevel\":1,\"playerPlantId\":\"p2\"},"
				+ "{\"arrayType\":3,\"arrayLevel\":2,\"playerPlantId\":\"p2\"},{\"arrayType\":4,\"arrayLevel\":1,\"playerPlantId\":\"p4\"}]"));
			PropertyIncomeValue income = UserInstanceData.GetInstance().getPropertyIncomeValue();
			// hp 50 is 5% of p3's 1000; magic attack 20 is 10% of p2's 200 at level 2; p4's
			// platform 4 is closed and adds nothing.
			Assert.Equal((50f, 0f, 20f, 0f, 0f), (income.hp, income.physicalAttack, income.magicAttack, income.physicalDefence, income.magicDefence));
			// Platforms 4 and 5 stay closed; 5 has no entry at all.
			Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(t => UserInstanceData.GetInstance().propertyOpened(t)));
			PlayerInfo player = UserData.GetInstance().GetPlayerInfo();
			List<int> sizes = new List<int>();
			// The level is written straight into the PlayerInfo, and the size is read each time
			// with argument 3.
			foreach (short level in new short[] { 1, 4, 5, 9, 10, 14, 15, 60 })
			{
				player.level = level;
				sizes.Add(CommonFunc.getTeamMaxNum(3));
			}
			// The size steps up at player levels 5, 10 and 15, from 2 to 5.
			Assert.Equal(new[] { 2, 2, 3, 3, 4, 4, 5, 5 }, sizes);
			Assert.Equal((1, 1), (CommonFunc.getTeamMaxNum(1), CommonFunc.getTeamMaxNum(2)));
		}
	}

	[Fact]
	public void SkillStudyChecksGoldBeforeLevelBeforeMaterial()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, With(",\"skillInfoList\":[{\"skillId\":101,\"skillLevel\":1}],\"materialInfoList\":[{\"materialNum\":1,\"materiallnfo\":{\"materialId\":102}}]"));
			SkillManager skills = SkillManager.getInstance();
			PlayerInfo player = UserData.GetInstance().GetPlayerInfo();
			// 301 level 1: player level 3, 100 gold, one book
			Assert.Equal("", skills.GetStudyOrUpdateSkillLackInfo(301));
			(player.billingMoney, player.level) = (50, 2);
			// Gold is checked first: its message wins although the level is also too low, and
			// m_lackMaterial stays false.
			Assert.Equal(("您的金币不足", false), (skills.GetStudyOrUpdateSkillLackInfo(301), skills.m_lackMaterial));
			player.billingMoney = 12000;
			// With gold restored the level message comes next.
			Assert.Equal("您的玩家等级不足", skills.GetStudyOrUpdateSkillLackInfo(301));
			Assert.False(skills.IsCanSkillStudyOrUpgrade(301));
			// 101 level 2: two books, one held: the missing one can be bought for 500 gold
			player.level = 12;
			// Two books needed, one held: the book message, and m_lackMaterial becomes true.
			Assert.Equal(("您的技能书不足", true), (skills.GetStudyOrUpdateSkillLackInfo(101), skills.m_lackMaterial));
			LackMaterialInfo lack = skills.GetStudyOrUpdateSkillLackMaterialInfo(101);
			// lackNum holds 500 and payType 1 for the missing book.
			Assert.Equal((500, 1), (lack.lackNum, lack.payType));
		}
	}
}
