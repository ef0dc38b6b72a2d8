//方块形状库：每种方块4个旋转形状，shape/4为方块种类，shape%4为旋转
//0 I 1 O 2 L 3 J 4 T 5 S 6 Z，7-13 为闪烁方块及道具方块，形状与 0-6 相同
public class TileStore
{
	public const int TILE_KIND = 14;						//方块种类数
	/// <summary>
	/// Shapes are numbered kind × 4 + rotation, so the indices run from 0 to TILE_NUM - 1.
	/// </summary>
	public const int TILE_NUM = TILE_KIND * 4;			//形状总数
	public const int BASE_KIND = 7;						//基本方块种类数

	//每个基本方块4个旋转中4个小方块在4x4格子中的位置 "x0y0x1y1x2y2x3y3"（从上到下，从左到右）
	private static readonly string[] BaseShape = new string[]{
		"01112131","20212223","02122232","10111213",	//I
		"10201121","10201121","10201121","10201121",	//O
		"20011121","10111222","01112102","00101112",	//L
		"00011121","10201112","01112122","10110212",	//J
		"10011121","10112112","01112112","10011112",	//T
		"10200111","10112122","11210212","00011112",	//S
		"00101121","20112112","01111222","10011102"		//Z
	};

	public static int[,] TileX = new int[TILE_NUM, 4];		//每个形状4个小方块的横坐标
	public static int[,] TileY = new int[TILE_NUM, 4];		//每个形状4个小方块的纵坐标
	public static float[] TileOffsetX = new float[TILE_NUM];	//预告显示时使方块居中的横向偏移
	public static float[] TileOffsetY = new float[TILE_NUM];	//预告显示时使方块居中的纵向偏移

	static TileStore()
	{
		for (int s = 0; s < TILE_NUM; s++)
		{
			// Kinds at or above BASE_KIND reuse base kind kind % BASE_KIND. For example, shape 37
			// is kind 9, rotation 1, and reads the entry for kind 2, rotation 1.
			string data = BaseShape[((s / 4) % BASE_KIND) * 4 + s % 4];
			int minX = 4, maxX = 0, minY = 4, maxY = 0;
			for (int i = 0; i < 4; i++)
			{
				// Each character is a digit, and subtracting '0' gives its value.
				int x = data[i * 2] - '0';
				int y = data[i * 2 + 1] - '0';
				TileX[s, i] = x;
				TileY[s, i] = y;
				if (x < minX) minX = x;
				if (x > maxX) maxX = x;
				if (y < minY) minY = y;
				if (y > maxY) maxY = y;
			}
			// Centring example: a shape spanning columns 0 to 2 gives -(0 + 2 + 1) × W / 2 = -1.5
			// W, half its width. Y uses the same rule with a positive sign, because preview rows
			// are drawn downward from it.
			TileOffsetX[s] = -(minX + maxX + 1) * Court.BLOCK_WIDTH / 2f;
			TileOffsetY[s] = (minY + maxY + 1) * Court.BLOCK_HEIGHT / 2f;
		}
	}

	//取形状的4x4矩阵 [x, y]，1 为有小方块
	public static int[,] GetMatrix(int shape)
	{
		int[,] matrix = new int[4, 4];
		for (int i = 0; i < 4; i++)
		{
			matrix[TileX[shape, i], TileY[shape, i]] = 1;
		}
		return matrix;
	}

	//旋转后的形状 dir 1 顺时针 0 逆时针；闪烁方块只有3个旋转
	public static int GetRotateShape(int shape, int dir)
	{
		int kind = shape / 4;
		int count = (kind == TileShow.ShapeFlickerStart / 4) ? 3 : 4;
		int rotate = shape % 4;
		// A rotation index past the kind's count, such as 3 for the three-rotation kind, is
		// treated as 0 before turning.
		if (rotate >= count)
			rotate = 0;
		// Example with count 4: rotation 3 turned clockwise gives 0, and rotation 0 turned
		// counter-clockwise gives 3.
		rotate = dir == 1 ? (rotate + 1) % count : (rotate + count - 1) % count;
		return kind * 4 + rotate;
	}
}
