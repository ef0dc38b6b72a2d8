/*
 * Runs the in-level side of the game controller: it gates buttons, swaps pieces into hold slots,
 * raises starting rows, ranks landing spots, releases skill effects after clears, adjusts time or
 * step limits, runs the start sequence, scores flying numbers, and ends, revives or tears down a
 * level. Much of the state passes through shared fields: mIsPaused, mIsGameOver, mPlayType,
 * StartTimeShow and DaojuIndex carry progress between these methods and animation callbacks such
 * as ReadyGoOK and ShowTimeOverOK. Skill counts arrive in static BlockType_* fields that Court's
 * removeLines raises, and InitDaoju spends them one effect per call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
	#region 按钮检查
	/// <summary>
	/// 游戏进行中（已开局、未暂停、未结束）界面按钮才有效
	/// </summary>
	private bool CheckUICanPress(GameObject button)
	{
		// StartTimeShow stays nonzero until ReadyGoOK sets it to 0 after the countdown, so buttons
		// stay dead through the goal screen and the countdown.
		if (!m_init || GlobalGameDate.isGamePause || mIsGamePaused != 0 || mIsGameOver != 0 || StartTimeShow != 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 方向按钮只在按键模式（及经典、超速模式）有效，触屏旋转按钮只在触屏模式有效
	/// </summary>
	private bool CheckUICanPressOnMode(GameObject button)
	{
		if (!CheckUICanPress(button))
		{
			return false;
		}
		// Modes 2 and 3 accept every button under any operation. Otherwise the touch rotate button
		// needs operation 0 and all other buttons need operation 1, so operation 3 passes neither.
		if (GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
		{
			return true;
		}
		if (button.name == "TouchRightRotate")
		{
			return GlobalGameDate.Game_Operation == 0;
		}
		return GlobalGameDate.Game_Operation == 1;
	}

	/// <summary>
	/// 按操作方式重新设置按钮
	/// </summary>
	private void ResetButton()
	{
		PressDown = 0;
		PressDownTime = 0f;
		isPressLong = false;
		isPressMode3 = false;
		ResetRotateButton();
		// Key buttons show in key operation, and always in modes 2 and 3. The touch rotate button
		// shows only when keys are hidden and operation is 0.
		bool isKey = GlobalGameDate.Game_Operation == 1 || GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3;
		for (int i = 0; i < RotateButton.Length; i++)
		{
			RotateButton[i].gameObject.SetActive(isKey);
		}
		RotateBg.SetActive(isKey);
		TouchRotateButton.gameObject.SetActive(!isKey && GlobalGameDate.Game_Operation == 0);
		TouchControler.SetActive(GlobalGameDate.Game_Operation == 0 || GlobalGameDate.Game_Operation == 3);
	}
	#endregion

	#region 暂存
	private void Button_Hold(GameObject button)
	{
		// During teaching the usual state check is skipped, but a pause or an ended game still
		// blocks the hold.
		if (!GlobalGameDate.IsInTeaching && !CheckUICanPress(button))
		{
			return;
		}
		if (mIsPaused || mIsGameOver != 0)
		{
			return;
		}
		AddHold();
	}

	private TileShow GetHoldTile(int Index)
	{
		// Any index other than 1 to 3 falls to slot 4. SetHoldTile, GetYuSheTile and SetYuShePath
		// use the same mapping.
		switch (Index)
		{
		case 1:
			return mHoldTile1;
		case 2:
			return mHoldTile2;
		case 3:
			return mHoldTile3;
		default:
			return mHoldTile4;
		}
	}

	private void SetHoldTile(int Index, TileShow tile)
	{
		switch (Index)
		{
		case 1:
			mHoldTile1 = tile;
			break;
		case 2:
			mHoldTile2 = tile;
			break;
		case 3:
			mHoldTile3 = tile;
			break;
		default:
			mHoldTile4 = tile;
			break;
		}
	}

	/// <summary>
	/// 当前方块放入第Index个暂存格，暂存格中原有的方块成为当前方块（空格时取下一个预告方块）
	/// </summary>
	private void Add_Hold(int Index)
	{
		TileShow hold = GetHoldTile(Index);
		TileShow cur = mCurrentTile;
		// Previews are cleared first and rebuilt by CheckYuShe at the end, because the current
		// piece changes in between.
		ClearYushe();
		DestroyRomoveParticle();
		// An empty slot takes the next piece from the queue instead. next3 becomes current, next2
		// moves into next3's display and next1 into next2's, and the new current piece appears at
		// the spawn point.
		if (hold == null)
		{
			mCurrentTile = mNextTile3;
			mCurrentTile.SetTileParent(PaintParent);
			mNextTile3 = mNextTile2;
			mNextTile3.SetTileParent(NextParent[2]);
			mNextTile2 = mNextTile1;
			mNextTile2.SetTileParent(NextParent[1]);
			mNextTile3.InitPaint();
			mNextTile2.InitPaint();
			SerCurrentTile1();
			InitCurrentTile();
		}
		else
		{
			// A held piece takes over the current piece's position rather than going back to the
			// spawn point.
			mCurrentTile = hold;
			mCurrentTile.SetTileParent(PaintParent);
			mCurrentTile.setOffset(mCourt, cur.getOffsetX(), cur.getOffsetY());
			mCurrentTile.SetTileVisible(true);
		}
		// Index must be 1 to 4 here, because it indexes HoldParent directly.
		cur.SetTileParent(HoldParent[Index - 1].gameObject.transform);
		cur.InitPaint();
		cur.SetTileVisible(true);
		SetHoldTile(Index, cur);
		mHoldCurrentTile = mCurrentTile;
		mIsComboLock = false;
		GameTime = 0f;
		gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_GameRunRatate);
		CheckYuShe();
	}
	#endregion

	#region 方块初始化
	/// <summary>
	/// 当前方块回到出生位置并显示
	/// </summary>
	private void InitCurrentTile()
	{
		mCurrentTile.SetTileParent(PaintParent);
		// The spawn column is (10 - 5) / 2 + 1 = 3 with integer division, at row 8, the first
		// visible row.
		mCurrentTile.setOffset(mCourt, (Court.COURT_WIDTH - 5) / 2 + 1, Court.ABOVE_VISIBLE_TOP);
		mCurrentTile.SetTileVisible(true);
		mHoldCurrentTile = mCurrentTile;
		mIsComboLock = false;
		mIsFast = false;
		GameTime = 0f;
		gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_GameRunAppearBlock);
	}

	/// <summary>
	/// 新方块按关卡的技能方块几率变成技能方块（录像回放时保持录下的类型）
	/// </summary>
	private void InitBlockType(TileShow tile)
	{
		// Replayed pieces keep their recorded type, pieces that already have a type are left
		// alone, and a chance of 0 or less never converts.
		if (VideoType == 2 || tile.mTileType > 0 || gameManager.GameBlock_Special <= 0)
		{
			return;
		}
		// GameBlock_Special is a percentage: with 15, the values 0 to 14 out of 0 to 99 succeed.
		// The type range is inclusive because integer Random.Range excludes its upper bound, and
		// one of the four cells becomes the skill block.
		if (Random.Range(0, 100) < gameManager.GameBlock_Special)
		{
			tile.mTileType = Random.Range(BlockType_Fenli_Index, BlockType_Yunshi_Index + 1);
			tile.mInitIndex = Random.Range(0, 4);
			BlockTile block = tile.CurBlock[tile.mInitIndex];
			block.mType = tile.mTileType;
			block.SetAnimation("Daoju" + tile.mTileType);
		}
	}

	/// <summary>
	/// 开局方块中相邻的同色小方块连成一个整体
	/// </summary>
	private void InitBlockLink()
	{
		int rows = TempBlock.GetLength(0);
		bool[,] done = new bool[rows, Court.COURT_WIDTH];
		List<BlockTile> group = new List<BlockTile>();
		// Same-coloured starting blocks are grouped by a stack-based flood fill over the
		// 4-neighbours in TempBlock [row, column]. Marking a cell done when it is pushed means
		// each cell is visited once.
		Stack<IntVector2> open = new Stack<IntVector2>();
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < Court.COURT_WIDTH; j++)
			{
				if (done[i, j] || TempBlock[i, j] == null)
				{
					continue;
				}
				int color = TempBlock[i, j].mBlock.mColor;
				group.Clear();
				done[i, j] = true;
				open.Push(new IntVector2 { X = j, Y = i });
				while (open.Count > 0)
				{
					IntVector2 p = open.Pop();
					group.Add(TempBlock[p.Y, p.X].mBlock);
					for (int k = 0; k < 4; k++)
					{
						int x = p.X + (k == 0 ? -1 : (k == 1 ? 1 : 0));
						int y = p.Y + (k == 2 ? -1 : (k == 3 ? 1 : 0));
						if (x < 0 || y < 0 || x >= Court.COURT_WIDTH || y >= rows || done[y, x] || TempBlock[y, x] == null || TempBlock[y, x].mBlock.mColor != color)
						{
							continue;
						}
						done[y, x] = true;
						open.Push(new IntVector2 { X = x, Y = y });
					}
				}
				// Single blocks and steel groups are left unlinked.
				if (group.Count > 1 && color != BlockTile.COLOR_STEEL)
				{
					BlockTile.Link(group.ToArray());
				}
			}
		}
	}

	/// <summary>
	/// 开局方块的最下面Index行直接放进场地（从下面升上来）
	/// </summary>
	private void InitBlockPos(int Index)
	{
		int rows = TempBlock.GetLength(0);
		// Places the last Index rows of TempBlock at the bottom by y = 28 - rows + i. With 6 rows
		// and Index 2, rows 4 and 5 go to court rows 26 and 27.
		for (int i = rows - Index; i < rows; i++)
		{
			int y = Court.COURT_HEIGHT - rows + i;
			for (int j = 0; j < Court.COURT_WIDTH; j++)
			{
				CourtTile tile = TempBlock[i, j];
				// Taken cells are skipped, and the matrix is written directly rather than through
				// Court's SetTile, so DropFlag keeps its old value.
				if (tile == null || mCourt.getMatrix()[j, y].mCourt > 0)
				{
					continue;
				}
				tile.mBlock.transform.parent = PaintParent;
				tile.mBlock.transform.localScale = CTools.getVector3(1, 1, 1);
				// Each block starts at local y -1500, lower than row 27's -1242, and SetOffset
				// then moves it up to its cell.
				tile.mBlock.transform.localPosition = CTools.getVector3(j * Court.BLOCK_WIDTH, -1500, 0);
				mCourt.getMatrix()[j, y].mCourt = tile.mCourt;
				mCourt.getMatrix()[j, y].mBlock = tile.mBlock;
				tile.mBlock.SetOffset(j, y);
			}
		}
	}

	/// <summary>
	/// 会升起的开局方块：还没有升进场地的行不显示
	/// </summary>
	private void SetInitBlockVisible()
	{
		// Rows from InitIndex on have not been raised yet. Their blocks stay hidden until
		// SetInitCanMove parents them to PaintParent and activates them.
		for (int i = InitIndex; i < TempBlock.GetLength(0); i++)
		{
			for (int j = 0; j < Court.COURT_WIDTH; j++)
			{
				if (TempBlock[i, j] != null && TempBlock[i, j].mBlock != null && TempBlock[i, j].mBlock.transform.parent != PaintParent)
				{
					TempBlock[i, j].mBlock.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 开局方块升起的过程中，每0.1秒更新一次等待中的开局方块的显示
	/// </summary>
	private void UpdateInitBlockMove()
	{
		if (TempBlock == null || !gameManager.InitStart || InitIndex >= TempBlock.GetLength(0))
		{
			return;
		}
		UpdateInitBlockMoveTime += Time.deltaTime;
		// The timer is reset to 0 rather than reduced by 0.1, so any overshoot is dropped.
		if (UpdateInitBlockMoveTime >= 0.1f)
		{
			UpdateInitBlockMoveTime = 0f;
			SetInitBlockVisible();
		}
	}

	/// <summary>
	/// 场地整体上移：先升起剩下的开局方块，没有时从下面升起带空格的方块行
	/// </summary>
	private void UpdateGameView()
	{
		// A GameViewMoveNGrid of 0 or less still raises one row.
		int Num = gameManager.GameViewMoveNGrid > 0 ? gameManager.GameViewMoveNGrid : 1;
		if (gameManager.InitStart && TempBlock != null && InitIndex < TempBlock.GetLength(0))
		{
			int oldInitIndex = InitIndex;
			// InitIndex is clamped to the TempBlock row count, so the last raise can be shorter:
			// with 10 rows, InitIndex 9 and Num 2, only 1 row rises.
			InitIndex = Mathf.Min(InitIndex + Num, TempBlock.GetLength(0));
			mCourt.SetInitCanMove(PaintParent, InitIndex - oldInitIndex, TempBlock, InitIndex, 800f, this);
		}
		else
		{
			// Once the starting rows are used up, rows with one random hole rise instead.
			mCourt.SetCrazyMode(Block, PaintParent, Num, 800f, -1, this);
		}
	}
	#endregion

	#region 预设（预射）方块
	private TileShow GetYuSheTile(int Index)
	{
		switch (Index)
		{
		case 1:
			return mYuSheTile1;
		case 2:
			return mYuSheTile2;
		case 3:
			return mYuSheTile3;
		default:
			return mYuSheTile4;
		}
	}

	private void SetYuShePath(int Index, int[,] path)
	{
		switch (Index)
		{
		case 1:
			Path1 = path;
			break;
		case 2:
			Path2 = path;
			break;
		case 3:
			Path3 = path;
			break;
		default:
			Path4 = path;
			break;
		}
	}

	/// <summary>
	/// 触屏模式（闯关、闪电战）显示4个预设落点，其它方式显示当前方块的落点
	/// </summary>
	private bool IsYuSheMode()
	{
		return GlobalGameDate.Game_Operation == 0 && (GlobalGameDate.GameMode == 0 || GlobalGameDate.GameMode == 1);
	}

	/// <summary>
	/// 当前方块从当前位置旋转、平移、落下到落点的路径 [步, x y 形状]
	/// </summary>
	private int[,] GetYuShePath(CheckItem item)
	{
		int x = mCurrentTile.getOffsetX();
		int y = mCurrentTile.getOffsetY();
		// The path has one entry per position, including the start. From (3, 8) to (5, 20) it has
		// 1 + 2 + 12 = 15 entries: the piece moves sideways first, then down, and each entry holds
		// the position before that step.
		int steps = 1 + Mathf.Abs(item.X - x) + Mathf.Max(0, item.Y - y);
		int[,] path = new int[steps, 3];
		for (int i = 0; i < steps; i++)
		{
			path[i, 0] = x;
			path[i, 1] = y;
			// Every entry already carries the target shape, so the rotation counts as done at the
			// start. A target above the current row adds no vertical steps.
			path[i, 2] = item.Shape;
			if (x != item.X)
			{
				x += item.X > x ? 1 : -1;
			}
			else if (y < item.Y)
			{
				y++;
			}
		}
		return path;
	}

	/// <summary>
	/// 落点评分：越低越好，能消行加分，下面留空格减分
	/// </summary>
	private int GetYuSheScore(int shape, int x, int y)
	{
		CourtTile[,] court = mCourt.getMatrix();
		int[,] matrix = TileStore.GetMatrix(shape);
		int score = 0;
		for (int i = 0; i < 4; i++)
		{
			int bx = x + TileStore.TileX[shape, i];
			int by = y + TileStore.TileY[shape, i];
			// Deeper cells score more, 10 per row, so lower resting spots win; candidates are
			// sorted with the highest score first.
			score += by * 10;
			int mx = TileStore.TileX[shape, i];
			int my = TileStore.TileY[shape, i] + 1;
			// A cell directly below that belongs to the piece itself does not count as a hole.
			bool self = my < 4 && matrix[mx, my] > 0;
			// Each piece cell resting over an empty cell loses 30. The bottom row has nothing
			// below it, so it is never penalised.
			if (!self && by + 1 < Court.COURT_HEIGHT && court[bx, by + 1].mCourt == 0)
			{
				score -= 30;
			}
		}
		for (int row = y; row < y + 4 && row < Court.COURT_HEIGHT; row++)
		{
			if (row < 0)
			{
				continue;
			}
			int count = 0;
			for (int col = 0; col < Court.COURT_WIDTH; col++)
			{
				int mx = col - x;
				int my = row - y;
				if (court[col, row].mCourt > 0 || (mx >= 0 && mx < 4 && matrix[mx, my] > 0))
				{
					count++;
				}
			}
			if (count == Court.COURT_WIDTH)
			{
				score += 100;
			}
		}
		return score;
	}

	/// <summary>
	/// 算出当前方块当前形状的4个最好落点，记在 RorateCheckItem 中并显示
	/// </summary>
	private void CheckYuSheItem(bool isFlicker)
	{
		if (!IsYuSheMode())
		{
			CheckYuShe1();
			return;
		}
		int shape = mCurrentTile.getShape();
		int y0 = mCurrentTile.getOffsetY();
		// CheckYuShe sets mRotateIndex to shape % 4 + 1, so r is the rotation 0 to 3 whose results
		// are cached.
		int r = (mRotateIndex - 1) % 4;
		List<CheckItem> items = new List<CheckItem>();
		mYuSheTile.SetMTile(shape, false);
		// Starting at -3 covers offsets where the shape's own empty columns lie left of the court.
		// Columns where the piece does not fit at its current row are skipped.
		for (int x = -3; x < Court.COURT_WIDTH; x++)
		{
			if (!mCurrentTile.CheckPushOnCourt(mCourt, mCurrentTile.getMatrix(), x, y0))
			{
				continue;
			}
			mYuSheTile.setOffset(x, y0);
			int y = isFlicker ? mYuSheTile.GetfastDropOnCourtFlicker(mCourt) : mYuSheTile.GetfastDropOnCourt(mCourt);
			// Subtracting the column distance tips near ties toward spots close to the current
			// column.
			int score = GetYuSheScore(shape, x, y) - Mathf.Abs(x - mCurrentTile.getOffsetX());
			items.Add(new CheckItem { X = x, Y = y, Shape = shape, Score = score });
		}
		// Sorts highest score first; List.Sort is not stable, so equal scores have no fixed order.
		// The top four fill this rotation's slots, and fewer candidates leave nulls.
		items.Sort((a, b) => b.Score - a.Score);
		for (int k = 0; k < 4; k++)
		{
			RorateCheckItem[r, k] = k < items.Count ? items[k] : null;
			EndPath[r, k] = k < items.Count ? new IntVector2 { X = items[k].X, Y = items[k].Y } : null;
		}
		// Marks this rotation as computed; CheckYuShe resets all four marks for each new piece.
		mRotateOK[r] = 1;
		mYuSheTile.SetTileVisible(false);
		SetYuSheOK();
	}

	/// <summary>
	/// 预设方块换成当前形状的落点
	/// </summary>
	private void SetYuShe()
	{
		CheckYuSheItem(false);
	}

	/// <summary>
	/// 闪烁方块可以穿过方块，预设落点是这一列能放下的最低位置
	/// </summary>
	private void SetYuSheFlicker()
	{
		CheckYuSheItem(true);
	}

	/// <summary>
	/// 显示当前旋转已经算好的预设落点
	/// </summary>
	private void SetYuSheOK()
	{
		int r = (mRotateIndex - 1) % 4;
		// Cached spots that were computed for another shape are recomputed. CheckYuSheItem then
		// calls back here, and the shapes now match.
		if (RorateCheckItem[r, 0] != null && RorateCheckItem[r, 0].Shape != mCurrentTile.getShape())
		{
			mRotateOK[r] = 0;
			CheckYuSheItem(mCurrentTile.getShape() >= TileShow.ShapeFlickerStart && mCurrentTile.getShape() < TileShow.ShapeFlickerStart + 4);
			return;
		}
		tempCheckItem.Clear();
		for (int k = 0; k < 4; k++)
		{
			CheckItem item = RorateCheckItem[r, k];
			TileShow tile = GetYuSheTile(k + 1);
			tempCheckItem.Add(item);
			if (item == null)
			{
				// A missing spot hides its preview tile and clears its path.
				tile.SetTileVisible(false);
				SetYuShePath(k + 1, null);
				continue;
			}
			tile.SetMTile(item.Shape, false);
			tile.setOffset(item.X, item.Y);
			tile.SetAnimationYuSheDaoju(mCurrentTile, true);
			tile.SetTileVisible(true);
			SetYuShePath(k + 1, GetYuShePath(item));
		}
	}

	/// <summary>
	/// 新方块出现或场地变化后重新算预设
	/// </summary>
	private void CheckYuShe()
	{
		ClearYushe();
		if (mIsGameOver != 0 || !mCurrentTile.CheckTileVisible())
		{
			return;
		}
		for (int i = 0; i < mRotateOK.Length; i++)
		{
			mRotateOK[i] = 0;
		}
		mRotateIndex = mCurrentTile.getShape() % 4 + 1;
		if (!IsYuSheMode())
		{
			CheckYuShe1();
			return;
		}
		// The four flicker shapes starting at ShapeFlickerStart take the flicker landing search.
		if (mCurrentTile.getShape() >= TileShow.ShapeFlickerStart && mCurrentTile.getShape() < TileShow.ShapeFlickerStart + 4)
		{
			SetYuSheFlicker();
		}
		else
		{
			SetYuShe();
		}
	}

	/// <summary>
	/// 当前方块左右移动后：更新落点影子和预设路径
	/// </summary>
	private void CheckYuShe1()
	{
		if (!mCurrentTile.CheckTileVisible())
		{
			return;
		}
		// In spot mode the four ranked spots stay as they are, and only their paths are rebuilt
		// from the new position. In other modes the single landing shadow follows the piece.
		if (IsYuSheMode())
		{
			for (int k = 0; k < tempCheckItem.Count; k++)
			{
				if (tempCheckItem[k] != null)
				{
					SetYuShePath(k + 1, GetYuShePath(tempCheckItem[k]));
				}
			}
			return;
		}
		SetYuSheTile(mYuSheTile, mCurrentTile);
		mYuSheTile.SetAnimationYuSheDaoju(mCurrentTile, true);
		mYuSheTile.SetTileVisible(true);
	}

	/// <summary>
	/// 长按时第一个预设方块跟随当前方块，松开后落到这里
	/// </summary>
	private void CheckYuSheOnLong()
	{
		CheckItem item = new CheckItem { X = mCurrentTile.getOffsetX(), Y = mCurrentTile.GetfastDropOnCourt(mCourt), Shape = mCurrentTile.getShape() };
		// Pads the list so that slot 0 exists before it is overwritten.
		while (tempCheckItem.Count < 4)
		{
			tempCheckItem.Add(null);
		}
		tempCheckItem[0] = item;
		Path1 = GetYuShePath(item);
		mYuSheTile1.SetMTile(item.Shape, false);
		mYuSheTile1.setOffset(item.X, item.Y);
		mYuSheTile1.SetTileVisible(true);
	}

	/// <summary>
	/// 教学中旋转时只显示对应的一个预设方块
	/// </summary>
	private void SetCurrentYuSheIndex(int Index)
	{
		// An mRotateCanRotateIndex of 1 to 3 picks one of the other order tables, and any other
		// value uses the default. All previews are hidden before the chosen one is shown.
		int[] order = mRotateCanRotateArray;
		if (mRotateCanRotateIndex == 1)
		{
			order = mRotateCanRotateArray1;
		}
		else if (mRotateCanRotateIndex == 2)
		{
			order = mRotateCanRotateArray2;
		}
		else if (mRotateCanRotateIndex == 3)
		{
			order = mRotateCanRotateArray3;
		}
		SetYuSheTeach(0);
		GetYuSheTile(order[(Index - 1) % 4]).SetTileVisible(true);
	}

	/// <summary>
	/// 教学中只显示前Num个预设方块（0 全部隐藏）
	/// </summary>
	private void SetYuSheTeach(int Num)
	{
		for (int k = 1; k <= 4; k++)
		{
			// Tile k shows only when k is at most Num and spot k exists.
			GetYuSheTile(k).SetTileVisible(k <= Num && tempCheckItem.Count >= k && tempCheckItem[k - 1] != null);
		}
	}
	#endregion

	#region 道具（技能）
	/// <summary>
	/// 消行后释放消除的技能方块和购买的技能，有技能释放时返回true
	/// </summary>
	private bool InitDaoju()
	{
		// At most one effect starts per call, checked in this order: DaojuIndex 4, then separation
		// or earthquake, wish, avalanche, laser or meteor or shooting star, and finally the
		// I-piece effect, which returns false.
		if (DaojuIndex == 4)
		{
			//雪崩
			DaojuIndex = 0;
			XuebengShowOK(null);
			CurMode = true;
			mPlayType = 2;
			return true;
		}
		if (BlockType_Fenli > 0 || BlockType_Dizhen > 0)
		{
			//分离、地震：场地震动后所有方块分开各自落下
			BlockType_Fenli = 0;
			BlockType_Dizhen = 0;
			DaojuIndex = 1;
			mIsPaused = true;
			gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaoju1);
			CreatAssistEffect(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_Dizhenbo]));
			return true;
		}
		// A purchased wish (PaySkillIndex 2) is handled in SetFenliDizhan instead. This branch
		// drops 5 blocks of random colours.
		if (BlockType_Xuyuan > 0 && PaySkillIndex != 2)
		{
			//许愿：空格中落下许愿方块
			BlockType_Xuyuan--;
			mCourt.ShowXuyuanSkill(5, 0, Block, PaintParent, this);
			CurMode = true;
			mPlayType = 2;
			return true;
		}
		// An avalanche from a block only fires while no purchased skill is active.
		if (BlockType_Xuebeng > 0 && PaySkillIndex == 0)
		{
			BlockType_Xuebeng--;
			XuebengShowOK(null);
			CurMode = true;
			mPlayType = 2;
			return true;
		}
		if (BlockType_Jiguang > 0 || BlockType_Yunshi > 0 || BlockType_Liuxing > 0)
		{
			//激光消除最上面3行，陨石、流星消除最上面2行
			bool isJiguang = BlockType_Jiguang > 0;
			if (isJiguang)
			{
				BlockType_Jiguang--;
			}
			else if (BlockType_Yunshi > 0)
			{
				BlockType_Yunshi--;
			}
			else
			{
				BlockType_Liuxing--;
			}
			int lines = 0;
			int posY = 0;
			// The laser has priority and clears 3 rows; the others clear 2. Each pass clears the
			// current topmost non-steel row and drops the rows above, so a court height of 8 gives
			// row 20, and an empty court stops the loop early.
			for (int i = 0; i < (isJiguang ? 3 : 2); i++)
			{
				int height = mCourt.CheckCourtMaxHeight();
				if (height <= 0)
				{
					break;
				}
				int row = Court.COURT_HEIGHT - height;
				int[] eliminated = mCourt.eliminateRows(row, 1, this, true);
				posY = eliminated[2];
				if (isJiguang)
				{
					CreatJiguangAnim(eliminated[2]);
				}
				else
				{
					// Subtracting 46 moves the anchor from the row's top edge to its bottom edge,
					// matching removeLines.
					CreatRomoveAnim(eliminated[2] - 46);
				}
				lines++;
			}
			// Lines and score count only if a row was cleared, but the skill counter is consumed
			// and true is returned either way.
			if (lines > 0)
			{
				mDeLine += lines;
				GlobalGameDate.Count_Line += lines;
				CreatNormalScore(ScoreLength.gameObject.transform, 230f, posY, countScore(lines, 1, 1));
			}
			mPlayType = 2;
			return true;
		}
		if (BlockType_Sanshu > 0)
		{
			//接下来出现I方块
			BlockType_Sanshu = 0;
			// Only sets up the next-piece effect and returns false, so the caller carries on as if
			// no skill had been released.
			Particle_SanshuObjIndex = 3;
			if (mNextSkill3 == null)
			{
				mNextSkill3 = new TileShow(NextParent[0], Block, 0, gameManager);
				mNextSkill3.SetTileVisible(false);
			}
			if (Particle_Sanshu1Obj == null)
			{
				Particle_Sanshu1Obj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_Particle_Sanshu1]), 0, 0, 0, NextParent[0]);
			}
			Particle_Sanshu1Obj.SetActive(true);
		}
		return false;
	}

	/// <summary>
	/// 技能释放后等方块落稳再继续
	/// </summary>
	private bool UpdateDaoju()
	{
		// DaojuIndex 3, set by the purchased wish, holds play until GameTime reaches 0.3.
		if (DaojuIndex == 3)
		{
			if (GameTime < 0.3f)
			{
				return true;
			}
			DaojuIndex = 0;
		}
		return false;
	}

	/// <summary>
	/// 暂停中进行的技能：全屏分离（震动1秒后所有方块分开落下）、购买的许愿（许愿方块落下1秒后继续）
	/// </summary>
	private void SetFenliDizhan()
	{
		if (mIsGamePaused != 0 || mIsGameOver != 0)
		{
			return;
		}
		// A purchased wish starts only when XuyuanTime has run out. It then sets XuyuanTime to 1
		// and DaojuIndex to 3, which UpdateDaoju waits on.
		if (PaySkillIndex == 2 && BlockType_Xuyuan > 0 && XuyuanTime <= 0)
		{
			BlockType_Xuyuan--;
			DaojuIndex = 3;
			CurMode = true;
			XuyuanTime = 1f;
		}
		if (DaojuIndex != 1)
		{
			return;
		}
		// The first pass starts the shake. After 1 second of accumulated frame time, all links are
		// cleared so blocks fall separately, and play resumes.
		if (!FenliShow)
		{
			FenliShow = true;
			FenliShowTime = 0f;
			SetShake();
		}
		FenliShowTime += Time.deltaTime;
		if (FenliShowTime >= 1f)
		{
			FenliShow = false;
			DaojuIndex = 0;
			mCourt.ClearAllLink();
			CurMode = true;
			mIsPaused = false;
		}
	}

	/// <summary>
	/// 录像回放：到了录下的时间就使用录下的技能
	/// </summary>
	private void UpdateVidioSkill()
	{
		// Runs only in replay and only when idle: no purchased skill active, mPlayType 0 and
		// recorded skills left. It uses at most one skill per call.
		if (VideoType != 2 || PaySkillIndex != 0 || mPlayType != 0 || mIsGameOver != 0 || VideoSkillStep >= VideoSkillList.Count)
		{
			return;
		}
		VideoSkillControler skill = VideoSkillList[VideoSkillStep];
		// Waits until the game clock reaches the recorded time.
		if (skill.SkillTime > (float)gameManager.mGameTime)
		{
			return;
		}
		VideoSkillStep++;
		mIsPaused = true;
		PaySkillIndex = skill.SkillId;
		mCurrentTile.SetTileVisible(false);
		ClearYushe();
		gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
		// Skill 4 shows the add-steps or add-time object according to GameOverType. Other skills
		// show the skill button with ButtonType set to the skill id + 1.
		if (skill.SkillId == 4)
		{
			PayObj1 = CreatObj(myResourcesManager.GetObj(LoadObjName[gameManager.GameOverType == 2 ? LoadObjName_PaySkill_Add25Step : LoadObjName_PaySkill_Add25Time]), 0, 50, 1100, gameGui.GUIParent);
			return;
		}
		PayObj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
		UIAnimationLockButton show = PayObj.GetComponent<UIAnimationLockButton>();
		show.ButtonType = skill.SkillId + 1;
		show.setPressState();
	}

	/// <summary>
	/// 清除方块下落时的粒子效果
	/// </summary>
	private void DestroyRomoveParticle()
	{
		for (int i = 0; i < RomoveParticleObj.Length; i++)
		{
			if (RomoveParticleObj[i] != null)
			{
				Destroy(RomoveParticleObj[i]);
				RomoveParticleObj[i] = null;
			}
		}
		RomoveParticleObjIndex = 0;
	}

	/// <summary>
	/// 方块快速下落时每个小方块带上对应颜色的粒子效果
	/// </summary>
	private void InitRomoveParticle()
	{
		DestroyRomoveParticle();
		for (int i = 0; i < mCurrentTile.CurBlock.Length && i < RomoveParticleObj.Length; i++)
		{
			BlockTile block = mCurrentTile.CurBlock[i];
			// Colours at or above ShapeGoodsStart are reduced by 24 for the range check only. A
			// particle is created for each cell that passes.
			int color = block.mColor >= TileShow.ShapeGoodsStart ? block.mColor - 24 : block.mColor;
			if (color >= 1 && color <= RomoveParticle.Length)
			{
				CreatRomoveParticle(block.transform, 0, 0, block.mColor);
			}
		}
	}

	/// <summary>
	/// 场地震动
	/// </summary>
	private void SetShake()
	{
		// The Animator is enabled first so the trigger takes effect even if it had been switched
		// off.
		AnimatorObj.enabled = true;
		AnimatorObj.SetTrigger("Shake");
	}

	/// <summary>
	/// 能量条显示Index格能量
	/// </summary>
	private void ShowEnergyAnim(bool isDown, int Index)
	{
		for (int i = 0; i < Energy.Length; i++)
		{
			// Only active bars get the new count. The sound plays only when the bar rises (isDown
			// false).
			if (Energy[i].gameObject.activeSelf)
			{
				Energy[i].ShowIndex = Index;
				Energy[i].setNormalState();
			}
		}
		if (!isDown)
		{
			gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Jingli);
		}
	}

	/// <summary>
	/// 目标数字变化时播放跳动动画
	/// </summary>
	private void SetFuwenObjPlayAnim(GameObject Cobj)
	{
		UIAnimationButton[] anims = Cobj.GetComponentsInChildren<UIAnimationButton>();
		foreach (UIAnimationButton anim in anims)
		{
			anim.setPressState();
		}
	}
	#endregion

	#region 时间、步数
	/// <summary>
	/// 增加时间或步数并提示 Type 0 连击奖励 1 宠物、道具奖励
	/// </summary>
	private void AddTimeOrStep(int Type, int Num)
	{
		// Does nothing for an amount of 0 or less, or on a level without a time or step limit
		// (GameOverType 0). The counter's press animation waits until the countdown is over.
		if (Num <= 0 || gameManager.GameOverType == 0)
		{
			return;
		}
		AddTimeOrStepNoShow(Num);
		gameGui.gameMusicContronler.PlayEffectSound(Type == 0 ? GameMusicAudioContronler.EffectSound_ShowTime : GameMusicAudioContronler.EffectSound_RMBDaojuUse);
		if (StartTime != null && StartTimeShow == 0)
		{
			StartTime.SetAnim_Press();
		}
	}

	/// <summary>
	/// 增加时间或步数（不提示）
	/// </summary>
	private void AddTimeOrStepNoShow(int Num)
	{
		if (gameManager.GameOverType == 0)
		{
			return;
		}
		// Adds straight to GameOverParameter, the time or step limit, then calls CheckWarnTime
		// once the counter is in play.
		gameManager.GameOverParameter += Num;
		if (StartTime != null && StartTimeShow == 0)
		{
			CheckWarnTime(false);
		}
	}
	#endregion

	#region 开局
	/// <summary>
	/// 开局：显示时间或步数，显示任务，然后321开始
	/// </summary>
	public void InitGameStart()
	{
		// The skill counters are static and outlive the previous level, so they are zeroed before
		// a new start.
		BlockType_Beiji = 0;
		BlockType_Dizhen = 0;
		BlockType_Jiabei = 0;
		BlockType_Jiguang = 0;
		BlockType_Sanshu = 0;
		BlockType_Yunshi = 0;
		BlockType_Fenli = 0;
		BlockType_Liuxing = 0;
		BlockType_Xuyuan = 0;
		BlockType_Xuebeng = 0;
		mIsPaused = true;
		CTools.SetButtonCanOnClick(gameObject, true);
		SetAllVisible();
		GameRunShowScoreAnimOver();
		InitEventStartLevel();
		CheckGamePetAddStepOrTime();
		CheckGamePetPlaySkillStart();
		if (GlobalGameDate.Game_Operation == 1)
		{
			gameGui.gameMusicContronler.PlayGameBgMusic(GameMusicAudioContronler.BgMusic_GameRunMode);
		}
		else if (GlobalGameDate.GameMode == 0)
		{
			gameGui.gameMusicContronler.SetArrayBGMusicPlay(5, 6, 11);
		}
		else
		{
			gameGui.gameMusicContronler.PlayGameBgMusic(GameMusicAudioContronler.BgMusic_GameRun);
		}
		// Time and step levels create their counter object and return here. The goal screen below
		// is reached only by levels without a limit.
		if (gameManager.GameOverType == 1)
		{
			CreatStartTime(myResourcesManager.GetObj(LoadObjName[LoadObjName_StartTime]), 0);
			return;
		}
		if (gameManager.GameOverType == 2)
		{
			CreatStartTime(myResourcesManager.GetObj(LoadObjName[LoadObjName_StartStep]), 1);
			return;
		}
		// StartTimeShow -2 marks the countdown as pending; GameRusume restarts it if a pause
		// interrupts.
		StartTimeShow = -2;
		if (GlobalGameDate.GameMode == 0 || GlobalGameDate.GameMatch > 0)
		{
			GameObject TempTaskObj = gameGui.ShowGameTask();
			GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
			Tempcontroler.gameRun = this;
			// Matches pass GameMatch + 6 as the task type, and levels pass their pass type. The
			// task object is created hidden.
			Tempcontroler.Init(GlobalGameDate.GameMatch > 0 ? GlobalGameDate.GameMatch + 6 : gameManager.PassLevelType);
			TempTaskObj.SetActive(false);
			TaskControler = Tempcontroler;
		}
		ShowGameTask();
	}

	/// <summary>
	/// 任务看完：游戏中查看任务时继续游戏，开局时显示本关目标并321开始
	/// </summary>
	public void ShowGameTask()
	{
		// When the task is reopened mid-game, this only resumes play.
		if (ShowTaskAgain)
		{
			ShowTaskAgain = false;
			GameRusume();
			return;
		}
		int type = gameManager.PassLevelType;
		if (GlobalGameDate.GameMode == 0)
		{
			// Pass types 1 to 3 use aim slot 3 and the others use slot 1. Rune goals instead use
			// one slot per rune.
			Transform aim = GameAim[(type >= 1 && type <= 3) ? 3 : 1].transform;
			if (type == 0)
			{
				// Only runes with a nonzero target get a counter, placed under the aim slot with
				// the same index.
				int[] param = new int[]{gameManager.PassLevelParameter1, gameManager.PassLevelParameter2, gameManager.PassLevelParameter3};
				for (int k = 0; k < FuwenObj.Length; k++)
				{
					if (param[k] > 0)
					{
						FuwenObj[k] = CreatObj(myResourcesManager.GetObj("Mubiao/", LoadObjName[LoadObjName_Mubiao_Fuwen1 + k]), 0, 0, 0, GameAim[k].transform).GetComponent<NumberShow>();
						FuwenObj[k].HpNumber = param[k];
						FuwenObj[k].Init();
					}
				}
			}
			else if (type == 3 || type == 6)
			{
				Mubiao_CObj = CreatObj(myResourcesManager.GetObj("Mubiao/", LoadObjName[type == 3 ? LoadObjName_Mubiao_AllClear : LoadObjName_Mubiao_ClearHeight]), 0, 0, 0, aim);
			}
			else
			{
				// Indexed by pass type 0 to 8. The 0 entries belong to types 0, 3 and 6, which the
				// branches above handle.
				int[] mubiao = new int[]{0, LoadObjName_Mubiao_ScoreNum, LoadObjName_Mubiao_Time, 0, LoadObjName_Mubiao_NClear, LoadObjName_Mubiao_Block, 0, LoadObjName_Mubiao_Fangk, LoadObjName_Mubiao_Hang};
				Mubiao_Obj = CreatObj(myResourcesManager.GetObj("Mubiao/", LoadObjName[mubiao[type]]), 0, 0, 0, aim).GetComponent<NumberShow>();
				Mubiao_Obj.HpNumber = gameManager.PassLevelParameter;
				Mubiao_Obj.Init();
			}
		}
		CreatStartGame();
	}

	/// <summary>
	/// 321动画结束，开始游戏
	/// </summary>
	private void ReadyGoOK(GameObject CObject)
	{
		DestroyObj(ReadyGoObj);
		ReadyGoObj = null;
		// Ignored when paused, over or already started, so a late or repeated callback cannot
		// start play twice.
		if (mIsGamePaused != 0 || mIsGameOver != 0 || StartTimeShow == 0)
		{
			return;
		}
		StartTimeShow = 0;
		mIsPaused = false;
		CTools.SetButtonCanOnClick(gameObject, true);
		TaskShowButton.gameObject.SetActive(true);
		TaskShowButton.onClick = Button_TaskShow;
		if (GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
		{
			for (int i = 0; i < GoodMoneyNum.Length; i++)
			{
				// Slots 1 and 2 are time goods, lit when owned or allowed to show; the other slots
				// are money goods, lit when owned. Modes 2 and 3 skip this step.
				bool has = (i >= 1 && i <= 2) ? (GlobalGameDate.GameTimeGood[i - 1] > 0 || GoodTimeCanShow[i - 1]) : GlobalGameDate.GameMoneyGood[i] > 0;
				GoodButtonAnim[i].setNormalArrayState(GoodButtonAnim[i].anim_normalArray[has ? 1 : 0]);
				CTools.SetButtonCanOnClick(ShopButton[i], true);
				CheckTimeGoodsNumShow(i, true);
			}
		}
		if (!mCurrentTile.CheckTileVisible())
		{
			InitCurrentTile();
		}
		CheckYuShe();
	}
	#endregion

	#region 计分
	/// <summary>
	/// 飞行的得分数字到达后（MoveObject发送）：计入得分或宝石，得分条和星级随之变化
	/// </summary>
	private void GameRunScore(GameObject CObject)
	{
		// Counts down the numbers still in flight, never going below 0.
		if (GameCreatScoreIndex > 0)
		{
			GameCreatScoreIndex--;
		}
		int Num = CObject.GetComponent<NumberShow>().HpNumber;
		// Numbers whose name starts with the gem prefix add to the gem count instead of the score.
		if (CObject.name.StartsWith(LoadObjName[LoadObjName_BaoshiScoreNum]))
		{
			LevelBaoshiCount += Num;
			BaoshiCount.HpNumber = (int)LevelBaoshiCount;
			BaoshiCount.Init();
			SetFuwenObjPlayAnim(BaoshiCount.gameObject);
			return;
		}
		gameManager.mGameScore += Num;
		GlobalGameDate.Count_Score += Num;
		int Score = (int)gameManager.mGameScore;
		if (GlobalGameDate.GameMode == 0 || GlobalGameDate.GameMatch >= 1)
		{
			// The bar stops at the third-star score. Each star lights once when its threshold is
			// crossed, so thresholds of 1000, 2000 and 3000 with a score of 2100 light the first
			// two.
			ScoreLength.SetLengthNormal(Score < gameManager.GameThirdScore ? Score : gameManager.GameThirdScore);
			int[] StarScore = new int[]{gameManager.GameFirstScore, gameManager.GameSecondScore, gameManager.GameThirdScore};
			for (int i = 0; i < StarScore.Length; i++)
			{
				if (!StarsSetPressOK[i] && Score >= StarScore[i])
				{
					StarsSetPressOK[i] = true;
					Stats[i].setPressState();
					gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_GameGetStar1 + i);
				}
			}
		}
		else if (Mode_Flash.GetNum() < Score)
		{
			// Other modes animate the flash counter up to the new score.
			Mode_Flash.SetSlowAdd(Score - Mode_Flash.GetNum());
			Mode_Flash.SetAnim_Press();
		}
		if (gameManager.PassLevelType == 0)
		{
			// Remaining runes are the target minus the number collected, floored at 0. A counter
			// only updates and animates when its value changes.
			int[] left = new int[]{gameManager.PassLevelParameter1 - (int)gameManager.mGameStarPower, gameManager.PassLevelParameter2 - (int)gameManager.mGameStarPower1, gameManager.PassLevelParameter3 - (int)gameManager.mGameStarPower2};
			for (int k = 0; k < FuwenObj.Length; k++)
			{
				if (FuwenObj[k] != null && FuwenObj[k].HpNumber != Mathf.Max(0, left[k]))
				{
					FuwenObj[k].HpNumber = Mathf.Max(0, left[k]);
					FuwenObj[k].Init();
					SetFuwenObjPlayAnim(FuwenObj[k].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// 本关失败，记录失败后再过关前的失败次数
	/// </summary>
	private void GameCountFailThenWin()
	{
		// Only counted for a real level whose lock value is below 3.
		if (GlobalGameDate.GameLevel <= 0 || GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] >= 3)
		{
			return;
		}
		GlobalGameDate.GameLevelFailThenWin[GlobalGameDate.GameLevel - 1] += 1;
	}

	/// <summary>
	/// 录像：记录落下的方块
	/// </summary>
	private void AddVideo_mTile(TileShow tile)
	{
		VideoControler video = new VideoControler();
		// Stores the rotation-0 shape of the piece's kind: 18 / 4 * 4 = 16.
		video.mShape = tile.mShape / 4 * 4;
		video.mColor = tile.mColor;
		video.mTileType = tile.mTileType;
		video.mInitIndex = tile.mInitIndex;
		video.mFuwenIndex = tile.mFuwenIndex;
		VideoList.Add(video);
		VideoStep++;
	}

	/// <summary>
	/// 录像：记录方块落下的时间、形状和位置
	/// </summary>
	private void AddVideo_mDownTime(int Index, int shape, int x, int y, float time)
	{
		// An index outside the recorded list is ignored.
		if (Index < 0 || Index >= VideoList.Count)
		{
			return;
		}
		VideoList[Index].DownTime = time;
		VideoList[Index].LastRotate = shape;
		VideoList[Index].LastX = x;
		VideoList[Index].LastY = y;
	}
	#endregion

	#region 结束
	/// <summary>
	/// 游戏失败 Type 0 方块堆到顶 1 时间或步数用完
	/// </summary>
	private void GameOver(int Type)
	{
		// A second call while dying, or after the end (-100), does nothing.
		if (mIsDieOver > 0 || mIsGameOver == -100)
		{
			return;
		}
		mIsGameOver = -4;
		mIsPaused = true;
		PressDown = 0;
		mCurrentTile.SetTileVisible(false);
		ClearYushe();
		DestroyRomoveParticle();
		if (GameTimeWarnObj != null)
		{
			GameTimeWarnObj.gameObject.SetActive(false);
		}
		gameGui.gameMusicContronler.BGMusicPause();
		gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_GameFail);
		if (Type == 1 && gameManager.GameOverType != 0)
		{
			CreatGameOverDie();
		}
		if (GlobalGameDate.GameMode == 0)
		{
			//方块从下往上变灰，之后显示失败界面
			mIsDieOver = 1;
			mIsDieOverTime = 0f;
			// In level mode the rows are greyed starting from COURT_HEIGHT, and the failure screen
			// comes afterwards.
			mIsDieOverIndex = Court.COURT_HEIGHT;
			// The failure report is sent only when crystals or gold are at or below thresholds
			// that grow with BuyGoldTimes: with BuyGoldTimes 0, these are 1000 crystals or 250000
			// gold.
			if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
			{
				GameTalkingData.getInstance().OnFailed("第" + GlobalGameDate.GameLevel + "关", Type == 0 ? "方块堆满" : "时间步数用完");
			}
			return;
		}
		// Other modes close the run at once. Modes 1 to 3 outside a match show the challenge
		// result; everything else shows the win screen.
		mIsGameOver = -100;
		CTools.SetButtonCanOnClick(gameObject, false);
		if (ShowChallengePass(false))
		{
			return;
		}
		GlobalGameDate.GameEnd((int)gameManager.mGameScore);
		GameWinControler win = gameGui.ShowGameWin().GetComponent<GameWinControler>();
		win.gameRun = this;
		SetMatchWin(win);
	}

	/// <summary>
	/// 过关：显示“Show Time”后结算剩余的时间或步数
	/// </summary>
	private void ShowTimeOK(GameObject CObject)
	{
		if (CObject != null)
		{
			Destroy(CObject);
		}
		// Time levels count down the leftover time and step levels the leftover steps; other
		// levels go straight to state -3.
		if (gameManager.GameOverType == 1)
		{
			CreatOverTime(myResourcesManager.GetObj(LoadObjName[LoadObjName_OverTime]), 0);
		}
		else if (gameManager.GameOverType == 2)
		{
			CreatOverTime(myResourcesManager.GetObj(LoadObjName[LoadObjName_OverStep]), 1);
		}
		else
		{
			mIsGameOver = -3;
		}
	}

	/// <summary>
	/// 时间模式过关提示结束
	/// </summary>
	private void TimeOutShowOK(GameObject CObject)
	{
		m_TimeOutObjShow = false;
		if (m_TimeOutObj != null)
		{
			Destroy(m_TimeOutObj);
			m_TimeOutObj = null;
		}
	}

	/// <summary>
	/// 结算完毕：有过关奖励时先显示奖励，再显示胜利界面
	/// </summary>
	private void ShowTimeOverOK(GameObject CObject)
	{
		// Acts only in state 9 and sets -100 first, so a repeated callback does nothing.
		if (mIsGameOver != 9)
		{
			return;
		}
		mIsGameOver = -100;
		DestroyObj(PayObj2);
		PayObj2 = null;
		CTools.SetButtonCanOnClick(gameObject, false);
		gameGui.gameMusicContronler.BGMusicPause();
		if (ShowChallengePass(true))
		{
			return;
		}
		GlobalGameDate.GameEnd((int)gameManager.mGameScore);
		if (GlobalGameDate.GameMode == 0)
		{
			int RewardID = System.Array.IndexOf(GameGUIControler.GameGUIName, "GameReward");
			int Index = GlobalGameDate.GameGetLevelReward;
			// IndexOf returns -1 when no GameReward screen exists. The reward shows when this
			// level is the next entry of GetRewardLevel.
			if (RewardID > 0 && Index < GameRewardControler.GetRewardLevel.Length && GlobalGameDate.GameLevel == GameRewardControler.GetRewardLevel[Index])
			{
				GameRewardControler reward = gameGui.CreateGUIPrefab(RewardID).GetComponent<GameRewardControler>();
				reward.TypeId = Index;
				reward.CobjControler = gameObject;
				return;
			}
		}
		GameWinControler win = gameGui.ShowGameWin().GetComponent<GameWinControler>();
		win.gameRun = this;
		win.GameWin_Start.gameObject.SetActive(true);
		if (GlobalGameDate.GameMode == 0)
		{
			SetWinStars(win);
		}
		SetMatchWin(win);
	}

	/// <summary>
	/// 宝石周赛结束：本局得到的宝石计入（宝箱进度），胜利界面显示为宝石周赛，按得分给星（至少一颗，星级动画播完按钮才可用）
	/// </summary>
	private void SetMatchWin(GameWinControler win)
	{
		if (GlobalGameDate.GameMatch == 0)
		{
			return;
		}
		GlobalGameDate.Game_Diamond += LevelBaoshiCount;
		GlobalGameDate.Count_Diamond += LevelBaoshiCount;
		GlobalGameDate.SaveDiamond();
		GlobalGameDate.SaveGameCountDate();
		win.TypeId = 1;
		SetWinStars(win);
		// A match win always shows at least one star.
		win.StarNum = Mathf.Max(1, win.StarNum);
	}

	/// <summary>
	/// 闪电战、经典、超速（不含宝石周赛）结束：记录成绩，显示挑战结算界面 isWin 达成目标
	/// </summary>
	private bool ShowChallengePass(bool isWin)
	{
		int mode = GlobalGameDate.GameMode;
		// Runs only for modes 1 to 3 outside a match; otherwise the caller shows the win screen.
		if (mode < 1 || mode > 3 || GlobalGameDate.GameMatch > 0)
		{
			return false;
		}
		GameChallengePass.ChallengeWin = isWin;
		// Only modes 1 and 2 can set a new best, compared against the stored score before GameEnd
		// runs.
		GameChallengePass.GameHighest = mode < 3 && (int)gameManager.mGameScore > GlobalGameDate.ModeCount_Score[mode - 1];
		GlobalGameDate.GameEnd((int)gameManager.mGameScore);
		StartCoroutine(Server_Player.UpdateGameScoreDate(mode - 1, (int)gameManager.mGameScore, (int)MaxComboFontIndex, (int)gameManager.mGameTile, (int)mSpeed));
		GameChallengePass pass = gameGui.CreateGUIPrefab(GameGUIControler.GUIID_GameChallengePass).GetComponent<GameChallengePass>();
		pass.gameRun = this;
		pass.ScriptType = mode;
		return true;
	}

	/// <summary>
	/// 失败后复活（购买复活礼包后）：清出上面的空间、补时间或步数，继续游戏
	/// </summary>
	public void GameOverReStart(GameObject Cobj)
	{
		mIsDieOver = 0;
		mIsGameOverTime = 0f;
		OverIsOK = false;
		// When CheckGameOver reports -1, 25 is added to the time or step limit.
		if (gameManager.CheckGameOver(mCourt) == -1)
		{
			AddTimeOrStepNoShow(25);
		}
		// Clears rows 0 to 17 (28 - 20 + 10 = 18 rows): the eight hidden rows and the top ten
		// visible ones, without dropping anything.
		for (int i = 0; i < Court.COURT_HEIGHT - 20 + 10; i++)
		{
			mCourt.eliminateRowsOver(i, 1, this);
		}
		mIsGameOver = 0;
		mIsGamePaused = 0;
		mIsPaused = false;
		mIsComboLock = false;
		mIsCombo = false;
		mPlayType = 2;
		mCurrentTile.SetTileVisible(false);
		CTools.SetButtonCanOnClick(gameObject, true);
		gameGui.gameMusicContronler.BGMusicPlay();
		if ((int)GlobalGameDate.GameUsePet > 0)
		{
			PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState();
		}
	}

	/// <summary>
	/// 游戏中途退出或重新开始：没有结束的关卡算一次失败
	/// </summary>
	public void CheckGameExit()
	{
		// Leaving a level still in progress counts as a failure. Afterwards the state is -100, so
		// a later call counts nothing.
		if (mIsGameOver == 0 && GlobalGameDate.GameMode == 0 && GlobalGameDate.GameLevel > 0)
		{
			GlobalGameDate.GameLevelFailTimes[GlobalGameDate.GameLevel - 1] += 1;
			GameCountFailThenWin();
			GlobalGameDate.SaveLevel();
		}
		mIsGameOver = -100;
		mIsPaused = true;
		mIsDieOver = 0;
		PressDown = 0;
		if (GameTimeWarnObj != null)
		{
			GameTimeWarnObj.gameObject.SetActive(false);
		}
		gameGui.gameMusicContronler.BGMusicPause();
	}

	/// <summary>
	/// 离开游戏：清除本局的所有对象，游戏不再运行
	/// </summary>
	public void GameOverCancel(GameObject Cobj)
	{
		// Setting m_init to false disables every button through CheckUICanPress.
		m_init = false;
		mIsGameOver = -100;
		mIsPaused = true;
		GameTeachData.IsGameRun = 0;
		CTools.SetButtonCanOnClick(gameObject, false);
		gameGui.gameMusicContronler.BGMusicPause();
		DestroyLevel(GlobalGameDate.GameLevel);
		if (TaskControler != null)
		{
			Destroy(TaskControler.gameObject);
			TaskControler = null;
			gameGui.CloseGameTask();
		}
		SetAllDisVisible();
	}

	/// <summary>
	/// Destroys only the block objects; callers clear the TileShow fields themselves.
	/// </summary>
	private void DestroyTile(TileShow tile)
	{
		if (tile == null)
		{
			return;
		}
		for (int i = 0; i < tile.CurBlock.Length; i++)
		{
			if (tile.CurBlock[i] != null)
			{
				Destroy(tile.CurBlock[i].gameObject);
			}
		}
	}

	private void DestroyObj(GameObject Cobj)
	{
		if (Cobj != null)
		{
			Destroy(Cobj);
		}
	}

	/// <summary>
	/// 销毁本局关卡：关卡布局、场地和所有方块、本局产生的效果
	/// </summary>
	public void DestroyLevel(int Level)
	{
		if (gameManager != null)
		{
			Destroy(gameManager.gameObject);
		}
		DestroyObj(gameSteel);
		gameSteel = null;
		TempBlock = null;
		// Every piece slot is listed so that its blocks are destroyed before the fields are
		// nulled. Preview tiles are cleared only when they exist.
		TileShow[] tiles = new TileShow[]{mCurrentTile, mNextTile1, mNextTile2, mNextTile3, mNextSkill1, mNextSkill2, mNextSkill3, mHoldTile1, mHoldTile2, mHoldTile3, mHoldTile4};
		for (int i = 0; i < tiles.Length; i++)
		{
			DestroyTile(tiles[i]);
		}
		mCurrentTile = mHoldCurrentTile = mNextTile1 = mNextTile2 = mNextTile3 = null;
		mNextSkill1 = mNextSkill2 = mNextSkill3 = null;
		mHoldTile1 = mHoldTile2 = mHoldTile3 = mHoldTile4 = null;
		if (mCourt != null)
		{
			mCourt.clearCourt();
		}
		if (mYuSheTile1 != null)
		{
			ClearYushe();
		}
		DestroyRomoveParticle();
		DestroyObj(ReadyGoObj);
		ReadyGoObj = null;
		DestroyObj(Particle_Sanshu1Obj);
		Particle_Sanshu1Obj = null;
		if (StartTime != null)
		{
			Destroy(StartTime.gameObject);
			StartTime = null;
		}
		if (OverTime != null)
		{
			Destroy(OverTime.gameObject);
			OverTime = null;
		}
		if (ComboFont != null)
		{
			Destroy(ComboFont.gameObject);
			ComboFont = null;
		}
		if (GameTimeWarnObj != null)
		{
			Destroy(GameTimeWarnObj.gameObject);
			GameTimeWarnObj = null;
		}
		if (CrazyModeObj != null)
		{
			Destroy(CrazyModeObj.gameObject);
			CrazyModeObj = null;
		}
		for (int i = 0; i < FuwenList.Count; i++)
		{
			DestroyObj(FuwenList[i]);
		}
		FuwenList.Clear();
		for (int i = 0; i < FlyObj.Count; i++)
		{
			if (FlyObj[i] != null)
			{
				Destroy(FlyObj[i].gameObject);
			}
		}
		FlyObj.Clear();
		HappyTimeList.Clear();
		BuySkill.Clear();
		GameCreatScoreIndex = 0;
	}

	/// <summary>
	/// 重新开始本关（或挑战赛再来一局）
	/// </summary>
	public void SetNewLevel(int Level, int ModeType)
	{
		SetNewLevel(Level, false, ModeType);
	}

	/// <summary>
	/// 开始第Level关 isQuick 为true时直接开始（下一关）
	/// </summary>
	public void SetNewLevel(int Level, bool isQuick, int ModeType)
	{
		// The old level is torn down under the current GameLevel before it changes, and GameLevel
		// only changes in level mode.
		DestroyLevel(GlobalGameDate.GameLevel);
		if (GlobalGameDate.GameMode == 0)
		{
			GlobalGameDate.GameLevel = Level;
		}
		if (TaskControler != null)
		{
			Destroy(TaskControler.gameObject);
			TaskControler = null;
			gameGui.CloseGameTask();
		}
		QuickStart = isQuick;
		InitStart();
		// A quick start, or teaching state 1, skips the goal screen and the countdown.
		if (!isQuick && GameTeachData.IsTeachState != 1)
		{
			InitGameStart();
		}
	}

	/// <summary>
	/// 暂停、查看任务或其它界面关闭后继续游戏
	/// </summary>
	public void GameRusume()
	{
		// Remembers the kind of pause: only kind 1 lifts mIsPaused, and other pauses leave it as
		// it was.
		int paused = mIsGamePaused;
		mIsGamePaused = 0;
		ShowTaskAgain = false;
		PressDown = 0;
		ResetRotateButton();
		CTools.SetButtonCanOnClick(gameObject, true);
		gameGui.gameMusicContronler.BGMusicPlay();
		if (mIsGameOver != 0)
		{
			return;
		}
		if (StartTimeShow == -2)
		{
			//321被暂停打断，重新开始321
			CreatStartGame();
			return;
		}
		if (paused == 1)
		{
			mIsPaused = false;
		}
		// The piece and previews come back only when play is running, the countdown is over and
		// mPlayType is 0.
		if (!mIsPaused && StartTimeShow == 0 && mPlayType == 0)
		{
			mCurrentTile.SetTileVisible(true);
			CheckYuShe();
		}
	}
	#endregion
}
