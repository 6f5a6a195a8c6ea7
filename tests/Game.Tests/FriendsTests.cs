// Friends, roses, rank lists, VIP, recharge, and the rules under them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TaltaNex.NativeCode;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own GameRun, which resets the game's static fields, player prefs and data
/// folder, and GameRun's assembly attribute turns off parallel test runs, so no test sees another's
/// friends, queued answers or sent requests.
/// </summary>
public class FriendsTests
{
	/// <summary>
	/// A friend as the server sends it; online defaults to 0 (offline), and lastLogin is fixed
	/// because no test here checks it. The tests expect gender 1 to show as ♂ and 2 as ♀.
	/// </summary>
	static FriendInfo Pal(int id, string name, byte gender, short level, byte online = 0)
	{
		return new FriendInfo { playerInfoId = id, nickName = name, gender = gender, playerLevel = level, isOnline = online, lastLogin = 30 };
	}

	/// <summary>
	/// Every stranger is a level 6 girl with VIP 1, so the tests vary only the id and the name, and
	/// every stranger label begins with ♀.
	/// </summary>
	static StrangePlayerInfo Stranger(int id, string name)
	{
		return new StrangePlayerInfo { playerInfoId = id, nickName = name, gender = 2, playerLevel = 6, vipLevel = 1 };
	}

	/// the main menu's friend button (MainMenuSceneManager.onFriend): GetFriendReq, then FriendScene
	static Friend OpenFriends(GameRun game, GetFriendResp friends)
	{
		// The same list is queued twice: the wait below shows the list is already filled while the
		// main menu comes up, and the button's own GetFriendReq then needs a second answer.
		game.Answer(friends);
		game.Answer(friends);
		Assert.True(game.EnterMainMenu());
		Until(game, () => FriendData.getInstance().FriendList != null);
		game.Tap(game.Find<MainMenu>().UI_FriendBtn, "OnClick");
		Until(game, () => game.Find<Friend>() != null);
		// Two more frames let the opened scene lay out its rows and labels before the test reads
		// them.
		game.Frames(2);
		return game.Find<Friend>();
	}

	/// <summary>
	/// RunUntil gives up after 1500 frames by default; on a timeout the requests, errors and labels
	/// are printed first, so a failure shows where the flow stopped.
	/// </summary>
	static void Until(GameRun game, Func<bool> condition)
	{
		if (!game.RunUntil(condition)) { Show(game); Assert.Fail("not reached"); }
	}

	static void Show(GameRun game)
	{
		// Each request is printed with the port it went to and its message class, which tells
		// which server was asked.
		foreach (var r in game.Server.Requests) Console.WriteLine("REQ " + r.port + " " + r.message.GetType().Name);
		foreach (string e in Debug.Errors) Console.WriteLine("ERR " + e);
		foreach (string l in game.Labels()) Console.WriteLine("LBL " + l);
	}

