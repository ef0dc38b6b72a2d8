//预设（预射）方块的一个落点：方块形状（含旋转）和落下后的位置
public class CheckItem
{
	public int X;			//落点横坐标（方块左上角所在的列）
	public int Y;			//落点纵坐标（方块左上角所在的行，0为场地最上一行）
	/// <summary>
	/// Shape 9, for example, is kind 2 (9/4) in rotation 1 (9%4).
	/// </summary>
	public int Shape;		//落下时的形状（shape/4为方块种类，shape%4为旋转）
	public int Score;		//这个落点的评分，越大越好

	public CheckItem()
	{
	}

	/// <summary>
	/// The empty constructor leaves every field at 0.
	/// </summary>
	public CheckItem(int x, int y, int shape, int score)
	{
		X = x;
		Y = y;
		Shape = shape;
		Score = score;
	}
}
