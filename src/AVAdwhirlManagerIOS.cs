/*
 * Each public call that passes the showing-flag check goes to a private helper that only writes a
 * trace line. Setup runs from both Unity's Start and OnStart. The reported height is
 * m_AdvertHeight, which starts at zero. The coroutine loop checks a height every 0.4 seconds and
 * keeps only positive values.
 */
using UnityEngine;
using System.Collections;

public class AVAdwhirlManagerIOS : AVAdwhirlManager
{
	bool m_Initialized = false;
	int m_AdvertHeight = 0;
	
	/// <summary>
	/// Start and OnStart both trace an initialize, so both log when both run.
	/// </summary>
	void Start()
	{
		_Initialize();
	}

	public override void OnStart()
	{
		_Initialize();
	}

	public override void ShowAdvertAtBase( BannerAdSlot slot )
	{
		if( m_ShowingAdvert == false )
		{
			_ShowAdvert();
			m_ShowingAdvert = true;
		}
	}

	public override void ShowAdvertAtTop( BannerAdSlot slot )
	{
		if( m_ShowingAdvert == false )
		{
			_ShowAdvert();
			m_ShowingAdvert = true;
		}
	}

	public override void HideAdvert()
	{
		if( m_ShowingAdvert == true )
		{
			_HideAdvert();
			m_ShowingAdvert = false;
		}
	}
	
	public override int GetAdvertHeight()
	{
		return( m_AdvertHeight );
	}
	
	private void _Initialize()
	{
		TorriRo.Debug.Trace( "AVAdwhirlManagerIOS", "Initialize" );
	}

	private void _ShowAdvert()
	{
		TorriRo.Debug.Trace( "AVAdwhirlManagerIOS", "ShowAdvert" );
	}

	private void  _HideAdvert()
	{
		TorriRo.Debug.Trace( "AVAdwhirlManagerIOS", "HideAdvert" );
	}

	private IEnumerator PeriodicallyGetAdvertHeight()
	{
		while( true )
		{
			int newHeight = 0;
			// Only a positive height replaces the cached one, so a zero reading leaves the last
			// good value in place.
			if( newHeight > 0 )
			{
				m_AdvertHeight = newHeight;
			}
			
			// Waits 0.4 seconds between checks, so a height change shows up within about that
			// long.
			yield return new WaitForSeconds( 0.4f );
		}
	}
}
