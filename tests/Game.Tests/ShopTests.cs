// Shop, warehouse, activities, lotteries, cornucopia, charge return, stamina, tasks, handbook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Drives the shop, warehouse, activity, stamina, task and handbook screens end to end through a
/// GameRun. Each test queues the server answers it needs with Answer or HostData, opens a screen
/// from the main menu, taps controls by method name, and then checks the requests sent, the texts
/// shown and the singleton data stores. Answers of one type are used in the order they are queued;
/// the two temp repository pages and the two charge return answers depend on this. Menu clears
/// Debug.Errors, so NoErrors at the end of a test only sees errors logged after the menu opened.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Enters the main menu and runs frames until no waiting indicator remains. It then clears
	/// Debug.Errors, so errors logged while the menu loads never reach a test's NoErrors check, and
	/// returns the menu for tapping its buttons.
	/// </summary>
	static MainMenu Menu(GameRun game)
	{
		Assert.True(game.EnterMainMenu());
		Assert.True(game.RunUntil(() => !Waiting.IsInWaiting()));
		Debug.Errors.Clear();
		return game.Find<MainMenu>();
	}

	/// no exception thrown (the game also logs missing icon and model art and empty-list selections as errors)
	static void NoErrors()
	{
		// The check matches the text "Exception:" anywhere in an entry, so any entry that contains
		// it fails the test, whatever logged it.
		Assert.DoesNotContain(Debug.Errors, e => e.Contains("Exception:"));
	}

	[Fact]
	public void ShopBuysByTabAndChecksDiamondsForTheQuantity()
	{
		using (GameRun game = new GameRun())
		{
			// Lucky bag has remainNum 0 of limitNum 5, which is why its purchase below stops at
			// the "已经卖光了" notice.
			game.Answer(new GetActivityProductListResp { productActivityList = new List<ProductActivity> {
				new ProductActivity { activityId = 7, productName = "Lucky bag", payType = 2, productPrice = 30, limitNum = 5, remainNum = 0 } } });
			// Potion costs 50 diamonds (discountProductPrice) and has productType 3, the type the
			// second tab asks for.
			game.Answer(new GetProductResp { totalPage = 1, prductInfoList = new List<ProductInfo> {
				new ProductInfo { productId = 31, productName = "Potion", productPayType = 2, discountProductPrice = 50, productType = 3 } } });
			// balanceType 2 is the diamond balance; the 250 here is what the shop's diamond label
			// shows after the purchase.
			game.Answer(new PurchaseProductResp { balanceInfoList = new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = 250 } } });
			MainMenu menu = Menu(game);
			// On the main menu, this button opens the shop layer, whose first tab loads the
			// activity products.
			game.Tap(menu.UI_WarehouseBtn, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Lucky bag") && !Waiting.IsInWaiting()));
			UIShopLayer shop = game.Find<UIShopLayer>();
			// Opening the purchase panel and clicking buy on a product with nothing remaining
			// shows the sold-out notice.
			game.Tap(shop, "Purchase", shop.gameObject);
			game.Tap(shop.m_uiPurchase, "PurchaseClick", shop.gameObject);
			Assert.True(game.Shows("已经卖光了"));
			// The second tab's product request carries productType 3 and its answer lists Potion.
			game.Tap(shop.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Potion") && !Waiting.IsInWaiting()));
			Assert.Equal(3, game.Sent<GetProductReq>()[0].productType);
			game.Tap(shop, "Purchase", shop.gameObject);
			UIPurchase buy = shop.m_uiPurchase;
			// The quantity starts at 1: six Adds make 7, priced 7 × 50 = 350, and three more make
			// 10, priced 500. The quantity text wraps the number in color markup.
			for (int i = 0; i < 6; i++) game.Tap(buy.m_slider, "Add");
			Assert.Equal(("数量:  [00ff00]7[-]", "350"), (buy.m_purchaseNum.text, buy.m_productSellPrice.text));
			for (int i = 0; i < 3; i++) game.Tap(buy.m_slider, "Add");
			Assert.Equal(("数量:  [00ff00]10[-]", "500"), (buy.m_purchaseNum.text, buy.m_productSellPrice.text));
			// At 500 the client shows "钻石不足", because the player holds fewer than 500 diamonds. No
			// PurchaseProductReq goes out for this try, since the first one sent carries buyNum 2.
			game.Tap(buy, "SendPurchaseRequest");
			Assert.True(game.Shows("钻石不足"));
			// The prompt is answered and one frame passes before the slider is used again.
			game.TapDialog(true);
			game.Frames(1);
			// Eight Subs take 10 down to 2, so the confirmation asks for 2 × 50 = 100 diamonds.
			for (int i = 0; i < 8; i++) game.Tap(buy.m_slider, "Sub");
			game.Tap(buy, "PurchaseClick", shop.gameObject);
			Assert.True(game.Shows("您确定花100钻石购买2个Potion."));
			game.TapDialog();
			Assert.True(game.RunUntil(() => game.Shows("购买成功")));
			PurchaseProductReq req = game.Sent<PurchaseProductReq>()[0];
			// The request carries the Potion's id and type and the chosen quantity 2; the casts
			// turn them into ints for the comparison.
			Assert.Equal((31, 3, 2), (req.productId, (int)req.productType, (int)req.buyNum));
			// The diamond label takes its value from the answer's balance, 250, once the purchase
			// succeeds.
			Assert.Equal("250", shop.m_warehouseBalance.m_diamondNum.text);
			NoErrors();
		}
	}

	/// <summary>
	/// Opens the warehouse from the main menu and waits until "体力药水" is listed and no waiting
	/// indicator remains. This way the magic list and the unlock counts are loaded before a test
	/// taps slots.
	/// </summary>
	static UIWarehouse Warehouse(GameRun game)
	{
		MainMenu menu = Menu(game);
		game.Tap(menu.UI_WarehouseBtn, "OnClick");
		Assert.True(game.RunUntil(() => game.Shows("体力药水") && !Waiting.IsInWaiting()));
		return game.Find<UIWarehouse>();
	}

	[Fact]
	public void WarehouseSellsAndTakesTheTappedTempItem()
	{
		using (GameRun game = new GameRun())
		{
			// balanceType 1 is the coin balance: the warehouse shows it in m_coinNum and UserData
			// keeps it as billingMoney.
			game.Answer(new QuickTradeResp { updateModuleInfo = "3", balanceInfo = new BalanceInfo { balanceType = 1, balance = 12020 } });
			// unlockGridsNum 20 is the number of open slots. Tapping slot index 29 later asks to
			// unlock 29 + 1 − 20 = 10.
			game.Answer(new GetRepositoryMagicResp { unlockGridsNum = 20, magicInfoList = new List<PlayerMagicInfo> {
				new PlayerMagicInfo { magicNum = 1, magicInfo = new MagicInfo { magicId = 201, magicIconId = 201, magicType = 1, magicSellPrice = 10 } } } });
			// two pages: the second fills the empty places the first left
			game.Answer(new GetTempRepositoryResp { totalPage = 2, goodsList = Enumerable.Range(1, 5).Select(i =>
				new TempGoodsInfo { tempGoodsId = "t" + i, tempGoodsName = "Seed " + i, tempGoodsNum = 1 }).ToList() });
			// Five items from page one and seven from page two make twelve, t1 to t12 in that
			// order, so slot index 11 holds t12.
			game.Answer(new GetTempRepositoryResp { totalPage = 2, goodsList = Enumerable.Range(6, 7).Select(i =>
				new TempGoodsInfo { tempGoodsId = "t" + i, tempGoodsName = "Seed " + i, tempGoodsNum = 1 }).ToList() });
			UIWarehouse wh = Warehouse(game);
			// the sell slider of the 3 potions has three steps (0, 1/2, 1): it opens on the middle one, 2
			game.Tap(wh.m_warehouseItemSimpleInfo.m_magicSellBtn, "OnClick");
			// The sell confirmation names 2, the slider's middle step.
			game.Tap(wh.m_uiSell, "Sell", wh.gameObject);
			Assert.True(game.Shows("您确定要卖出2个体力药水?"));
			game.TapDialog();
			Assert.True(game.RunUntil(() => game.Shows("卖出成功.")));
			QuickTradeReq sell = game.Sent<QuickTradeReq>()[0];
			// The sold magic goes out as goodsId "201" (a string), goodsType 4 and goodsNum 2, the
			// count confirmed in the dialog.
			Assert.Equal(("201", 4, 2), (sell.goodsId, (int)sell.goodsType, sell.goodsNum));
			// One of the three potions remains after two are sold.
			Assert.Equal(1, WarehouseMagicData.GetInstance().GetPlayerMagicList()[0].magicInfo.magicNum);
			Assert.Equal("12020", wh.m_warehouseBalance.m_coinNum.text);
			// Tab index 2 lists the temporary goods fetched in the two pages above.
			game.Tap(wh.m_tabGroup.m_MenuGroup[2].transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Seed 12") && !Waiting.IsInWaiting()));
			// Slot index 11 is the twelfth item, t12, which the take request names.
			game.Tap(wh.m_listGroup.m_MenuGroup[11].transform, "OnClick");
			// With residualNum 0, the taken item leaves the temp list.
			game.Answer(new ReceiveTempGoodsResp { residualNum = 0 });
			game.Tap(wh.m_warehouseItemSimpleInfo.m_tempTakeBtn, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("领取成功")));
			Assert.Equal("t12", game.Sent<ReceiveTempGoodsReq>()[0].tempGoodsId);
			Assert.Equal("t11", WarehouseTempleteData.GetInstance().GetTempList().Last().tempGoodsId);
			// The list keeps its slot count: t11 stays at index 10 and the freed slot 11 shows an
			// empty name.
			List<string> shown = wh.m_listGroup.m_MenuGroup.Select(g => g.GetComponent<WarehouseItem>().m_itemName.text).ToList();
			Assert.Equal(("Seed 11", ""), (shown[10], shown[11]));
			game.Tap(wh.m_tabGroup.m_MenuGroup[0].transform, "OnClick");
			// Back on the first tab, slot index 29 is closed. 29 + 1 − 20 open slots gives the 10
			// in the prompt, and the price is more than the player's diamonds.
			game.Tap(wh.m_listGroup.m_MenuGroup[29].transform, "OnClick");
			Assert.True(game.Shows("将解锁10格，需支付440钻石。"));
			game.TapDialog();
			Assert.True(game.Shows("钻石不足"));
			// The diamond shortfall is caught before any UnlockGridReq is sent.
			Assert.Empty(game.Sent<UnlockGridReq>());
			NoErrors();
		}
	}

	/// the activity scene as the main menu opens it, with the six activity tabs the game init gives
	static ActivityLayer Activities(GameRun game)
	{
		// The init answer is replaced before Menu enters the main menu. Its six entries, in
		// excitingType order, become the list tabs, so Tab indices 0 to 5 open Events, Lottery,
		// Shake, Gifts, Cornucopia and Charge return.
		game.HostData("GetPlayerGameInitialInfoResp", "{excitingActivitiesList:[{excitingType:1,excitingName:'Events'},{excitingType:2,excitingName:'Lottery'},"
			+ "{excitingType:3,excitingName:'Shake'},{excitingType:4,excitingName:'Gifts'},{excitingType:5,excitingName:'Cornucopia'},{excitingType:6,excitingName:'Charge return'}]}");
		MainMenu menu = Menu(game);
		game.Tap(menu.UI_ActivityBtn, "OnClick");
		// The activity scene is ready once its UIListLayer exists; ActivityLayer is then looked up
		// in that scene.
		Assert.True(game.RunUntil(() => game.Find<UIListLayer>() != null));
		return game.Find<ActivityLayer>();
	}

	/// <summary>
	/// Taps the list tab at idx and lets one frame pass, so the tab's panel is set up before the
	/// caller looks up its components.
	/// </summary>
	static void Tab(GameRun game, int idx)
	{
		game.Tap(game.Find<UIListLayer>().m_group.m_MenuGroup[idx].transform, "OnClick");
		game.Frames(1);
	}

	[Fact]
	public void ActivitiesGivePrizesGiftsAndTakeAnInvitationCode()
	{
		using (GameRun game = new GameRun())
		{
			// currentProcess equals targetNum and activitiesStatus is 0. This is the state that
			// shows the "领  取" button instead of the in-progress, unfinished or taken labels.
			game.Answer(new GetActivitiesInfoResp { activitiesInfoList = new List<ActivitiesInfo> {
				new ActivitiesInfo { activitiesId = 5, bizType = 1, activitiesName = "Log in 7 days", activitiesDesc = "Seven days in a row", currentProcess = 7, targetNum = 7, activitiesStatus = 0 } } });
			// The prize answer raises coins (balanceType 1) to 12500 and names Gold×500 for the
			// award text.
			game.Answer(new ReceivePrizeResp { goodsInfoList = new List<GoodsInfo> { new GoodsInfo { goodsName = "Gold", goodsNum = 500 } },
				balanceInfoList = new List<BalanceInfo> { new BalanceInfo { balanceType = 1, balance = 12500 } }, upgradeInfo = new PlayerUpgradeInfo { level = 12 } });
			// The gift list holds one gift, g1, and taking it gives two seeds.
			game.Answer(new GetSysGiftBagListResp { systemGiftBagList = new List<SystemGiftBag> { new SystemGiftBag { playerPrizeId = "g1", status = 1, prizeName = "Starter pack" } } });
			game.Answer(new GetSysGiftBagResp { goodsInfoList = new List<GoodsInfo> { new GoodsInfo { goodsName = "Seed", goodsNum = 2 } } });
			ActivityLayer layer = Activities(game);
			Assert.True(game.RunUntil(() => game.Shows("Log in 7 days")));
			Assert.True(game.Shows("领  取") && !game.Shows("进行中") && !game.Shows("未完成") && !game.Shows("已领取"));
			// the invitation code comes with the system gifts only
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(UIPrizeAwardItem)).Cast<UIPrizeAwardItem>(), i => i.m_input != null);
			// Tapping the activity item opens its detail, which shows the description.
			game.Tap(game.Find<AwardItem>(), "OnClick");
			Assert.True(game.Shows("Seven days in a row"));
			// the detail's close takes its description and dates with it
			AwardLayer award = layer.m_awardLayer.GetComponent<AwardLayer>();
			game.Tap(award, "OnDetailCloseButtonClick");
			Assert.False(game.Shows("Seven days in a row") || award.m_ActivityDate.gameObject.activeInHierarchy);
			// m_notGet is the take button; its request names the activity as bizId 5 with bizType
			// 1.
			game.Tap(game.Find<AwardItem>().m_notGet.transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Gold×500")));
			Assert.Equal((5, 1), (game.Sent<ReceivePrizeReq>()[0].bizId, (int)game.Sent<ReceivePrizeReq>()[0].bizType));
			// billingMoney is unsigned, hence 12500u; it follows the answer's balanceType 1 entry.
			Assert.Equal(12500u, UserData.GetInstance().GetPlayerInfo().billingMoney);
			// Tab index 3 is Gifts.
			Tab(game, 3);
			Assert.True(game.RunUntil(() => game.Shows("Starter pack") && !Waiting.IsInWaiting()));
			UIPrizeAwardItem gift = UnityEngine.Object.FindObjectsOfType(typeof(UIPrizeAwardItem)).Cast<UIPrizeAwardItem>().First(i => i.m_prizeId == "g1");
			game.Tap(gift.m_awardBtn, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("已领取")));
			Assert.Equal("g1", game.Sent<GetSysGiftBagReq>()[0].playerPrizeId);
			// The invitation code row is the UIPrizeAwardItem that has an input field; the first
			// tap on its button only prompts for a code.
			UIPrizeAwardItem code = UnityEngine.Object.FindObjectsOfType(typeof(UIPrizeAwardItem)).Cast<UIPrizeAwardItem>().First(i => i.m_input != null);
			game.Tap(code.m_awardBtn, "OnClick");
			Assert.True(game.Shows("请输入激活码"));
			game.Type(code.m_input, "FRIEND42");
			// Typing fills the input field, not the button's label.
			Assert.NotEqual("FRIEND42", code.m_awardText.text);
			// The second tap sends the typed code; the test waits for the request alone.
			game.Tap(code.m_awardBtn, "OnClick");
			Assert.True(game.RunUntil(() => game.Sent<ExchangeInvitationReq>().Count == 1));
			Assert.Equal("FRIEND42", game.Sent<ExchangeInvitationReq>()[0].invitationCode);
			// the title bar's exit goes back to the main menu
			game.Tap(layer.m_title.m_exit, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<MainMenu>() != null && game.Find<ActivityLayer>() == null));
			NoErrors();
		}
	}

	[Fact]
	public void DailyLotteryDrawsOnceThenTenTimesUntilTheDiamondsRunOut()
	{
		using (GameRun game = new GameRun())
		{
			// Eight prizes with goodsRefId 1 to 8 and goodsNum equal to the id. A draw costs 30,
			// and this is draw number 4.
			DailyLottery daily = new DailyLottery { costDiamond = 30, currentLotteryNum = 4, dailyLotteryPrizeList = Enumerable.Range(1, 8).Select(i =>
				new DailyLotteryPrize { goodsRefId = i, goodsName = "Prize " + i, goodsNum = i }).ToList() };
			// isLastLottery 1 shows the ten-draw button, labelled 10 × 30 = 300.
			game.Answer(new GetDailyLotteryResp { dailyLottery = daily, isLastLottery = 1 });
			game.Answer(new NewLotteryDailyPrizeResp { dailyLottery = daily, goodsInfo = new GoodsInfo { goodsId = 3, goodsName = "Prize 3", goodsNum = 3 },
				balanceInfoList = new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = 320 } } });
			// The ten-draw answer gives Win 1 to Win 10 and leaves 20 diamonds.
			game.Answer(new BatchLotteryDailyPrizeResp { dailyLottery = daily, goodsInfoList = Enumerable.Range(1, 10).Select(i =>
				new GoodsInfo { goodsName = "Win " + i, goodsNum = 1 }).ToList(), balanceInfoList = new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = 20 } } });
			Activities(game);
			Tab(game, 1);
			UILotteryDetailInfo lottery = game.Find<UILotteryDetailInfo>();
			Assert.True(game.RunUntil(() => lottery.m_tenLotteryButtonLabel.text == "300"));
			// Tapping slot index 5 only shows that prize's name, Prize 6; it does not draw, since
			// a single draw request is sent in the whole test.
			game.Tap(lottery.LotteryItemListParent.GetComponent<MenuGroup>().m_MenuGroup[5].transform, "OnClick");
			Assert.Equal("Prize 6", lottery.m_lotterySelectItemName.text);
			game.Tap(lottery.m_lotteryButton, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<DialogIcon>() != null));
			// The draw request names the current draw, 4.
			Assert.Equal(4, game.Sent<NewLotteryDailyPrizeReq>()[0].lotteryId);
			// The wheel stops at index 2, the zero-based place of goodsRefId 3, which matches the
			// goods won.
			Assert.Equal(2, lottery.m_lotteryPanelRotate.m_endPos);
			game.Tap(game.Find<DialogIcon>().UI_OK_Btn, "OnClick");
			// The history line is built as the name, "x" and the count, and it shows once the win
			// dialog is closed.
			Assert.True(game.RunUntil(() => game.Shows("幸运获得了\nPrize 3x3")));
			// Twenty frames later the same line is still shown.
			game.Frames(20);
			Assert.True(game.Shows("幸运获得了\nPrize 3x3"));
			game.Tap(lottery.m_tenLotteryButton, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<DialogMoreIcon>() != null));
			game.Tap(game.Find<DialogMoreIcon>().UI_OK_Btn, "OnClick");
			// Diamonds follow the ten-draw answer's balanceType 2 entry, 20.
			Assert.Equal(20u, UserData.GetInstance().GetPlayerInfo().diamond);
			// Of the ten wins, the stored history keeps the last three, oldest first.
			Assert.Equal(new[] { "Win 8", "Win 9", "Win 10" }, PersistenceUserData.GetInstance().GetLotteryHistory().Select(h => h.lottery_item_name));
			// 20 diamonds are short of the 30 a draw costs, so the tap stops at "钻石不足" and only
			// one draw request exists.
			game.Tap(lottery.m_lotteryButton, "OnClick");
			Assert.True(game.Shows("钻石不足"));
			Assert.Single(game.Sent<NewLotteryDailyPrizeReq>());
			NoErrors();
		}
	}

	[Fact]
	public void DiamondShakeShowsTheNewRangeAndNeedsTheDiamonds()
	{
		using (GameRun game = new GameRun())
		{
			// Before shaking, the range is 50 to 200 for 100 diamonds. The shake answer moves it
			// to 150 to 600 for 400 and leaves 330 diamonds.
			game.Answer(new GetShakeDiamondResp { shakeDiamond = new ShakeDiamond { costDiamond = 100, diamondBegin = 50, diamondEnd = 200 } });
			game.Answer(new ShakeDiamondResp { costDiamond = 400, diamondBegin = 150, diamondEnd = 600, goodsInfo = new GoodsInfo { goodsName = "钻石", goodsNum = 180 },
				balanceInfo = new BalanceInfo { balanceType = 2, balance = 330 } });
			Activities(game);
			Tab(game, 2);
			UIDiamondLotteryLayer shake = game.Find<UIDiamondLotteryLayer>();
			// m_highGetDiamond shows diamondEnd, so 200 means the first answer has arrived.
			Assert.True(game.RunUntil(() => shake.m_UIDiamondLotteryInfo.m_highGetDiamond.text == "200"));
			game.Tap(shake, "OnDiamondLottery");
			Assert.True(game.RunUntil(() => shake.m_UIDiamondLotteryInfo.m_highGetDiamond.text == "600"));
			Assert.Single(game.Sent<ShakeDiamondReq>());
			// The 180 diamonds won appear in a DialogIcon.
			Assert.True(game.Shows("钻石") && game.Find<DialogIcon>() != null);
			Assert.Equal(("400", "150"), (shake.m_UIDiamondLotteryInfo.m_needDiamond.text, shake.m_UIDiamondLotteryInfo.m_lowGetDiamond.text));
			// The stored ShakeDiamond takes its cost and range from the shake answer, and the next
			// shake is checked against the new cost of 400.
			ShakeDiamond kept = ActivityData.getInstance().GetShakeDiamond();
			Assert.Equal((400, 150, 600), (kept.costDiamond, kept.diamondBegin, kept.diamondEnd));
			Assert.Equal(330u, UserData.GetInstance().GetPlayerInfo().diamond);
			game.Tap(game.Find<DialogIcon>().UI_OK_Btn, "OnClick");
			// 330 < 400, so the second shake stops at "钻石不足" without sending a request.
			game.Tap(shake, "OnDiamondLottery");
			Assert.True(game.Shows("钻石不足"));
			Assert.Single(game.Sent<ShakeDiamondReq>());
			NoErrors();
		}
	}

	[Fact]
	public void CornucopiaBuysAPotThenGivesTheDayAward()
	{
		using (GameRun game = new GameRun())
		{
			// Builds a pot with two days of goods. Day d gives goodsNum 100 × d, so day 2 of the
			// small pot shows x200.
			Func<int, string, int, CornucopiaInfo> pot = (id, name, cost) => new CornucopiaInfo { cornucopiaId = id, cornucopiaName = name, diamondCost = cost,
				bizDayGoodsList = Enumerable.Range(1, 2).Select(d => new BizDayGoods { currentDay = (byte)d, goodsList = new List<CornucopiaGoods> {
					new CornucopiaGoods { goodsName = name + " gold", goodsNum = 100 * d } } }).ToList() };
			// The two pots cost 100 and 500 diamonds.
			game.Answer(new GetCornucopiaInfoBuyResp { active = 1, cornucopiaList = new List<CornucopiaInfo> { pot(1, "Small pot", 100), pot(2, "Big pot", 500) } });
			game.Answer(new BuyCornucopiaResp { balanceInfo = new BalanceInfo { balanceType = 2, balance = 250 } });
			Activities(game);
			Tab(game, 4);
			Assert.True(game.RunUntil(() => game.Shows("Big pot") && !Waiting.IsInWaiting()));
			TreasureItem[] pots = game.Find<ChooseTreasuerLayer>().m_treasureList.Select(g => g.GetComponent<TreasureItem>()).ToArray();
			// pots[1] is Big pot.
			game.Tap(pots[1], "OnClick");
			Assert.True(game.Shows("确定花费500钻石购买Big pot宝箱？"));
			// The player has fewer than 500 diamonds, so the confirmed buy ends at "钻石不足". The
			// 100-diamond pot then passes the same check.
			game.TapDialog();
			game.Frames(1);
			Assert.True(game.Shows("钻石不足"));
			game.TapDialog(true);
			game.Frames(1);
			game.Tap(pots[0], "OnClick");
			game.TapDialog();
			Assert.True(game.RunUntil(() => game.Shows("购买成功")));
			// Only the small pot's purchase was sent, as cornucopiaId 1.
			Assert.Equal(1, game.Sent<BuyCornucopiaReq>()[0].cornucopiaId);
			// After the buy, the stored treasure holds active 2 and the bought pot's id.
			Assert.Equal((2, 1), (ActivityData.getInstance().getTreasure().active, ActivityData.getInstance().getTreasure().purchasedCornucopia));
			// The day view shows the deadline text and the x200 goods of day 2.
			Assert.True(game.Shows("领取时间截止") && game.Shows("x200"));
			// a day's goods show their detail
			CornucopiaGoodItem goods = UnityEngine.Object.FindObjectsOfType(typeof(CornucopiaGoodItem)).Cast<CornucopiaGoodItem>().First(g => g.m_num.text == "x200");
			game.Tap(goods, "OnClick");
			Assert.True(game.Shows("Small pot gold"));
			// The first BizDayGoodItem's state button takes day 1 of pot 1, and the stored award
			// state of that day becomes 1.
			game.Tap(game.Find<BizDayGoodItem>().m_stateButton.transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<DialogIcon>() != null));
			Assert.Equal((1, 1), (game.Sent<AwardCornucopiaPrizeReq>()[0].cornucopiaId, (int)game.Sent<AwardCornucopiaPrizeReq>()[0].awardDay));
			Assert.Equal(1, ActivityData.getInstance().getTreasure().cornucopiaList[0].bizDayGoodsList[0].awardState);
			NoErrors();
		}
	}

	[Fact]
	public void ChargeReturnSendsTheUnchargedToRechargeAndGivesTheDayAward()
	{
		using (GameRun game = new GameRun())
		{
			// There are two answers. The first, with no activeStatus, shows the not-activated
			// notice. The second is used when the tab opens again and is active on day 2 at 30
			// diamonds a day.
			game.Answer(new GetPlayerChargeReturnResp { isOpen = 1, perDayDiamondsNum = 30 });
			game.Answer(new GetPlayerChargeReturnResp { isOpen = 1, activeStatus = 1, currentDay = 2, perDayDiamondsNum = 30 });
			game.Answer(new PrizeChargeReturnAwardResp { balanceInfoList = new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = 380 } } });
			Activities(game);
			Tab(game, 5);
			ChargeReturnAwardLayer award = game.Find<ChargeReturnAwardLayer>();
			Assert.True(game.RunUntil(() => game.Shows("活动未激活，快充值吧！")));
			// While the activity is inactive, tapping the award opens the charge scene and sends
			// no award request.
			game.Tap(award, "OnClick");
			Assert.NotNull(game.Find<ChargeScene>());
			Assert.Empty(game.Sent<PrizeChargeReturnAwardReq>());
			game.Tap(game.Find<ChargeScene>(), "OnExitClicked");
			// Switching to another tab and back loads the charge return again, which takes the
			// second answer.
			Tab(game, 0);
			Tab(game, 5);
			Assert.True(game.RunUntil(() => game.Shows("第2天钻石奖励") && game.Shows("钻石x30")));
			game.Tap(award, "OnClick");
			// The award answer leaves 380 diamonds, and the button then reads "已领取".
			Assert.True(game.RunUntil(() => award.m_buttonText.text == "已领取"));
			Assert.Single(game.Sent<PrizeChargeReturnAwardReq>());
			Assert.Equal(380u, UserData.GetInstance().GetPlayerInfo().diamond);
			NoErrors();
		}
	}

	[Fact]
	public void StaminaIsBoughtInStepsUntilFull()
	{
		using (GameRun game = new GameRun())
		{
			// The purchase answer sets stamina to 60 and diamonds to 346; physicalNum 3 appears in
			// the success message.
			game.Answer(new QuickPurchaseResp { currentPhysical = 60, physicalNum = 3, balanceInfo = new BalanceInfo { balanceType = 2, balance = 346 } });
			MainMenu menu = Menu(game);
			game.Tap(menu.UI_PhysicsBar, "OnClick");
			game.Frames(1);
			HealthComplement buy = game.Find<HealthComplement>();
			// Stamina starts at 48 of 60.
			Assert.Equal("48[FFFFFF]/60[-]", buy.healthValue.text);
			// Each step adds up to 10 stamina for 2 diamonds. 48 goes to 58 for 2 diamonds, then
			// the cap of 60 adds 2 more for another 2, so 12 points cost 4.
			game.Tap(buy, "RighttButtonClicked");
			Assert.Equal(("58[FFFFFF]/60[-]", "2"), (buy.healthValue.text, buy.diamondAmount.text));
			game.Tap(buy, "RighttButtonClicked");
			Assert.Equal("4", buy.diamondAmount.text);
			game.Tap(buy, "OKButtonClicked");
			Assert.True(game.RunUntil(() => game.Shows("成功补充12点体力!今日您还可以购买体力3点")));
			QuickPurchaseReq req = game.Sent<QuickPurchaseReq>()[0];
			// buyNum 12 = 60 − 48; buyType and costType are both 2.
			Assert.Equal((2, 12, 2), ((int)req.buyType, req.buyNum, (int)req.costType));
			Assert.Equal((60, 346u), (UserData.GetInstance().GetPlayerInfo().physical, UserData.GetInstance().GetPlayerInfo().diamond));
			// One frame later the dialog has closed itself.
			game.Frames(1);
			Assert.Null(game.Find<HealthComplement>());
			game.Tap(menu.UI_PhysicsBar, "OnClick");
			game.Frames(1);
			// At full stamina, OK only shows "您的体力值已满！" and sends nothing.
			game.Tap(game.Find<HealthComplement>(), "OKButtonClicked");
			Assert.True(game.Shows("您的体力值已满！"));
			Assert.Single(game.Sent<QuickPurchaseReq>());
			NoErrors();
		}
	}

	/// <summary>
	/// Builds a type 1 task with progress "1/1" and one Gold × 100 prize; only the id, name and
	/// status vary.
	/// </summary>
	static TaskInfo Task(int id, string name, byte status)
	{
		return new TaskInfo { taskId = id, taskName = name, taskType = 1, taskStatus = status, process = "1/1",
			prize = new List<PrizeInfo> { new PrizeInfo { prizeName = "Gold", prizeNum = 100 } } };
	}

	[Fact]
	public void TasksListAndSubmitTheAward()
	{
		using (GameRun game = new GameRun())
		{
			// Task 2 has status 1 and task 3 status 2. The submit answer returns task 3 with
			// status 3, coins 12100 and experience 400.
			game.Answer(new GetTaskResp { taskInfo = new List<TaskInfo> { Task(2, "Study a skill", 1), Task(3, "Buy stamina", 2) } });
			game.Answer(new SubmitTaskAwardResp { taskInfo = new List<TaskInfo> { Task(2, "Study a skill", 1), Task(3, "Buy stamina", 3) },
				upgradeInfo = new PlayerUpgradeInfo { exp = 400 }, balanceInfo = new List<BalanceInfo> { new BalanceInfo { balanceType = 1, balance = 12100 } } });
			MainMenu menu = Menu(game);
			game.Tap(menu.UI_RequestBtn, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Buy stamina") && !Waiting.IsInWaiting()));
			// The prize text is the name, " x", the count, then " ;  ".
			Assert.True(game.Shows("Gold x100 ;  "));
			TaskItem stamina = UnityEngine.Object.FindObjectsOfType(typeof(TaskItem)).Cast<TaskItem>().First(t => t.taskName.text == "Buy stamina");
			// Buy stamina is numbered 1 even though it comes second in the answer, so the list is
			// not shown in answer order.
			Assert.Equal("1", stamina.No.text);
			game.Tap(stamina.optionButton, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("任务提交成功")));
			Assert.Equal((3, 1), (game.Sent<SubmitTaskAwardReq>()[0].taskId, (int)game.Sent<SubmitTaskAwardReq>()[0].taskType));
			// The stored list keeps the answer's order, 2 then 3.
			Assert.Equal(new[] { 2, 3 }, UserTaskData.GetInstance().getRiskTaskList().Select(t => t.taskId));
			Assert.Equal((12100u, 400), (UserData.GetInstance().GetPlayerInfo().billingMoney, UserData.GetInstance().GetPlayerInfo().exp));
			// The task window's second tab lists none of these type 1 tasks and shows the empty
			// notice.
			game.Tap(game.Find<QuestTask>().transform.Find("Tab").GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("当前暂无任务信息"));
			NoErrors();
		}
	}

	[Fact]
	public void TaskCompletedFlagComesWithTheTaskIdsOfAResponse()
	{
		using (GameRun game = new GameRun())
		{
			// At the start both tasks have status 1 and no completion flag is set.
			game.HostData("GetPlayerGameInitialInfoResp", "{taskInfo:[{taskId:1,taskName:'Clear stage 2',taskStatus:1},{taskId:3,taskName:'Buy stamina',taskStatus:1}]}");
			// taskId is a comma-separated list of the task ids this purchase completed; it raises
			// the flag on the task button.
			game.Answer(new QuickPurchaseResp { taskId = "1,3", currentPhysical = 58, balanceInfo = new BalanceInfo { balanceType = 2, balance = 348 } });
			game.Answer(new GetTaskResp { taskInfo = new List<TaskInfo> { Task(1, "Clear stage 2", 3), Task(3, "Buy stamina", 3) } });
			MainMenu menu = Menu(game);
			GameObject dot = menu.UI_RequestBtn.UI_NewRequestIcon.gameObject;
			Assert.False(UserTaskData.GetInstance().CheckNeedFlag() || dot.activeSelf);
			game.Tap(menu.UI_PhysicsBar, "OnClick");
			game.Frames(1);
			// One stamina step, then OK, sends the purchase whose answer carries the ids.
			game.Tap(game.Find<HealthComplement>(), "RighttButtonClicked");
			game.Tap(game.Find<HealthComplement>(), "OKButtonClicked");
			Assert.True(game.RunUntil(() => UserTaskData.GetInstance().CheckNeedFlag()));
			Assert.True(dot.activeSelf);
			Assert.NotNull(GameObject.Find("TaskCompleteTip(Clone)"));
			// The completion toast is reported once; the next check returns false.
			Assert.True(UserTaskData.GetInstance().checkCompleteToast());
			Assert.False(UserTaskData.GetInstance().checkCompleteToast());
			// Opening the task list, answered with both tasks at status 3, clears the flag and
			// hides the dot.
			game.Tap(menu.UI_RequestBtn, "OnClick");
			Assert.True(game.RunUntil(() => !UserTaskData.GetInstance().CheckNeedFlag()));
			Assert.False(dot.activeSelf);
			NoErrors();
		}
	}

	[Fact]
	public void HandbookShowsCaughtPlantsWithStatsAndStars()
	{
		using (GameRun game = new GameRun())
		{
			// Only plant 1001 is caught.
			game.Answer(new GetPlantHandbookResp { handBookplantIdList = new List<HandBookInfo> { new HandBookInfo { plantId = 1001 } } });
			MainMenu menu = Menu(game);
			game.Tap(menu, "onPictorialClicked", menu.gameObject);
			Assert.True(game.RunUntil(() => game.Shows("向日葵") && !Waiting.IsInWaiting()));
			UIManualLayer manual = game.Find<UIManualLayer>();
			// Joins the sprite names of the star row with commas, so all star states can be
			// compared at once.
			Func<string> stars = () => string.Join(",", manual.m_manualStarList.m_parent.GetComponentsInChildren<UISprite>().Select(x => x.spriteName));
			// The first family lists four plants, and the first one, the caught plant, is selected
			// with its stats.
			Assert.Equal(4, manual.m_plantListGridParent.transform.childCount);
			Assert.Equal(("300", "2000", "Level_Star_2,Level_Star_1"), (manual.m_uiManualDetailInfo.m_attackValue.text, manual.m_uiManualDetailInfo.m_hpValue.text, stars()));
			game.Tap(manual.m_plantListGridParent.transform.GetChild(1).GetComponent<MenuGroupItem>(), "OnClick");
			// The second plant is not caught, so its attack shows "?".
			Assert.Equal(("金盏花", "?", "Level_Star_2,Level_Star_2"), (manual.m_uiManualDetailInfo.m_plantName.text, manual.m_uiManualDetailInfo.m_attackValue.text, stars()));
			MenuGroup families = manual.m_familyGridParent.GetComponent<MenuGroup>();
			// Family index 3 hides the detail panel. Going back to family 0 lists the four plants
			// again and selects the first.
			game.Tap(families.m_MenuGroup[3].transform, "OnClick");
			game.Frames(1);
			Assert.False(manual.m_uiManualDetailInfo.gameObject.activeSelf);
			game.Tap(families.m_MenuGroup[0].transform, "OnClick");
			game.Frames(1);
			Assert.Equal((4, "向日葵"), (manual.m_plantListGridParent.transform.childCount, manual.m_uiManualDetailInfo.m_plantName.text));
			Assert.True(manual.m_uiManualDetailInfo.gameObject.activeSelf);
			NoErrors();
		}
	}

	[Fact]
	public void WarehouseSlotsUnlockAtTheCostOfTheirRows()
	{
		using (GameRun game = new GameRun())
		{
			game.Answer(new UnlockGridResp { balanceInfo = new BalanceInfo { balanceType = 2, balance = 330 } });
			UIWarehouse wh = Warehouse(game);
			// 20 slots are open. Slot index 22 asks for 22 + 1 − 20 = 3 slots at 20 diamonds, and
			// the open count becomes 23.
			game.Tap(wh.m_listGroup.m_MenuGroup[22].transform, "OnClick");
			Assert.True(game.Shows("将解锁3格，需支付20钻石。"));
			game.TapDialog();
			Assert.True(game.RunUntil(() => WarehouseMagicData.GetInstance().GetUnlockGridsNum() == 23));
			Assert.Equal((3, 2), ((int)game.Sent<UnlockGridReq>()[0].unlockNum, game.Sent<UnlockGridReq>()[0].repoType));
			Assert.Equal(330u, UserData.GetInstance().GetPlayerInfo().diamond);
			game.Frames(1);
			// On the second tab, slot index 25 asks for 6 slots at 60 diamonds. 25 + 1 − 6 = 20
			// are open there, unchanged by the first tab's purchase.
			game.Tap(wh.m_tabGroup.m_MenuGroup[1].transform, "OnClick");
			game.Tap(wh.m_listGroup.m_MenuGroup[25].transform, "OnClick");
			Assert.True(game.Shows("将解锁6格，需支付60钻石。"));
			NoErrors();
		}
	}

	[Fact]
	public void LotteryHistoryIsReadFromThePlayerDatabaseWhenTheLotteryOpens()
	{
		using (GameRun game = new GameRun())
		{
			// isLastLottery is left unset here, and the ten-draw button stays hidden.
			game.Answer(new GetDailyLotteryResp { dailyLottery = new DailyLottery { costDiamond = 30 } });
			Activities(game);
			// Four entries are added after the activity scene opens but before the lottery tab, so
			// the tab reads them when it opens; Old 4 is the newest.
			foreach (string name in new[] { "Old 1", "Old 2", "Old 3", "Old 4" }) PersistenceUserData.GetInstance().AddLotteryHistoryItem(name, 1);
			Tab(game, 1);
			Assert.True(game.RunUntil(() => game.Shows("幸运获得了\nOld 4x1")));
			// not the last lottery: no ten draws
			Assert.False(game.Find<UILotteryDetailInfo>().m_tenLotteryButton.gameObject.activeInHierarchy);
			game.Frames(20);
			// Only the latest three show: Old 4 and Old 2 are there and Old 1 is not.
			Assert.True(game.Shows("Old 4x1") && game.Shows("Old 2x1") && !game.Shows("Old 1x1"));
		}
	}
}
