/*
 * Holds the 10-by-28 grid of cells that settled blocks occupy and keeps it in step with the
 * blocks' target positions as pieces land, full rows clear, rows rise from below and skills drop
 * blocks in. Steel blocks count toward a full row but are never removed by a row clear, stop
 * blocks above them from falling, and stay put when rows shift up. Removed blocks wait in
 * mRomoveList until CheckBlockIsCheck destroys them after their removal animation, and mOverflow
 * makes isGameOver true once any block is pushed off the top. Row clears also feed
 * GameRunControler's static skill counters and the GameManager's rune totals.
 */
using UnityEngine;
using System.Collections.Generic;

//游戏场地：COURT_WIDTH x COURT_HEIGHT 的格子，getMatrix()[x, y]，y=0 为最上一行
//最上面 ABOVE_VISIBLE_TOP 行在屏幕外，格子 (x, y) 的显示位置为 (x * BLOCK_WIDTH, -y * BLOCK_HEIGHT)
public class Court
{
	public const int COURT_WIDTH = 10;							//场地宽度（格）
	public const int VISIBLE_HEIGHT = 20;						//可见的行数
	public const int ABOVE_VISIBLE_TOP = 8;						//可见区域上面隐藏的行数
	public const int COURT_HEIGHT = VISIBLE_HEIGHT + ABOVE_VISIBLE_TOP;	//场地高度（格）
	/// <summary>
	/// Cell (x, y) is drawn at local position (x * 46, -y * 46): cell (3, 10) sits at (138, -460),
	/// and the bottom row 27 sits at y -1242.
	/// </summary>
	public const int BLOCK_WIDTH = 46;							//小方块宽度
	public const int BLOCK_HEIGHT = 46;							//小方块高度

	/// <summary>
	/// The constructor fills this with one CourtTile per cell, and they are never replaced. SetTile
	/// and ClearTile edit the existing objects, so the array that getMatrix hands out always shows
	/// the current state.
	/// </summary>
	private CourtTile[,] mMatrix = new CourtTile[COURT_WIDTH, COURT_HEIGHT];
	private List<BlockTile> mRomoveList = new List<BlockTile>();	//正在播放消除动画的小方块
	private int[] mStarPower = new int[3];						//本次连消中消除的各类符文数
	private bool mOverflow;										//有方块落在了场地上方之外

	public Court()
	{
		for (int x = 0; x < COURT_WIDTH; x++)
		{
			for (int y = 0; y < COURT_HEIGHT; y++)
			{
				mMatrix[x, y] = new CourtTile();
			}
		}
	}

	public CourtTile[,] getMatrix()
	{
		return mMatrix;
	}

	private void SetTile(int x, int y, BlockTile block)
	{
		mMatrix[x, y].mCourt = 1;
		mMatrix[x, y].mBlock = block;
		mMatrix[x, y].DropFlag = 0;
	}

	private void ClearTile(int x, int y)
	{
		mMatrix[x, y].mCourt = 0;
		mMatrix[x, y].mBlock = null;
		mMatrix[x, y].DropFlag = 0;
	}

	private bool IsSteel(int x, int y)
	{
		return mMatrix[x, y].mBlock != null && mMatrix[x, y].mBlock.IsSteel();
	}

