using UnityEngine;
using Xunit;

// The stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
	[Fact]
	public void StartPlaysTheClickAndLoadsStageSelectOnlyAfterSevenTenths() {
		Game.Start();
		Assert.Equal(2, PlayerPrefs.GetInt("h"));
		Assert.StartsWith("menu sound:played", Game.Step("startgame"));
		// The click frame plus 39 more still show the menu, and 3 more show load, so the change
		// falls in frames 41 to 43.
		Assert.StartsWith("menu", Game.Step("39"));
		Assert.StartsWith("load", Game.Step("3"));
	}

	[Fact]
	public void ExitQuits() {
		Game.Start();
		Game.Step("exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void StageSelectOpensStageOneAndLockedButtonsDoNothing() {
		Game.Start();
		Game.Step("startgame");
		Assert.StartsWith("load locks shown:LOCK2,LOCK3 ", Game.Step("60"));
		Assert.StartsWith("load", Game.Step("getstage2"));
		Assert.StartsWith("load", Game.Step("getstage3"));
		Assert.StartsWith("lave1", Game.Step("getstage1"));
		Assert.Equal("on", PlayerPrefs.GetString("stage1"));
	}

	[Fact]
	public void StageSelectHidesTheLockOfAnUnlockedStage() {
		Game.Start();
		PlayerPrefs.SetString("stage3", "on");
		Game.Step("startgame");
		Assert.StartsWith("load locks shown:LOCK2 ", Game.Step("60"));
		Assert.StartsWith("lave3", Game.Step("getstage3"));
	}
}
