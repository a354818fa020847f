using Xunit;

public class MenuTests
{
	[Fact]
	public void StartOpensTheMainMenu()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		string sShown = play.Run("show");
		Assert.Equal("MainMenu", UnityEngine.Application.loadedLevelName);
		foreach (string s in new string[] { "Label \"Words\"", "Label \"for\"", "Label \"Evil\"", "Button \"New Game\"", "Button \"Monster Library\"", "Button \"Statistics\"", "Button \"Options\"", "Button \"Guide\"", "Button \"Quit\"" })
			Assert.Contains(s, sShown);
		Assert.DoesNotContain("Exception", play.Log.ToString());
	}
}