	//把落下的方块放进场地
	public void placeTile(TileShow tile)
	{
		int x0 = tile.getOffsetX();
		int y0 = tile.getOffsetY();
		int shape = tile.getShape();
		tile.CheckLinkBlock();
		for (int i = 0; i < 4; i++)
		{
			int x = x0 + TileStore.TileX[shape, i];
			int y = y0 + TileStore.TileY[shape, i];
			BlockTile block = tile.CurBlock[i];
			// A cell that is off the grid or already taken is not forced in. Its block is
			// destroyed and the overflow flag is set, so isGameOver then returns true.
			if (y < 0 || x < 0 || x >= COURT_WIDTH || y >= COURT_HEIGHT || mMatrix[x, y].mCourt > 0)
			{
				mOverflow = true;
				Object.Destroy(block.gameObject);
				continue;
			}
			SetTile(x, y, block);
			block.SetPos(x, y);
		}
		//T旋：T方块最后一步是旋转，且中心周围4个角有3个以上被占
		if (shape / 4 == 4 && tile.mLastRotate)
		{
			// Shape index / 4 is the piece kind, and kind 4 is the T. The corner test only runs
			// when the piece's last move was a rotation.
			int corner = 0;
			// The T's centre is taken as offset + (1, 1), and its four diagonal neighbours are the
			// corners checked.
			int cx = x0 + 1;
			int cy = y0 + 1;
			for (int dx = -1; dx <= 1; dx += 2)
			{
				for (int dy = -1; dy <= 1; dy += 2)
				{
					int x = cx + dx;
					int y = cy + dy;
					// Corners past the left, right or bottom walls count as filled. A corner above
					// the top row (y < 0) counts as empty.
					if (x < 0 || x >= COURT_WIDTH || y >= COURT_HEIGHT || (y >= 0 && mMatrix[x, y].mCourt > 0))
					{
						corner++;
					}
				}
			}
			if (corner >= 3)
			{
				// Three filled corners store 2 and four store 3. With fewer than three, the static
				// is left as it was rather than reset.
				GameRunControler.isCheckT_Spine = corner - 1;
			}
		}
	}

	//放一个小方块到 (x, y)，isFix 为 0 时落到这一列下面的最低空格；小方块以 speed 的速度移动过去
	public void placeBlock(BlockTile block, int x, int y, int isFix, float speed)
	{
		// With isFix 0 the block slides down from y through empty cells and stops above the first
		// taken cell. For example, with rows 26 and 27 taken in that column and y 5, it ends at
		// row 25.
		if (isFix == 0)
		{
			while (y + 1 < COURT_HEIGHT && mMatrix[x, y + 1].mCourt == 0)
			{
				y++;
			}
		}
		// Whatever y was reached, a taken cell makes the block climb to the first empty cell above
		// it. If there is none, the block is destroyed and overflow is set.
		while (y >= 0 && mMatrix[x, y].mCourt > 0)
		{
			y--;
		}
		if (y < 0)
		{
			mOverflow = true;
			Object.Destroy(block.gameObject);
			return;
		}
		SetTile(x, y, block);
		block.SetMoveSpeed(speed);
		block.SetOffset(x, y);
	}

	//这一行是否满了（铁块算满，但至少要有一个能消除的小方块）
	private bool IsRowFull(int y)
	{
		// This becomes true only when a non-steel block is found, so a row made entirely of steel
		// is never full and never cleared.
		bool canRomove = false;
		for (int x = 0; x < COURT_WIDTH; x++)
		{
			if (mMatrix[x, y].mCourt == 0)
			{
				return false;
			}
			if (!IsSteel(x, y))
			{
				canRomove = true;
			}
		}
		return canRomove;
	}

	//消除一个小方块，记录技能方块的效果
	private void RomoveBlock(int x, int y, int[] stars)
	{
		BlockTile block = mMatrix[x, y].mBlock;
		ClearTile(x, y);
		if (block == null)
		{
			return;
		}
		// Rune values 1 to 3 count into stars[0] to stars[2]. A null stars array, as eliminateRows
		// and MoveClearCourt pass, skips both rune counting and skill triggering.
		if (stars != null && block.Fuwen > 0 && block.Fuwen <= 3)
		{
			stars[block.Fuwen - 1]++;
		}
		if (stars != null)
		{
			SetSkill(block.mType, x, y);
		}
		block.SetRomove();
		mRomoveList.Add(block);
	}