	[Fact]
	public void FriendsListRecommendSearchApplyAcceptDeleteAndNotifies()
	{
		using (GameRun game = new GameRun())
		{
			// Twenty-eight friends in all (2 named and 26 fillers), which is why the count label
			// below reads 28/30.
			List<FriendInfo> pals = new List<FriendInfo> { Pal(7, "Lily", 2, 9), Pal(8, "Bud", 1, 20, 1) };
			for (int i = 0; i < 26; i++) pals.Add(Pal(100 + i, "Pal" + i, 1, 1));
			Friend friend = OpenFriends(game, new GetFriendResp { friendInfoList = pals, rewardGoodsList = new List<RewardGoodsInfo>() });
			// Bud comes first although Lily is listed first, because Bud is online (and also has
			// the higher level).
			Assert.Equal(new[] { "Bud", "Lily" }, friend.m_friendList.Take(2).Select(f => f.nickName));
			Assert.True(game.Shows("28/30") && game.Shows("♂  Bud") && game.Shows("在线"));

			// The first recommend answer carries an error code, so the server's message is shown
			// and the waiting indicator must be cleared.
			game.Answer(new RecommendFriendResp { errorCode = 1, errorMessage = "Try later" });
			game.Tap(friend.m_addFriendBtnTip, "OnClick");
			Until(game, () => game.Shows("Try later"));
			Assert.False(Waiting.IsInWaiting());
			// Both answers are queued before the tap; the assertions expect this second tap to use
			// the recommend answer and the friend-request answer.
			game.Answer(new RecommendFriendResp { strangePlayerInfoList = new List<StrangePlayerInfo> { Stranger(11, "Ivy") } });
			game.Answer(new FriendRequestListResp { strangePlayerInfoList = new List<StrangePlayerInfo> { Stranger(12, "Oak"), Stranger(15, "Elm") } });
			game.Tap(friend.m_addFriendBtnTip, "OnClick");
			AddFriendDetail add = friend.m_addFriendInfo.GetComponent<AddFriendDetail>();
			Until(game, () => add.gameObject.activeSelf);
			Assert.True(game.Shows("♀  Ivy"));

			// a recommended player's add button; 换一批, off during its countdown
			AddFriendContent content = add.m_addFriendContent;
			game.Tap(content.m_recommendFriendList[0].m_addFriendButton.transform, "OnClick");
			Until(game, () => game.Shows("已申请"));
			game.Answer(new RecommendFriendResp { strangePlayerInfoList = new List<StrangePlayerInfo> { Stranger(16, "Yew") } });
			game.Tap(content.m_recommendBtn, "OnClick");
			// The refresh fills the list with Yew, and the test expects a "(9)" countdown label
			// while the refresh button stays off.
			Until(game, () => game.Shows("♀  Yew") && game.Shows("(9)"));
			// This tap falls inside the countdown and sends nothing; the final count of three
			// RecommendFriendReq proves it.
			game.Tap(content.m_recommendBtn, "OnClick");
			// With the name box empty, no FindFriendReq goes out; the single FindFriendReq checked
			// below is the later one.
			game.Tap(content, "OnFindFriend");
			Assert.True(game.Shows("输入不能为空！"));
			game.Type(content.m_nickInput, "Fern");
			game.Answer(new FindFriendResp { strangePlayerInfo = Stranger(13, "Fern") });
			game.Tap(content, "OnFindFriend");
			Until(game, () => game.Shows("♀  Fern"));
			// The exact search result takes the place of the recommended rows.
			Assert.False(game.Shows("♀  Yew"));
			Assert.Equal("Fern", game.Sent<FindFriendReq>().Single().nickName);
			game.Tap(content.m_exactFriendtItem.m_addFriend.transform, "OnClick");
			Until(game, () => game.Shows("已申请"));
			// A second tap on a row already applied to sends nothing, so only ids 11 (Ivy) and 13
			// (Fern) were asked.
			game.Tap(content.m_exactFriendtItem.m_addFriend.transform, "OnClick");
			game.Frames(5);
			Assert.Equal(new[] { 11, 13 }, game.Sent<ApplyFriendReq>().Select(r => r.dstPlayerInfoId));

			// The second tab lists the incoming requests, with Oak first and then Elm.
			game.Tap(add.m_group.m_MenuGroup[1].transform, "OnClick");
			ExactFriendtItem asking = add.m_requestFriendContent.m_grid.GetComponentInChildren<ExactFriendtItem>();
			Assert.True(game.Shows("♀  Oak  [FFFFFF]加你为好友") && game.Shows("♀  Elm  [FFFFFF]加你为好友"));
			// Accepting returns Oak as a new friend, which raises the count from 28 to 29.
			game.Answer(new FriendRequestHandleResp { friendInfo = Pal(12, "Oak", 2, 5) });
			game.Tap(asking.m_agreeFriend.transform, "OnClick");
			Until(game, () => game.Shows("29/30"));
			// the second request, refused once the first has left the list
			game.Answer(new FriendRequestHandleResp());
			// Oak's row has left the grid, so the first row found now belongs to Elm.
			game.Tap(add.m_requestFriendContent.m_grid.GetComponentInChildren<ExactFriendtItem>().m_refuseFriend.transform, "OnClick");
			Until(game, () => game.Shows("已拒绝该好友申请"));
			Assert.False(game.Shows("加你为好友"));
			// The oper_type sent is 0 for the accept (Oak, 12) and 1 for the refusal (Elm, 15).
			Assert.Equal(new[] { (12, 0), (15, 1) }, game.Sent<FriendRequestHandleReq>().Select(r => (r.dstPlayerInfoId, (int)r.oper_type)));
			game.Tap(add, "OnExitClicked");

			// other players' doings, pushed by the chat server from its data folder (the host's push)
			game.Data("EnterChatRoomNotify", """{ "playerName": "Lily" }""");
			game.Data("ApplyFriendNotify", """{ "strangePlayerInfo": { "playerInfoId": 14, "nickName": "Moss", "gender": 2, "playerLevel": 6 } }""");
			game.Data("FriendRequestHandleNotify", """{ "friendInfo": { "playerInfoId": 13, "nickName": "Fern", "gender": 2, "playerLevel": 30, "isOnline": 1 } }""");
			game.Server.Push("EnterChatRoomNotify");
			game.Server.Push("ApplyFriendNotify");
			game.Server.Push("FriendRequestHandleNotify");
			Until(game, () => game.Shows("30/30"));
			// Fern (online, level 30) goes ahead of Bud (online, level 20), and Lily, who is
			// offline, comes last.
			Assert.Equal(new[] { "Fern", "Bud", "Lily" }, friend.m_friendList.Take(3).Select(f => f.nickName));
			// The Moss application lights the new-request icon even though the add dialog is
			// closed.
			Assert.True(friend.m_addFriendBtnTip.UI_NewRequestIcon.gameObject.activeSelf);
			// At 30/30 the add button shows the full-list message and asks for no recommendations.
			// The three requests counted are the error, Ivy and Yew.
			game.Tap(friend.m_addFriendBtnTip, "OnClick");
			Assert.True(game.Shows("好友已达上限！"));
			Assert.Equal(3, game.Sent<RecommendFriendReq>().Count);

			// Row 1 of the sorted list is Bud (id 8), the friend the delete acts on.
			game.Tap(friend.m_friendListGroup.m_MenuGroup[1].transform, "OnClick");
			game.Tap(friend.m_delFriendBtn, "OnClick");
			// The delete confirmation is expected to be a two-button dialog, and its right button
			// confirms here.
			game.TapDialog(true);
			Until(game, () => game.Shows("29/30"));
			Assert.Equal(8, game.Sent<DeleteFriendReq>().Single().dstPlayerInfoId);
		}
	}

