// Main menu, continue-login and novice awards, mail, announcements, scroll messages, trumpet, chat.
using System;
using System.Collections.Generic;
using System.Linq;
using TaltaNex.Network;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Unity's overloaded equality makes a destroyed component compare equal to null, so Active
	/// gives false for both missing and destroyed components. A component whose own object is
	/// enabled still counts as hidden when any parent is inactive.
	/// </summary>
	static bool Active(Component c) { return c != null && c.gameObject.activeInHierarchy; }

	[Fact]
	public void MainMenuShowsTheStatusBarAndItsTimersRefreshTheRedDots()
	{
		using (GameRun game = new GameRun())
		{
			// Queued answers are handed out in order to the matching requests. This refused boss
			// answer is why the test later expects its message on screen and the boss building to
			// stay hidden.
			game.Answer(new GetDailyWorldBossResp { errorCode = 7, errorMessage = "The boss sleeps" });
			// The single entry's num of 55 is the value that the last assertion reads back as the
			// player's physical stamina, after the stamina timer has fetched it.
			game.Data("TimingOperateResp", """{ "timingOperInfoList": [ { "OperType": 1, "num": 55 } ] }""");
			game.Tap(game.OpenServerChoice().UI_UserInfo, "OnClick");
			// through the loading screen: the menu's Start has hidden its settings panel before the next tap
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "MainMenuScene"));
			MainMenu menu = game.Find<MainMenu>();
			// The mail button sits in the settings panel that Start has just hidden, so the
			// assertion expects Tap to report that nothing took the tap.
			Assert.False(game.Tap(menu.UI_MailBtn, "OnClick"));
			game.Frames(2);
			Assert.True(game.RunUntil(() => game.Shows("The boss sleeps")));
			// no boss due: the world boss building stays hidden
			Assert.Null(GameObject.Find("3DButton/worldboss"));
			// These are the nickname, diamonds and physical over maxphysical from the login data.
			// That data has the same shape as the LoginGameResp that the scroll-message test gives
			// explicitly.
			Assert.True(game.Shows("Sunny") && game.Shows("350") && game.Shows("48/60"));
			// no novice award left: its button is hidden; the mail and notice buttons wait in the settings panel
			Assert.True(GameObject.Find("MainMenu/m_noviceAwardButton") == null && GameObject.Find("MainMenu/m_systemPanel/UI_MailBtn") == null);
			// Before any timer task has run, the settings button carries no red dot.
			Assert.False(Active(menu.UI_SystemSetting.UI_NewRequestIcon));
			game.Tap(menu.UI_SystemSetting, "OnClick");
			Assert.True(Active(menu.m_systemPanel) && !Active(menu.UI_MailBtn.UI_NewMailIcon));
			// The handler takes the tapped GameObject as its argument, so the menu's own object is
			// passed.
			game.Tap(menu, "OnHideSystemSettingPanel", menu.gameObject);
			Assert.False(Active(menu.m_systemPanel));

			// the timer tasks added at the game's entry: stamina, mail and notices, scroll messages
			Assert.True(game.RunUntil(() => game.Sent<GetMailListReq>().Count > 0 && game.Sent<PullScrollMsgReq>().Count > 0
				&& game.Sent<GetNewEditionAnnouncementReq>().Count > 0 && game.Sent<TimingOperateReq>().Count > 1));
			// The extra frames let the timers' answers reach the red-dot icons before they are
			// checked.
			game.Frames(5);
			Assert.True(Active(menu.UI_SystemSetting.UI_NewRequestIcon));
			game.Tap(menu.UI_SystemSetting, "OnClick");
			Assert.True(Active(menu.UI_MailBtn.UI_NewMailIcon));
			Assert.Equal(55, UserData.GetInstance().GetPlayerInfo().physical);
		}
	}

	/// <summary>
	/// The three days carry states 3, 2 and 1. The novice layer treats the day with state 2 (day 2)
	/// as the current day; the next test asserts this with currentDayNo 2.
	/// </summary>
	const string Novice = """
		{ "awardDesc": "Log in seven days", "awardList": [
		{ "currentDay": 1, "awardGetState": 3, "goodsType": 1, "goodsName": "Gold", "goodsNum": 500, "goodsBigIcon": 1 },
		{ "currentDay": 2, "awardGetState": 2, "goodsType": 1, "goodsName": "Seed bag", "goodsNum": 2, "goodsBigIcon": 2 },
		{ "currentDay": 3, "awardGetState": 1, "goodsType": 1, "goodsName": "Diamonds", "goodsNum": 20, "goodsBigIcon": 3 } ] }
		""";

	// the whole week as the server sends it: days 4 to 6 to come, a plant on day 7
	static readonly string Week = Novice.Replace(" ] }", """
		,
		{ "currentDay": 4, "awardGetState": 1, "goodsType": 1, "goodsName": "Potion", "goodsNum": 1, "goodsBigIcon": 4 },
		{ "currentDay": 5, "awardGetState": 1, "goodsType": 1, "goodsName": "Gold", "goodsNum": 800, "goodsBigIcon": 1 },
		{ "currentDay": 6, "awardGetState": 1, "goodsType": 1, "goodsName": "Diamonds", "goodsNum": 30, "goodsBigIcon": 3 },
		{ "currentDay": 7, "awardGetState": 1, "goodsType": 3, "goodsName": "Sunflower", "goodsNum": 1, "goodsRefValue": 1001 } ] }
		""");

	/// <summary>
	/// This builds a balance list with one entry of balanceType 2. The tests read that entry back
	/// as the player's diamonds, so Diamonds(370) leads to diamond == 370.
	/// </summary>
	static List<BalanceInfo> Diamonds(uint n) { return new List<BalanceInfo> { new BalanceInfo { balanceType = 2, balance = n } }; }

	[Fact]
	public void ContinueLoginAwardIsClaimedThenTheNoviceAwardPopsUp()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("GetPlayerGameInitialAddInfoResp", Novice);
			game.Data("GetContinueLoginResp", """
				{ "enableAward": 1, "loginDays": 2, "awardPrize": [
				{ "days": 1, "prizeInfo": { "prizeName": "Gold x", "prizeNum": 1000 } }, { "days": 2, "prizeInfo": { "prizeName": "Diamonds x", "prizeNum": 20 } } ] }
				""");
			// The first claim tap gets this refusal and the second gets the answer below. The
			// order of the two Answer calls fixes which tap succeeds.
			game.Answer(new GetContinueLoginAwardResp { errorCode = 3, errorMessage = "Taken today" });
			game.Answer(new GetContinueLoginAwardResp { balanceInfo = Diamonds(370) });
			Assert.True(game.EnterMainMenu());
			ContinueLoginLayer layer = game.Find<ContinueLoginLayer>();
			Assert.True(game.RunUntil(() => game.Shows("Diamonds x20")));
			// The loginDays of 2 from the data is shown as the login day count.
			Assert.Equal("2", layer.mContinueLoginInfo.m_loginDays.text);
			Assert.True(game.Shows("Gold x1000"));
			// Only today's node shows its get button. Single both finds that node and checks that
			// exactly one node has the button.
			ContinueLoginItem[] days = UnityEngine.Object.FindObjectsOfType(typeof(ContinueLoginItem)).Cast<ContinueLoginItem>().ToArray();
			ContinueLoginItem today = days.Single(i => i.m_goGetAwardButton.gameObject.activeSelf);

			// another day's node lost its collider: it takes no tap
			game.Tap(days.Single(i => i != today), "OnClick");
			// No request is pending, so the tap on the other node sent nothing.
			Assert.False(Waiting.IsInWaiting());
			game.Tap(today, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Taken today")));
			// After the refusal, the continue-login layer stays open and the novice layer has not
			// appeared yet.
			Assert.True(layer != null && game.Find<NoviceAwardLayer>() == null);
			game.Tap(today, "OnClick");
			Assert.True(game.RunUntil(() => game.Find<NoviceAwardLayer>() != null));
			game.Frames(1);
			// Exactly two claim requests were sent: the refused one and the one that succeeded.
			Assert.Equal(2, game.Sent<GetContinueLoginAwardReq>().Count);
			// The layer comparing equal to null means Unity destroyed it once the claim succeeded.
			Assert.True(layer == null && game.Shows(StringInfo.STR_GET_AWARD_SUC) && game.Shows("Log in seven days"));
			// Novice lists three days, so the fourth slot, at index 3, stays hidden.
			Assert.False(game.Find<NoviceAwardLayer>().m_awardItemObj[3].activeSelf);
			Assert.Equal(370u, UserData.GetInstance().GetPlayerInfo().diamond);
		}
	}

	[Fact]
	public void NoviceAwardOfTheDayIsTakenFromTheMainMenu()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("GetPlayerGameInitialAddInfoResp", Week);
			// The first get tap on day 2 meets this refusal and the second tap gets the diamond
			// balance. Both requests name day 2.
			game.Answer(new AwardNoviceSevenDayPrizeResp { errorCode = 9, errorMessage = "Come back tomorrow" });
			game.Answer(new AwardNoviceSevenDayPrizeResp { balanceInfoList = Diamonds(400) });
			Assert.True(game.EnterMainMenu());
			// The novice layer pops up by itself on entering the menu because an award is due. The
			// menu's novice button is shown as well.
			Assert.True(game.RunUntil(() => game.Find<NoviceAwardLayer>() != null));
			MainMenu menu = game.Find<MainMenu>();
			Assert.True(menu.m_noviceAwardButton.activeSelf);
			// The layer is closed and then reopened from the menu button, so the button's own path
			// is what gets tested.
			game.Tap(game.Find<NoviceAwardLayer>(), "OnExit");
			game.Frames(1);
			game.Tap(menu.m_noviceAwardButton.transform, "OnClick");
			game.Frames(1);
			NoviceAwardLayer layer = game.Find<NoviceAwardLayer>();
			Assert.Equal(2, layer.currentDayNo);
			// Index 6 is day 7, whose goodsType 3 entry shows a model in place of an icon.
			NoviceAwardItem plant = layer.m_awardItemObj[6].GetComponent<NoviceAwardItem>();
			Assert.True(plant.gameObject.activeInHierarchy && plant.m_manageModel.gameObject.activeInHierarchy && game.Shows("Sunflower"));
			// a day's icon shows its award's detail; the plant of day 7 shows its model, not the icon
			game.Tap(layer.m_awardItemObj[1].GetComponent<NoviceAwardItem>().m_icon, "OnClick");
			Assert.True(layer.m_detail.gameObject.activeSelf && layer.m_detail.m_goodsName.text == "Seed bag");
			game.Tap(plant.m_icon, "OnClick");
			// Tapping the plant's icon leaves the detail panel unchanged. It still names the day-2
			// award.
			Assert.Equal("Seed bag", layer.m_detail.m_goodsName.text);

			// the get button of a day to come is off; that of the day due claims it
			UIButton[] get = layer.m_awardItemObj.Select(o => o.GetComponent<NoviceAwardItem>().m_stateButton).ToArray();
			// Day 3 is still to come, so its button is off and the tap sends nothing.
			game.Tap(get[2], "OnClick");
			Assert.False(Waiting.IsInWaiting());
			game.Tap(get[1], "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Come back tomorrow")));
			game.Tap(get[1], "OnClick");
			// A DialogIcon appearing marks the successful claim.
			Assert.True(game.RunUntil(() => game.Find<DialogIcon>() != null));
			Assert.Equal(new[] { 2, 2 }, game.Sent<AwardNoviceSevenDayPrizeReq>().Select(r => (int)r.awardDay));
			// After the successful claim, the stored state of day 2, at index 1, is expected to be
			// 1, and its button is disabled.
			Assert.Equal(1, NoviceAwardData.getInstance().AwardList[1].awardGetState);
			Assert.False(layer.m_awardItemObj[1].GetComponent<NoviceAwardItem>().m_stateButton.isEnabled);
			Assert.Equal(400u, UserData.GetInstance().GetPlayerInfo().diamond);
			Assert.True(game.Shows("Seed bag"));
		}
	}

	/// <summary>
	/// sendTime is built by appending the id to a fixed prefix. Ids above 9 therefore give a longer
	/// string than single-digit ids.
	/// </summary>
	static MailInfo Mail(int id, string title) { return new MailInfo { mailId = id, title = title, nickname = "System", content = title + " text", sendTime = "2026-01-0" + id }; }

	[Fact]
	public void MailArrivesIsReadAndDeleted()
	{
		using (GameRun game = new GameRun())
		{
			// the server names module 105 (mail) as changed: the helper fetches the list, refused; then the timer's fetch brings three
			game.Data("GetContinueLoginResp", """{ "updateModuleInfo": "105" }""");
			// This refusal answers the fetch triggered by the changed module. The full list of
			// three answers the mail timer's fetch that follows.
			game.Answer(new GetMailListResp { errorCode = 5, errorMessage = "busy" });
			game.Answer(new GetMailListResp { mailList = new List<MailInfo> { Mail(1, "Welcome"), Mail(2, "Gift"), Mail(3, "Match") } });
			Assert.True(game.EnterMainMenu());
			MainMenu menu = game.Find<MainMenu>();
			// The refused fetch leaves the mail store in REFRESH_FAILED. The test waits for that
			// state before checking that no mail icon is lit yet.
			Assert.True(game.RunUntil(() => MailData.GetInstance().GetDataStat() == DataConfig.DATA_STATE.REFRESH_FAILED));
			game.Tap(menu.UI_SystemSetting, "OnClick");
			Assert.False(Active(menu.UI_MailBtn.UI_NewMailIcon));
			Assert.True(game.RunUntil(() => Active(menu.UI_MailBtn.UI_NewMailIcon)));
			// Every mail request carries the logged-in player's id, 10001.
			Assert.All(game.Sent<GetMailListReq>(), r => Assert.Equal(10001, r.id));

			game.Tap(menu.UI_MailBtn, "OnClick");
			game.Frames(1);
			UIMailLayer layer = game.Find<UIMailLayer>();
			// Three mails arrive and the layer opens on the newest, which is then read. That
			// leaves an unread count of 2.
			Assert.Equal(StringInfo.STR_MAIL_UNREAD_NUM_1 + "2" + StringInfo.STR_MAIL_UNREAD_NUM_2, layer.m_mailInfo.m_unReadMailNum.text);
			Assert.Equal("Match text", layer.m_mailInfo.m_detailInfo.m_content.text);
			UIMailItem[] items = layer.m_grid.GetComponentsInChildren<UIMailItem>();
			// The list runs by id, newest first: ids 3, 2, 1.
			Assert.Equal(new[] { "Match", "Gift", "Welcome" }, items.Select(i => i.m_title.text));
			game.Tap(items[2], "OnClick");
			Assert.Equal("Welcome text", layer.m_mailInfo.m_detailInfo.m_content.text);
			Assert.Equal("Mail_Read", items[2].m_mailFlag.spriteName);
			// Two of the three mails have now been read, so one stays unread for player 10001.
			Assert.Equal(1, PersistenceUserData.GetInstance().GetUnreadMailCount(10001));

			// Deleting the middle mail opens a two-button dialog, and its left button confirms the
			// deletion.
			game.Tap(items[1].m_delMessageTarget, "OnClick");
			game.Frames(1);
			game.Tap(layer.m_dialog.UI_TwoBtn_Left, "OnClick");
			game.Frames(1);
			Assert.Equal(new[] { "Match", "Welcome" }, PersistenceUserData.GetInstance().GetMailListByPlayerId(10001).Select(m => m.title));
			Assert.Equal(2, layer.m_grid.transform.childCount);
			// The deleted mail was the last unread one, so the mail button's dot goes out.
			Assert.False(Active(menu.UI_MailBtn.UI_NewMailIcon));
		}
	}

	/// <summary>
	/// The popup byte sets whether a notice still asks to be shown. A notice with a popup of 1 is
	/// what makes IsNeedTip true later.
	/// </summary>
	static Announcement Notice(int id, string content, byte popup) { return new Announcement { id = id, timeShow = "5.1-5.7", content = content, popup = popup }; }

	[Fact]
	public void AnnouncementsArriveAndTheirLayerShowsTabsAndBanners()
	{
		using (GameRun game = new GameRun())
		{
			// Module 106 is the announcements here, just as 105 was the mail above. This makes the
			// helper fetch notices at entry, and the refusal below answers that fetch.
			game.Data("GetContinueLoginResp", """{ "updateModuleInfo": "106" }""");
			game.Answer(new GetNewEditionAnnouncementResp { errorCode = 5, errorMessage = "busy" });
			game.Answer(new GetNewEditionAnnouncementResp {
				announcementBannerList = new List<AnnouncementBanner> { new AnnouncementBanner { bannerId = 1 }, new AnnouncementBanner { bannerId = 2 } },
				activeAnnouncementList = new List<Announcement> { Notice(11, "Double gold this week", 0) },
				updateAnnouncementList = new List<Announcement> { Notice(21, "Version 1.2: gems", 1) } });
			Assert.True(game.EnterMainMenu());
			MainMenu menu = game.Find<MainMenu>();
			Assert.True(game.RunUntil(() => AnnouncementData.getInstance().GetDataStat() == DataConfig.DATA_STATE.REFRESH_FAILED));
			game.Tap(menu.UI_SystemSetting, "OnClick");
			Assert.False(Active(menu.UI_AnnouncementBtn.UI_NewRequestIcon));
			Assert.True(game.RunUntil(() => Active(menu.UI_AnnouncementBtn.UI_NewRequestIcon)));
			// The update notice has a popup of 1, so a tip is still owed after the fetch.
			Assert.True(AnnouncementData.getInstance().IsNeedTip());

			game.Tap(menu.UI_AnnouncementBtn, "OnClick");
			game.Frames(1);
			AnnouncementLayer layer = game.Find<AnnouncementLayer>();
			// The layer opens on the active tab, so only the active notice and its timeShow are
			// visible.
			Assert.True(game.Shows("Double gold this week") && game.Shows("5.1-5.7") && !game.Shows("Version 1.2: gems"));
			Assert.Equal(2, layer.m_bannerObj.GetComponent<BannerLayer>().m_picGrid.transform.childCount);
			// Opening the layer clears the owed tip, but the update tab keeps its own flag until
			// that tab is opened.
			Assert.False(AnnouncementData.getInstance().IsNeedTip());
			Assert.True(Active(layer.m_updateFlag.UI_NewRequestIcon));
			// Index 1 of the layer's menu group is the update tab.
			game.Tap(layer.GetComponent<MenuGroup>().m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.Shows("Version 1.2: gems") && !game.Shows("Double gold this week"));
			// Viewing the update tab clears both its flag and the dot on the menu's announcement
			// button.
			Assert.False(Active(layer.m_updateFlag.UI_NewRequestIcon) || Active(menu.UI_AnnouncementBtn.UI_NewRequestIcon));
		}
	}

	/// <summary>
	/// The scrollMsgId is the text itself, so two messages with equal text share an id. Each
	/// message runs once.
	/// </summary>
	static ScrollMsgInfo Scroll(string tag, string text) { return new ScrollMsgInfo { scrollMsgId = text, scrollTagName = tag, scrollTimes = 1, scrollMsg = text }; }

	[Fact]
	public void ScrollMessagesRunAsAMarqueeAndStayInTheSystemHistory()
	{
		using (GameRun game = new GameRun())
		{
			// the zone's login names a 12 s scroll-message interval and a 5 s mail one
			game.Data("LoginGameResp", """
				{ "refreshIMSIntervalSecond": 5, "refreshScrollMsgIntervalSecond": 12, "refreshPhysicalIntervalSecond": 300,
				  "playerInfo": { "playerInfoId": 10001, "nickname": "Sunny", "level": 12, "diamond": 350, "physical": 48, "maxphysical": 60 } }
				""");
			// The list carried by this refused answer is dropped, and the test expects its text
			// never to be shown.
			game.Answer(new PullScrollMsgResp { errorCode = 5, errorMessage = "busy", scrollMsgList = new List<ScrollMsgInfo> { Scroll("Lost", "never shown") } });
			game.Answer(new PullScrollMsgResp { scrollMsgList = new List<ScrollMsgInfo> { Scroll("System", "Boss at 20:00"), Scroll("Rank", "Rose is first") } });
			Assert.True(game.EnterMainMenu());
			// each answer sets the game's clock to the server's time, which runs on: between the mail timer's answers the scroll timer keeps its pace
			Assert.True(game.RunUntil(() => game.Sent<PullScrollMsgReq>().Count == 2, 2500));
			// The marquee shows each message as its tag in brackets, followed by its text.
			Assert.True(game.RunUntil(() => game.Shows("[System]Boss at 20:00")));
			Assert.False(game.Shows("never shown"));
			// Only the two messages of the successful answer enter the history.
			Assert.Equal(2, ScrollMsgData.getInstance().getScrollMsgDataList().Count);

			game.Tap(game.Find<UIChatRoomJustShowLayer>().m_Expand.transform, "OnClick");
			game.Frames(1);
			// the system channel's page, one of the room's three
			game.Tap(game.Find<UIChatRoomLayer>().m_parent.m_MenuGroup[UIChatRoomLayer.CHAT_CHANNEL_SYSTEM].transform, "OnClick");
			game.Frames(1);
			// With the system page selected, the world panel is not present.
			Assert.Null(game.Find<UIWorldChatPanel>());
			Assert.Equal(2, game.Find<UISystemPanel>().m_table.transform.childCount);
			// Each history row starts with its receive time followed by the message text.
			Assert.True(game.Shows(ScrollMsgData.getInstance().getScrollMsgDataList()[1].recvTime + "Rose is first"));
			// the marquee runs on over the next screen
			game.Tap(game.Find<MainMenu>(), "onPetClicked", game.Find<MainMenu>().gameObject);
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "PlantScene" && game.Shows("[Rank]Rose is first"), 3000));
			// The new batches are queued only once the marquee layer is gone, so their order
			// starts from an empty queue.
			Assert.True(game.RunUntil(() => game.Find<ScrollMsgLayer>() == null, 3000));
			// six messages, then one more while they run: each runs once, in turn, and the new one follows them
			game.Answer(new PullScrollMsgResp { scrollMsgList = new List<ScrollMsgInfo> { Scroll("A", "one"), Scroll("A", "two"), Scroll("A", "three"), Scroll("A", "four"), Scroll("A", "five"), Scroll("A", "six") } });
			game.Answer(new PullScrollMsgResp { scrollMsgList = new List<ScrollMsgInfo> { Scroll("B", "seven") } });
			Assert.True(game.RunUntil(() => game.Shows("[A]three"), 3000));
			// The tight bound makes "four" follow "three" directly, without any rerun.
			Assert.True(game.RunUntil(() => game.Shows("[A]four"), 360));
			// The wait ends on "seven" or on "three" showing again. The next assertion requires
			// "seven", so the new message comes before any message runs a second time.
			Assert.True(game.RunUntil(() => game.Shows("[B]seven") || game.Shows("[A]three"), 3000));
			Assert.True(game.Shows("[B]seven"));
		}
	}

	/// <summary>
	/// Channel types 1, 2 and 3 map to ids 11, 12 and 13. The sent requests check these ids: 11 for
	/// world lines, 12 for private ones and 13 for shouts. The announcement text appears in the
	/// room with a system prefix.
	/// </summary>
	const string Channels = """
		{ "blocked": 0, "announcementList": [ { "m_str": "Be kind" } ], "channelInfoList": [
		  { "channelId": 11, "channelName": "World", "channelType": 1 }, { "channelId": 12, "channelName": "Private", "channelType": 2 },
		  { "channelId": 13, "channelName": "Shout", "channelType": 3 } ] }
		""";

	/// the main menu with the chat room entered, then the chat room opened from the chat strip
	static UIChatRoomLayer OpenChatRoom(GameRun game)
	{
		game.Data("EnterChatRoomResp", Channels);
		Assert.True(game.EnterMainMenu());
		// Type 3 mapping to 13 shows that the enter-room data has been stored, so the room can be
		// opened.
		Assert.True(game.RunUntil(() => ChatroomData.getInstance().getChannelIdByChannelType(3) == 13));
		game.Tap(game.Find<UIChatRoomJustShowLayer>().m_Expand.transform, "OnClick");
		game.Frames(1);
		return game.Find<UIChatRoomLayer>();
	}

	/// three seconds pass for the chat input limit (it counts real time)
	static void Later(int seconds = 4)
	{
		// Reflection reaches the singleton's private m_inputLimitInfo and then the dateTime field
		// of its type. GetField returns null for a missing name, so a rename fails here with a
		// NullReferenceException.
		object info = typeof(ChatRoomInputLimit).GetField("m_inputLimitInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ChatRoomInputLimit.getInstance());
		System.Reflection.FieldInfo time = info.GetType().GetField("dateTime");
		// Moving the recorded time back by the given seconds makes the limit see that time as
		// passed. The default of 4 clears the 3-second wait.
		time.SetValue(info, ((DateTime)time.GetValue(info)).AddSeconds(-seconds));
	}

	[Fact]
	public void TrumpetShoutCostsDiamondsAndShowsOnTheTrumpetStrip()
	{
		using (GameRun game = new GameRun())
		{
			UIChatRoomLayer room = OpenChatRoom(game);
			game.Tap(room, "OnTrumpet", room.gameObject);
			game.Frames(1);
			UITrumpetPanel panel = room.m_trumpetPanel.GetComponent<UITrumpetPanel>();
			// The description carries the shout's diamond price.
			Assert.Contains("钻石x10", panel.m_des.text);
			game.Tap(panel, "SendTrumpet", panel.gameObject);
			// Sending an empty input only shows the prompt and sends no request.
			Assert.True(game.Shows("请输入喊话内容"));

			game.Answer(new ChatResp { balanceInfoList = Diamonds(8) });
			// The typed text is 37 characters long, and the request carries only its first 25
			// characters, up to "cheap".
			game.Type(panel.m_input, "Selling sunflowers, cheap, today only");
			game.Tap(panel, "SendTrumpet", panel.gameObject);
			Assert.True(game.RunUntil(() => game.Shows("喊话成功。")));
			ChatReq sent = game.Sent<ChatReq>().Single();
			// A shout goes to channel 13, the type-3 channel, with the player's id.
			Assert.Equal((13, "Selling sunflowers, cheap", 10001), (sent.channelId, sent.chatMsg, sent.id));
			Assert.False(room.m_trumpetPanel.activeSelf);
			Assert.Contains("Selling sunflowers", game.Find<UITrumpetLayer>().m_content.text);
			Assert.Equal(8u, UserData.GetInstance().GetPlayerInfo().diamond);

			// 8 diamonds left: the shout asks for a recharge instead
			game.Tap(room, "OnTrumpet", room.gameObject);
			game.Type(panel.m_input, "Again");
			game.Tap(panel, "SendTrumpet", panel.gameObject);
			game.Frames(2);
			Assert.True(game.Shows(StringInfo.STR_DIAMOND_NOT_ENOUGH));
			Assert.Single(game.Sent<ChatReq>());
		}
	}

	[Fact]
	public void ChatSendsWorldAndPrivateLinesAndTakesTheServersNotifies()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("GetFriendResp", """{ "friendInfoList": [ { "playerInfoId": 77, "nickName": "Rose" } ] }""");
			UIChatRoomLayer room = OpenChatRoom(game);
			Assert.True(game.Shows("【系统公告】[-]Be kind"));
			UIWorldChatPanel world = room.GetComponentInChildren<UIWorldChatPanel>();
			game.Tap(world, "Send", world.gameObject);
			// An empty world line gets a prompt and sends no request.
			Assert.True(game.Shows("请输入需要发送的内容。"));

			// the answer to the line sent finds its line by the request's id
			game.Answer(new ChatResp { errorCode = 6, errorMessage = "Words not allowed" });
			game.Type(world.m_input, "hello, anyone selling sunflower seeds? I need ten of them by tonight");
			game.Tap(world, "Send", world.gameObject);
			Assert.True(game.RunUntil(() => game.Shows("Words not allowed")));
			// The refused line still shows locally under the nickname, with colour tags, cut to
			// its first 55 characters.
			Assert.True(game.Shows("Sunny[-][2BD0E1]：hello, anyone selling sunflower seeds? I need ten of th[-]"));
			game.Type(world.m_input, "hello again");
			game.Tap(world, "Send", world.gameObject);
			// The second line comes within three seconds of the first, so the input limit refuses
			// it without sending.
			Assert.True(game.RunUntil(() => game.Shows("您的操作太频繁，请3秒后重试")));
			// Only the first line was sent, on world channel 11, with the same 55-character cut.
			Assert.Equal((11, "hello, anyone selling sunflower seeds? I need ten of th"), (game.Sent<ChatReq>().Single().channelId, game.Sent<ChatReq>().Single().chatMsg));

			// Rose's doings reach the game as the chat server's notifies (the host's push)
			game.Data("ChatNotify", """
				{ "chatMsgList": [ { "channelId": 11, "chatMsgContent": "hi all",
				  "playerInfo": { "playerInfoId": 77, "nickname": "Rose", "gender": 2, "vipLevel": 2 } },
				  { "channelId": 11, "chatMsgContent": "/3", "playerInfo": { "playerInfoId": 77, "nickname": "Rose", "gender": 2, "vipLevel": 2 } } ] }
				""");
			game.Data("EnterChatRoomNotify", """{ "playerName": "Rose" }""");
			game.Data("GmNotify", """{ "action": 2, "message": "Muted by GM" }""");
			game.Server.Push("ChatNotify");
			game.Server.Push("EnterChatRoomNotify");
			// The enter-room notify marks the friend with id 77 as online.
			Assert.True(game.RunUntil(() => game.Shows("hi all") && FriendData.getInstance().FriendList[0].isOnline == 1));

			// the private channel opened by its tab names no one: a line first asks for the nickname in the input dialog
			UIPrivateChatPanel talk = room.m_UIPrivateChatPanel;
			game.Tap(room.m_parent.m_MenuGroup[UIChatRoomLayer.CHAT_CHANNEL_PRIVATE].transform, "OnClick");
			game.Type(talk.m_input, "hi");
			game.Tap(talk, "Send", talk.gameObject);
			// The private tab opened by itself names no one, so sending asks for a nickname first.
			// The left button of the dialog accepts the typed name.
			InputDialogText ask = game.Find<InputDialogText>();
			game.Type(ask.m_input, "Ivy");
			game.Tap(ask.UI_TwoBtn_Left, "OnClick");
			Assert.Contains("Ivy", talk.m_nickName.text);
			game.Tap(room.m_parent.m_MenuGroup[UIChatRoomLayer.CHAT_CHANNEL_WORLD].transform, "OnClick");
			// Rose's line, tapped: private talk with her
			UIChatRoomChatListItem rose = UnityEngine.Object.FindObjectsOfType(typeof(UIChatRoomChatListItem)).Cast<UIChatRoomChatListItem>()
				.First(i => i.m_content.text.Contains("hi all") && i.transform.parent == world.m_worldChatListParent);
			Assert.False(world.m_UIPrivateTipPanel.gameObject.activeSelf);
			game.Tap(rose, "OnClick");
			game.Tap(world.m_UIPrivateTipPanel, "PrivateTalk", world.gameObject);
			Assert.Contains("Rose", talk.m_nickName.text);
			Assert.False(talk.m_UIPrivateTipPanel.gameObject.activeSelf);
			// Moving the limit's clock back avoids the three-second refusal since the last send.
			Later();
			game.Answer(new ChatResp { dstPlayerInfoId = 77, balanceInfoList = new List<BalanceInfo>() });
			game.Type(talk.m_input, "see you");
			game.Tap(talk, "Send", talk.gameObject);
			// The answer's dstPlayerInfoId of 77 is stored on the newest line of the private list
			// (type 2).
			Assert.True(game.RunUntil(() => ChatroomData.getInstance().getChatListByType(2).Last().playerId == 77));
			// Index 1 is the second request. The first was the long world line, and the refused
			// "hello again" was never sent.
			ChatReq whisper = game.Sent<ChatReq>()[1];
			Assert.Equal((12, "Rose", "see you"), (whisper.channelId, whisper.dstNckname, whisper.chatMsg));
			// back on the world channel, an emotion of the world panel's grid (row 4, column 2) is the line "/17"
			game.Tap(room.m_parent.m_MenuGroup[UIChatRoomLayer.CHAT_CHANNEL_WORLD].transform, "OnClick");
			Later();
			game.Answer(new ChatResp { balanceInfoList = new List<BalanceInfo>() });
			game.Tap(world, "ShowEmotion", world.gameObject);
			game.Tap(world.m_emotionPanel.transform.Find("4_2"), "OnClick");
			Assert.True(game.RunUntil(() => game.Sent<ChatReq>().Count == 3));
			Assert.Equal((11, "/17"), (game.Sent<ChatReq>()[2].channelId, game.Sent<ChatReq>()[2].chatMsg));
			// Picking an emotion sends it and closes the emotion panel.
			Assert.False(world.m_emotionPanel.activeSelf);
			// Rose's emotion line takes a tap as her text line did
			UIChatRoomChatListEmotionItem smile = UnityEngine.Object.FindObjectsOfType(typeof(UIChatRoomChatListEmotionItem)).Cast<UIChatRoomChatListEmotionItem>()
				.First(i => i.m_content1.text.Contains("Rose") && i.transform.parent == world.m_worldChatListParent);
			game.Tap(smile, "OnClick");
			Assert.True(world.m_UIPrivateTipPanel.gameObject.activeSelf);
			// or picked from the online friends: the list opens the private channel again
			game.Tap(room, "OnFriend", room.gameObject);
			game.Frames(1);
			// Index 0 is the only friend of the friend data, and picking it switches the room to
			// the private channel.
			game.Tap(game.Find<UIChatroomFriendListLayer>().m_FriendListParent.GetComponent<MenuGroup>().m_MenuGroup[0].transform, "OnClick");
			Assert.Equal(UIChatRoomLayer.CHAT_CHANNEL_PRIVATE, room.m_parent.GetSelectItem());

			game.Server.Push("GmNotify");
			// Pushing this notify sets the room's blocked state.
			Assert.True(game.RunUntil(() => ChatroomData.getInstance().IsBlocked()));
			game.Tap(room.m_parent.m_MenuGroup[UIChatRoomLayer.CHAT_CHANNEL_WORLD].transform, "OnClick");
			Later();
			game.Type(world.m_input, "why");
			game.Tap(world, "Send", world.gameObject);
			Assert.True(game.RunUntil(() => game.Shows("您已经被禁言,请联系GM") && game.Shows("Muted by GM")));
			// A muted player's line shows the mute messages and sends nothing, so the count stays
			// at 3.
			Assert.Equal(3, game.Sent<ChatReq>().Count);
		}
	}

	// ---- the rules under the jobs ----

	[Fact]
	public void MailStoreCountsUnreadMarksReadDeletesAndKeepsThirtyAPlayer()
	{
		using (GameRun game = new GameRun())
		{
			MailData mails = MailData.GetInstance();
			PersistenceUserData db = PersistenceUserData.GetInstance();
			int changes = 0;
			// The counter records each change notify that the mail store raises.
			mails.AddNotify(() => changes++);
			mails.AddMail(new List<MailInfo> { Mail(1, "Other's") }, 2);
			mails.AddMail(Enumerable.Range(1, 32).Select(i => Mail(i, "M" + i)).ToList(), 1);
			// An empty list adds nothing and raises no notify, so only two changes are counted.
			mails.AddMail(new List<MailInfo>(), 1);
			Assert.Equal(2, changes);
			Assert.Equal(32, db.GetUnreadMailCount(1));
			List<user_mail> list = mails.GetMailList(1);
			// The list runs newest first, so M32 leads it.
			Assert.Equal("M32", list[0].title);
			mails.SetMailRead(list[0].mail_id);
			// Marking a mail read lowers the unread count, sets read to 1 and raises a third
			// notify.
			Assert.Equal((31, 1, 3), (db.GetUnreadMailCount(1), mails.GetMailList(1)[0].read, changes));

			// the cap AutoDataUpdateHelper keeps after a fetch: the player's oldest go, other players' mail stays
			db.DeleteExcessMailByPlayerId(list.Count - 30, 1);
			Assert.Equal(("M3", 30), (mails.GetMailList(1).Last().title, mails.GetMailList(1).Count));
			int others = mails.GetMailList(2)[0].mail_id;
			// Deletion matches both the mail id and the player. Player 1 has no mail with this id
			// left, so player 2's mail stays until player 2 is named.
			db.DeleteMail(others, 1);
			Assert.Single(mails.GetMailList(2));
			db.DeleteMail(others, 2);
			Assert.Empty(mails.GetMailList(2));
		}
	}

	[Fact]
	public void AnnouncementFlagsRiseForNewUpdatesAndPopupsLastUntilShown()
	{
		using (GameRun game = new GameRun())
		{
			AnnouncementData data = AnnouncementData.getInstance();
			int notified = 0;
			data.addShowNoticeFlagNotify(() => notified++);
			// The active notice alone, with a popup of 1, owes a tip but raises neither the update
			// flag nor the show-notice notify.
			data.AddNotice(null, new List<Announcement> { Notice(1, "Sale", 1) }, null);
			Assert.Equal((false, true, 0), (data.UpdateFlag, data.IsNeedTip(), notified));
			// An update notice with a new id raises the update flag and notifies once.
			data.AddNotice(null, null, new List<Announcement> { Notice(2, "New version", 0) });
			Assert.Equal((true, 1), (data.UpdateFlag, notified));
			// The in-memory active list follows the latest call, so passing null for it in this
			// call leaves it empty.
			Assert.Empty(data.ActiveAnnouncementList);
			data.setUpdateFlag(false);
			// Id 2 is already stored, so the same update notice again does not raise the cleared
			// flag. Storage still holds just the two ids.
			data.AddNotice(null, null, new List<Announcement> { Notice(2, "New version", 0) });
			Assert.False(data.UpdateFlag);
			Assert.Equal(2, PersistenceUserData.GetInstance().GetAllAnnouncementList().Count);
			// Clearing every stored notice's popup removes the owed tip.
			PersistenceUserData.GetInstance().SetAllAnnouncementNotPopup(0);
			Assert.False(data.IsNeedTip());
		}
	}

	[Fact]
	public void ScrollMessageHistoryKeepsTheLatestTwenty()
	{
		using (GameRun game = new GameRun())
		{
			ScrollMsgData data = ScrollMsgData.getInstance();
			data.Add(Enumerable.Range(0, 15).Select(i => Scroll("A", "a" + i)).ToList());
			data.Add(Enumerable.Range(0, 10).Select(i => Scroll("B", "b" + i)).ToList());
			List<ScrollMsgDataItem> kept = data.getScrollMsgDataList();
			// The store takes 15 + 10 = 25 messages and keeps the latest 20. This drops a0 to a4
			// and leaves a5 first and b9 last.
			Assert.Equal((20, "a5", "b9"), (kept.Count, kept[0].msgInfo.scrollMsg, kept[19].msgInfo.scrollMsg));
			// The receive time is kept as two-digit hours, minutes and seconds.
			Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", kept[0].recvTime);
		}
	}

	public class CountingTask : BaseTimeTask
	{
		public int fired;
		/// <summary>
		/// The task keeps the fire count that the manager passes in, so the test can read how often
		/// it ran.
		/// </summary>
		protected override void processEvent(int eventFireCount) { fired = eventFireCount; }
	}

	[Fact]
	public void TimeTasksAreCheckedEveryFiveSecondsOneDueTaskAtATime()
	{
		using (GameRun game = new GameRun())
		{
			GameObject q = new GameObject("q"), w = new GameObject("w");
			// The second argument is the interval in seconds, as the timings below show. The frame
			// between the two additions orders them, so the quick task is checked first.
			TimeTaskManager.getInstance().addTask<CountingTask>(q, 7);
			game.Frames(1);
			TimeTaskManager.getInstance().addTask<CountingTask>(w, 30);
			CountingTask quick = q.GetComponent<CountingTask>(), slow = w.GetComponent<CountingTask>();
			List<(int, int)> seen = new List<(int, int)>();
			// The loop treats 50 frames as one second. The first 24 frames plus the one before
			// bring each sample to about half a second past a whole second.
			EngineLoop.RunFrames(24);
			for (int second = 1; second <= 25; second++)
			{
				EngineLoop.RunFrames(50);
				seen.Add((quick.fired, slow.fired));
			}
			// seen[i]: at i + 1.5 s. Due at once, both: the quick one at 5 s, the slow one at 10 s; the quick one again 7 s after it ran, at the next check
			Assert.Equal((0, 0), seen[3]);
			// Both tasks are due at once, but only one runs per five-second check: the quick one
			// at 5 s and the slow one at 10 s.
			Assert.Equal((1, 0), seen[4]);
			Assert.Equal((1, 1), seen[9]);
			Assert.Equal((1, 1), seen[13]);
			// The quick task is due again 7 s after 5 s, at 12 s, and runs at the 15 s check. It
			// is then due at 22 s and runs at 25 s.
			Assert.Equal((2, 1), seen[14]);
			Assert.Equal((2, 1), seen[23]);
			// The slow task's 30-second interval puts its second run beyond the 25 s watched.
			Assert.Equal((3, 1), seen[24]);
		}
	}

	[Fact]
	public void ChatInputWaitsThreeSecondsAndStopsTheSameLineSentSixTimesForAMinute()
	{
		using (GameRun game = new GameRun())
		{
			ChatRoomInputLimit limit = ChatRoomInputLimit.getInstance();
			// Input returns false when a line is let through and true when it is refused. The
			// first line passes.
			Assert.False(limit.Input("hi"));
			// A line within three seconds of the last one is refused, and the assertion checks
			// that refusal.
			Assert.True(limit.Input("hello"));
			for (int i = 2; i <= 6; i++)
			{
				Later();
				Assert.False(limit.IsBeingLimitInput());
				Assert.False(limit.Input("hi"));
			}
			// The sixth sending of the same line, counting the first, starts the minute-long
			// limit.
			Assert.True(limit.IsBeingLimitInput());
			// Moving the clock back 61 seconds ends the limit.
			Later(61);
			Assert.False(limit.IsBeingLimitInput());
			Later();
			Assert.False(limit.Input("new line"));
			Later();
			// A different line sent twice, three seconds apart, passes both times and starts no
			// limit.
			Assert.False(limit.Input("new line") || limit.IsBeingLimitInput());
		}
	}
}
