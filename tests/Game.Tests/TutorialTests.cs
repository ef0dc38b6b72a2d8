using UnityEngine;
using Xunit;

public class TutorialTests
{
	// A tap on the board: the run screen reads Input.touches (Began, then Ended).
	static void Tap()
	{
		Input.HostTouch(new Vector2(300, 400), TouchPhase.Began);
		EngineHost.RunFrames(1);
		Input.HostTouch(new Vector2(300, 400), TouchPhase.Ended);
		EngineHost.RunFrames(10);
	}

	// A new player's data (tutorial steps at 0) on level 1: the overlay comes, each tap moves the talk on,
	// then it asks for the highlighted drop. Tapping that drop needs a raycast hit, which the stand-in has not.
	[Fact]
	public void FirstLevelTutorialAdvancesAsThePlayerTaps()
	{
		TestEnv.Fresh();
		TestGame.Scene();
		TestGame.OpenLevel(1, 220);
		GameTileTeachControler teach = GameObject.Find("GameTeach96").GetComponent<GameTileTeachControler>();
		Assert.True(GlobalGameDate.IsInTeaching);
		Assert.Equal(5, GlobalGameDate.TeachingStep);
		Assert.Equal(0, GlobalGameDate.Game_Operation);
		Tap();
		Assert.Equal(6, GlobalGameDate.TeachingStep);
		Tap();
		Assert.Equal(10, GlobalGameDate.TeachingStep);
		Tap();
		Assert.Equal(15, GlobalGameDate.TeachingStep);
		EngineHost.RunFrames(30);
		Assert.Equal(20, GlobalGameDate.TeachingStep);
		Assert.False(teach.PetAnim.gameObject.activeSelf);
		Assert.False(teach.AnimPress.gameObject.activeSelf);
		Assert.Equal(0, GlobalGameDate.TeachingSaveStep);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
