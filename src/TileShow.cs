/*
 * Represents one piece as four BlockTile objects, placed from TileStore's tables by the offset of
 * its 4x4 box in the court. The constructors choose shape, colour and an optional skill or rune on
 * one block, create the blocks and paint them. The move, rotate and drop methods test each
 * candidate with CheckPushOnCourt before changing mShape or the offset, then repaint through
 * paintTile. The preset-piece constructor copies another piece's shape and offset. SetYuShePath
 * lets UpDatePath walk the piece along a path, one step per call, to a chosen landing item.
 */
using UnityEngine;

//一个由4个小方块组成的方块：当前方块、预告方块、暂存方块和预设（预射）方块
public class TileShow
{
	public const int ShapeFlickerStart = 28;	//闪烁方块的形状起点（只有3个旋转）
	public const int ShapeGoodsStart = 32;		//道具方块的形状起点

	public BlockTile[] CurBlock = new BlockTile[4];	//4个小方块
	public int VideoStep;						//录像系统中的序号
	public bool MovePath;						//是否正在沿预设路径移动

	public int mShape;							//形状 shape/4 方块种类 shape%4 旋转
	public int mColor;							//颜色
	public int mTileType;						//技能方块类型 0 普通
	public int mInitIndex;						//带技能或符文的小方块序号
	public int mFuwenIndex;						//符文类型 0 无 1-3

	internal bool mLastRotate;					//最后一次操作是旋转（T旋判定用）

	private int mOffsetX;						//方块4x4格子左上角在场地中的位置
	private int mOffsetY;
	private bool mVisible = true;
	private Transform mParent;
	private CheckItem mPathItem;				//预设路径的终点
	private int[,] mPath;						//预设路径 [步, 0 x 1 y 2 形状(可选)]
	private int mPathIndex;

	//随机方块
	public TileShow(Transform parent, BlockTile[] Block, GameManager gameManager)
	{
		// Shape is kind × 4, which is rotation 0 of that kind; for example kind 2 gives shape 8.
		int kind = RandomKind(gameManager);
		InitTile(parent, Block, kind * 4, KindColor(kind), 0, 0, 0);
		RandomFuwen(gameManager);
		InitBlock(Block);
	}

	//指定形状的方块
	public TileShow(Transform parent, BlockTile[] Block, int shape, GameManager gameManager)
	{
		// Colour comes from kind shape / 4, and it is random for kinds at or above BASE_KIND.
		InitTile(parent, Block, shape, KindColor(shape / 4), 0, 0, 0);
		RandomFuwen(gameManager);
		InitBlock(Block);
	}

	//指定形状和技能类型的方块
	public TileShow(Transform parent, BlockTile[] Block, int shape, GameManager gameManager, int type)
	{
		// Skill pieces skip the rune roll, and a random one of the four blocks carries the skill
		// type.
		InitTile(parent, Block, shape, KindColor(shape / 4), type, Random.Range(0, 4), 0);
		InitBlock(Block);
	}

	//录像回放的方块
	public TileShow(Transform parent, BlockTile[] Block, GameManager gameManager, int shape, int color, int tileType, int initIndex, int fuwenIndex)
	{
		InitTile(parent, Block, shape, color, tileType, initIndex, fuwenIndex);
		InitBlock(Block);
	}

	//预设（预射）方块，形状和位置跟随当前方块
	public TileShow(Transform parent, BlockTile block, TileShow tile)
	{
		// Null blocks and colour 0 skip InitBlock: all four blocks are clones of the one prefab
		// given, with no colour, type or rune set on them.
		InitTile(parent, null, tile.mShape, 0, 0, 0, 0);
		mOffsetX = tile.mOffsetX;
		mOffsetY = tile.mOffsetY;
		for (int i = 0; i < 4; i++)
		{
			CurBlock[i] = CreateBlock(block);
		}
		paintTile(true);
	}

