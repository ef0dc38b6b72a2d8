//录像系统：记录暴走模式、道具、许愿技能随机产生的一个小方块
public class VideoCrazyControler
{
	public int mX;				//横坐标
	public int mY;				//纵坐标
	public int mColor;			//颜色

	/// <summary>
	/// Leaves mX, mY and mColor at zero.
	/// </summary>
	public VideoCrazyControler()
	{
	}

	public VideoCrazyControler(int x, int y, int color)
	{
		mX = x;
		mY = y;
		mColor = color;
	}
}
