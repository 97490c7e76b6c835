/*
 * Runs the title scene: starts the title music, sets up the ad banner and shows the sound state by
 * enabling one of two buttons. fadeInOnStart is false on the first visit and true after that,
 * because the flag is set after it is read. Escape quits the app. The stage select press clears
 * the event mask and fades to StageSelectScene.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour {
	
	public FadeManager fadeManager;
	public UICamera uiCamera;
	public UIButton soundOnButton;
	public UIButton soundOffButton;
	
	void Start(){
		this.fadeManager.fadeInOnStart = StaticParameter.Instance.titleSceneLoaded;
		StaticParameter.Instance.titleSceneLoaded = true;
		SoundManager.PlayBGM (SoundManager.BGM.TITLE, true);
		AdBannerObserver.Initialize("YOUR_AD_PUBLISHER_ID", false, string.Empty, 60f, true);
		soundOnButton.isEnabled = SoundManager.Instance.isPlay;
		soundOffButton.isEnabled = !SoundManager.Instance.isPlay;
	}
	
	private void OnPressStageSelect(){
		if (!fadeManager.IsFade()) {
			this.uiCamera.eventReceiverMask = 0;
			this.fadeManager.FadeOut("StageSelectScene");
		}
	}
	
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
	
	private void OnPressSound(){
		bool isPlay = SoundManager.Instance.ToggleSoundInstance();
		this.soundOnButton.isEnabled = isPlay;
		this.soundOffButton.isEnabled = !isPlay;
	}
	
}
