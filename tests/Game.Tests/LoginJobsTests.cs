/*
 * Drives the login flow end to end on a GameRun: most tests first queue server answers or override
 * a data set, then open a screen, tap, type and run frames, and finally check the text on screen
 * and the requests the client sent. The helpers chain into one another: OpenServerChoice logs in,
 * PlayDemo taps through the battle demo, OpenPlayerHead reaches the main menu's player panel, and
 * BackKey presses escape. Answers are set up before the taps that send their requests, and several
 * tests count or index the sent requests, so the order of steps matters. The last three tests call
 * the nickname check, the password hash and the account store directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class LoginJobsTests
{

	/// the server choice after a login on the host's data set: one LoginGameResp answered
	static UIChooseServer OpenServerChoice(GameRun game)
	{
		UIChooseServer choose = game.OpenServerChoice();
		// Exactly one LoginGameReq must have gone out by now; tests that later count LoginGameReq
		// start from this one.
		Assert.Single(game.Sent<LoginGameReq>());
		return choose;
	}

	[Fact]
	public void RegisterQuickSetsThePasswordAndShowsTheAccount()
	{
		using (GameRun game = new GameRun())
		{
			// The register answer carries a generated password, rnd123, which the quick path then
			// replaces with the typed one through a ModifyPwdReq.
			game.Answer(new RegisterResp { userName = "u10001", userId = 10001, token = "t1", password = "rnd123", appToken = "a1" });
			game.Tap(game.OpenLogin(), "OnRegister");
			game.Frames(1);
			UIRegister reg = game.Find<UIRegister>();
			UserInputContent content = reg.m_userInputContent.GetComponent<UserInputContent>();
			// the normal tab asks for a user name, the quick tab does not
			game.Tap(reg.m_tapNormalRegister, "OnClick");
			Assert.True(content.m_userName.activeSelf && !content.m_quickRegisterTip.activeSelf);
			game.Tap(reg.m_tapQuickRegister, "OnClick");
			Assert.True(!content.m_userName.activeSelf && content.m_quickRegisterTip.activeSelf);
			game.Type(content.m_password.GetComponentInChildren<UIInput>(), "secret12");
			// The agreement box starts ticked, so this first tap unticks it and the check that
			// follows must stop at the agreement prompt; the second tap ticks it again and the
			// registration goes on.
			game.Tap(content.m_protocolCheckBox.transform, "OnClick");
			game.Tap(reg, "CheckInputRegulation");
			Assert.True(game.Shows("请阅读服务协议"));
			game.Tap(content.m_protocolCheckBox.transform, "OnClick");
			game.Tap(reg, "CheckInputRegulation");
			// The registration runs over frames, so the test waits for the account line instead of
			// checking at once.
			Assert.True(game.RunUntil(() => game.Shows("您的账号：u10001")));
			// quick is 1 for the quick tab; the password change goes from the generated rnd123 to
			// the typed secret12, and the local account store ends with secret12.
			Assert.Equal(1, game.Sent<RegisterReq>()[0].quick);
			ModifyPwdReq modify = game.Sent<ModifyPwdReq>()[0];
			Assert.Equal("rnd123", modify.oldPasswd);
			Assert.Equal("secret12", modify.newPasswd);
			Assert.Equal("secret12", PersistenceUserData.GetInstance().GetAccount("u10001").password);
		}
	}

	[Fact]
	public void FindPasswordSendsTheEmail()
	{
		using (GameRun game = new GameRun())
		{
			// This answer's message is the text the test waits for once the valid address is sent.
			game.Answer(new ResetEmailPwdResp { errorMessage = "邮件已发送" });
			UserLogin login = game.OpenLogin();
			game.Tap(login, "OnFindPw");
			Assert.True(login.findPwPanel.activeSelf);
			// An address that ends at the at-sign is refused with the invalid-address prompt, and
			// no request is needed for that.
			game.Type(login.eMailInput, "sunny@");
			game.Tap(login, "OnFindPwConfirm");
			Assert.True(game.Shows("请输入正确的邮箱地址"));
			// a long name with no at-sign is refused at once
			game.Type(login.eMailInput, "sunnysunnysunnysunnysunny");
			// The tap runs on a worker task and must return within 10000 ms, so a check that hangs
			// on a long address with no at-sign fails the test instead of blocking it.
			Assert.True(Task.Run(() => game.Tap(login, "OnFindPwConfirm")).Wait(10000));
			game.Type(login.eMailInput, "sunny@mail.example");
			game.Tap(login, "OnFindPwConfirm");
			Assert.True(game.RunUntil(() => game.Shows("邮件已发送")));
			// The request carries the valid address unchanged, and the panel closes after the
			// answer.
			Assert.Equal("sunny@mail.example", game.Sent<ResetEmailPwdReq>()[0].Email);
			Assert.False(login.findPwPanel.activeSelf);
		}
	}

	[Fact]
	public void CreateRoleChecksTheNameThenAsksForTheBattleDemo()
	{
		using (GameRun game = new GameRun())
		{
			// needCreateRole 1 with a player id of 0 is expected to turn the server choice into
			// the new tour button with no user card.
			game.Data("LoginGameResp", "{ \"needCreateRole\": 1, \"playerInfo\": { \"playerInfoId\": 0 } }");
			// Two nickname answers in order: the first fills the field when the role screen opens,
			// the second after the portrait tap.
			game.Answer(new GenNickNameResp { nickName = "Rowan" });
			game.Answer(new GenNickNameResp { nickName = "Rosa" });
			game.Answer(new CreateRoleResp { playerInfo = new PlayerInfo { playerInfoId = 10002, nickname = "玫瑰ab" } });
			// The battle demo answer fails with errorCode 1, so the flow ends on its message and
			// the test stops there.
			game.Answer(new GetBattleDemoResp { errorCode = 1, errorMessage = "demo busy" });
			UIChooseServer choose = OpenServerChoice(game);
			Assert.True(choose.UI_NewTourButton.activeSelf && !choose.UI_UserInfo.gameObject.activeSelf);
			game.Tap(choose.UI_NewTourButton.transform, "OnClick");
			game.Frames(1);
			UINewRole role = game.Find<UINewRole>();
			Assert.True(game.RunUntil(() => role.UI_NickInput.text == "Rowan"));
			// Portrait index 4 is expected to select gender 2, checked on the second nickname
			// request, and head icon 5, checked on the create request.
			game.Tap(role.m_playerGroup.m_MenuGroup[4].transform, "OnClick");
			Assert.True(game.RunUntil(() => role.UI_NickInput.text == "Rosa"));
			Assert.Equal(2, game.Sent<GenNickNameReq>()[1].gender);
			// Each Chinese character counts two, so these five count 10 and exceed the maximum of
			// 8; 玫瑰ab counts 2+2+1+1=6 and passes.
			game.Type(role.UI_NickInput, "玫瑰花园里");
			game.Tap(role, "OnCreatRoleClick");
			Assert.True(game.Shows(StringInfo.STR_NICKNAME_INVALID));
			game.Type(role.UI_NickInput, "玫瑰ab");
			game.Tap(role, "OnCreatRoleClick");
			Assert.True(game.RunUntil(() => game.Shows("demo busy")));
			CreateRoleReq req = game.Sent<CreateRoleReq>()[0];
			Assert.Equal(("玫瑰ab", 2, 5, 1), (req.nickname, (int)req.gender, (int)req.headIcon, req.zoneId));
			// The demo is asked for with the id from CreateRoleResp, 10002, not the 0 from the
			// login answer.
			Assert.Equal(10002, game.Sent<GetBattleDemoReq>()[0].id);
		}
	}

	/// <summary>
	/// A login answer for a player who has a role but no plant yet: needChoosePlant 1 and three
	/// plants, one for each of families 1 to 3.
	/// </summary>
	const string NewPlayer = "{ \"needChoosePlant\": 1, \"playerInfo\": { \"playerInfoId\": 10003, \"nickname\": \"Rosa\", \"headIcon\": 5 }, \"choosePlantInfoList\": ["
		+ "{ \"plantId\": 1001, \"plantName\": \"向日葵\", \"plantIconId\": 1001, \"family\": 1 }, { \"plantId\": 2001, \"plantName\": \"豌豆射手\", \"plantIconId\": 2001, \"family\": 2 },"
		+ " { \"plantId\": 3001, \"plantName\": \"仙人掌\", \"plantIconId\": 3001, \"family\": 3 } ] }";

	/// <summary>
	/// Builds a one-round fight: the attacker's NPC at position 5 hits the other side's NPC at
	/// position 5 once for -400, its full 400 hp, and the winner is the attacker 10003. Every list
	/// field is set, empty where unused.
	/// </summary>
	static PKInfo Demo()
	{
		NPCInfo left = new NPCInfo { playerInfoId = 10003, npcId = 1001, npcName = "向日葵", npcPos = 5, maxHp = 900, defaultHp = 900, attackType = 1 };
		NPCInfo right = new NPCInfo { playerInfoId = 0, npcId = 1002, npcName = "僵尸", npcPos = 5, maxHp = 400, defaultHp = 400, attackType = 1 };
		BattleInfo hit = new BattleInfo { attacker = new Attacker { playerInfoId = 10003, npcPos = 5, showSkillList = new List<ShowSkill>(), buffList = new List<SkillBuffEffect>(), deltaAffectList = new List<DeltaAffect>() },
			buffList = new List<SkillBuffEffect>(), affectTargetNpcList = new List<AffectTargetNpc> { new AffectTargetNpc { playerInfoId = 0, npcPos = 5, deltaAffectList = new List<DeltaAffect> { new DeltaAffect { deltaType = 1, deltaValue = -400, isShow = 1 } } } } };
		return new PKInfo { winPlayerInfoId = 10003, attackerPlayerInfo = new PlayerInfo { playerInfoId = 10003 }, resisterPlayerInfo = new PlayerInfo(), skillTargetList = new List<SkillTarget>(),
			attackerNpcInfoList = new List<NPCInfo> { left }, resisterNpcInfoList = new List<NPCInfo> { right }, roundInfoList = new List<RoundInfo> { new RoundInfo { battleInfoList = new List<BattleInfo> { hit } } } };
	}

	[Fact]
	public void BattleDemoPlaysWithItsDialogsThenOpensChoosePlant()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("LoginGameResp", NewPlayer);
			game.Answer(new GetBattleDemoResp { pkInfo = Demo() });
			UIChooseServer choose = OpenServerChoice(game);
			// a player with a role continues on the role's card: the new tour button is hidden and takes no tap
			game.Tap(choose.UI_NewTourButton.transform, "OnClick");
			game.Frames(1);
			// The hidden button ignored the tap, so the server choice is still open.
			Assert.NotNull(game.Find<UIChooseServer>());
			game.Tap(choose.UI_UserInfo, "OnClick");
			// First the opening line, then the reply next to the player's nickname from NewPlayer,
			// then the closing line after the fight; each wait has a limit, so a stalled demo
			// fails the test.
			Assert.True(game.RunUntil(() => game.Shows("僵尸来袭，快保护家园！"), 3000));
			BattleDemoTalk talk = game.Find<BattleDemoTalk>();
			game.Tap(talk, "OnClick");
			Assert.True(game.Shows("交给我吧！") && game.Shows("Rosa"));
			game.Tap(talk, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("干得好，去挑选你的第一只宠物吧。"), 5000));
			game.Tap(talk, "OnClick");
			// The last tap on the talk opens the plant choice.
			Assert.True(game.RunUntil(() => game.Find<UIChoosePlant>() != null, 100));
			// The demo request uses the player id from the login answer, 10003.
			Assert.Equal(10003, game.Sent<GetBattleDemoReq>()[0].id);
		}
	}

	/// taps through the battle demo's dialogs until the ChoosePlant scene opens
	static UIChoosePlant PlayDemo(GameRun game)
	{
		UIChoosePlant choose = null;
		// && binds tighter than ||, so the wait ends when the plant choice is found or when a talk
		// is active with non-empty text. The loop taps that talk and keeps going while no plant
		// choice exists; if a wait runs out, it stops and returns null. The assignment inside the
		// lambda is what hands the found screen back to choose.
		while (game.RunUntil(() => (choose = game.Find<UIChoosePlant>()) != null || game.Find<BattleDemoTalk>() is BattleDemoTalk t && t.gameObject.activeInHierarchy && t.UI_TalkContent.text != "", 5000) && choose == null)
		{
			game.Tap(game.Find<BattleDemoTalk>(), "OnClick");
			game.Frames(1);
		}
		return choose;
	}

	[Fact]
	public void ChoosePlantShowsTheEvolutionAndCollectsTheChosenPlant()
	{
		using (GameRun game = new GameRun())
		{
			// Both occurrences of 2001 in NewPlayer, the second plant's id and its icon id, become
			// 4001; later the test expects that plant to be refused.
			game.Data("LoginGameResp", NewPlayer.Replace("2001", "4001"));
			// An empty round list gives a demo with no fight, so PlayDemo only has the dialogs to
			// tap through.
			game.Answer(new GetBattleDemoResp { pkInfo = new PKInfo { roundInfoList = new List<RoundInfo>() } });
			game.Tap(OpenServerChoice(game).UI_UserInfo, "OnClick");
			UIChoosePlant choose = PlayDemo(game);
			game.Frames(2);
			// At first the first plant is shown together with its family label.
			Assert.True(game.Shows("向日葵") && game.Shows("风系"));
			// A drag of 450 to the left is expected to bring up the first plant's evolution form
			// with its level note.
			game.Drag(choose, new Vector2(-450, 0));
			Assert.True(game.Shows("金盏花（10级可进化成该形态）"));
			game.Tap(choose.m_plantGroup.m_MenuGroup[1].transform, "OnClick");
			// StartGame is called with the screen's own object as its argument.
			game.Tap(choose, "StartGame", choose.gameObject);
			// Plant 4001 at index 1 is refused with the prompt to choose again; index 0, plant
			// 1001, leads to the confirm dialog.
			Assert.True(game.Shows("请重新选择初始宠物！"));
			game.Tap(choose.m_plantGroup.m_MenuGroup[0].transform, "OnClick");
			game.Tap(choose, "StartGame", choose.gameObject);
			Assert.True(game.Shows("是否选择向日葵为你的第一只宠物？"));
			game.TapDialog();
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "MainMenuScene", 3000));
			CollectPlantsReq req = game.Sent<CollectPlantsReq>()[0];
			// The collect request pairs the player id 10003 with plant 1001.
			Assert.Equal((10003, 1001), (req.id, req.plantId));
		}
	}

	[Fact]
	public void MergeZoneKeepsTheChosenRoleAndPlantUnderANewName()
	{
		using (GameRun game = new GameRun())
		{
			game.Data("LoginGameResp", "{ \"needMergeZone\": 1 }");
			// Four roles with the same nickname in zones 1, 3, 4 and 5, and plants attached to two
			// of them, 201 and 301.
			game.Answer(new GetPlayerMergeZoneResp {
				mergePlayerList = new List<MergePlayer> { new MergePlayer { playerInfoId = 201, nickName = "Sunny", zoneId = 1, zoneName = "Old Garden", headIcon = 1 },
					new MergePlayer { playerInfoId = 301, nickName = "Sunny", zoneId = 3, zoneName = "East Garden", headIcon = 6 },
					new MergePlayer { playerInfoId = 401, nickName = "Sunny", zoneId = 4, zoneName = "West Garden", headIcon = 1 },
					new MergePlayer { playerInfoId = 501, nickName = "Sunny", zoneId = 5, zoneName = "North Garden", headIcon = 1 } },
				playerAttachPlantList = new List<PlayerAttachPlant> { new PlayerAttachPlant { playerInfoId = 201, playerPlantId = "p9", plantId = 2001, plantName = "豌豆射手" },
					new PlayerAttachPlant { playerInfoId = 301, playerPlantId = "p5", plantId = 1001, plantName = "向日葵" } } });
			game.Answer(new GenNickNameResp { nickName = "Mira" });
			game.Answer(new MergeZoneResp { playerInfo = new PlayerInfo { playerInfoId = 301, nickname = "Mira" } });
			OpenServerChoice(game);
			// The merge notice comes first; tapping its dialog opens the role choice.
			Assert.True(game.Shows("角色所在的服务器已经合服"));
			game.TapDialog();
			ChooseRoleLayer roles = null;
			Assert.True(game.RunUntil(() => (roles = game.Find<ChooseRoleLayer>()) != null && game.Shows("East Garden")));
			// four roles, three a page: on the first page only the right scroll button shows, on the last only the left one
			Transform page = roles.m_dragPanel.transform;
			Assert.True(game.RunUntil(() => roles.m_rightScrollBtn.activeSelf && !roles.m_leftScrollBtn.activeSelf, 5));
			// Tap returns false here because the hidden left button takes no tap.
			Assert.False(game.Tap(roles.m_leftScrollBtn.transform, "OnClick"));
			game.Tap(roles.m_rightScrollBtn.transform, "OnClick");
			Assert.True(game.RunUntil(() => roles.m_leftScrollBtn.activeSelf && !roles.m_rightScrollBtn.activeSelf, 5));
			// One step to the right moves the page to -225 in x, and one step back returns it to
			// 0.
			Assert.Equal(-225f, page.localPosition.x);
			game.Tap(roles.m_leftScrollBtn.transform, "OnClick");
			Assert.True(game.RunUntil(() => roles.m_rightScrollBtn.activeSelf && !roles.m_leftScrollBtn.activeSelf, 5));
			Assert.Equal(0f, page.localPosition.x);
			// Item 1 is expected to be role 301 in zone 3, as the request at the end checks.
			game.Tap(roles.m_group.m_MenuGroup[1].transform, "OnClick");
			game.Tap(roles, "OnSelectRole");
			// Accepting the confirm dialog for the chosen role opens the plant layer.
			game.TapDialog();
			PlayerAttachPlantLayer plants = game.Find<PlayerAttachPlantLayer>();
			// the select button takes no tap until the plants' models are loaded
			game.Tap(plants.m_selectButton, "OnClick");
			Assert.False(game.Shows("是否确认选择该该宠物"));
			// Only the plant of role 201 is listed, not the one of the chosen role 301; the
			// request at the end carries role 201 and its plant p9.
			Assert.True(game.RunUntil(() => plants.m_selectButton.isEnabled) && game.Shows("豌豆射手") && !game.Shows("向日葵"));
			game.Tap(plants.m_selectButton, "OnClick");
			game.TapDialog();
			RenameLayer rename = game.Find<RenameLayer>();
			game.Tap(rename, "OnNickRoll");
			Assert.True(game.RunUntil(() => rename.m_nickInput.text == "Mira"));
			// The nickname roll asks with gender 2.
			Assert.Equal(2, game.Sent<GenNickNameReq>()[0].gender);
			// Mi counts 2, below the minimum of 3; Mira counts 4 and is accepted.
			game.Type(rename.m_nickInput, "Mi");
			game.Tap(rename, "OnModifyPlayerName");
			Assert.True(game.Shows(StringInfo.STR_NICKNAME_INVALID));
			game.Type(rename.m_nickInput, "Mira");
			game.Tap(rename, "OnModifyPlayerName");
			Assert.True(game.RunUntil(() => Application.loadedLevelName == "MainMenuScene", 3000));
			MergeZoneReq req = game.Sent<MergeZoneReq>()[0];
			// dstZoneId 1 matches the zone of role 201, and selectZoneId 3 the zone of the chosen
			// role 301.
			Assert.Equal((1, 301, 3, 201, "p9", "Mira"), (req.dstZoneId, req.selectPlayerInfoId, req.selectZoneId, req.attachPlayerInfoId, req.attachPlayerPlantId, req.nickName));
		}
	}

	/// the main menu (once nothing waits) and its player panel, opened by a tap on the player's icon
	static PlayerHead OpenPlayerHead(GameRun game)
	{
		// EnterMainMenu must report success, and the icon is tapped only once nothing waits any
		// more.
		Assert.True(game.EnterMainMenu() && game.RunUntil(() => !Waiting.IsInWaiting()));
		game.Tap(game.Find<MainMenu>().UI_PlayerBaseInfo.UI_PlayerIcon, "OnClick");
		game.Frames(1);
		return game.Find<PlayerHead>();
	}

	[Fact]
	public void AccountPanelChangesThePasswordAndBindsAnEmail()
	{
		using (GameRun game = new GameRun())
		{
			// Three answers in the order the panel needs them: the password change, a profile with
			// an empty email, and the bind.
			game.Answer(new ModifyPwdResp());
			game.Answer(new GetProfileResp { userInfo = new UserAccountInfo { email = "" } });
			game.Answer(new TaltaNex.Protocol.Response.UserInfo.Response.BindEmailResp { errorMessage = "绑定成功" });
			PlayerHead head = OpenPlayerHead(game);
			// The nickname and level come from the host's data set.
			Assert.True(game.Shows("Sunny") && game.Shows("LV.12"));
			game.Tap(head.m_idManagerBtn, "OnClick");
			IdManager id = head.m_idManagePanel.GetComponent<IdManager>();
			ModifyPassword modify = id.m_modifyPasswordPanel.GetComponent<ModifyPassword>();
			// The account tab shows the saved account name and hides the level line.
			Assert.True(game.Shows("账号:  sunny01") && !game.Shows("LV.12"));
			game.Type(modify.m_oldPassword, "secret01");
			game.Type(modify.m_newPassword, "new");
			game.Tap(id.m_OKButton, "OnClick");
			// A three-letter new password breaks the 6-to-12 rule; secret02 has 8 characters.
			Assert.True(game.Shows("新密码为6-12位字母或数字"));
			game.Type(modify.m_newPassword, "secret02");
			game.Tap(id.m_OKButton, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("密码修改成功!")));
			ModifyPwdReq pwd = game.Sent<ModifyPwdReq>()[0];
			// The request carries the host login's user id and token with both passwords as typed,
			// and the stored account takes the new one.
			Assert.Equal((7, "user-7-token", "secret01", "secret02"), (pwd.userId, pwd.token, pwd.oldPasswd, pwd.newPasswd));
			Assert.Equal("secret02", PersistenceUserData.GetInstance().GetAccount("sunny01").password);

			game.Tap(id.m_tapBindEmail, "OnClick");
			BindEmail bind = id.m_bindEmailPanel.GetComponent<BindEmail>();
			// the OK button is hidden while the server is asked for the bound email, and takes no tap
			game.Tap(id.m_OKButton, "OnClick");
			Assert.False(game.Shows("邮箱地址不能为空"));
			// The empty email in the profile answer is expected to show the unbound panel and
			// bring the OK button back.
			Assert.True(game.RunUntil(() => bind.m_unBinded.activeSelf && id.m_OKButton.gameObject.activeSelf));
			game.Type(bind.m_unBindEmail, "sunny@mail.example");
			game.Tap(id.m_OKButton, "OnClick");
			Assert.True(game.RunUntil(() => game.Shows("绑定成功")));
			Assert.Equal("sunny@mail.example", game.Sent<TaltaNex.Protocol.Request.UserInfo.Request.BindEmailReq>()[0].email);
			// the password tab again: its panel, and the account it changes
			game.Tap(id.m_tapModifyPassword, "OnClick");
			// Switching tabs shows the password panel, hides the bind panel and keeps the same
			// account.
			Assert.True(modify.gameObject.activeSelf && !bind.gameObject.activeSelf && game.Shows("账号:  sunny01"));
		}
	}

	[Fact]
	public void SwitchAccountLogsInAnotherAccountWithItsOwnTokenAndAnExpiredTokenAsksToRelogin()
	{
		using (GameRun game = new GameRun())
		{
			// the user center and the zone know a second account, moss02; logins in the order sunny, moss, moss, sunny
			game.Data("LoginResp", """
				[ { "userId": 7, "token": "user-7-token", "nickname": "sunny", "appToken": "user-7-app" },
				  { "userId": 8, "token": "user-8-token", "nickname": "moss", "appToken": "user-8-app" },
				  { "userId": 8, "token": "user-8-token", "nickname": "moss", "appToken": "user-8-app" },
				  { "userId": 7, "token": "user-7-token", "nickname": "sunny", "appToken": "user-7-app" } ]
				""");
			// The game-token exchange answers follow the same login order, and each relogin gets a
			// token different from the first, so the checks below can tell a fresh token from an
			// old one.
			game.Data("ExchangeAppTokenResp", """
				[ { "joyId": 7, "appToken": "game-7-token" }, { "joyId": 8, "appToken": "game-8-token" },
				  { "joyId": 8, "appToken": "game-8-token2" }, { "joyId": 7, "appToken": "game-7-token2" } ]
				""");
			// The host's login has already sent the first LoginGameReq, so the moss login is the
			// second.
			PlayerHead head = OpenPlayerHead(game);
			game.Tap(head.m_changeIDBtn, "OnClick");
			Assert.True(game.Shows("确定切换账号?"));
			// Confirming the switch leads back to the start screen.
			game.TapDialog();
			InitGame init = null;
			// from the start screen, the account login layer (offering the latest saved account) and a login that reaches
			// the zone's n-th LoginGameReq
			void LogIn(string offered, string account, string password, int n)
			{
				// init is declared outside the local function so the wait can hand the found
				// screen on.
				Assert.True(game.RunUntil(() => (init = game.Find<InitGame>()) != null && init.UI_StartGameBtn.gameObject.activeSelf));
				game.Tap(init.UI_StartGameBtn, "OnClick");
				game.Frames(1);
				// There is no server list yet, because the start button opens the account login
				// first.
				Assert.Null(game.Find<UIChooseServer>());
				UserLogin login = game.Find<UserLogin>();
				Assert.Equal(offered, login.accountInput.text);
				game.Type(login.accountInput, account);
				game.Type(login.passwordInput, password);
				game.Tap(login, "OnLogin");
				// n is the count of LoginGameReq after this login; that count is how each login is
				// told apart.
				Assert.True(game.RunUntil(() => game.Sent<LoginGameReq>().Count == n));
			}

			// logged in as moss02: the zone's login asks for moss's game token and logs in with it
			game.Answer(new LoginGameResp { errorCode = 99 });
			LogIn("sunny01", "moss02", "secret02", 2);
			Assert.True(game.RunUntil(() => game.Shows("登录超时，请重新登录")));
			// thirdUserId is the user id as a string, and the session is the app token from the
			// center login.
			Assert.Equal(("8", "user-8-app"), (game.Sent<ExchangeAppTokenReq>()[1].thirdUserId, game.Sent<ExchangeAppTokenReq>()[1].thirdSessionId));
			Assert.Equal((8, "game-8-token"), (game.Sent<LoginGameReq>()[1].id, game.Sent<LoginGameReq>()[1].token));
			game.TapDialog();
			// the relogin asks for a new game token, not the expired one
			LogIn("moss02", "moss02", "secret02", 3);
			// Three exchanges have happened by now: the relogin made its own and got
			// game-8-token2.
			Assert.Equal((3, 8, "game-8-token2"), (game.Sent<ExchangeAppTokenReq>().Count, game.Sent<LoginGameReq>()[2].id, game.Sent<LoginGameReq>()[2].token));

			// the server list's close goes back to the start screen: another account logs in with its own token
			Assert.True(game.RunUntil(() => !Waiting.IsInWaiting()));
			// onCloseClicked is passed the server list's own object.
			game.Tap(game.Find<UIChooseServer>(), "onCloseClicked", game.Find<UIChooseServer>().gameObject);
			LogIn("moss02", "sunny01", "secret01", 4);
			// The fourth exchange is for user 7, and its fresh token reaches the fourth zone
			// login.
			Assert.Equal(("7", 7, "game-7-token2"), (game.Sent<ExchangeAppTokenReq>()[3].thirdUserId, game.Sent<LoginGameReq>()[3].id, game.Sent<LoginGameReq>()[3].token));
		}
	}

	static void BackKey(GameRun game)
	{
		// Twenty frames run after each press before anything is checked.
		game.Key(KeyCode.Escape);
		game.Frames(20);
	}

	[Fact]
	public void BackKeyClosesTheTopPanelThenAsksBeforeLeavingAndTheSoundSwitchIsKept()
	{
		using (GameRun game = new GameRun())
		{
			PlayerHead head = OpenPlayerHead(game);
			MainMenu menu = game.Find<MainMenu>();
			game.Tap(menu.UI_SoundBtn, "OnClick");
			// Both switches read as 1 when absent, so 0 shows that the first tap turned both off,
			// silenced the volume and stopped the music.
			Assert.Equal((0, 0), (PlayerPrefs.GetInt("sound_bg_enable", 1), PlayerPrefs.GetInt("sound_se_enable", 1)));
			Assert.Equal(("Mainmenu_Button_13_2", 0f), (menu.UI_SoundBtn.UI_SoundIcon.spriteName, NGUITools.soundVolume));
			Assert.False(SoundPlayer.getInstance().BgMusicPlayer.isPlaying);
			game.Tap(menu.UI_SoundBtn, "OnClick");
			// The second tap starts the music again.
			Assert.True(SoundPlayer.getInstance().BgMusicPlayer.isPlaying);

			// The first back press closes the player panel, the second asks about leaving, the
			// third closes that dialog without quitting, and the fourth asks again, where the
			// confirm tap requests the quit.
			BackKey(game);
			Assert.Null(game.Find<PlayerHead>());
			BackKey(game);
			Assert.True(game.Shows("确定离开游戏？"));
			BackKey(game);
			Assert.Null(game.Find<DialogText>());
			Assert.False(Application.quitRequested);
			BackKey(game);
			game.TapDialog(true);
			Assert.True(game.RunUntil(() => Application.quitRequested, 100));
		}
	}

	/// <summary>
	/// Width counts one for a Latin letter and two for a Chinese character, and 3 to 8 is valid: 玫
	/// is 2, 玫a is 3, 玫瑰花园 is 8, 玫瑰花园a is 9.
	/// </summary>
	[Theory]
	[InlineData("ab", false)]
	[InlineData("abc", true)]
	[InlineData("abcdefgh", true)]
	[InlineData("abcdefghi", false)]
	[InlineData("玫", false)]
	[InlineData("玫a", true)]
	[InlineData("玫瑰花园", true)]
	[InlineData("玫瑰花园a", false)]
	public void NicknamesAreThreeToEightWideWithChineseCountingTwo(string name, bool valid)
	{
		using (new GameRun())
		{
			GameObject go = new GameObject();
			// The role screen and the rename layer must agree. CheckNameLength is private and
			// found by reflection, so if it is renamed, GetMethod returns null and the call
			// throws.
			foreach (MonoBehaviour screen in new MonoBehaviour[] { go.AddComponent<UINewRole>(), go.AddComponent<RenameLayer>() })
				Assert.Equal(valid, screen.GetType().GetMethod("CheckNameLength", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screen, new object[] { name }));
		}
	}

	[Fact]
	public void PasswordUtilSendsTheSaltedDoubleMd5AsTwoBigEndianLongs()
	{
		// The empty password is checked along with a normal one.
		foreach (string password in new[] { "secret01", "" })
		{
			System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
			// The expected value is rebuilt here: MD5 of a fixed two-byte prefix followed by the
			// password in UTF-16 big-endian, then MD5 of a fixed three-byte prefix followed by
			// that inner hash.
			byte[] inner = md5.ComputeHash(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(new byte[] { 0x74, 0x74 }, System.Text.Encoding.BigEndianUnicode.GetBytes(password))));
			byte[] outer = md5.ComputeHash(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(new byte[] { 0x68, 0x65, 0x68 }, inner)));
			long[] parts = PasswordUtil.encryptPassword(password);
			// The 16-byte outer hash is read as two signed 64-bit big-endian numbers, from bytes 0
			// to 7 and 8 to 15.
			Assert.Equal(System.Buffers.Binary.BinaryPrimitives.ReadInt64BigEndian(outer), parts[0]);
			Assert.Equal(System.Buffers.Binary.BinaryPrimitives.ReadInt64BigEndian(new System.ReadOnlySpan<byte>(outer, 8, 8)), parts[1]);
		}
		// Two different passwords must not give the same pair.
		Assert.NotEqual(PasswordUtil.encryptPassword("secret01"), PasswordUtil.encryptPassword("secret02"));
	}

	[Fact]
	public void TheAccountStoreKeepsTheLatestThreeNewestFirst()
	{
		using (new GameRun())
		{
			PersistenceUserData store = PersistenceUserData.GetInstance();
			// The excess is trimmed after each add, so with four names the oldest, anna01, drops
			// out and the rest read newest first.
			foreach (string name in new[] { "anna01", "bert02", "carl03", "dora04" })
			{
				store.AddAccount(new Account { username = name, password = "pw" + name });
				store.DeleteExcessAccount();
			}
			Assert.Equal(new[] { "dora04", "carl03", "bert02" }, store.GetAllAccount().ConvertAll(a => a.username));
			Assert.Null(store.GetAccount("anna01"));
			// Updates and deletes go by user name; removing carl03 leaves the other two in their
			// order.
			store.UpdatePassword("newpass1", "bert02");
			store.UpdateAccountEmail("bert@mail.example", "bert02");
			Assert.Equal(("newpass1", "bert@mail.example"), (store.GetAccount("bert02").password, store.GetAccount("bert02").email));
			store.DeleteAccount("carl03");
			Assert.Equal(new[] { "dora04", "bert02" }, store.GetAllAccount().ConvertAll(a => a.username));
		}
	}
}