	private void InitTile(Transform parent, BlockTile[] Block, int shape, int color, int tileType, int initIndex, int fuwenIndex)
	{
		mParent = parent;
		mShape = shape;
		mColor = color;
		mTileType = tileType;
		mInitIndex = initIndex;
		mFuwenIndex = fuwenIndex;
		// Spawn column example: a court width of 10 gives (10 - 5) / 2 + 1 = 3 with integer
		// division.
		mOffsetX = (Court.COURT_WIDTH - 5) / 2 + 1;
		mOffsetY = Court.ABOVE_VISIBLE_TOP;
	}

	//按关卡设置的几率随机方块种类
	private static int RandomKind(GameManager gm)
	{
		// Without a GameManager, or when no weight is positive, each of the BASE_KIND kinds is
		// equally likely.
		if (gm == null)
		{
			return Random.Range(0, TileStore.BASE_KIND);
		}
		int[] rate = new int[]{gm.GameBlockRandom1, gm.GameBlockRandom2, gm.GameBlockRandom3, gm.GameBlockRandom4,
			gm.GameBlockRandom5, gm.GameBlockRandom6, gm.GameBlockRandom7, gm.GameBlockRandom8};
		int all = 0;
		for (int i = 0; i < rate.Length; i++)
		{
			all += Mathf.Max(0, rate[i]);
		}
		if (all <= 0)
		{
			return Random.Range(0, TileStore.BASE_KIND);
		}
		// Weighted pick: with weights 5, 0, 3 and the rest 0, all is 8. r from 0 to 4 returns 0
		// and r from 5 to 7 returns 2, because a zero or negative weight never pushes r below
		// zero.
		int r = Random.Range(0, all);
		for (int i = 0; i < rate.Length; i++)
		{
			r -= Mathf.Max(0, rate[i]);
			if (r < 0)
			{
				return i;
			}
		}
		return 0;
	}

	//基本方块颜色固定（I青 O黄 L橙 J蓝 T紫 S绿 Z红），其它方块随机颜色
	private static int KindColor(int kind)
	{
		// Example: kind 2 gets colour 3. Integer Random.Range excludes its upper bound, so the
		// random case also stays in 1..BASE_KIND.
		if (kind < TileStore.BASE_KIND)
		{
			return kind + 1;
		}
		return Random.Range(1, TileStore.BASE_KIND + 1);
	}

	//按关卡设置的各颜色几率给一个小方块加上符文
	private void RandomFuwen(GameManager gm)
	{
		if (gm == null)
		{
			return;
		}
		// Index 0 pads the table, so rate[mColor] is the percent chance for that colour.
		int[] rate = new int[]{0, gm.GameBlockStar_Qing, gm.GameBlockStar_Huang, gm.GameBlockStar_Cheng, gm.GameBlockStar_Lan,
			gm.GameBlockStar_Zi, gm.GameBlockStar_Lv, gm.GameBlockStar_Hong, gm.GameBlockStar_Ice};
		// Example: a rate of 30 passes when Random.Range(0, 100) gives 0..29, 30 times in 100. On
		// success one random block gets the rune and the global FuwenCount goes up.
		if (mColor > 0 && mColor < rate.Length && Random.Range(0, 100) < rate[mColor])
		{
			mFuwenIndex = FuwenOfColor(mColor);
			mInitIndex = Random.Range(0, 4);
			GameRunControler.FuwenCount++;
		}
	}

	//颜色对应的符文类型 1-3
	public static int FuwenOfColor(int color)
	{
		// Colours cycle through the three rune types: 1→1, 2→2, 3→3, 4→1, 7→1.
		return (color - 1) % 3 + 1;
	}

	private BlockTile CreateBlock(BlockTile prefab)
	{
		GameObject obj = Object.Instantiate(prefab.gameObject) as GameObject;
		// Setting parent this way keeps the world transform, so scale and rotation are reset to be
		// local to the new parent.
		obj.transform.parent = mParent;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.identity;
		return obj.GetComponent<BlockTile>();
	}