	/// with no friend the delete button is off: a tap on it asks nothing
	[Fact]
	public void TheDeleteButtonTakesNoTapWithNoFriend()
	{
		using (GameRun game = new GameRun())
		{
			Friend friend = OpenFriends(game, new GetFriendResp { friendInfoList = new List<FriendInfo>(), rewardGoodsList = new List<RewardGoodsInfo>() });
			Assert.True(game.Shows("0/30"));
			// With an empty list the delete button takes no tap, so no confirmation dialog
			// appears.
			game.Tap(friend.m_delFriendBtn, "OnClick");
			Assert.Null(game.Find<DialogText>());
		}
	}

	/// rule: friends online come first, then the higher level
	[Fact]
	public void FriendComparerPutsOnlineFriendsFirstThenHigherLevels()
	{
		// The online friends d (level 8) and b (level 3) come first, with the higher level
		// leading, then the offline friends a (40) and c (12): dbac.
		List<FriendInfo> pals = new List<FriendInfo> { Pal(1, "a", 1, 40), Pal(2, "b", 1, 3, 1), Pal(3, "c", 1, 12), Pal(4, "d", 1, 8, 1) };
		pals.Sort(new FriendComparer());
		Assert.Equal("dbac", string.Concat(pals.Select(f => f.nickName)));
		// Two friends with the same online state and level compare as equal, whatever their
		// gender.
		Assert.Equal(0, new FriendComparer().Compare(Pal(5, "e", 1, 7), Pal(6, "f", 2, 7)));
	}

	/// the player of the host's data set, as a boy (1) or a girl (2)
	static void Gender(GameRun game, int gender)
	{
		// This merges only the gender into the host's LoginGameResp, so every other field of the
		// login answer stays as the host sends it.
		game.HostData("LoginGameResp", "{\"playerInfo\":{\"gender\":" + gender + "}}");
	}

	static RewardGoodsInfo Roses(int id, int num, int cost)
	{
		return new RewardGoodsInfo { rewardId = id, rewardNum = num, costDiamond = cost, goodsName = "玫瑰" };
	}

