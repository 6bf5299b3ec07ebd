/*
 * Options screen with sensitivity, sound and music sliders, a privacy link and a feedback mail
 * button. Start fills the version label and slider values from PlayerData. Only the music slider
 * is wired live: it sets the main camera's audio volume as it moves. The sensitivity and sound
 * values are written to PlayerData and GameData only when back is pressed, and back then slides
 * the rows out and pops the menu.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuOptions : IMenu
{
	public ButtonEventHandler BackButton;
	public ButtonEventHandler PrivacyPolicyButton;
	public ButtonEventHandler SendFeedbackButton;

	public UISlider SensitivitySlider;
	public UISlider SoundSlider;
	public UISlider MusicSlider;

	public GameObject SensParent;
	public GameObject SoundParent;
	public GameObject MusicParent;
	public GameObject ButtonParentObject;

	public UILabel versionText;

	private bool m_UsingBasicShaders;

	/// <summary>
	/// Raised in Start to at least the screen width, for example 1080 on a screen 1080 pixels wide.
	/// </summary>
	private float TabXOffscreenOffset = 768f;

 	void Start()
	{
		// The build number is read from a text asset named version in Resources; "-1" is shown if
		// that asset is absent.
		TextAsset ver = Resources.Load<TextAsset>("version");
		string build = "-1";
		if(ver != null)
		{
			build = ver.text;
		}
		versionText.text = "Version: " + AGTheme.GetVersion() + "     Build: " + build + Environment.NewLine + Environment.NewLine + "Created By TorriRo.com LTD";

		BackButton.onTouchUpInside += BackButtonOnClick;
		PrivacyPolicyButton.onTouchUpInside += PrivacyPolicyButton_onTouchUpInside;
		SendFeedbackButton.onTouchUpInside += FeedbackButtonOnClick;

		SensitivitySlider.sliderValue = PlayerData.Sensitivity;
		// Clearing the receiver and function name stops these two sliders from sending change
		// messages; their values are read only when back is pressed.
		SensitivitySlider.eventReceiver = null;
		SensitivitySlider.functionName = string.Empty;
		SoundSlider.sliderValue = PlayerData.Sound;
		SoundSlider.eventReceiver = null;
		SoundSlider.functionName = string.Empty;
		MusicSlider.sliderValue = PlayerData.Music;
		MusicSlider.eventReceiver = this.gameObject;
		MusicSlider.functionName = "OnMusicSliderChanged";

		// Applies the stored music volume as soon as the screen starts.
		CameraManager.Instance.MainCamera.GetComponent<AudioSource>().volume = MusicSlider.sliderValue;

		TabXOffscreenOffset = Mathf.Max(TabXOffscreenOffset, Screen.width);
	}

	private void PrivacyPolicyButton_onTouchUpInside(object sender, EventArgs e)
	{
		Application.OpenURL("http://www.torriro.com/privacy.php");
	}

	public override void Show()
	{
		// Sliders are reloaded from PlayerData each time the screen opens.
		SensitivitySlider.sliderValue = PlayerData.Sensitivity;
		SoundSlider.sliderValue = PlayerData.Sound;
		MusicSlider.sliderValue = PlayerData.Music;

		base.Show();

		StartCoroutine(AnimatedShow());
	}

	/// <summary>
	/// Rows start off screen at y -300, -500 and -700 and slide in 0.04 seconds apart. The buttons
	/// rise from -280 along with the last row.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		m_Animating = true;

		ButtonParentObject.transform.localPosition = new Vector3(0f, -280f, 0f);
		SensParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -300f, 0f);
		SoundParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -500f, 0f);
		MusicParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -700f, 0f);

		//Tween1
		AVUtility.TweenPositionEaseInOut(SensParent, TWEEN_POSITION_TIME, new Vector3(0f, -300f, 0f));

		//Wait
		yield return new WaitForSeconds(0.04f);

		//Tween2
		AVUtility.TweenPositionEaseInOut(SoundParent, TWEEN_POSITION_TIME, new Vector3(0f, -500f, 0f));

		//Wait
		yield return new WaitForSeconds(0.04f);

		//Tween3
		AVUtility.TweenPositionEaseInOut(MusicParent, TWEEN_POSITION_TIME, new Vector3(0f, -700f, 0f));

		//Tween4
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0f, 0f, 0f));

		//Wait
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		m_Animating = false;
	}

	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		
		//Tween1
		AVUtility.TweenPositionEaseInOut(SensParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, -300f, 0f));

		//Wait
		yield return new WaitForSeconds(0.04f);

		//Tween2
		AVUtility.TweenPositionEaseInOut(SoundParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, -500f, 0f));

		//Wait
		yield return new WaitForSeconds(0.04f);

		//Tween3
		AVUtility.TweenPositionEaseInOut(MusicParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, -700f, 0f));

		//Tween4
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0f, -280f, 0f));

		//Wait
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		finishAction();

		m_Animating = false;
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		// Settings are saved before the m_Animating check, so a press during an animation still
		// stores the slider values but does not start another hide. Each change is logged rounded
		// to one decimal, so 0.74 logs as 0.7.
		if(PlayerData.Sensitivity != SensitivitySlider.sliderValue)
		{
			PlayerData.Sensitivity = SensitivitySlider.sliderValue;
			Flurry.TrackEvent("LeanChanged", Math.Round(SensitivitySlider.sliderValue, 1).ToString(), "Lean");
		}

		if(PlayerData.Sound != SoundSlider.sliderValue)
		{
			PlayerData.Sound = SoundSlider.sliderValue;
			GameData.OptionSoundVolume = PlayerData.Sound;
			Flurry.TrackEvent("SoundChanged", Math.Round(SoundSlider.sliderValue, 1).ToString(), "Sound");
		}

		if (PlayerData.Music != MusicSlider.sliderValue)
		{
			PlayerData.Music = MusicSlider.sliderValue;
			GameData.OptionMusicVolume = PlayerData.Music;
			Flurry.TrackEvent("MusicChanged", Math.Round(MusicSlider.sliderValue, 1).ToString(), "Music");
		}

		if (m_Animating) {
			return;
		}

		AudioManager.PlayMenuBack();
		StartCoroutine(AnimatedHide(() => {
			NMenuManager.Manager.PopMenu();
		}));
	}

	private void FeedbackButtonOnClick(object sender, EventArgs e)
	{
		SendEmail();
	}
	
	private void SendEmail()
	{
		string emailTo = "support@torriro.com";
		
		// EscapeURL turns spaces into +, so MyEscapeURL replaces them with %20 for the mailto
		// subject.
		string emailSubject = MyEscapeURL("Zombie Run: Feedback (" + GameConstants.VersionNumber + ")");

		string body = SystemInfo.operatingSystem + "=" + SystemInfo.deviceModel + "=" + SystemInfo.graphicsDeviceVendor + "=" + SystemInfo.graphicsDeviceName;

		// The device info fields are joined by = and have their spaces removed rather than
		// escaped.
		string emailBody = body.Replace(" ", string.Empty);

		Application.OpenURL("mailto:" + emailTo + "?subject=" + emailSubject + "&body=" + emailBody);
	}
	
	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	/// <summary>
	/// Called by name through the music slider's functionName; the value comes in boxed and is cast
	/// to float.
	/// </summary>
	public void OnMusicSliderChanged(object val)
	{
		CameraManager.Instance.MainCamera.GetComponent<AudioSource>().volume = (float)val;
	}

	public override string ToString()
	{
		return "Options";
	}
}
