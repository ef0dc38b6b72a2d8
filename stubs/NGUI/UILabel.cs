// Stand-in for NGUI's UILabel (a text widget; keeps its text, size and colour, draws nothing).
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}