	static GoodsTradeInfo Trade(string id, int from, string name, int num)
	{
		// The cost in diamonds equals the rose count for every trade built here.
		return new GoodsTradeInfo { tradeId = id, srcPlayerId = from, nickName = name, goodsNum = num, goodsName = "玫瑰", costDiamond = num };
	}

	[Fact]
	public void RosesAskCollectRefuseAndIdolRankForAFemalePlayer()
	{
		using (GameRun game = new GameRun())
		{
			Gender(game, 2);
			Friend friend = OpenFriends(game, new GetFriendResp { friendInfoList = new List<FriendInfo> { Pal(8, "Bud", 1, 20, 1) },
				rewardGoodsList = new List<RewardGoodsInfo> { Roses(1, 9, 9) } });
			// Facing a male friend, a female player's rose rows ask for roses instead of giving
			// them.
			Assert.True(game.Shows("向他索要玫瑰") && game.Shows("今日你向他领取玫瑰："));

			game.Tap(friend.m_exchangeRoseGroup.m_MenuGroup[0].transform, "OnClick");
			Until(game, () => game.Shows("已向他发送索要请求！"));
			GoodsTradeReq ask = game.Sent<GoodsTradeReq>().Single();
			// An ask goes to Bud (8) with tradeType 3 and reward row 1, and carries no trade id.
			Assert.Equal((8, 3, 1, ""), (ask.dsPlayerInfoId, (int)ask.tradeType, ask.rewardId, ask.tradeId));

			// The rows keep this order: t2 Ash 5, then t1 Bud 9, then t4 Ash 4.
			game.Answer(new GoodsTradeInfoResp { goodsTradeInfoList = new List<GoodsTradeInfo> { Trade("t2", 9, "Ash", 5), Trade("t1", 8, "Bud", 9), Trade("t4", 9, "Ash", 4) } });
			game.Tap(friend.m_goodsTradeInfoBtnTip, "OnClick");
			ExchangeRoseDetail detail = friend.m_exchangeRoseInfo.GetComponent<ExchangeRoseDetail>();
			Until(game, () => detail.gameObject.activeSelf);
			Assert.True(game.Shows("领  取") && game.Shows("Ash[-][FFFFFF] 向你赠送 [-][00FE06]5"));
			// Row 1 is t1 from Bud, so the roses collected today from Bud become 9.
			game.Tap(detail.m_group.m_MenuGroup[1].transform, "OnClick");
			Until(game, () => game.Shows("您已成功领取玫瑰！"));
			Assert.Equal("9", friend.m_friendDetail.GetComponent<FriendDetail>().m_exchangeRoseNum.text);
			// the next row takes the collected one's place, selected (点击领取): a tap on it collects it
			Assert.Equal(1, detail.m_group.GetSelectItem());
			Assert.Equal("[7EFD00]点击领取[-]", detail.m_group.m_MenuGroup[1].GetComponent<ExchangeRoseDetailItem>().m_tip.text);
			// After t1 leaves, t4 takes row 1 and this tap collects it, which gives the t1 then t4
			// order of the collect requests.
			game.Tap(detail.m_group.m_MenuGroup[1].transform, "OnClick");
			Until(game, () => game.Sent<GetGoodsTradeInfoReq>().Count == 2 && !Waiting.IsInWaiting());
			Assert.Equal(new[] { "t1", "t4" }, game.Sent<GetGoodsTradeInfoReq>().Select(r => r.tradeId));
			// Refuse-all sends only what is left, which is t2.
			game.Tap(detail, "OnRefuseRose");
			Until(game, () => game.Shows("全部拒绝成功！"));
			Assert.Equal("t2", game.Sent<BatchRefusedTradeGoodsReq>().Single().tradeIdList.Single().m_str);

			game.Data("GoodsTradeNotify", """{ "goodsTradeInfo": [ { "tradeId": "t3", "srcPlayerId": 9, "nickName": "Ash", "goodsNum": 3, "goodsName": "玫瑰", "costDiamond": 3 } ] }""");
			game.Server.Push("GoodsTradeNotify");
			Until(game, () => game.Shows("向你赠送 [-][00FE06]3"));
			// Collect-all sends only t3, the trade just pushed.
			game.Tap(detail, "OnExchangeAllRose");
			Until(game, () => game.Shows("您索要的玫瑰已领取完毕！"));
			Assert.Equal("t3", game.Sent<BatchRecviceTradeGoodsReq>().Single().tradeIdList.Single().m_str);
			// Nothing is left to collect, so a message shows and no second batch request goes out.
			game.Tap(detail, "OnExchangeAllRose");
			Assert.True(game.Shows("当前没有可以领取的玫瑰！"));
			game.Tap(detail, "OnExitClicked");
			// Leaving the trade list clears its new-request icon.
			Assert.False(friend.m_goodsTradeInfoBtnTip.UI_NewRequestIcon.gameObject.activeSelf);

			game.Answer(new GoodsTradeRankInfoResp { thisWeekList = new List<GoodsTradeRankInfo> { new GoodsTradeRankInfo { nickName = "Bud", tradeNum = 99 } } });
			game.Tap(friend, "OnBoyIdol");
			Until(game, () => game.Shows("[00FE1E]送出玫瑰：99[-]"));
			Assert.True(game.Shows("男神榜") && game.Shows("♂  Bud"));
			// The boy idol list is asked for with rankType 1.
			Assert.Equal(1, game.Sent<GoodsTradeRankInfoReq>().Single().rankType);
		}
	}

