/*
 * One cell of a falling or settled piece. Each instance registers in a static list on Awake and
 * leaves it on OnDestroy. Update slides it toward its grid cell and counts down its removal
 * animation. Cells that share a LinkId act as one piece: CheckmoveDownOnCourtAll tests a one-row
 * drop against the Court matrix, SetDropAll records the result in the matrix, and SetOffsetAll
 * moves the whole piece down one row.
 */
using UnityEngine;
using System.Collections.Generic;

//方块中的一个小方块（挂在方块预制体上），每帧向它在场地中的格子移动
public class BlockTile : MonoBehaviour
{
	public const int COLOR_ICE = 8;				//冰块
	public const int COLOR_STEEL = 9;			//铁块，不能消除也不会掉落

	public int mColor;							//颜色 1青 2黄 3橙 4蓝 5紫 6绿 7红 8冰 9铁
	public int mType;							//技能方块类型 0 普通，1-10 见 GameRunControler.BlockType_*_Index
	public int Fuwen;							//符文（星）类型 0 无 1-3
	public int Skill_Yunshi;					//陨石技能标记
	public int CanMuBiao;						//是否为目标方块（带符文），大于0时调整层级
	public int YuSheIndex;						//预设方块序号 1-4，0 不是预设方块
	public bool IsMove;							//是否正在向格子移动
	public bool IsCanMove = true;				//是否允许移动（为false时停在原处等待）
	public bool StartBlock;						//开局方块
	public bool IsCrazy;						//暴走模式产生的方块
	public float CurPosX;						//当前显示位置
	public float CurPosY;
	public float MoveSpeed = 1000f;				//每秒移动的距离
	public string AnimName = "normal";			//当前显示的动画
	public int SortId;							//显示层级
	public int LinkId;							//同一个方块的小块有相同的编号，0 不与其它小块相连

	private int OffsetX;						//所在格子
	private int OffsetY;
	private bool ChcekFlag;						//碰撞状态（是否已判定过能否掉落）
	private bool SetFlag;						//移动状态（本次是否已经掉落过）
	private float RomoveTime = -1f;				//消除动画剩余时间，小于0表示没有消除

	private static int NextLinkId;
	/// <summary>
	/// All live blocks in creation order; m_NotMove and GetLinkAll scan the whole list, not just
	/// one piece.
	/// </summary>
	private static List<BlockTile> AllBlock = new List<BlockTile>();

	//所有小方块都没有在移动
	public static bool m_NotMove
	{
		get
		{
			for (int i = 0; i < AllBlock.Count; i++)
			{
				BlockTile b = AllBlock[i];
				// A block with IsCanMove false counts as still, even if it has not reached its
				// cell.
				if (b != null && b.IsMove && b.IsCanMove)
				{
					return false;
				}
			}
			return true;
		}
	}

	void Awake()
	{
		AllBlock.Add(this);
		CurPosX = transform.localPosition.x;
		CurPosY = transform.localPosition.y;
	}

	void OnDestroy()
	{
		AllBlock.Remove(this);
	}

