//录像系统：记录每一个出现的方块及它最后落下的位置
public class VideoControler
{
	public int mShape;			//方块形状
	public int mColor;			//方块颜色
	public int mTileType;		//技能方块类型
	public int mInitIndex;		//带技能或符文的小方块序号
	public int mFuwenIndex;		//符文类型
	public float DownTime;		//方块落下的游戏时间
	public int LastRotate;		//落下时的形状（含旋转）
	public int LastX;			//落下时的横坐标
	public int LastY;			//落下时的纵坐标
}