	/// rule: a gift of more roses than the free ones left costs (costDiamond - free roses) diamonds, after a second
	/// confirmation, and asks to recharge when the player has fewer diamonds (350 here)
	[Fact]
	public void RoseGiftCostsDiamondsOnceTheFreeRosesRunOut()
	{
		using (GameRun game = new GameRun())
		{
			Gender(game, 1);
			Friend friend = OpenFriends(game, new GetFriendResp { freeNum = 5, friendInfoList = new List<FriendInfo> { Pal(7, "Lily", 2, 9), Pal(6, "Oak", 1, 3) },
				rewardGoodsList = new List<RewardGoodsInfo> { Roses(1, 9, 9), Roses(2, 999, 999), Roses(3, 3, 3) } });
			// Each gift taps one rose row, expects the confirmation and accepts it with the first
			// button.
			Action<int> give = i =>
			{
				game.Tap(friend.m_exchangeRoseGroup.m_MenuGroup[i].transform, "OnClick");
				Assert.True(game.Shows("确定赠送玫瑰？"));
				game.TapDialog();
				game.Frames(1);
			};
			// Row 2 gives 3 roses, which the 5 free roses cover, so no diamond cost is asked. The
			// answer leaves 2 free roses and 30 gold.
			give(2);
			game.Answer(new GoodsTradeResp { goodsFreeNum = 2, rewardNB = 30 });
			Until(game, () => game.Shows("您获得30金币"));
			Assert.True(game.Shows("今日剩余免费赠送朵数量  2") && game.Shows("今日你向她赠送玫瑰："));
			Assert.Equal("3", friend.m_friendDetail.GetComponent<FriendDetail>().m_exchangeRoseNum.text);
			// the row given from takes a second tap: its dialog again, cancelled
			game.Tap(friend.m_exchangeRoseGroup.m_MenuGroup[2].transform, "OnClick");
			Assert.True(game.Shows("确定赠送玫瑰？"));
			game.TapDialog(true);
			game.Frames(1);

			give(0);
			// Row 0 gives 9 roses, but only 2 are free, so the cost is 9 - 2 = 7 diamonds after a
			// second confirmation.
			Assert.True(game.Shows("您的免费赠送朵数不足，将花费7钻石支付剩余的玫瑰"));
			game.TapDialog();
			Until(game, () => game.Sent<GoodsTradeReq>().Count == 2);
			// Both gifts go to Lily (7) with tradeType 1, first from reward row 3 and then from
			// row 1.
			Assert.Equal(new[] { (7, 1, 3), (7, 1, 1) }, game.Sent<GoodsTradeReq>().Select(r => (r.dsPlayerInfoId, (int)r.tradeType, r.rewardId)));

			game.Frames(5);
			// No answer was queued for the second gift, so 2 free roses still count: 999 - 2 = 997
			// diamonds, more than the player has.
			give(1);
			Assert.True(game.Shows("将花费997钻石"));
			game.TapDialog();
			game.Frames(1);
			Assert.True(game.Shows(StringInfo.getString(StringInfo.STR_DIAMOND_NOT_ENOUGH)));
			game.Frames(20);
			// The shortfall message replaces a third request.
			Assert.Equal(2, game.Sent<GoodsTradeReq>().Count);
			// a boy friend chosen, the rose rows are off: a tap on one reaches nothing
			game.Tap(friend.m_friendListGroup.m_MenuGroup[1].transform, "OnClick");
			game.Tap(friend.m_exchangeRoseGroup.m_MenuGroup[2].transform, "OnClick");
			Assert.False(game.Shows("确定赠送玫瑰？"));
		}
	}

