/*
 * Banners go through the Amazon setup at OnStart. When FailedToInitializeAmazonAdvert is called,
 * the bridge key is switched to an AdMob unit, once only. Show calls load a new advert and move it
 * to the bottom or top of the screen only when none is showing, and hide clears the flag.
 */
using UnityEngine;

public class AVAdwhirlManagerAmazon : AVAdwhirlManager
{
	/// <summary>
	/// Makes the key switch happen at most once, even if the failure is reported again.
	/// </summary>
	private bool m_HasInitializedAsAdmob = false;

	public override void OnStart()
	{
		AVAndroidInterface.AdWhirl.SetupAmazonAdsWithWith( "YOUR_AMAZON_ADS_APP_KEY" );
	}

	private void FallbackToAdmob()
	{
		if( m_HasInitializedAsAdmob == false )
		{
			m_HasInitializedAsAdmob = true;
			AVAndroidInterface.AdWhirl.SetKey( "YOUR_ADMOB_AMAZON_BANNER_AD_UNIT_ID" );

			if( m_ShowingAdvert == true )
			{
				m_ShowingAdvert = false;
				ShowAdvertAtBase( BannerAdSlot.MainMenu );
			}
		}
	}
	
	private void FailedToInitializeAmazonAdvert( string message )
	{
		FallbackToAdmob();
	}
	
	public override void ShowAdvertAtBase( BannerAdSlot slot )
	{
		// While a banner is showing, further show calls do nothing, so a banner shown at the
		// bottom stays there after a top request.
		if( IsAdvertShowing() == false )
		{
			AVAndroidInterface.AdWhirl.LoadNewAdvert();
			AVAndroidInterface.AdWhirl.MoveAdvertToScreenBottom();
			m_ShowingAdvert = true;
		}
	}

	public override void ShowAdvertAtTop( BannerAdSlot slot )
	{
		if( IsAdvertShowing() == false )
		{
			AVAndroidInterface.AdWhirl.LoadNewAdvert();
			AVAndroidInterface.AdWhirl.MoveAdvertToScreenTop();
			m_ShowingAdvert = true;
		}
	}

	public override void HideAdvert()
	{
		if( IsAdvertShowing() == true )
		{
			AVAndroidInterface.AdWhirl.HideAdvert();
			m_ShowingAdvert = false;
		}
	}

	public override int GetAdvertHeight()
	{
		// Reads the height from the bridge on every call instead of caching it.
		return( AVAndroidInterface.AdWhirl.GetAdHeight() );
	}
}
