// Start, login, choose server, enter the game, and the network and resource rules under them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TaltaNex.Beans;
using TaltaNex.Network;
using TaltaNex.Network.Messages;
using TaltaNex.Resource;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Zone 1 has no game servers and supplies the maintenance text, while zone 2 lists three
	/// servers; the choose-server test expects the game login to reach port 9020, the module 20
	/// entry of zone 2.
	/// </summary>
	const string Zones = """
		{ "maintainDesc": "Zone 1 is resting", "zoneServerList": [
		  { "zoneId": 1, "zoneName": "Old Garden", "iconId": 0, "gameServerList": [] },
		  { "zoneId": 2, "zoneName": "New Garden", "iconId": 2, "gameServerList": [
		    { "moduleId": 20, "host": "127.0.0.1", "port": 9020 }, { "moduleId": 21, "host": "127.0.0.1", "port": 9021 },
		    { "moduleId": 11, "host": "127.0.0.1", "port": 9011 } ] } ] }
		""";


	/// <summary>
	/// Advances one frame after the tap so the login handler's checks are visible to the caller;
	/// outcomes that need a server reply are waited for afterwards with RunUntil.
	/// </summary>
	static void Login(GameRun game, UserLogin login, string account, string password)
	{
		game.Type(login.accountInput, account);
		game.Type(login.passwordInput, password);
		game.Tap(login, "OnLogin");
		game.Frames(1);
	}

	/// the resource server's answer offering files (name → bytes) under icon/, with their MD5 as given
	static void OfferFiles(GameRun game, int resVer, params (string name, byte[] bytes, string md5)[] files)
	{
		// File.WriteAllBytes does not create folders, so the icon directory has to exist before
		// any file is written into it.
		Directory.CreateDirectory(Path.Combine(game.DataDir, "files", "icon"));
		List<JR_FileVerInfoExt> names = new List<JR_FileVerInfoExt>();
		List<JR_ResMd5Info> md5s = new List<JR_ResMd5Info>();
		foreach ((string name, byte[] bytes, string md5) in files)
		{
			File.WriteAllBytes(Path.Combine(game.DataDir, "files", "icon", name), bytes);
			names.Add(new JR_FileVerInfoExt { name = name, ver = resVer });
			// A null MD5 leaves the file out of resMd5InfoList entirely, so the client has no hash
			// to check it against; the URL is rootUrl plus commonPath plus the name, matching the
			// location entry below.
			if (md5 != null) md5s.Add(new JR_ResMd5Info { resUrl = "http://resource-dev.example:6667/icon/" + name, md5 = md5 });
		}
		// Queued after any earlier Answer; the retry test relies on the busy error answering the
		// first request and this offer answering the retry.
		game.Answer(new JR_GetUpdatePlantResResp { rootUrl = "http://resource-dev.example:6667/", resVer = resVer, resMd5InfoList = md5s,
			resLocationInfo = new List<JR_ResLocationInfoExt> { new JR_ResLocationInfoExt { commonPath = "icon/", fileVerInfoExt = names } } });
	}

	/// <summary>
	/// Convert.ToHexString yields uppercase hex, so passing its lowercased form tests that the MD5
	/// comparison ignores case.
	/// </summary>
	static string Md5(byte[] bytes) { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(bytes)); }

	[Fact]
	public void StartUpdatesResourcesAfterARetryThenShowsTheStartButton()
	{
		using (GameRun game = new GameRun())
		{
			byte[] icon = { 7, 1, 2, 3 };
			// Answers the first update request with an error, which should bring up the retry
			// button and the network-error text instead of the start button.
			game.Answer(new JR_GetUpdatePlantResResp { errorCode = 5, errorMessage = "busy" });
			OfferFiles(game, 4, ("1001.png", icon, Md5(icon)));
			game.Start();
			UIResourceUpdateLayer layer = game.Find<UIResourceUpdateLayer>();
			InitGame init = game.Find<InitGame>();
			Assert.True(game.RunUntil(() => layer.m_retry.gameObject.activeSelf));
			Assert.Equal(StringInfo.getString(StringInfo.STR_NET_ERR), layer.UI_Message.text);
			Assert.False(init.UI_StartGameBtn.gameObject.activeSelf);

			game.Tap(layer.m_retry, "OnClick");
			Assert.True(game.RunUntil(() => init.UI_StartGameBtn.gameObject.activeSelf));
			// Index 1 is the retried request; it still reports resVer 1, the starting version,
			// while the stored version becomes the offered 4 only after the files are saved.
			JR_GetUpdatePlantResReq sent = game.Sent<JR_GetUpdatePlantResReq>()[1];
			Assert.Equal("com.example.plantwar", sent.identify);
			Assert.Equal(1, sent.resVer);
			Assert.Equal(icon, JR_ResourceManager.getInstance().getResourceByteFlow("1001.png").res_content);
			Assert.Equal(4, JR_ResourceManager.getInstance().getResourceVer());
		}
	}

	[Fact]
	public void AFailedResourceUpdateOffersAnExitThatLeavesTheGame()
	{
		using (GameRun game = new GameRun())
		{
			game.Answer(new JR_GetUpdatePlantResResp { errorCode = 5, errorMessage = "busy" });
			// Both the first request and the single retry fail, so the exit button appears a
			// second time.
			game.Answer(new JR_GetUpdatePlantResResp { errorCode = 5, errorMessage = "busy" });
			game.Start();
			UIResourceUpdateLayer layer = game.Find<UIResourceUpdateLayer>();
			Assert.True(game.RunUntil(() => layer.m_exit.gameObject.activeSelf));
			// while a retry runs, the exit is hidden and takes no tap
			game.Tap(layer.m_retry, "OnClick");
			// The retry is still running, so this tap must not request a quit.
			game.Tap(layer.m_exit, "OnClick");
			Assert.False(Application.quitRequested);
			Assert.True(game.RunUntil(() => layer.m_exit.gameObject.activeSelf));
			game.Tap(layer.m_exit, "OnClick");
			Assert.True(Application.quitRequested);
			// Two requests means the first attempt plus one retry; neither exit tap started
			// another update.
			Assert.Equal(2, game.Sent<JR_GetUpdatePlantResReq>().Count);
		}
	}

	[Fact]
	public void ResourceUpdateStoresOnlyFilesWhoseMd5MatchesOrIsNotGiven()
	{
		using (GameRun game = new GameRun())
		{
			byte[] good = { 1, 1 }, bad = { 2, 2 }, unchecked_ = { 3, 3 };
			// a.png carries its own hash in lowercase and so matches; b.png carries a.png's hash
			// and so mismatches; c.png has no hash and is stored unchecked.
			OfferFiles(game, 6, ("a.png", good, Md5(good).ToLower()), ("b.png", bad, Md5(good)), ("c.png", unchecked_, null));
			game.Start();
			UIResourceUpdateLayer layer = game.Find<UIResourceUpdateLayer>();
			// Because b.png fails its check, the update ends on the retry button rather than the
			// start button.
			Assert.True(game.RunUntil(() => layer.m_retry.gameObject.activeSelf));
			JR_ResourceManager store = JR_ResourceManager.getInstance();
			Assert.Equal(good, store.getResourceByteFlow("a.png").res_content);
			Assert.Null(store.getResourceInfo("b.png"));
			Assert.Equal(unchecked_, store.getResourceByteFlow("c.png").res_content);
			// The version stays at 1 although a.png and c.png were stored, since the update as a
			// whole did not complete.
			Assert.Equal(1, store.getResourceVer());
		}
	}

	[Fact]
	public void LoginChecksTheInputThenShowsTheServerList()
	{
		using (GameRun game = new GameRun())
		{
			// Data gives the default reply for a message type, while a queued Answer takes
			// precedence once, as the wrong-password step below shows.
			game.Data("LoginResp", """{ "userId": 7, "token": "t7", "appToken": "a7" }""");
			game.Data("GetZoneServerResp", Zones);
			UserLogin login = game.OpenLogin();
			// Each of these three inputs fails a local check and shows its own message, so no
			// LoginReq is sent at all.
			Login(game, login, "", "secret01");
			Assert.True(game.Shows("账号不能为空"));
			Login(game, login, "a!", "secret01");
			Assert.True(game.Shows("账号为3-12位字母或数字"));
			Login(game, login, "sunny01", "123");
			Assert.True(game.Shows("密码为6-12位字母或数字"));
			Assert.Empty(game.Sent<LoginReq>());

			game.Answer(new LoginResp { errorCode = 3, errorMessage = "Wrong password" });
			Login(game, login, "sunny01", "secret01");
			Assert.True(game.RunUntil(() => game.Shows("Wrong password")));
			// A rejected login must leave the player on the login screen.
			Assert.Null(game.Find<UIChooseServer>());

			Login(game, login, "sunny01", "secret01");
			Assert.True(game.RunUntil(() => game.Shows("New Garden")));
			// Index 1 is the accepted attempt; index 0 was the wrong-password one.
			LoginReq sent = game.Sent<LoginReq>()[1];
			Assert.Equal("sunny01", sent.userName);
			// The password travels as the two parts returned by encryptPassword, while the local
			// account store keeps the typed text.
			Assert.Equal(PasswordUtil.encryptPassword("secret01"), new[] { sent.passwdPart1, sent.passwdPart2 });
			Assert.Equal("secret01", PersistenceUserData.GetInstance().GetAccount("sunny01").password);
			// userId 7 from LoginResp becomes the third-party id, stored as the string "7".
			Assert.Equal("7", UserAccountData.GetInstance().GetThirdPartUserId());
		}
	}

	[Fact]
	public void ChooseServerStartsAtTheRecentZoneAndLogsIntoTheChosenOne()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("LoginResp", """{ "userId": 7, "token": "t7", "appToken": "a7" }""");
			game.Data("GetZoneServerResp", Zones);
			game.Data("ExchangeAppTokenResp", """{ "joyId": 70, "appToken": "g70" }""");
			game.Data("LoginGameResp", """{ "playerInfo": { "playerInfoId": 700, "nickname": "Rosa", "level": 3 } }""");
			// With zone 1 as the recent server, the list opens there and shows that zone's
			// maintenance text.
			PersistenceUserData.GetInstance().SetRecentServer(new user_server { third_part_id = "7", zone_id = 1 });
			Login(game, game.OpenLogin(), "sunny01", "secret01");
			Assert.True(game.RunUntil(() => game.Shows("Zone 1 is resting")));
			// Nothing is exchanged and no waiting indicator shows until the player picks a zone.
			Assert.False(Waiting.IsInWaiting());
			Assert.Empty(game.Sent<ExchangeAppTokenReq>());

			UIChooseServer choose = game.Find<UIChooseServer>();
			// Entry 1 is the second zone, New Garden, with zoneId 2.
			game.Tap(choose.UI_ServerListMenuGroup.m_MenuGroup[1].transform, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("Rosa")));
			ExchangeAppTokenReq exchange = game.Sent<ExchangeAppTokenReq>()[0];
			// The exchange sends the userId and appToken from LoginResp.
			Assert.Equal(new object[] { "7", "a7" }, new object[] { exchange.thirdUserId, exchange.thirdSessionId });
			LoginGameReq loginGame = game.Sent<LoginGameReq>()[0];
			// The game login then uses the exchanged joyId 70 and token g70, with the chosen zone
			// 2.
			Assert.Equal(new object[] { 70, "g70", 2 }, new object[] { loginGame.id, loginGame.token, loginGame.zoneId });
			Assert.Equal(9020, game.Server.Requests.Find(r => r.message is LoginGameReq).port);
			// Choosing zone 2 replaces zone 1 as the recent server for third-party id "7".
			Assert.Equal(2, PersistenceUserData.GetInstance().GetRecentServerByThirdPartId("7").zone_id);
			Assert.Equal(700, UserData.GetInstance().GetPlayerInfoId());
		}
	}

	[Fact]
	public void EnterGameLoadsTheMainMenuWithThePlayersStatusBar()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("ExchangeAppTokenResp", """{ "joyId": 70, "appToken": "g70" }""");
			game.Data("LoginGameResp", """{ "playerInfo": { "playerInfoId": 700, "nickname": "Rosa", "level": 7, "diamond": 88, "physical": 20, "maxphysical": 50 } }""");
			game.Data("GetPlayerGameInitialInfoResp", """{ "plantInfoList": [ { "playerPlantId": "r1", "plantId": 1001, "plantLevel": 7 } ] }""");
			Assert.True(game.EnterMainMenu());
			Assert.Equal("MainMenuScene", AsynLoadingSceneManager.GetInstance().GetTargetLevelName());
			GetPlayerGameInitialInfoReq init = game.Sent<GetPlayerGameInitialInfoReq>()[0];
			// The initial-info request uses playerInfoId 700 from the game login and the exchanged
			// token g70.
			Assert.Equal(new object[] { 700, "g70" }, new object[] { init.id, init.token });
			Assert.Single(game.Sent<GetPlayerGameInitialAddInfoReq>());
			PlayerBaseInfo bar = game.Find<PlayerBaseInfo>();
			// Stamina is shown as physical over maxphysical, so 20 and 50 give "20/50".
			Assert.Equal(new[] { "Rosa", "7", "88", "20/50" },
				new[] { bar.UI_PlayerName.text, bar.UI_PlayerLevel.text, bar.UI_PlayerDiamod.text, game.Find<PhysicsBar>().UI_PhysicsLabel.text });
			Assert.Equal("r1", SpriteHouseData.GetInstance().GetPlantList()[0].plantInfo.playerPlantId);
		}
		using (GameRun game = new GameRun())
		{
			// A failed add-info reply aborts entry: EnterMainMenu returns false and the game falls
			// back to LoginScene.
			game.Answer(new GetPlayerGameInitialAddInfoResp { errorCode = 1 });
			Assert.False(game.EnterMainMenu());
			Assert.Equal("LoginScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void HttpConnectionDeliversRepliesLostConnectionsAndExpiredTokens()
	{
		using (GameRun game = new GameRun())
		{
			JR_NetworkManager net = JR_NetworkManager.getInstance();
			net.init(typeof(LoginReq).Assembly);
			List<string> seen = new List<string>();
			JR_NetworkManager.NetworkErrorDelegate onError = (error, tag) => seen.Add(error + " " + tag);
			net.addServer(20, "127.0.0.1", 9020, false, JR_NetContants.ConnectionType.HTTP, onError);
			net.addServer(21, "127.0.0.1", 9021, false, JR_NetContants.ConnectionType.HTTP, onError);
			// The expected Sendfail for tag 30 shows that its request on port 9030 is never
			// answered.
			net.addServer(30, "127.0.0.1", 9030, false, JR_NetContants.ConnectionType.HTTP, onError);
			foreach (int tag in new[] { 20, 21, 30 }) net.connectServer(tag);
			// The two answers are used in the order the requests arrive: 20 gets the plant-grid
			// reply and 21 the token-expired error.
			game.Answer(new GetPlayerGameInitialInfoResp { unlockPlantGridsNum = 9 });
			game.Answer(new GetPlayerGameInitialAddInfoResp { errorCode = JR_NetContants.ERROR_CODE_TOKEN_EXPIRE });
			// the reply's callback adds a server while FixedUpdate walks the connections: the walk goes on in the same frame
			net.sendRequest(20, new GetPlayerGameInitialInfoReq { id = 1, token = "t" }, (error, msg) =>
			{
				seen.Add(error + " " + ((GetPlayerGameInitialInfoResp)msg.message).unlockPlantGridsNum);
				net.addServer(22, "127.0.0.1", 9020, false, JR_NetContants.ConnectionType.HTTP, onError);
			});
			// A token-expired reply skips this callback; it goes to the error delegate as
			// "TokenExpired 21".
			net.sendRequest(21, new GetPlayerGameInitialAddInfoReq { id = 1, token = "t" }, (error, msg) => seen.Add("expired answer delivered"));
			// On Sendfail the callback receives the request itself, hence its type name in the
			// expected text.
			net.sendRequest(30, new GetPlayerGameInitialInfoReq { id = 1, token = "t" }, (error, msg) => seen.Add(error + " " + msg.message.GetType().Name));
			// Only two requests can ever reach the server, so this waits for both, up to five
			// seconds, and the sleep gives the replies time to come back before the frame that
			// delivers them.
			SpinWait.SpinUntil(() => game.Server.Requests.Count == 2, 5000);
			Thread.Sleep(500);
			// One frame delivers all three outcomes, and the expected list fixes their order.
			game.Frames(1);
			Assert.Equal(new[] { "Success 9", "TokenExpired 21", "Sendfail GetPlayerGameInitialInfoReq" }, seen);
		}
	}

	[Fact]
	public void TcpConnectionDeliversRepliesNotifiesAndLostConnections()
	{
		using (GameRun game = new GameRun())
		{
			JR_NetworkManager net = JR_NetworkManager.getInstance();
			net.init(typeof(LoginReq).Assembly);
			List<string> seen = new List<string>();
			net.addServer(11, "127.0.0.1", 9011, true, JR_NetContants.ConnectionType.TCP, (error, tag) => seen.Add(error + " " + tag));
			// Nothing answers on port 9012, so tag 12 is expected to report LoseConnection.
			net.addServer(12, "127.0.0.1", 9012, false, JR_NetContants.ConnectionType.TCP, (error, tag) => seen.Add(error + " " + tag));
			net.connectServer(11);
			net.connectServer(12);
			// Notifies pushed by the server reach handlers registered by id rather than any
			// request callback.
			net.registerNotifyDelegate(325102, msg => seen.Add(((ChatNotify)msg.message).chatMsgList[0].chatMsgContent));
			game.Answer(new EnterChatRoomResp { blocked = 1 });
			net.sendRequest(11, new EnterChatRoomReq { id = 1, token = "t" }, (error, msg) => seen.Add(error + " blocked " + ((EnterChatRoomResp)msg.message).blocked));
			Assert.True(game.RunUntil(() => seen.Contains("Success blocked 1")));
			// The chat reply came through the connection on 9011, tag 11.
			Assert.Equal(9011, game.Server.Requests.Find(r => r.message is EnterChatRoomReq).port);
			game.Data("ChatNotify", """{ "chatMsgList": [ { "chatMsgContent": "hello", "playerInfo": { "nickname": "Rosa" } } ] }""");
			game.Server.Push("ChatNotify");
			Assert.True(game.RunUntil(() => seen.Contains("hello")));
			Assert.Contains("LoseConnection 12", seen);
			// three notifies of 200 lines each, sent at once, more than the connection's buffer holds: each arrives whole
			string[] notifies = new string[3];
			for (int n = 0; n < 3; n++)
			{
				// Each entry is about 180 characters, so 200 of them make roughly 36 KB of JSON
				// per notify.
				notifies[n] = "{ \"chatMsgList\": [" + string.Join(",", Enumerable.Repeat("{ \"chatMsgContent\": \"line " + n + new string('.', 150) + "\" }", 200)) + "] }";
			}
			game.Data("ChatNotify", "[" + string.Join(",", notifies) + "]");
			for (int n = 0; n < 3; n++) game.Server.Push("ChatNotify");
			// Waits for the last notify, then checks that the middle one also arrived intact.
			Assert.True(game.RunUntil(() => seen.Contains("line 2" + new string('.', 150))));
			Assert.Contains("line 1" + new string('.', 150), seen);
		}
	}
}