	/// the rank building of the main menu, then one of RankEntry's lists
	static Rank OpenRank(GameRun game, string list)
	{
		Assert.True(game.EnterMainMenu());
		Until(game, () => !Waiting.IsInWaiting());
		game.TouchBuilding("rank");
		Until(game, () => game.Find<RankEntry>() != null);
		game.Frames(1);
		// The RankEntry's own object goes along as the tap's argument, as the list methods take
		// it.
		game.Tap(game.Find<RankEntry>(), list, game.Find<RankEntry>().gameObject);
		return game.Find<Rank>();
	}

	static PlayerRankListInfo Player(string name, short level)
	{
		return new PlayerRankListInfo { nickName = name, playerLevel = level, playerGender = 1 };
	}

	[Fact]
	public void RankListsShowThePowerListAndSayWhenAListIsEmpty()
	{
		using (GameRun game = new GameRun())
		{
			// Page sizes and ranks are taken from this answer, and the player's own rank is 2.
			game.Answer(new GetCombatPowerDarenListResp { totalPage = 1, myRank = 2, rankAdvanceList = new List<SimpleInt> { new SimpleInt { m_i = 1 }, new SimpleInt() },
				combatPowerDarenList = new List<CombatPowerDarenInfo> {
					new CombatPowerDarenInfo { rank = 1, nickName = "Ash", plantId = 1001, plantName = "Sunny", plantLevel = 30, fightingCapacity = 9000 },
					new CombatPowerDarenInfo { rank = 2, nickName = "Sunny", plantId = 1002, plantName = "Pea", plantLevel = 12, fightingCapacity = 820 } } });
			Rank rank = OpenRank(game, "OnPowerClicked");
			Until(game, () => game.Shows("9000"));
			Assert.True(game.Shows("宠物战力榜") && game.Shows("820") && game.Shows("[0000ff]Sunny[-]") && game.Shows("[ffff00]主人[-]  Ash"));
			Assert.Equal("2", rank.myRankNum.text);
			GetCombatPowerDarenListReq sent = game.Sent<GetCombatPowerDarenListReq>().Single();
			// The first page is page 0, asked for in pages of 20.
			Assert.Equal((0, 20), (sent.pageNo, sent.pageSize));
			// the second row tapped: its plant and owner in the detail
			game.Tap(rank.rankListManager.gridView.GetComponentInChildren<ManagePowerRankCell>().transform, "OnClick");
			Assert.True(game.Shows("[ffff00]主人[-]  Sunny") && !game.Shows("主人[-]  Ash"));

			game.Tap(rank, "OnExitClicked", rank.gameObject);
			game.Frames(1);
			// No hero answer is queued for this list; the test expects the no-rank text and a
			// hidden list panel.
			game.Tap(game.Find<RankEntry>(), "OnHeroClicked", game.Find<RankEntry>().gameObject);
			Until(game, () => game.Shows(StringInfo.getString(StringInfo.STR_NO_RANK_INFO)));
			Assert.Single(game.Sent<GetHeroesListReq>());
			Assert.False(game.Find<Rank>().rankListPanel_view.gameObject.activeSelf);
		}
	}

	static GetPlayerLevelListResp LevelPage(byte totalPage, params string[] names)
	{
		// Ranks run from 1 in the order of the names, and every entry is level 50.
		return new GetPlayerLevelListResp { totalPage = totalPage, myRank = 3,
			playerLevelList = names.Select((n, i) => new PlayerLevelListInfo { rank = (short)(i + 1), playerRankListInfo = Player(n, 50) }).ToList() };
	}

