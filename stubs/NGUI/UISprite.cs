// Stand-in for NGUI's UISprite (an atlas sprite widget; keeps the sprite's name).
public class UISprite : UIWidget
{
	public string spriteName;
}
