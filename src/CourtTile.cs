//场地中的一个格子
public class CourtTile
{
	public int mCourt;			//0 空格 1 有方块
	public BlockTile mBlock;		//格子里的小方块
	public int DropFlag;		//整体掉落状态 0 可以掉落（未处理） 1 不能掉落

	public CourtTile()
	{
	}

	public CourtTile(BlockTile block)
	{
		mBlock = block;
	}
}