	private void InitBlock(BlockTile[] Block)
	{
		for (int i = 0; i < 4; i++)
		{
			// Prefab choice: colour 3 with at least 3 prefabs uses Block[2]. Colour 0 counts as 1,
			// and the modulo wraps when there are fewer prefabs than colours.
			BlockTile b = CreateBlock(Block[(Mathf.Max(1, mColor) - 1) % Block.Length]);
			b.mColor = mColor;
			b.YuSheIndex = 0;
			b.mType = 0;
			b.Fuwen = 0;
			b.CanMuBiao = 0;
			// Only the block at mInitIndex carries the type and rune. A skill animation wins over
			// a rune animation when both are set.
			if (i == mInitIndex)
			{
				b.mType = mTileType;
				b.Fuwen = mFuwenIndex;
				b.CanMuBiao = mFuwenIndex;
				if (mTileType > 0)
				{
					b.SetAnimation("Daoju" + mTileType);
				}
				else if (mFuwenIndex > 0)
				{
					b.SetAnimation("Fuwen" + mFuwenIndex);
				}
			}
			CurBlock[i] = b;
		}
		paintTile(true);
	}

	public int getShape()
	{
		return mShape;
	}

	public int getOffsetX()
	{
		return mOffsetX;
	}

	public int getOffsetY()
	{
		return mOffsetY;
	}

	/// <summary>
	/// A new matrix is built on each call, so changing it doesn't touch the shape tables.
	/// </summary>
	public int[,] getMatrix()
	{
		return TileStore.GetMatrix(mShape);
	}

	public void setOffset(int x, int y)
	{
		mOffsetX = x;
		mOffsetY = y;
		paintTile(true);
	}

	//设置位置，放不下时往上推到能放下为止
	public void setOffset(Court court, int x, int y)
	{
		int[,] matrix = getMatrix();
		// Moves up one row at a time until the piece fits, but stops at y = -4 whether or not it
		// fits there.
		while (!CheckPushOnCourt(court, matrix, x, y) && y > -4)
		{
			y--;
		}
		setOffset(x, y);
	}

	public void setOffsetY(int y)
	{
		setOffset(mOffsetX, y);
	}

	//设置形状（预设方块跟随当前方块）
	public void SetMTile(int shape)
	{
		SetMTile(shape, true);
	}

	public void SetMTile(int shape, bool isPaint)
	{
		// With isPaint false the blocks keep their old positions until the next paint.
		mShape = shape;
		if (isPaint)
		{
			paintTile(true);
		}
	}

