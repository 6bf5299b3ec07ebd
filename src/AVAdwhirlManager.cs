/*
 * Defines the banner advert contract and a lazily created instance that is always the Android
 * implementation, named "AVAdwhirlManager". Subclasses show, hide and measure banners and keep
 * m_ShowingAdvert so that repeated show or hide calls do nothing.
 */
using UnityEngine;

public abstract class AVAdwhirlManager : MonoBehaviour
{
	public enum BannerAdSlot
	{
		MainMenu,
		LevelEnd,
		MissionsMenu
	}
	
	/// <summary>
	/// The field is public, so assigning it directly replaces the instance that the Instance getter
	/// would otherwise create.
	/// </summary>
	public static AVAdwhirlManager m_Instance = null;
	public static AVAdwhirlManager Instance
	{
		get
		{
			if( m_Instance == null )
			{
				m_Instance = new GameObject().AddComponent<AVAdwhirlManagerAndroid>();
				m_Instance.gameObject.name = "AVAdwhirlManager";
			}

			return m_Instance;
		}
	}
	
	public abstract void OnStart();
	public abstract void ShowAdvertAtBase( BannerAdSlot slot );
	public abstract void ShowAdvertAtTop( BannerAdSlot slot );
	public abstract void HideAdvert();
	public abstract int GetAdvertHeight();
	
	protected bool m_ShowingAdvert = false;
	public bool IsAdvertShowing()
	{
		return (m_ShowingAdvert);
	}
}