	void Update()
	{
		if (RomoveTime >= 0f)
		{
			RomoveTime -= Time.deltaTime;
			if (RomoveTime < 0f)
			{
				// The timer is held at exactly 0 so that IsRomoveOver, which tests equality, turns
				// true and stays true; -1 means no removal has started.
				RomoveTime = 0f;
			}
		}
		if (!IsMove || !IsCanMove)
		{
			return;
		}
		// Column x sits at x*BLOCK_WIDTH and row y at -y*BLOCK_HEIGHT, so higher row numbers lie
		// further down the screen.
		Vector3 des = new Vector3(OffsetX * Court.BLOCK_WIDTH, -OffsetY * Court.BLOCK_HEIGHT, transform.localPosition.z);
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, des, MoveSpeed * Time.deltaTime);
		// The position snaps exactly onto the cell once it is within 0.01 on both axes, and only
		// then does movement end.
		if (Mathf.Abs(transform.localPosition.x - des.x) < 0.01f && Mathf.Abs(transform.localPosition.y - des.y) < 0.01f)
		{
			transform.localPosition = des;
			IsMove = false;
		}
		CurPosX = transform.localPosition.x;
		CurPosY = transform.localPosition.y;
	}

	//设置小方块要去的格子，之后逐帧移动过去
	public void SetOffset(int x, int y)
	{
		OffsetX = x;
		OffsetY = y;
		IsMove = true;
	}

	//直接放到格子上，不移动
	public void SetPos(int x, int y)
	{
		OffsetX = x;
		OffsetY = y;
		IsMove = false;
		transform.localPosition = new Vector3(x * Court.BLOCK_WIDTH, -y * Court.BLOCK_HEIGHT, transform.localPosition.z);
		CurPosX = transform.localPosition.x;
		CurPosY = transform.localPosition.y;
	}

	public int GetOffsetX()
	{
		return OffsetX;
	}

	public int GetOffsetY()
	{
		return OffsetY;
	}

	public void SetMoveSpeed(float speed)
	{
		MoveSpeed = speed;
	}

	public void SetSortId(int id)
	{
		SortId = id;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.sortingOrder = id;
		}
	}

	public bool IsSteel()
	{
		return mColor == COLOR_STEEL;
	}

	//设置显示的动画
	public void SetAnimation(string name)
	{
		AnimName = name;
		Animator anim = GetComponent<Animator>();
		if (anim != null)
		{
			anim.SetTrigger(name);
		}
	}

	//陨石落下的动画
	public void SetAnimationDaoju_YunshiDown()
	{
		SetAnimation("YunshiDown");
	}

	//开始消除动画，动画结束后由场地销毁
	public void SetRomove()
	{
		UnLink();
		IsMove = false;
		// An inactive object gets no Update calls to count down, so it is given 0 and counts as
		// finished at once.
		RomoveTime = gameObject.activeInHierarchy ? 0.2f : 0f;
		SetAnimation("Romove");
	}

	//消除动画是否播放完毕
	public bool IsRomoveOver()
	{
		return RomoveTime == 0f;
	}

	//把几个小方块连成一个整体
	public static void Link(BlockTile[] blocks)
	{
		// The id is incremented before use, so link ids start at 1 and 0 stays reserved for an
		// unlinked block.
		NextLinkId++;
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i] != null)
			{
				blocks[i].LinkId = NextLinkId;
			}
		}
	}

	public void UnLink()
	{
		LinkId = 0;
	}

	//这个小方块所在方块的所有小块
	public List<BlockTile> GetLinkAll()
	{
		List<BlockTile> list = new List<BlockTile>();
		list.Add(this);
		if (LinkId == 0)
		{
			return list;
		}
		for (int i = 0; i < AllBlock.Count; i++)
		{
			BlockTile b = AllBlock[i];
			if (b != null && b != this && b.LinkId == LinkId)
			{
				list.Add(b);
			}
		}
		return list;
	}

	public void ClearChcekFlag()
	{
		ChcekFlag = false;
	}

	public void ClearSetFlag()
	{
		SetFlag = false;
	}

	public void ClearSetFlagAll()
	{
		List<BlockTile> list = GetLinkAll();
		for (int i = 0; i < list.Count; i++)
		{
			list[i].SetFlag = false;
		}
	}

	//检查这个方块整体能否掉落一格：下面是空格、同一个方块或会掉落的方块
	public bool CheckmoveDownOnCourtAll(Court court)
	{
		CourtTile[,] matrix = court.getMatrix();
		List<BlockTile> list = GetLinkAll();
		for (int i = 0; i < list.Count; i++)
		{
			BlockTile b = list[i];
			// The piece cannot fall if any part is steel, or if a part is no longer the block
			// recorded in its own matrix cell.
			if (b.IsSteel() || matrix[b.OffsetX, b.OffsetY].mBlock != b)
			{
				return false;
			}
			int y = b.OffsetY + 1;
			if (y >= Court.COURT_HEIGHT)
			{
				return false;
			}
			CourtTile t = matrix[b.OffsetX, y];
			// The cell below can be empty, part of the same piece, or part of a piece already
			// checked and marked droppable (DropFlag 0). Any other case, including an occupied
			// cell with no block, stops the fall.
			if (t.mCourt == 0)
			{
				continue;
			}
			if (t.mBlock == null)
			{
				return false;
			}
			if (list.Contains(t.mBlock))
			{
				continue;
			}
			if (t.mBlock.ChcekFlag && t.DropFlag == 0)
			{
				continue;
			}
			return false;
		}
		return true;
	}

	//设置整个方块的掉落状态 0 可以掉落 1 不能掉落
	public void SetDropAll(Court court, int flag)
	{
		CourtTile[,] matrix = court.getMatrix();
		List<BlockTile> list = GetLinkAll();
		for (int i = 0; i < list.Count; i++)
		{
			BlockTile b = list[i];
			if (matrix[b.OffsetX, b.OffsetY].mBlock == b)
			{
				matrix[b.OffsetX, b.OffsetY].DropFlag = flag;
			}
			// Every part is marked as checked, even one not recorded in its cell, so later checks
			// can rely on its DropFlag.
			b.ChcekFlag = true;
		}
	}

	//整个方块往下掉落一格
	public void SetOffsetAll(Court court)
	{
		// SetFlag stops a piece from falling twice in one pass; ClearSetFlagAll resets it for the
		// whole piece.
		if (SetFlag)
		{
			return;
		}
		CourtTile[,] matrix = court.getMatrix();
		List<BlockTile> list = GetLinkAll();
		// Parts move from the lowest row upward, so each target cell has already been vacated by
		// the part below before it is filled.
		list.Sort((a, b) => b.OffsetY - a.OffsetY);
		for (int i = 0; i < list.Count; i++)
		{
			BlockTile b = list[i];
			CourtTile from = matrix[b.OffsetX, b.OffsetY];
			if (from.mBlock == b)
			{
				from.mCourt = 0;
				from.mBlock = null;
				from.DropFlag = 0;
			}
			// No bottom-edge check is made here; CheckmoveDownOnCourtAll rejects a piece with a
			// part on the last row.
			CourtTile to = matrix[b.OffsetX, b.OffsetY + 1];
			to.mCourt = 1;
			to.mBlock = b;
			to.DropFlag = 1;
			// The matrix changes at once, while the visible slide follows over later frames.
			b.SetOffset(b.OffsetX, b.OffsetY + 1);
			b.SetFlag = true;
		}
	}
}