	//方块放在 (x, y) 时是否与场地边界和场地中的方块不冲突
	public bool CheckPushOnCourt(Court court, int[,] matrix, int x, int y)
	{
		CourtTile[,] tiles = court.getMatrix();
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				if (matrix[i, j] == 0)
				{
					continue;
				}
				int cx = x + i;
				int cy = y + j;
				// Cells above the top (cy < 0) are allowed when the column is in range. Only the
				// side edges, the bottom edge and cells with mCourt > 0 block the piece.
				if (cx < 0 || cx >= Court.COURT_WIDTH || cy >= Court.COURT_HEIGHT)
				{
					return false;
				}
				if (cy >= 0 && tiles[cx, cy].mCourt > 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	private bool Move(Court court, int dx, int dy)
	{
		if (!CheckPushOnCourt(court, getMatrix(), mOffsetX + dx, mOffsetY + dy))
		{
			return false;
		}
		// Each successful shift clears mLastRotate, so the flag stays set only when a rotation was
		// the last action.
		mLastRotate = false;
		setOffset(mOffsetX + dx, mOffsetY + dy);
		return true;
	}

	public bool moveLeftOnCourt(Court court)
	{
		return Move(court, -1, 0);
	}

	public bool moveRightOnCourt(Court court)
	{
		return Move(court, 1, 0);
	}

	public bool moveDownOnCourt(Court court)
	{
		return Move(court, 0, 1);
	}

	//旋转 dir 1 顺时针 0 逆时针，转不了时不转
	public bool rotateOnCourt(Court court, int dir)
	{
		// The new shape is tried only at the current offset. If it collides, the piece keeps its
		// old shape.
		int shape = TileStore.GetRotateShape(mShape, dir);
		if (!CheckPushOnCourt(court, TileStore.GetMatrix(shape), mOffsetX, mOffsetY))
		{
			return false;
		}
		mShape = shape;
		mLastRotate = true;
		paintTile(true);
		return true;
	}

	//直接落到底，返回下落的格数
	public int fastDropOnCourt(Court court)
	{
		int y = GetfastDropOnCourt(court);
		// num is the number of rows dropped. At 0 the piece is already resting, and mLastRotate is
		// left as it was.
		int num = y - mOffsetY;
		if (num > 0)
		{
			mLastRotate = false;
			setOffset(mOffsetX, y);
		}
		return num;
	}

	//直接落到底时的纵坐标
	public int GetfastDropOnCourt(Court court)
	{
		int[,] matrix = getMatrix();
		int y = mOffsetY;
		// Steps down one row at a time while the next row still fits.
		while (CheckPushOnCourt(court, matrix, mOffsetX, y + 1))
		{
			y++;
		}
		return y;
	}

	//闪烁方块可以穿过方块，落到这一列能放下的最低位置
	public int GetfastDropOnCourtFlicker(Court court)
	{
		int[,] matrix = getMatrix();
		// Scans upward from the bottom row for the lowest y below the current row where the piece
		// fits but the row beneath does not. If no such row exists, it uses the normal drop.
		for (int y = Court.COURT_HEIGHT - 1; y > mOffsetY; y--)
		{
			if (CheckPushOnCourt(court, matrix, mOffsetX, y) && !CheckPushOnCourt(court, matrix, mOffsetX, y + 1))
			{
				return y;
			}
		}
		return GetfastDropOnCourt(court);
	}

	//场地整体上移 num 格后，方块需要往上移动的格数
	public int CheckMoveDownOnCourt(Court court, int num)
	{
		int[,] matrix = getMatrix();
		for (int d = 0; d < num; d++)
		{
			// Tries mOffsetY + num, then + num - 1, down to + 1, and returns how many rows short
			// of num the first fit is. For example, num 3 with only mOffsetY + 1 fitting gives 2,
			// and no fit gives 3.
			if (CheckPushOnCourt(court, matrix, mOffsetX, mOffsetY + num - d))
			{
				return d;
			}
		}
		return num;
	}

	//沿预设路径移动到落点
	public void SetYuShePath(CheckItem item, int[,] path)
	{
		mPathItem = item;
		mPath = path;
		mPathIndex = 0;
		// A null item turns path movement off, and UpDatePath then returns at once.
		MovePath = item != null;
	}

	//每帧沿路径走一步，到达后停在落点
	public void UpDatePath()
	{
		if (!MovePath)
		{
			return;
		}
		if (mPath != null && mPathIndex < mPath.GetLength(0))
		{
			// A path with a third column also sets the shape at each step.
			if (mPath.GetLength(1) > 2)
			{
				mShape = mPath[mPathIndex, 2];
			}
			setOffset(mPath[mPathIndex, 0], mPath[mPathIndex, 1]);
			mPathIndex++;
			return;
		}
		// After the last step the piece snaps to the item's own position and shape, so a null or
		// empty path goes straight there on the first call.
		mShape = mPathItem.Shape;
		mLastRotate = false;
		setOffset(mPathItem.X, mPathItem.Y);
		MovePath = false;
	}

	//把4个小方块连成一个整体
	public void CheckLinkBlock()
	{
		BlockTile.Link(CurBlock);
	}

	public bool CheckBlockIsMove()
	{
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null && CurBlock[i].IsMove)
			{
				return true;
			}
		}
		return false;
	}