	/// rule: pages count from 0; "load more" asks for the next page, stays while pages are left and goes with the last
	/// page; an empty page after the first says there is no more
	[Fact]
	public void RankPagesLoadMoreUntilTheLastPage()
	{
		using (GameRun game = new GameRun())
		{
			// Three answers are queued for three page requests, and the last one is empty.
			game.Answer(LevelPage(3, "Ash", "Bud"));
			game.Answer(LevelPage(3, "Cy"));
			game.Answer(LevelPage(3));
			Rank rank = OpenRank(game, "OnLevelClicked");
			Until(game, () => game.Shows("Bud"));
			Assert.True(game.Shows("等级飞升榜") && game.Shows("LV.50") && game.Shows(StringInfo.getString(StringInfo.STR_LOADMORE)));
			game.Tap(rank.rankListManager.loadMore.transform, "OnClick");
			Until(game, () => game.Shows("Cy"));
			// After page 1 a page is still left, so the load-more row stays.
			Assert.True(rank.rankListManager.loadMore != null);
			game.Tap(rank.rankListManager.gridView.GetComponentsInChildren<ManageLevelRankCell>()[1].transform, "OnClick");
			Assert.Equal("Cy", rank.rankListManager.detailManager.playerName.text);
			game.Tap(rank.rankListManager.loadMore.transform, "OnClick");
			Until(game, () => game.Shows(StringInfo.getString(StringInfo.STR_NO_MORE_INFO)));
			game.Frames(1);
			// The empty page removes the load-more row, which then compares equal to null through
			// Unity's object equality.
			Assert.True(rank.rankListManager.loadMore == null);
			Assert.False(game.Shows(StringInfo.getString(StringInfo.STR_LOADMORE)));
			Assert.Equal(new[] { 0, 1, 2 }, game.Sent<GetPlayerLevelListReq>().Select(r => (int)r.pageNo));

			game.Tap(rank, "OnExitClicked", rank.gameObject);
			// With totalPage 1 the reopened list has no further page, so it should get no
			// load-more row.
			game.Answer(LevelPage(1, "Ash"));
			game.Tap(game.Find<RankEntry>(), "OnLevelClicked", game.Find<RankEntry>().gameObject);
			Until(game, () => game.Sent<GetPlayerLevelListReq>().Count == 4 && !Waiting.IsInWaiting());
			game.Frames(1);
			Assert.True(game.Find<Rank>().rankListManager.loadMore == null);
		}
	}

	/// the main menu, once its start-up requests are answered
	static MainMenu Menu(GameRun game)
	{
		Assert.True(game.EnterMainMenu());
		Until(game, () => !Waiting.IsInWaiting());
		return game.Find<MainMenu>();
	}

	static VipInfo Vip(short level, byte taken = 0)
	{
		return new VipInfo { vipLevel = level, vipDesc = "perks " + level, packageDesc = "gift " + level, isReceive = taken };
	}

	[Fact]
	public void VipGiftsTakenUpToThePlayersLevel()
	{
		using (GameRun game = new GameRun())
		{
			MainMenu menu = Menu(game);
			// This answer sets the player to VIP 2 with 150 of the 500 diamonds needed.
			game.Answer(new GetVIPInfoResp { playerVIPInfo = new PlayerVIPInfo { vipLevel = 2, forever = 1, currentDiamondAmount = 150, requireDiamondAmount = 500, currentDiamondAmountTotal = 600 },
				vipInfoList = new List<VipInfo> { Vip(1, 1), Vip(2), Vip(3), Vip(4) } });
			game.Tap(menu, "onVIPIconClicked", menu.gameObject);
			VIP vip = game.Find<VIP>();
			Until(game, () => game.Shows("150/500"));
			Assert.True(game.Shows("[ffff00]VIP2[-]级礼包：") && game.Shows("gift 4") && game.Shows("永久") && game.Shows("350"));
			Assert.Equal(2, UserData.GetInstance().GetPlayerInfo().vipLevel);
			VIPInfoItem[] items = vip.DragGrid.GetComponentsInChildren<VIPInfoItem>();
			// VIP 1's gift is already taken (isReceive 1), so its button is off.
			Assert.False(items[0].takeBtn.isEnabled);

			game.Tap(items[1].takeBtn, "OnClick");
			Until(game, () => game.Shows("领取成功"));
			// The VIP 2 gift is claimed with its own level, and its button then turns off.
			Assert.Equal(2, game.Sent<ReceiveVipPrizeReq>().Single().vipLevel);
			Assert.False(items[1].takeBtn.isEnabled);
			// VIP 3 is above the player's level, so only the recharge hint shows and no second
			// claim goes out.
			game.Tap(items[2].takeBtn, "OnClick");
			Assert.True(game.Shows("你需再充值[00ff00]【400钻石】[-]就可以领取该礼包"));
			game.Frames(5);
			Assert.Single(game.Sent<ReceiveVipPrizeReq>());
		}
	}

