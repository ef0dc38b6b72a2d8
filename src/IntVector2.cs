//整数坐标（场地中的格子位置）
public class IntVector2
{
	/// <summary>
	/// A class, so assigning one variable to another shares the same object.
	/// </summary>
	public int X;
	public int Y;
}
