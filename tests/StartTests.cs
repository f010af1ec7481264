using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleTapLoadsTheGameScene()
	{
		TestWorld.Start("Title", 5);
		Assert.True(TestWorld.Drawn("Title: texture TouchStartTex"));

		TestWorld.Tap(320, 300);
		Assert.Equal("TestModel", Application.loadedLevelName);
		Assert.NotNull(TestWorld.Find<StateSystem>());
		// A new game opens the help from the welcome screen.
		Assert.True(TestWorld.Drawn("texture help1"));
		Assert.Empty(PlayerLoop.Errors);
	}
}