	/// a test's own pay service: the desktop helper's answers, but the order is paid
	public class PaidHelper : DispatchProxy
	{
		public object Desktop;
		public JR_NativeRechargeParm Order;

		/// <summary>
		/// Each call is forwarded to the wrapped desktop helper. recharge also records its order,
		/// and getRechargeStatus answers 66 instead.
		/// </summary>
		protected override object Invoke(MethodInfo method, object[] args)
		{
			if (method.Name == "recharge") Order = (JR_NativeRechargeParm)args[0];
			return method.Name == "getRechargeStatus" ? 66 : method.Invoke(Desktop, args);
		}
	}

	[Fact]
	public void RechargeOrdersAProductAndTheDesktopPayServiceLeavesItUnpaid()
	{
		using (GameRun game = new GameRun())
		{
			MainMenu menu = Menu(game);
			game.Answer(new GetChannelChargeListResp { chargeList = new List<ChannelChargeInfo> {
				new ChannelChargeInfo { moneyRMB = 6, diamond = 60, discount = 10, Reserved1 = "p6" }, new ChannelChargeInfo { moneyRMB = 30, diamond = 330, discount = 9, Reserved1 = "p30" } } });
			game.Tap(menu.m_chargeButton.transform, "OnClick");
			ChargeScene charge = game.Find<ChargeScene>();
			Until(game, () => game.Shows("330"));
			// The cell for 30 yuan shows its 330 diamonds and its price label.
			Assert.True(game.Shows("[FDE205]￥30[-]") && game.Shows("350"));
			Assert.Equal("desktop", game.Sent<GetChannelChargeListReq>().Single().channelId);
			ManageChargeCell[] cells = charge.chargeGrid.GetComponentsInChildren<ManageChargeCell>();

			game.Answer(new GetRechargeOrderIdResp { orderId = "o1", sign = "s1" });
			game.Tap(cells[1], "OnClick");
			// The desktop pay service leaves the order unpaid, so the failure message shows and
			// the waiting indicator ends.
			Until(game, () => game.Shows(StringInfo.getString(StringInfo.STR_CHARGE_FAILED)));
			Assert.Equal(30, game.Sent<GetRechargeOrderIdReq>().Single().requestAmount);
			Assert.False(Waiting.IsInWaiting());

			// The helper is swapped through its private field on the singleton, and the proxy
			// keeps the old helper as Desktop for every other call.
			FieldInfo helper = typeof(JR_NativeHelper).GetField("m_Helper", BindingFlags.NonPublic | BindingFlags.Instance);
			JR_IHelper paid = DispatchProxy.Create<JR_IHelper, PaidHelper>();
			((PaidHelper)paid).Desktop = helper.GetValue(JR_NativeHelper.getInstance());
			helper.SetValue(JR_NativeHelper.getInstance(), paid);
			game.Answer(new GetRechargeOrderIdResp { orderId = "o2", sign = "s2" });
			game.Tap(cells[0], "OnClick");
			Until(game, () => game.Shows(StringInfo.getString(StringInfo.STR_CHARGE_REQ_SUC)));
			JR_NativeRechargeParm order = ((PaidHelper)paid).Order;
			// The order carries the server's id and sign, a name built from 60 diamonds, an amount
			// of 6 yuan times 100, and Reserved1 as the product id.
			Assert.Equal(("o2", "60个钻石", 600, "s2", "p6"), (order.appOrderId, order.productName, order.rechargeAmount, order.Sign, order.customParms["appProductId"]));
		}
	}
}