	//消除了技能方块，记下要触发的技能
	private void SetSkill(int type, int x, int y)
	{
		switch (type)
		{
		case 1:
			GameRunControler.BlockType_Fenli++;
			break;
		case 2:
			GameRunControler.BlockType_Liuxing++;
			break;
		case 3:
			GameRunControler.BlockType_Xuyuan++;
			break;
		case 4:
			GameRunControler.BlockType_Xuebeng++;
			break;
		case 5:
			GameRunControler.BlockType_Beiji++;
			break;
		// Besides the count, this records the cell where the block was removed and the columns up
		// to two on each side. At the edges these fall outside 0..9: x 0 gives -1 and -2.
		case 6:
			GameRunControler.BlockType_Dizhen++;
			GameRunControler.BlockType_DizhenX = x;
			GameRunControler.BlockType_DizhenY = y;
			GameRunControler.BlockType_DizhenLeft1 = x - 1;
			GameRunControler.BlockType_DizhenRight1 = x + 1;
			GameRunControler.BlockType_DizhenLeft2 = x - 2;
			GameRunControler.BlockType_DizhenRight2 = x + 2;
			break;
		case 7:
			GameRunControler.BlockType_Jiabei++;
			break;
		case 8:
			GameRunControler.BlockType_Jiguang++;
			break;
		case 9:
			GameRunControler.BlockType_Sanshu++;
			break;
		case 10:
			GameRunControler.BlockType_Yunshi++;
			break;
		}
	}

	//第 row 行消除后，上面的方块往下落一行（铁块不动，铁块上面的方块也不动）
	private void DropRowsAbove(int row)
	{
		for (int x = 0; x < COURT_WIDTH; x++)
		{
			int y = row;
			for (; y > 0; y--)
			{
				// Steel in the cleared row itself ends the walk for that column, so nothing above
				// a steel cell of a full row comes down.
				if (IsSteel(x, y))
				{
					break;
				}
				// Steel directly above empties this cell and stops the walk, leaving the steel and
				// everything on top of it where they are.
				if (IsSteel(x, y - 1))
				{
					ClearTile(x, y);
					break;
				}
				CourtTile from = mMatrix[x, y - 1];
				if (from.mCourt > 0)
				{
					SetTile(x, y, from.mBlock);
					if (from.mBlock != null)
					{
						from.mBlock.SetOffset(x, y);
					}
				}
				else
				{
					ClearTile(x, y);
				}
			}
			if (y == 0 && !IsSteel(x, 0))
			{
				ClearTile(x, 0);
			}
		}
	}

