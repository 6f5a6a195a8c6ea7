// Gems and the pet shop: cut, upgrade and equip gems, lucky eggs, activity egg, pet exchange, partner list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class GemTests
{
	// a gem of the player as the server sends it (gem ids 1-3 of cap_gemstone)
	static string Gem(string id, int gemId, int level, string plant = "", int pos = 0, int type = 0)
	{
		return "{\"playerGemId\":\"" + id + "\",\"gemId\":" + gemId + ",\"gemType\":" + (type == 0 ? gemId : type) + ",\"gemIcon\":30" + gemId + ",\"gemLevel\":" + level
			+ ",\"gemExp\":" + level * 10 + ",\"expGap\":50,\"playerPlantId\":\"" + plant + "\",\"pos\":" + pos + "}";
	}

	// from the start to the main menu, the player holding the gems, with the fields of init in place of the host's
	static void EnterWithGems(GameRun game, string init, params string[] gems)
	{
		game.HostData("GetPlayerGameInitialInfoResp", init, MergeArrayHandling.Replace);
		game.Data("GetPlayerGameInitialAddInfoResp", "{\"playerGemstoneDetailInfoList\":[" + string.Join(",", gems) + "]}");
		Assert.True(game.EnterMainMenu());
	}

	// a plant of the player in the team (cap_plant ids)
	static string Plant(string id, int plantId, int level)
	{
		return "{\"playerPlantId\":\"" + id + "\",\"plantId\":" + plantId + ",\"plantLevel\":" + level + ",\"isArray\":1}";
	}

	static T[] All<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// the gem scene as the main menu opens it: the cut type 2, one free normal cut
	static UICutGemLayer OpenCutGems(GameRun game, string init, params string[] gems)
	{
		game.Data("GetPlayerOriginalGemResp", "{\"originalGemType\":2,\"playerCuttingFreeTimesList\":[{\"cutting_type\":1,\"free_num\":1},{\"cutting_type\":2}]}");
		EnterWithGems(game, init, gems);
		game.TouchBuilding("gem");
		Assert.True(game.RunUntil(() => UICutGemDataManager.GetInstance().GetFreeTime().Count > 0));
		return game.Find<UICutGemLayer>();
	}

	// the plant scene as the main menu opens it
	static PlantScene OpenPlants(GameRun game, string init, params string[] gems)
	{
		EnterWithGems(game, init, gems);
		game.Tap(game.Find<MainMenu>(), "onPetClicked", game.Find<MainMenu>().gameObject);
		Assert.True(game.RunUntil(() => game.Find<UIPlantListItem>() != null && !Waiting.IsInWaiting()));
		return game.Find<PlantScene>();
	}


	[Fact]
	public void CutGemsFreeThenForGold()
	{
		using (GameRun game = new GameRun())
		{
			UICutGemLayer layer = OpenCutGems(game, "{}", Gem("g1", 1, 1));
			Assert.True(game.Shows("今日免费:1次"));
			// the host's cut answer: a blue gem g2 at type 2, the free cut used
			game.Tap(layer, "NormalCut");
			Assert.True(game.RunUntil(() => All<UICutGemItem>().Length == 2));
			CuttingOriginalGemReq req = Assert.Single(game.Sent<CuttingOriginalGemReq>());
			Assert.Equal((2, 1), (req.originalGemType, req.cutting_type));
			Assert.Equal(new[] { "g2", "g1" }, UICutGemDataManager.GetInstance().GetPlayerGemInfoList().Select(g => g.m_PlayerGemstoneDetailInfo.playerGemId));
			Assert.True(game.Shows("2000"));
			// the host's quick cut answer (a green gem g3 and a slag for 5000 gold, back to type 1), here leaving 500 gold
			game.HostData("QuickCuttingOriginalGemResp", "{\"balanceInfoList\":[{\"balanceType\":1,\"balance\":500}]}", MergeArrayHandling.Replace);
			game.Tap(layer, "QuickCut");
			Assert.True(game.RunUntil(() => game.Shows("您消耗了5000金币，获得了：")));
			Assert.Equal(2, game.Sent<QuickCuttingOriginalGemReq>()[0].originalGemType);
			Assert.Equal(new[] { "g3", "g2", "g1" }, UICutGemDataManager.GetInstance().GetPlayerGemInfoList().Select(g => g.m_PlayerGemstoneDetailInfo.playerGemId));
			Assert.Equal((500u, 1), (UserData.GetInstance().GetPlayerInfo().billingMoney, UICutGemDataManager.GetInstance().GetCurrentCutType()));
			// no free cut left and 500 gold for a 1000 cut: a toast, no request
			game.Tap(layer, "NormalCut");
			Assert.True(game.Shows("您的金币不足。"));
			Assert.Single(game.Sent<CuttingOriginalGemReq>());
		}
	}

	[Fact]
	public void UpgradeAGemWithOthers()
	{
		using (GameRun game = new GameRun())
		{
			UICutGemLayer cut = OpenCutGems(game, "{}", Gem("g1", 3, 1), Gem("g2", 1, 1), Gem("g3", 2, 2), Gem("e1", 4, 1, type: 7));
			// the exp gem comes first (quality 3)
			game.Tap(cut, "UpgradeGem");
			Assert.True(game.Shows("经验宝石无法升级!"));
			Assert.Null(game.Find<UIUpgradeGemLayer>());
			float toastY = game.Find<Toast>().transform.localPosition.y;
			Assert.True(game.RunUntil(() => game.Find<Toast>() == null));
			game.Tap(cut.m_parentGrid.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("LV.1 绿宝石"));
			game.Tap(cut, "UpgradeGem");
			UIUpgradeGemLayer layer = game.Find<UIUpgradeGemLayer>();
			game.Frames(1);
			Assert.True(game.Shows("LV.1绿宝石"));
			UIUpgradeGemItem[] items = All<UIUpgradeGemItem>();
			Assert.Equal(new[] { "红宝石 LV.1", "经验宝石 LV.1", "蓝宝石 LV.2" }, items.Select(i => i.m_LVAndName.text).OrderBy(t => t));
			game.Tap(items.First(i => i.m_LVAndName.text == "红宝石 LV.1"), "OnClick");
			UILabel slotLevel = layer.m_UIUpgradeGemSlotManager.m_UIUpgradeGemSlotList[0].m_GemLevel;
			Assert.True(game.Shows("获得经验  10") && slotLevel.text == "LV.1" && slotLevel.gameObject.activeInHierarchy);
			// the game server out of reach: the failed request takes the waiting screen away
			TaltaNex.Network.JR_NetworkManager net = TaltaNex.Network.JR_NetworkManager.getInstance();
			net.addServer(20, "127.0.0.1", 9030, false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP, CommonFunc.OnNetworkErr);
			net.connectServer(20);
			game.Tap(layer, "OnUpgradeGem");
			Assert.True(game.RunUntil(() => !Waiting.IsInWaiting()));
			net.addServer(20, "127.0.0.1", 9020, false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP, CommonFunc.OnNetworkErr);
			net.connectServer(20);
			game.Answer(new UpgradePlayerGemResp { playerGemstoneDetailInfo = new PlayerGemstoneDetailInfo { playerGemId = "g1", gemId = 3, gemType = 3, gemLevel = 2, playerPlantId = "" } });
			game.Tap(layer, "OnUpgradeGem");
			Assert.True(game.RunUntil(() => game.Shows("升级成功")));
			// a toast shown after the others are gone stands where the first stood
			Assert.Equal(toastY, game.Find<Toast>().transform.localPosition.y);
			// the emptied slot hides its gem's labels
			Assert.False(slotLevel.gameObject.activeInHierarchy);
			UpgradePlayerGemReq req = Assert.Single(game.Sent<UpgradePlayerGemReq>());
			Assert.Equal(("g1", "g2"), (req.playerGemId, Assert.Single(req.mixPlayerGemInfoList).m_str));
			Assert.Equal(new[] { "e1:1", "g1:2", "g3:2" }, UICutGemDataManager.GetInstance().GetPlayerGemInfoList().Select(g => g.m_PlayerGemstoneDetailInfo.playerGemId + ":" + g.m_PlayerGemstoneDetailInfo.gemLevel).OrderBy(t => t));
			// level 2 is the last row of cap_gemstone_property for gem 3: no more gems to add
			Assert.True(game.Shows("已达最大等级"));
			game.Frames(1);
			game.Tap(All<UIUpgradeGemItem>()[0], "OnClick");
			Assert.True(game.Shows("宝石已达最大等级。"));
		}
	}

	[Fact]
	public void EquipGemsAndOpenSlotSix()
	{
		using (GameRun game = new GameRun())
		{
			List<string> gems = new List<string> { Gem("g1", 1, 1, "p1", 1), Gem("g2", 1, 2), Gem("g3", 2, 1) };
			gems.AddRange(Enumerable.Range(0, 97).Select(i => Gem("e" + i, 4, 1, type: 7)));
			UICutGemLayer cut = OpenCutGems(game, "{\"plantInfoList\":[" + Plant("p1", 1001, 12) + "],\"materialInfoList\":[{\"materialNum\":1,\"materiallnfo\":{\"materialId\":104}}]}", gems.ToArray());
			game.Tap(cut, "EquipGem");
			Assert.True(game.RunUntil(() => game.Find<UIPlantListItem>() != null && !Waiting.IsInWaiting()));
			UIPlantEquipGemLayer layer = game.Find<UIPlantEquipGemLayer>();
			Func<string> slots = () => string.Join(",", layer.m_UIPlantGemSlotList.Select(sl => sl.isCanUsed ? sl.m_UserGemInfo?.m_PlayerGemstoneDetailInfo.playerGemId ?? "" : "x"));
			Assert.Equal("g1,,,,,x", slots());
			// the selected gem g2 (red, LV.2) replaces the red g1 (LV.1) at once
			game.Tap(layer.m_UIPlantEquipGemGemInfo.m_Equip, "OnClick");
			Assert.Equal("g2,,,,,x", slots());
			game.Answer(new MosaictPlayerGemResp());
			game.Tap(layer, "Save");
			Assert.True(game.RunUntil(() => game.Shows("保存成功")));
			MosaictPlayerGemReq save = Assert.Single(game.Sent<MosaictPlayerGemReq>());
			Assert.Equal(("p1", (int)Globe.EquipType.EQUIP_TYPE_GEM), (save.playerPlantEquipList.playerPlantId, (int)save.playerPlantEquipList.refType));
			Assert.Equal("1:g2", string.Join(",", save.playerPlantEquipList.PlayerPlantEquipList.Select(e => e.equipPos + ":" + e.refId)));
			Assert.Equal(("p1", ""), (UICutGemDataManager.GetInstance().GetPlayerGemInfoList()[1].m_PlayerGemstoneDetailInfo.playerPlantId, UICutGemDataManager.GetInstance().GetPlayerGemInfoList()[0].m_PlayerGemstoneDetailInfo.playerPlantId));
			// g1, g3 and 97 exp gems: no room to take g2 off
			game.Tap(layer.m_SlotMenuGroup.m_MenuGroup[0].transform, "OnClick");
			game.Tap(layer.m_UIPlantEquipGemGemInfo.m_Equip, "OnClick");
			Assert.True(game.Shows("你的宝石背包已满，不可卸下宝石！"));
			Assert.Equal("g2,,,,,x", slots());
			// an empty slot: nothing to take off
			game.Tap(layer.m_SlotMenuGroup.m_MenuGroup[1].transform, "OnClick");
			Assert.False(game.Tap(layer.m_UIPlantEquipGemGemInfo.m_Equip, "OnClick"));
			// slot 6 at level 12 opens with the one 开孔钻 the player holds
			game.Tap(layer.m_SlotMenuGroup.m_MenuGroup[5].transform, "OnClick");
			Assert.True(game.Shows("确认使用1个开孔钻开启?"));
			game.Answer(new OpenPlantGemGridResp { balanceInfoList = new List<BalanceInfo>() });
			game.TapDialog();
			Assert.True(game.RunUntil(() => game.Shows("解除封印，开启插槽成功！")));
			Assert.Equal(("p1", 1), (game.Sent<OpenPlantGemGridReq>()[0].playerPlantId, game.Sent<OpenPlantGemGridReq>()[0].gridNum));
			Assert.Equal("g2,,,,,", slots());
			Assert.Equal(6, SpriteHouseData.GetInstance().GetPlantList()[0].m_gemGridNum);
		}
	}

	// the pet shop as the main menu opens it, on the lucky eggs tab: the host data's three eggs, the plants of egg 1
	static PetShopUI OpenPetShop(GameRun game, string init = "{}")
	{
		EnterWithGems(game, init);
		game.TouchBuilding("petshop");
		Assert.True(game.RunUntil(() => game.Sent<GetLuckyEggReq>().Count > 0 && !Waiting.IsInWaiting()));
		return game.Find<PetShopUI>();
	}

	[Fact]
	public void LuckyEggs()
	{
		using (GameRun game = new GameRun())
		{
			LuckyEggManager eggs = OpenPetShop(game).uiLuckyEgg;
			Assert.True(game.Shows("高级祈福蛋") && game.Shows("9/10"));
			game.Answer(new LuckyEggLotteryResp { balanceInfo = new BalanceInfo { balanceType = 2, balance = 50 }, process = "10/10", lotteryPlantId = 1001 });
			game.Tap(eggs.eggAdvanced, "OnLottery");
			Assert.True(game.RunUntil(() => game.Shows("向日葵")));
			Assert.Equal(2, Assert.Single(game.Sent<LuckyEggLotteryReq>()).eggId);
			Assert.True(game.Shows("10/10") && eggs.eggAdvanced.fullProcessTip.gameObject.activeSelf);
			Assert.Equal(50u, UserData.GetInstance().GetPlayerInfo().diamond);
			// 50 diamonds for a 300 egg: the recharge dialog, no request
			game.Tap(eggs.eggAdvanced, "OnLottery");
			Assert.True(game.Shows("您所持有的钻石不足，是否立即充值？") && !game.Shows(StringInfo.STR_OK));
			Assert.Single(game.Sent<LuckyEggLotteryReq>());
			game.TapDialog(true);
			game.Answer(new BatchLuckyEggLotteryResp { process = "8/10", balanceInfo = new BalanceInfo { balanceType = 1, balance = 7000 },
				lotteryPlantIdList = new List<GoodsInfo> { new GoodsInfo { goodsName = "仙人掌", goodsNum = 1 }, new GoodsInfo { goodsName = "豌豆射手", goodsNum = 1 } } });
			game.Tap(eggs.eggNormal, "OnBatchLottery");
			Assert.True(game.RunUntil(() => game.Shows("恭喜您获得：") && game.Shows("8/10")));
			Assert.Equal(1, game.Sent<BatchLuckyEggLotteryReq>()[0].eggId);
			Assert.True(game.Shows("仙人掌") && game.Shows("豌豆射手"));
			Assert.Equal(7000u, UserData.GetInstance().GetPlayerInfo().billingMoney);
			game.Tap(game.Find<DialogMoreIcon>().UI_OK_Btn, "OnClick");
			game.Frames(1);
			// the plants of egg 1: the first super plant shown, then its partners
			game.Tap(eggs.eggNormal, "OnPlantPreview");
			PlantPreview preview = game.Find<PlantPreview>();
			Assert.Equal(("豌豆射手", "350"), (preview.m_plantName.text, preview.m_attackValue.text));
			Assert.Single(All<PetShopPreviewItem>());
			game.Tap(preview, "OnCreatePartners");
			game.Frames(1);
			Assert.True(game.Shows("火力支援     与向日葵同时上阵，魔法攻击提升10%"));
			// the normal plants' tab, one list shown at a time, then a tap on its first plant
			game.Tap(preview.TabPlantMenu.m_MenuGroup[1].transform, "OnClick");
			game.Tap(Assert.Single(All<PetShopPreviewItem>()), "OnClick");
			Assert.Equal("向日葵", preview.m_plantName.text);
		}
	}

	[Fact]
	public void ActivityEgg()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("GetActivityEggResp", "{\"status\":1,\"activityTime\":\"7月14日至7月20日\",\"leftTime\":30000,\"starPlantId\":4002,"
				+ "\"eggInfo\":{\"eggId\":7,\"eggName\":\"夏日活动蛋\",\"eggDesc\":\"可开出3-5星高级宠物\",\"lotteryType\":2,\"lotteryFee\":300,\"process\":\"19/20\"}}");
			PetShopUI shop = OpenPetShop(game);
			Assert.True(shop.m_newRequest.activeSelf);
			game.Tap(shop.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("夏日活动蛋") && game.Shows("30秒") && game.Shows("19/20") && game.Shows("风神") && game.Shows("5400"));
			game.Answer(new ActivityEggLotteryResp { lotteryPlantId = 1001, process = "20/20", balanceInfo = new BalanceInfo { balanceType = 2, balance = 50 } });
			game.Tap(shop.uiActivityEgg.m_lotteryButton, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("向日葵")));
			Assert.Equal(7, Assert.Single(game.Sent<ActivityEggLotteryReq>()).activityId);
			Assert.True(game.Shows("20/20") && shop.uiActivityEgg.m_fullProcessTip.gameObject.activeSelf);
			Assert.Equal(("20/20", 50u), (shop.activityEggInfo.eggInfo.process, UserData.GetInstance().GetPlayerInfo().diamond));
			// 50 diamonds for a 300 egg
			game.Tap(shop.uiActivityEgg.m_lotteryButton, "OnClick");
			Assert.True(game.Shows("您所持有的钻石不足，是否立即充值？"));
			Assert.Single(game.Sent<ActivityEggLotteryReq>());
			// a minute on, the activity is over: its name, dates and time left go with it
			game.Frames(3000);
			Assert.True(game.Shows("0/20") && !game.Shows("夏日活动蛋") && !game.Shows("7月14日至7月20日") && !game.Shows("30秒"));
			// and its draw button takes no tap
			Assert.False(game.Tap(shop.uiActivityEgg.m_lotteryButton, "OnClick"));
			// nor the evolution button, hidden with the star plant
			game.Tap(shop.m_uiPetExchangeDetailInfo.m_evolutionButton, "OnClick");
			Assert.Empty(All<ManageEvolutionMap>());
		}
	}

	[Fact]
	public void ExchangePetsForCards()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("GetPetProductResp", "{\"totalPage\":1,\"petProductInfoList\":[{\"plantId\":1001,\"price\":3,\"plantHp\":900},{\"plantId\":2001,\"price\":8,\"plantHp\":800}]}");
			PetShopUI shop = OpenPetShop(game);
			game.Tap(shop.GetComponent<MenuGroup>().m_MenuGroup[2].transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("900")));
			GetPetProductReq list = Assert.Single(game.Sent<GetPetProductReq>());
			Assert.Equal((1, Globe.SHOP_ITEMS_GET), (list.pageNo, list.pageSize));
			Assert.Equal(2, All<UIPetShopItem>().Length);
			Assert.True(game.Shows("向日葵") && shop.m_playerExchangeCard.text == "5" && shop.uiPlantExchange.m_needExchangeCard.text == "3");
			// 5 cards for 8
			game.Tap(shop.uiPlantExchange.m_plantListGridParent.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("豌豆射手") && game.Shows("800"));
			// the plant's evolution map
			game.Tap(shop.m_uiPetExchangeDetailInfo.m_evolutionButton, "OnClick");
			Assert.Equal(new[] { "[ffffff]豌豆射手[-]", "[ffffff]火焰射手[-]" }, Assert.Single(All<ManageEvolutionMap>()).mapGrid.GetComponentsInChildren<PlantBaseInfo>().Select(b => b.plantName.text));
			game.Tap(game.Find<ManageEvolutionMap>(), "OnExit");
			game.Tap(shop.uiPlantExchange, "ExchangePlant");
			Assert.True(game.Shows("您的宠物卡余额不足，请参加竞技场争霸赛以获得更多宠物卡"));
			Assert.Empty(game.Sent<ExchangePetReq>());
			game.Tap(shop.uiPlantExchange.m_plantListGridParent.GetComponent<MenuGroup>().m_MenuGroup[0].transform, "OnClick");
			game.Answer(new ExchangePetResp { balanceInfo = new BalanceInfo { balanceType = 4, balance = 2 } });
			game.Tap(shop.uiPlantExchange, "ExchangePlant");
			Assert.True(game.RunUntil(() => game.Shows("宠物兑换成功")));
			ExchangePetReq req = Assert.Single(game.Sent<ExchangePetReq>());
			Assert.Equal((1001, 1), (req.plantId, req.plantNum));
			Assert.Equal(("2", 2u), (shop.m_playerExchangeCard.text, UserData.GetInstance().GetPlayerInfo().petCard));
			game.Tap(shop.GetComponent<MenuGroup>().m_MenuGroup[0].transform, "OnClick");
			// the lucky eggs tab hides the plant's details with their group, and the exchange page
			Assert.False(game.Shows("向日葵") || game.Shows("风系的小战士") || shop.uiPlantExchange.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void PartnerListOfAPlant()
	{
		using (GameRun game = new GameRun())
		{
			PlantScene scene = OpenPlants(game, "{\"plantInfoList\":[" + Plant("p1", 1001, 12) + "," + Plant("p2", 2001, 3) + "," + Plant("p3", 4001, 1) + "]}");
			game.Tap(scene.tabManager.m_MenuGroup[0].transform, "OnClick");
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[0].transform, "OnClick");
			game.Tap(scene.plantDetailInfoManager, "OnPartnerClick");
			game.Frames(1);
			UIPartnerListLayerItem item = Assert.Single(All<UIPartnerListLayerItem>());
			Assert.Equal("阳光伙伴    与豌豆射手、仙人掌同时上阵，生命提升10%", item.m_PartnersName.text);
			UILabel pea = item.m_plantNameList.GetChild(0).GetComponent<UILabel>(), cactus = item.m_plantNameList.GetChild(1).GetComponent<UILabel>();
			Assert.Equal(("豌豆射手", "仙人掌"), (pea.text, cactus.text));
			Assert.Equal((255, 200), (((Color32)pea.color).g, ((Color32)cactus.color).g));
			Assert.Equal(2001, item.m_plantNameList.GetChild(0).GetComponent<UIPartnerNameClickItem>().m_plantId);
			Assert.False(item.m_plantNameList.GetChild(2).GetComponent<BoxCollider>().enabled);
			Assert.True(game.Shows("宠物需要进化到2星才可以开启组合！"));
			// a partner's name opens its evolution map
			game.Tap(pea, "OnClick");
			Assert.Equal(new[] { "[ffffff]豌豆射手[-]", "[ffffff]火焰射手[-]" }, game.Find<ManageEvolutionMap>().mapGrid.GetComponentsInChildren<PlantBaseInfo>().Select(b => b.plantName.text));
			// a plant with no partner rows: the tip alone
			game.Tap(game.Find<UIPartnerListLayer>(), "Close", game.Find<UIPartnerListLayer>().gameObject);
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[2].transform, "OnClick");
			game.Tap(scene.plantDetailInfoManager, "OnPartnerClick");
			game.Frames(2);
			Assert.Empty(All<UIPartnerListLayerItem>());
			Assert.True(game.Shows("宠物需要进化到6星才可以开启组合！"));
		}
	}

	// the plant scene as the main menu opens it, on the gem tab; the evolution tab and back to the gems
	static UIPlantEquipGemLayer OpenGemTab(GameRun game, string init, params string[] gems)
	{
		PlantScene scene = OpenPlants(game, init, gems);
		UIPlantEquipGemLayer layer = game.Find<UIPlantEquipGemLayer>();
		game.Tap(scene.tabManager.m_MenuGroup[2].transform, "OnClick");
		Assert.True(game.Shows("进化前") && !layer.gameObject.activeInHierarchy);
		game.Tap(scene.tabManager.m_MenuGroup[3].transform, "OnClick");
		Assert.True(layer.gameObject.activeInHierarchy && !scene.plantBaseInfoManager.gameObject.activeSelf);
		return layer;
	}

	// each slot: o open, m opens with material, else its lock text
	static string Slots(UIPlantEquipGemLayer layer)
	{
		return string.Join(",", layer.m_UIPlantGemSlotList.Select(sl => sl.isCanUsed ? "o" : sl.m_IsMaterialOpen ? "m" : sl.m_needOpen.text));
	}

	[Fact]
	public void GemSlotsOpenByPlantLevel()
	{
		using (GameRun game = new GameRun())
		{
			UIPlantEquipGemLayer layer = OpenGemTab(game, "{\"plantInfoList\":[" + Plant("p1", 1001, 12) + "," + Plant("p2", 2001, 10) + "," + Plant("p3", 3001, 4) + "],"
				+ "\"playerPlantGemGridInfoList\":[{\"playerPlantId\":\"p1\",\"grid\":6}]}", Gem("g1", 1, 2, "p1", 3));
			PlantScene scene = game.Find<PlantScene>();
			Assert.Equal("o,o,o,o,o,o", Slots(layer));
			Assert.Contains("LV.2", game.Labels());
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[2].transform, "OnClick");
			Assert.Equal("o,o,LV5开启,LV7开启,LV9开启,LV10开启", Slots(layer));
			// the locked slot 3 hides the labels of p1's gem with the gem, and the detail hides its own
			Assert.DoesNotContain("LV.2", game.Labels());
			Assert.False(game.Shows("LV.2红宝石") || game.Shows("生命+200"));
			game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[1].transform, "OnClick");
			Assert.Equal("o,o,o,o,o,m", Slots(layer));
		}
	}

	[Fact]
	public void OneGemPerTypeReplaceRule()
	{
		using (GameRun game = new GameRun())
		{
			// level 3: slots 1 and 2, a red LV.2 and a blue LV.1 in them
			UIPlantEquipGemLayer layer = OpenGemTab(game, "{\"plantInfoList\":[" + Plant("p1", 1001, 3) + "]}",
				Gem("r2", 1, 2, "p1", 1), Gem("b1", 2, 1, "p1", 2), Gem("r1", 1, 1), Gem("b2", 2, 2), Gem("g1", 3, 1));
			MenuGroup gems = layer.m_GemItemParent.GetComponent<MenuGroup>();
			Func<string> slots = () => string.Join(",", layer.m_UIPlantGemSlotList.Take(2).Select(sl => sl.m_UserGemInfo.m_PlayerGemstoneDetailInfo.playerGemId));
			// the list (quality, level, exp downward): g1, b2, r1; a weaker red asks first
			game.Tap(gems.m_MenuGroup[2].transform, "OnClick");
			game.Tap(layer.m_UIPlantEquipGemGemInfo.m_Equip, "OnClick");
			Assert.True(game.Shows("你确定要将1级红宝石替换已装备的2级红宝石"));
			Assert.Equal("r2,b1", slots());
			game.TapDialog();
			Assert.Equal("r1,b1", slots());
			// a stronger blue replaces at once
			game.Tap(gems.m_MenuGroup[1].transform, "OnClick");
			game.Tap(layer.m_UIPlantEquipGemGemInfo.m_Equip, "OnClick");
			Assert.Equal("r1,b2", slots());
			// green: a type not worn, no free slot
			game.Tap(gems.m_MenuGroup[0].transform, "OnClick");
			game.Tap(layer.m_UIPlantEquipGemGemInfo.m_Equip, "OnClick");
			Assert.True(game.Shows("宠物插槽已满，请先卸下宝石再装备。"));
			Assert.Equal("r1,b2", slots());
			// the change unsaved, a tap on another tab asks to save first and stays on the gems
			game.Tap(game.Find<PlantScene>().tabManager.m_MenuGroup[0].transform, "OnClick");
			Assert.True(game.Shows("您是否确认装备这些宝石?") && layer.gameObject.activeInHierarchy);
		}
	}

	static PlayerGemstoneDetailInfo Info(string id, int gemId, int level, int exp = 0, int type = 0)
	{
		return new PlayerGemstoneDetailInfo { playerGemId = id, gemId = gemId, gemType = (byte)(type == 0 ? gemId : type), gemLevel = level, gemExp = exp, playerPlantId = "" };
	}

	[Fact]
	public void GemOrderAndFreeCuts()
	{
		using (GameRun game = new GameRun())
		{
			EnterWithGems(game, "{}");
			// quality (cap_gemstone), then level, then exp
			List<UserGemInfo> gems = new[] { Info("a", 1, 2, 5), Info("b", 3, 1), Info("c", 2, 2, 9), Info("d", 1, 1, 50) }.Select(i => new UserGemInfo(i)).ToList();
			gems.Sort(new UserGemInfoAscComparer());
			Assert.Equal("dacb", string.Concat(gems.Select(g => g.m_PlayerGemstoneDetailInfo.playerGemId)));
			gems.Sort(new UserGemInfoDescComparer());
			Assert.Equal("bcad", string.Concat(gems.Select(g => g.m_PlayerGemstoneDetailInfo.playerGemId)));

			UICutGemDataManager data = UICutGemDataManager.GetInstance();
			int changes = 0;
			data.AddNotify(() => changes++);
			Assert.Equal((0, 0, 1), (data.GetCutGemFreeTime(), data.GetDiamondCutGemFreeTime(), data.GetCurrentCutType()));
			data.SetCurrentCutTypeAndFreeTime(3, new List<PlayerCuttingFreeTimes> { new PlayerCuttingFreeTimes { cutting_type = 1, free_num = 2 } });
			Assert.Equal((2, 0, 3), (data.GetCutGemFreeTime(), data.GetDiamondCutGemFreeTime(), data.GetCurrentCutType()));
			// one kind's count: updated in place, or added
			data.SetCurrentCutTypeAndFreeTime(4, new PlayerCuttingFreeTimes { cutting_type = 1, free_num = 1 });
			data.SetCurrentCutTypeAndFreeTime(4, new PlayerCuttingFreeTimes { cutting_type = 2, free_num = 1 });
			Assert.Equal((1, 1, 2), (data.GetCutGemFreeTime(), data.GetDiamondCutGemFreeTime(), data.GetFreeTime().Count));
			// a cut gem goes to the front of the player's gems, an abandoned mine (type 8) does not
			data.SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstone(5, new PlayerCuttingFreeTimes { cutting_type = 2 }, Info("x", 8, 0, type: 8));
			data.SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstone(5, new PlayerCuttingFreeTimes { cutting_type = 2 }, Info("n", 1, 1));
			data.SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstoneList(1, new PlayerCuttingFreeTimes { cutting_type = 1 }, new List<PlayerGemstoneDetailInfo> { Info("q1", 2, 1), Info("y", 8, 0, type: 8), Info("q2", 3, 1) });
			Assert.Equal("q1,q2,n", string.Join(",", data.GetPlayerGemInfoList().Select(g => g.m_PlayerGemstoneDetailInfo.playerGemId)));
			Assert.Equal((0, 0, 1, 6), (data.GetCutGemFreeTime(), data.GetDiamondCutGemFreeTime(), data.GetCurrentCutType(), changes));
		}
	}
}
