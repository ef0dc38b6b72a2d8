using UnityEngine;
using Xunit;

// The board as GameRunControler joins it: the block prefabs of its view, its PaintParent, the level's
// GameManager, one Court; pieces spawn at (3, 8), fall, are placed, and full rows are removed.
public class BoardTests
{
	GameRunControler run;
	GameManager gm;
	Court court;

	void Board()
	{
		TestEnv.Fresh();
		// The run screen object: only what removeLines reaches (CreatRomoveAnim) is set.
		GameObject runObj = new GameObject("GameRun");
		runObj.SetActive(false);
		run = runObj.AddComponent<GameRunControler>();
		run.PaintParent = new GameObject("PaintParent").transform;
		run.RomoveAnim = Resources.Load("GameRunObj/RomoveAnim") as GameObject;
		run.Block = new BlockTile[8];
		for (int i = 0; i < 8; i++)
			run.Block[i] = (Resources.Load("GameRunObj/Block" + (i + 1)) as GameObject).GetComponent<BlockTile>();
		gm = new GameObject("InitLevel1").AddComponent<GameManager>();
		run.gameManager = gm;
		court = new Court();
	}

	TileShow Spawn(int shape, int x)
	{
		TileShow t = new TileShow(run.PaintParent, run.Block, shape, gm);
		t.setOffset(court, x, Court.ABOVE_VISIBLE_TOP);
		return t;
	}

	// Spawn, hard drop and place, counting the step as the game does.
	TileShow Drop(int shape, int x)
	{
		TileShow t = Spawn(shape, x);
		t.fastDropOnCourt(court);
		court.placeTile(t);
		gm.mGameStep++;
		return t;
	}

	static void AssertDrawnAt(BlockTile b, int x, int y)
	{
		Assert.Equal(new Vector3(x * Court.BLOCK_WIDTH, -y * Court.BLOCK_HEIGHT, 0f), b.transform.localPosition);
	}

