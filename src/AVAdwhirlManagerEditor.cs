/*
 * Simulates a banner in the editor by drawing a red box of fixed 90-pixel height at the bottom or
 * top of the screen from OnGUI while the showing flag is set. The texture is built on first show.
 */
using UnityEngine;

public class AVAdwhirlManagerEditor : AVAdwhirlManager
{
	private const int AdHeight = 90;
	private Texture2D m_RedTexture = null;
	private GUIStyle m_TextStyle = null;

	private Rect m_DrawRect;

	public override void ShowAdvertAtBase( BannerAdSlot slot )
	{
		m_ShowingAdvert = true;
		// GUI coordinates start at the top left, so on a 1080-pixel-high screen the box spans y
		// 990 to 1080.
		m_DrawRect = new Rect( 0.0f, Screen.height - AdHeight, Screen.width, AdHeight );
		// Construct runs only once, and later show calls reuse the texture and only recompute the
		// box.
		if( m_RedTexture == null )
		{
			Construct();
		}
	}

	public override void ShowAdvertAtTop( BannerAdSlot slot )
	{
		m_ShowingAdvert = true;
		// Unlike the device managers, each show call recomputes the box, so switching between top
		// and bottom takes effect at once.
		m_DrawRect = new Rect( 0.0f, 0.0f, Screen.width, AdHeight );
		if( m_RedTexture == null )
		{
			Construct();
		}
	}
	
	public override void HideAdvert()
	{
		m_ShowingAdvert = false;
	}

	private void Construct()
	{
		// DrawTexture stretches this one-pixel texture over the whole box.
		m_RedTexture = new Texture2D( 1, 1 );
		m_RedTexture.SetPixel( 1, 1, Color.red );
		m_RedTexture.Apply();
	}

	void OnGUI()
	{
		if( m_ShowingAdvert == true )
		{
			GUI.DrawTexture( m_DrawRect, m_RedTexture );
		}
	}
	
	public override int GetAdvertHeight()
	{
		return( AdHeight );
	}

	public override void OnStart()
	{
	}
}