	//按方块位置画出4个小方块 isCourt true 画在场地格子上，false 按预告方式居中
	public void paintTile(bool isCourt)
	{
		if (!isCourt)
		{
			paintNextTile(TileStore.TileOffsetX[mShape], TileStore.TileOffsetY[mShape], false);
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null)
			{
				// Block cell = box offset + shape cell; for example, offset (3, 0) and cell (1, 2)
				// give court cell (4, 2).
				CurBlock[i].SetPos(mOffsetX + TileStore.TileX[mShape, i], mOffsetY + TileStore.TileY[mShape, i]);
			}
		}
	}

	//画预告或暂存方块 (offsetX, offsetY) 为左上角，isSmall 为 true 时缩小一半
	public void paintNextTile(float offsetX, float offsetY, bool isSmall)
	{
		float scale = isSmall ? 0.5f : 1f;
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] == null)
			{
				continue;
			}
			Transform t = CurBlock[i].transform;
			t.localScale = new Vector3(scale, scale, 1f);
			// Row numbers grow downward in the court, while local y grows upward, so the row term
			// is subtracted. CurPosX and CurPosY keep the result.
			t.localPosition = new Vector3((offsetX + TileStore.TileX[mShape, i] * Court.BLOCK_WIDTH) * scale,
				(offsetY - TileStore.TileY[mShape, i] * Court.BLOCK_HEIGHT) * scale, 0f);
			CurBlock[i].CurPosX = t.localPosition.x;
			CurBlock[i].CurPosY = t.localPosition.y;
		}
	}

	//预告方块回到出生位置
	public void UpOffsetNextTile()
	{
		// Puts the piece back at the same spawn position that InitTile uses.
		mOffsetX = (Court.COURT_WIDTH - 5) / 2 + 1;
		mOffsetY = Court.ABOVE_VISIBLE_TOP;
		InitPaint();
	}

	//换到预告或暂存区域后重新画出
	public void InitPaint()
	{
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null)
			{
				// Stops any block motion and clears rotation before drawing in the preview layout.
				CurBlock[i].IsMove = false;
				CurBlock[i].transform.localRotation = Quaternion.identity;
			}
		}
		paintNextTile(TileStore.TileOffsetX[mShape], TileStore.TileOffsetY[mShape], false);
	}

	public void SetTileParent(Transform parent)
	{
		mParent = parent;
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null)
			{
				CurBlock[i].transform.parent = parent;
				CurBlock[i].transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	public void SetTileVisible(bool isVisible)
	{
		mVisible = isVisible;
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null)
			{
				CurBlock[i].gameObject.SetActive(isVisible);
			}
		}
	}

	public bool CheckTileVisible()
	{
		return mVisible;
	}

	public void SetLayer(int layer)
	{
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null)
			{
				CurBlock[i].SetSortId(layer);
			}
		}
	}

	//预设方块的序号，点击预设方块时用来找到对应的落点
	public void SetYuSheIndex(int index)
	{
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] != null)
			{
				CurBlock[i].YuSheIndex = index;
			}
		}
	}

	//预设方块上显示当前方块的道具（技能）标记
	public void SetAnimationYuSheDaoju(TileShow tile, bool isShow)
	{
		for (int i = 0; i < 4; i++)
		{
			if (CurBlock[i] == null)
			{
				continue;
			}
			// Only the block matching the source piece's mInitIndex gets the skill marker, and
			// only when that piece has a skill type. All other blocks, and every block when isShow
			// is false, get the plain preset animation.
			if (isShow && tile != null && tile.mTileType > 0 && i == tile.mInitIndex)
			{
				CurBlock[i].SetAnimation("YuSheDaoju" + tile.mTileType);
			}
			else
			{
				CurBlock[i].SetAnimation("YuShe");
			}
		}
	}
}