	[Fact]
	public void PieceMovesAndStopsAtWallsAndBlocks()
	{
		Board();
		TileShow t = Spawn(16, 3);
		Assert.Equal("Block5(Clone)", t.CurBlock[0].name);	// a T is purple, colour 5
		AssertDrawnAt(t.CurBlock[0], 4, 8);
		while (t.moveLeftOnCourt(court)) { }
		Assert.Equal(0, t.getOffsetX());
		while (t.moveRightOnCourt(court)) { }
		Assert.Equal(7, t.getOffsetX());
		int down = 0;
		while (t.moveDownOnCourt(court)) down++;
		Assert.Equal(18, down);
		Assert.Equal(26, t.getOffsetY());
		AssertDrawnAt(t.CurBlock[0], 8, 26);
		court.placeTile(t);
		Assert.Equal(1, court.getMatrix()[8, 26].mCourt);
		Assert.Same(t.CurBlock[3], court.getMatrix()[9, 27].mBlock);

		TileShow o = Spawn(4, 6);
		while (o.moveDownOnCourt(court)) { }
		Assert.Equal(24, o.getOffsetY());
		o.setOffset(3, 26);
		Assert.True(o.moveRightOnCourt(court));
		Assert.False(o.moveRightOnCourt(court));
		Assert.Equal(4, o.getOffsetX());
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void RotationTurnsThePieceAndIsRefusedWhenBlocked()
	{
		Board();
		TileShow t = new TileShow(run.PaintParent, run.Block, 0, gm);
		t.setOffset(3, 10);
		Assert.True(t.rotateOnCourt(court, 1));
		Assert.Equal(1, t.getShape());
		AssertDrawnAt(t.CurBlock[0], 5, 10);
		AssertDrawnAt(t.CurBlock[3], 5, 13);
		while (t.moveLeftOnCourt(court)) { }
		Assert.Equal(-2, t.getOffsetX());
		Assert.False(t.rotateOnCourt(court, 1));
		Assert.False(t.rotateOnCourt(court, 0));
		Assert.Equal(1, t.getShape());
		AssertDrawnAt(t.CurBlock[0], 0, 10);
	}

	[Fact]
	public void HardDropLandsWhereGetfastDropSaid()
	{
		Board();
		TileShow t = new TileShow(run.PaintParent, run.Block, 8, gm);
		t.setOffset(2, 8);
		Assert.Equal(26, t.GetfastDropOnCourt(court));
		Assert.Equal(18, t.fastDropOnCourt(court));
		Assert.Equal(26, t.getOffsetY());
		AssertDrawnAt(t.CurBlock[0], 4, 26);
		Assert.Equal(0, t.fastDropOnCourt(court));
	}

	[Fact]
	public void FullRowIsRemovedRowsAboveFallAndTheLevelCountsIt()
	{
		Board();
		gm.PassLevelType = 0;
		gm.PassLevelParameter1 = 1;
		gm.GameOverType = 2;
		gm.GameOverParameter = 3;
		gm.GameBlockStar_Qing = 100;	// the first I carries a rune
		TileShow i1 = Drop(0, 0);
		gm.GameBlockStar_Qing = 0;
		Drop(0, 4);
		TileShow o = Drop(4, 7);
		Assert.Equal(26, o.getOffsetY());
		Assert.Equal(1, i1.CurBlock[i1.mInitIndex].Fuwen);
		Assert.Equal(0, gm.CheckGamePass(court));
		Assert.Equal(-1, gm.CheckGameOver(court));	// out of steps

		BlockTile upper = court.getMatrix()[8, 26].mBlock;
		int[] r = court.removeLines(gm, run);
		Assert.Equal(new[] { 1, 10, 1, 0, 27, 0 }, r);
		Assert.Same(upper, court.getMatrix()[8, 27].mBlock);
		Assert.Equal(0, court.getMatrix()[8, 26].mCourt);
		Assert.Equal(0, court.getMatrix()[0, 27].mCourt);
		Assert.Equal(2, court.GetShowTimeBlock());
		Assert.Equal(new[] { -28f * Court.BLOCK_HEIGHT }, RomoveAnimYs());
		Assert.Equal(1, (int)gm.mGameStarPower);
		Assert.Equal(1, gm.CheckGamePass(court));
		Assert.Equal(0, gm.CheckGameOver(court));

		// The fallen blocks glide down; the removed ones play their animation, then go.
		Assert.True(court.CheckBlockIsMove());
		AssertDrawnAt(upper, 8, 26);
		Assert.False(court.CheckBlockIsCheck());
		EngineHost.RunFrames(8);
		Assert.False(court.CheckBlockIsMove());
		AssertDrawnAt(upper, 8, 27);
		Assert.True(court.CheckBlockIsCheck());
		EngineHost.RunFrames(1);
		Assert.True(i1.CurBlock[0] == null);
		Assert.True(upper != null);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	float[] RomoveAnimYs()
	{
		var ys = new System.Collections.Generic.List<float>();
		foreach (Transform c in run.PaintParent)
			if (c.GetComponent<BlockTile>() == null)
				ys.Add(c.localPosition.y);
		return ys.ToArray();
	}

	[Fact]
	public void TwoRowsAtOnceClearTheCourt()
	{
		Board();
		for (int x = -1; x <= 7; x += 2)
			Drop(4, x);
		Assert.False(court.CheckAllClear());
		int[] r = court.removeLines(gm, run);
		Assert.Equal(2, r[0]);
		Assert.Equal(20, r[1]);
		Assert.Equal(27, r[4]);
		Assert.True(court.CheckAllClear());
		Assert.Equal(0, court.CheckCourtMaxHeight());
		Assert.Equal(new[] { -27f * Court.BLOCK_HEIGHT, -28f * Court.BLOCK_HEIGHT }, RomoveAnimYs());
		Assert.Equal(0, court.removeLines(gm, run)[0]);
	}

	[Fact]
	public void StackReachingTheTopIsGameOver()
	{
		Board();
		for (int k = 0; k < 5; k++)
			Drop(1, -2);
		Assert.Equal(20, court.CheckCourtMaxHeight());
		Assert.False(court.isGameOver());
		TileShow t = Drop(1, -2);
		Assert.Equal(4, t.getOffsetY());
		Assert.True(court.isGameOver());
		Assert.Equal(0, court.removeLines(gm, run)[0]);
	}
}