	//消除所有满行，上面的方块往下落
	//返回 [0] 消除行数 [1] 消除的小方块数 [2][3][5] 消除的1、2、3类符文数 [4] 最下面消除的行（特效位置）
	public int[] removeLines(GameManager gameManager, GameRunControler run)
	{
		int[] result = new int[6];
		int[] stars = new int[3];
		int lowest = -1;
		// Every row is checked once, from the top down, including the eight hidden rows. A full
		// row is cleared and the rows above it shifted before the next row is checked.
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			if (!IsRowFull(y))
			{
				continue;
			}
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (!IsSteel(x, y))
				{
					RomoveBlock(x, y, stars);
					result[1]++;
				}
			}
			DropRowsAbove(y);
			result[0]++;
			lowest = y;
			if (run != null)
			{
				// The effect is anchored at the bottom edge of the cleared row: row 27 gives -(28
				// * 46) = -1288.
				run.CreatRomoveAnim(-(y + 1) * BLOCK_HEIGHT);
			}
		}
		// When no line is cleared, the method returns before touching rune totals or goals, and
		// result[4] stays 0 rather than -1.
		if (result[0] == 0)
		{
			return result;
		}
		result[2] = stars[0];
		result[3] = stars[1];
		result[5] = stars[2];
		result[4] = lowest;
		for (int i = 0; i < 3; i++)
		{
			mStarPower[i] += stars[i];
		}
		if (gameManager != null)
		{
			gameManager.mGameStarPower += stars[0];
			gameManager.mGameStarPower1 += stars[1];
			gameManager.mGameStarPower2 += stars[2];
			CheckHang(gameManager, result[0], lowest);
			// For pass type 7, a counter effect carrying the cleared block count starts at x 230,
			// the left edge of column 5, at the top edge of the lowest cleared row.
			if (gameManager.PassLevelType == 7 && run != null)
			{
				run.CreatBlockMuBiao(run.myResourcesManager.GetObj(GameRunControler.LoadObjName[GameRunControler.LoadObjName_FangkNum]),
					BLOCK_WIDTH * 5, -lowest * BLOCK_HEIGHT, result[1]);
			}
		}
		return result;
	}

	//消除指定高度：消除的行在目标线（可见区域第 m_hang 行）以下时，目标数减少
	private void CheckHang(GameManager gameManager, int lines, int lowest)
	{
		if (gameManager.m_Hang == null)
		{
			return;
		}
		// Converts the row to a visible-row index: lowest row 25 becomes 17.
		int row = lowest - ABOVE_VISIBLE_TOP;
		for (int i = 0; i < gameManager.m_Hang.Length; i++)
		{
			GameManager.Hang hang = gameManager.m_Hang[i];
			// A goal that still has a count left, and whose target row is at or above this row,
			// loses one per cleared line, floored at 0. For example, target 15 with 3 left and a
			// 2-line clear at row 17 leaves 1.
			if (hang.m_Num > 0 && row >= hang.m_hang)
			{
				hang.m_Num = Mathf.Max(0, hang.m_Num - lines);
			}
		}
	}

	//从第 row 行开始消除 num 行（不计符文和技能），上面的方块往下落
	//返回 [0] 消除行数 [1] 消除的小方块数 [2] 第 row 行的显示位置 y
	public int[] eliminateRows(int row, int num, GameRunControler run, bool isDrop)
	{
		int[] result = new int[3];
		result[2] = -row * BLOCK_HEIGHT;
		// Negative rows are skipped without being counted, and rows past the bottom end the loop.
		// Rows in range that hold no blocks still add to result[0].
		for (int y = row; y < row + num && y < COURT_HEIGHT; y++)
		{
			if (y < 0)
			{
				continue;
			}
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mCourt > 0 && !IsSteel(x, y))
				{
					RomoveBlock(x, y, null);
					result[1]++;
				}
			}
			if (isDrop)
			{
				// Dropping only shifts rows above y, so row y + 1 is still the original one. The
				// method therefore clears num consecutive original rows.
				DropRowsAbove(y);
			}
			result[0]++;
		}
		return result;
	}

	//消除场地上方的行（复活、无敌时清出空间），上面没有方块所以不下落
	public void eliminateRowsOver(int row, int num, GameRunControler run)
	{
		eliminateRows(row, num, run, false);
		mOverflow = false;
	}

	//场地中方块的高度（从最下面一行算起的行数），没有方块时为0
	public int CheckCourtMaxHeight()
	{
		// Scans from the top and ignores steel. A topmost block at row 20 gives 28 - 20 = 8, and
		// InitDaoju turns a height h back into row 28 - h.
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mCourt > 0 && !IsSteel(x, y))
				{
					return COURT_HEIGHT - y;
				}
			}
		}
		return 0;
	}

	//暴走模式产生的方块的高度
	public int CheckCrazyModeMaxHeight()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mBlock != null && mMatrix[x, y].mBlock.IsCrazy)
				{
					return COURT_HEIGHT - y;
				}
			}
		}
		return 0;
	}

	//所有方块整体上移 num 行，移出场地上方的方块销毁
	private void MoveUp(int num)
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				CourtTile t = mMatrix[x, y];
				if (t.mCourt == 0 || IsSteel(x, y))
				{
					continue;
				}
				BlockTile block = t.mBlock;
				ClearTile(x, y);
				// The target is num rows up: row 27 with num 2 goes to 25. A taken target, such as
				// steel, pushes the block further up; running off the top destroys it and sets
				// overflow.
				int ty = y - num;
				while (ty >= 0 && mMatrix[x, ty].mCourt > 0)
				{
					ty--;
				}
				if (ty < 0)
				{
					mOverflow = true;
					if (block != null)
					{
						Object.Destroy(block.gameObject);
					}
					continue;
				}
				SetTile(x, ty, block);
				if (block != null)
				{
					block.SetOffset(x, ty);
				}
			}
		}
	}

	private BlockTile CreateBlock(BlockTile[] Block, int color, Transform parent, int x, int y)
	{
		GameObject obj = Object.Instantiate(Block[(color - 1) % Block.Length].gameObject) as GameObject;
		obj.transform.parent = parent;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.identity;
		// The block starts at the drawn position of (x, y), reset to a plain block. Callers then
		// call SetOffset so it moves to its real cell: SetCrazyMode passes a row below the grid,
		// and PlaceXuyuan passes row 0.
		obj.transform.localPosition = new Vector3(x * BLOCK_WIDTH, -y * BLOCK_HEIGHT, 0f);
		BlockTile block = obj.GetComponent<BlockTile>();
		block.mColor = color;
		block.mType = 0;
		block.Fuwen = 0;
		block.CanMuBiao = 0;
		block.YuSheIndex = 0;
		block.LinkId = 0;
		block.IsMove = false;
		block.IsCanMove = true;
		block.gameObject.SetActive(true);
		return block;
	}

	//暴走模式：从下面升起 num 行方块，每行有一个空格（randnull 为 -1 时随机）
	public void SetCrazyMode(BlockTile[] Block, Transform PaintParent, int num, float speed, int randnull, GameRunControler run)
	{
		if (num <= 0)
		{
			return;
		}
		MoveUp(num);
		for (int k = 0; k < num; k++)
		{
			int y = COURT_HEIGHT - num + k;
			// A fixed randnull puts the hole in the same column of every new row (randnull % 10).
			// A value of -1 picks a fresh random column for each row; with num 2 the new rows are
			// 26 and 27, created at 28 and 29.
			int hole = randnull >= 0 ? randnull % COURT_WIDTH : Random.Range(0, COURT_WIDTH);
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (x == hole || mMatrix[x, y].mCourt > 0)
				{
					continue;
				}
				int color = Random.Range(1, TileStore.BASE_KIND + 1);
				// In replay (VideoType 2) the colour comes from the next recorded entry. While
				// recording (VideoType 1), each new block's cell and colour are appended.
				if (GameRunControler.VideoType == 2 && GameRunControler.VideoCrazyStep < GameRunControler.VideoCrazyList.Count)
				{
					VideoCrazyControler v = GameRunControler.VideoCrazyList[GameRunControler.VideoCrazyStep++];
					color = v.mColor;
				}
				else if (GameRunControler.VideoType == 1)
				{
					GameRunControler.VideoCrazyList.Add(new VideoCrazyControler(x, y, color));
				}
				BlockTile block = CreateBlock(Block, color, PaintParent, x, COURT_HEIGHT + k);
				block.IsCrazy = true;
				SetTile(x, y, block);
				block.SetMoveSpeed(speed);
				block.SetOffset(x, y);
			}
		}
	}

	//开局方块：从下面升起开局方块的 num 行（TempBlock 的第 InitIndex - num 到 InitIndex - 1 行）
	public void SetInitCanMove(Transform PaintParent, int num, CourtTile[,] TempBlock, int InitIndex, float speed, GameRunControler run)
	{
		if (num <= 0 || TempBlock == null)
		{
			return;
		}
		MoveUp(num);
		// TempBlock is indexed [row, column]. Rows InitIndex - num to InitIndex - 1 map to court
		// rows by y = 28 - InitIndex + r, so InitIndex 5 with num 2 puts TempBlock rows 3 and 4
		// into court rows 26 and 27.
		for (int r = InitIndex - num; r < InitIndex; r++)
		{
			if (r < 0 || r >= TempBlock.GetLength(0))
			{
				continue;
			}
			int y = COURT_HEIGHT - InitIndex + r;
			for (int x = 0; x < COURT_WIDTH && x < TempBlock.GetLength(1); x++)
			{
				CourtTile t = TempBlock[r, x];
				if (t == null || t.mBlock == null || t.mCourt == 0 || mMatrix[x, y].mCourt > 0)
				{
					continue;
				}
				BlockTile block = t.mBlock;
				block.transform.parent = PaintParent;
				block.transform.localScale = new Vector3(1f, 1f, 1f);
				block.transform.localPosition = new Vector3(x * BLOCK_WIDTH, -(y + num) * BLOCK_HEIGHT, 0f);
				block.gameObject.SetActive(true);
				SetTile(x, y, block);
				block.SetMoveSpeed(speed);
				block.SetOffset(x, y);
			}
		}
	}

	//有方块（铁块除外）在可见区域上面，游戏结束
	public bool isGameOver()
	{
		// The overflow flag ends the game even when the hidden rows are empty. Otherwise any
		// non-steel block in the eight hidden rows does.
		if (mOverflow)
		{
			return true;
		}
		for (int y = 0; y < ABOVE_VISIBLE_TOP; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mCourt > 0 && !IsSteel(x, y))
				{
					return true;
				}
			}
		}
		return false;
	}

	//场地上能消除的方块全部消除了
	public bool CheckAllClear()
	{
		return GetShowTimeBlock() == 0;
	}

	//开局方块全部消除了
	public bool CheckInitOver()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mBlock != null && mMatrix[x, y].mBlock.StartBlock)
				{
					return false;
				}
			}
		}
		return true;
	}

	//场地中有小方块正在移动
	public bool CheckBlockIsMove()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				BlockTile b = mMatrix[x, y].mBlock;
				if (b != null && b.IsMove && b.IsCanMove)
				{
					return true;
				}
			}
		}
		return false;
	}

	//消除动画都播放完了（播放完的小方块销毁）
	public bool CheckBlockIsCheck()
	{
		// Walks backward so that RemoveAt does not skip the next entry. An entry Unity has already
		// destroyed compares equal to null and is dropped.
		for (int i = mRomoveList.Count - 1; i >= 0; i--)
		{
			BlockTile b = mRomoveList[i];
			if (b == null)
			{
				mRomoveList.RemoveAt(i);
			}
			else if (b.IsRomoveOver())
			{
				Object.Destroy(b.gameObject);
				mRomoveList.RemoveAt(i);
			}
		}
		return mRomoveList.Count == 0;
	}

	//销毁所有消除的小方块
	public void DestroyList()
	{
		for (int i = 0; i < mRomoveList.Count; i++)
		{
			if (mRomoveList[i] != null)
			{
				Object.Destroy(mRomoveList[i].gameObject);
			}
		}
		mRomoveList.Clear();
	}

	//清空本次连消的符文计数
	public void InitStarPower()
	{
		for (int i = 0; i < mStarPower.Length; i++)
		{
			mStarPower[i] = 0;
		}
	}

	//所有小方块不再相连，各自掉落
	public void ClearAllLink()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mBlock != null)
				{
					mMatrix[x, y].mBlock.UnLink();
				}
			}
		}
	}

	//游戏结束时消除场地中所有方块（播放消除动画）
	public void MoveClearCourt()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mCourt > 0)
				{
					RomoveBlock(x, y, null);
				}
			}
		}
		mOverflow = false;
	}

	//游戏失败时第 row 行的方块变灰
	public void SetAnimDieOver(int row)
	{
		if (row < 0 || row >= COURT_HEIGHT)
		{
			return;
		}
		for (int x = 0; x < COURT_WIDTH; x++)
		{
			if (mMatrix[x, row].mBlock != null)
			{
				mMatrix[x, row].mBlock.SetAnimation("Die");
			}
		}
	}

	//暴走模式结束，暴走方块恢复成普通方块
	public void SetAnimCrazyNormal()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				BlockTile b = mMatrix[x, y].mBlock;
				if (b != null && b.IsCrazy)
				{
					b.IsCrazy = false;
					b.SetAnimation("normal");
				}
			}
		}
	}

	//清空场地（新的一局）
	public void clearCourt()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mBlock != null)
				{
					Object.Destroy(mMatrix[x, y].mBlock.gameObject);
				}
				ClearTile(x, y);
			}
		}
		DestroyList();
		InitStarPower();
		mOverflow = false;
	}

	//把没有在移动的小方块画到它的格子上
	public void paintCourt()
	{
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				BlockTile b = mMatrix[x, y].mBlock;
				if (b != null && !b.IsMove && (b.GetOffsetX() != x || b.GetOffsetY() != y))
				{
					b.SetPos(x, y);
				}
			}
		}
	}

	//场地中能消除的小方块数（结算时每个小方块加分）
	public int GetShowTimeBlock()
	{
		int num = 0;
		for (int y = 0; y < COURT_HEIGHT; y++)
		{
			for (int x = 0; x < COURT_WIDTH; x++)
			{
				if (mMatrix[x, y].mCourt > 0 && !IsSteel(x, y))
				{
					num++;
				}
			}
		}
		return num;
	}

	//许愿技能：在最接近满行的空格中放入 num 个小方块（color 为 0 时随机颜色）
	public void ShowXuyuanSkill(int num, int color, BlockTile[] Block, Transform PaintParent, GameRunControler run)
	{
		for (int i = 0; i < num; i++)
		{
			int c = color > 0 ? color : Random.Range(1, TileStore.BASE_KIND + 1);
			if (PlaceXuyuan(Block, PaintParent, c) == null)
			{
				break;
			}
		}
	}

	//许愿技能附带一个带符文的蓝色小方块
	public void ShowXuyuanSkillFuwen(BlockTile[] Block, Transform PaintParent, GameRunControler run)
	{
		BlockTile block = PlaceXuyuan(Block, PaintParent, 4);
		if (block != null)
		{
			block.Fuwen = TileShow.FuwenOfColor(4);
			block.CanMuBiao = block.Fuwen;
			block.SetAnimation("Fuwen" + block.Fuwen);
		}
	}

	//找一个空格（下面有方块或在最下一行，所在行方块最多）放入一个小方块，从场地上方落下
	private BlockTile PlaceXuyuan(BlockTile[] Block, Transform PaintParent, int color)
	{
		int bestX = -1;
		int bestY = -1;
		if (GameRunControler.VideoType == 2 && GameRunControler.VideoXuyuanStep < GameRunControler.VideoXuyuanList.Count)
		{
			VideoCrazyControler v = GameRunControler.VideoXuyuanList[GameRunControler.VideoXuyuanStep++];
			bestX = v.mX;
			bestY = v.mY;
			color = v.mColor;
		}
		else
		{
			int bestNum = -1;
			for (int y = COURT_HEIGHT - 1; y >= ABOVE_VISIBLE_TOP; y--)
			{
				int rowNum = 0;
				for (int x = 0; x < COURT_WIDTH; x++)
				{
					if (mMatrix[x, y].mCourt > 0)
					{
						rowNum++;
					}
				}
				for (int x = 0; x < COURT_WIDTH; x++)
				{
					// The strict > keeps the first best row found, so ties go to the lower row and
					// then the leftmost cell. A row with 9 blocks and a supported hole at x 4
					// beats any row with fewer blocks.
					if (mMatrix[x, y].mCourt == 0 && (y == COURT_HEIGHT - 1 || mMatrix[x, y + 1].mCourt > 0) && rowNum > bestNum)
					{
						bestNum = rowNum;
						bestX = x;
						bestY = y;
					}
				}
			}
			if (bestX < 0)
			{
				return null;
			}
			if (GameRunControler.VideoType == 1)
			{
				GameRunControler.VideoXuyuanList.Add(new VideoCrazyControler(bestX, bestY, color));
			}
		}
		if (bestX < 0 || bestY < 0 || mMatrix[bestX, bestY].mCourt > 0)
		{
			return null;
		}
		BlockTile block = CreateBlock(Block, color, PaintParent, bestX, 0);
		SetTile(bestX, bestY, block);
		block.SetOffset(bestX, bestY);
		return block;
	}
}
