/*
 * Sends banner requests to the AdMob bridge, using one ad unit key for every slot. The
 * m_ShowingAdvert flag stops repeated show or hide calls from reaching the bridge.
 */
using UnityEngine;

public class AVAdwhirlManagerAndroid : AVAdwhirlManager
{
	public static string BANNER_LEVELEND = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public static string BANNER_LEVELEND_AMAZ = "YOUR_ADMOB_AMAZON_BANNER_AD_UNIT_ID";
	private int m_AdvertHeight = 80;

	void Start()
	{

	}
	
	public override void OnStart()
	{
	}

	/// <summary>
	/// The slot argument is ignored, so MainMenu, LevelEnd and MissionsMenu all get
	/// BANNER_LEVELEND.
	/// </summary>
	private string GetKeyForSlot( BannerAdSlot slot )
	{
		return( BANNER_LEVELEND );
	}
	
	public override void ShowAdvertAtBase( BannerAdSlot slot )
	{
		if( IsAdvertShowing() == false )
		{
			AVAndroidInterface.GoogleAdMob.ShowAdvertAtBase( GetKeyForSlot( slot ) );
			m_ShowingAdvert = true;
		}
	}

	public override void ShowAdvertAtTop( BannerAdSlot slot )
	{
		if( IsAdvertShowing() == false )
		{
			AVAndroidInterface.GoogleAdMob.ShowAdvertAtTop( GetKeyForSlot( slot ) );
			m_ShowingAdvert = true;
		}
	}

	public override void HideAdvert()
	{
		if( IsAdvertShowing() == true )
		{
			// The flag is cleared only after the bridge call, so a hide with nothing showing never
			// reaches the bridge.
			AVAndroidInterface.GoogleAdMob.HideCurrentAdvert();
			m_ShowingAdvert = false;
		}
	}

	public override int GetAdvertHeight()
	{
		// The height comes from the bridge, not from m_AdvertHeight.
		return( AVAndroidInterface.GoogleAdMob.GetAdHeight() );
	}
}
