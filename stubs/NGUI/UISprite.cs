// Stands in for NGUI's UISprite: a widget showing the atlas image named spriteName (no atlas here).

public class UISprite : UIWidget
{
    public string spriteName;
}
