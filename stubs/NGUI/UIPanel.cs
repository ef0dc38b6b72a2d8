// Stand-in for NGUI's UIPanel (a draw-order group; keeps its sorting order).
public class UIPanel : UIRect
{
	public int sortingOrder;
}
