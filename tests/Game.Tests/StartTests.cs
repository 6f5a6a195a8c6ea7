using Xunit;

public class StartTests
{
	[Fact]
	public void StartChecksResourcesThenShowsTheStartButton()
	{
		using (GameRun game = new GameRun())
		{
			game.Start();
			InitGame init = game.Find<InitGame>();
			Assert.True(game.RunUntil(() => init.UI_StartGameBtn.gameObject.activeSelf));
			Assert.Single(game.Sent<TaltaNex.Network.Messages.JR_GetUpdatePlantResReq>());
		}
	}
}
