/*
 * Runs the stage select scene: paging the stage list with arrow buttons, enabling each arrow by
 * scroll position, and fading to the game or title scene. Picking a stage stores its id in
 * StaticParameter, clears the UI camera's event mask and fades to GameScene. Escape fades back to
 * the title.
 */
using UnityEngine;
using System.Collections;

public class StageSelectManager : MonoBehaviour {

	public FadeManager fadeManager;
	public UICamera uiCamera;
	public UIScrollBar scrollBar;
	public UICenterOnChild centerOnChild;
	public UIButton rightButton;
	public UIButton leftButton;
	
	private bool noScroll;
	
	private readonly float[] scrollValue = {0.0f, 0.23f, 0.5f, 0.77f, 1.0f};

	// Use this for initialization
	void Start () {
		scrollBar.onChange = new UIScrollBar.OnScrollBarChange (OnScroll);
		StartCoroutine(SetScroll());
		SoundManager.PlayBGM (SoundManager.BGM.TITLE, true);
	}
	
	/// <summary>
	/// Waits one frame before scrolling. Each entry covers eight stages: stages 1–8 give 0.0,
	/// stages 9–16 give 0.23, and stages 33–40 give 1.0.
	/// </summary>
	IEnumerator SetScroll() {
		yield return null;
		scrollBar.scrollValue = scrollValue [(StaticParameter.Instance.currentStageId - 1) / 8];
		centerOnChild.Recenter ();
	}
	
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnPressUndo ();
		}
	}
	
	public void OnPressStageSelectButton(int stageId){
		if (!fadeManager.IsFade()) {
			StaticParameter.Instance.currentStageId = stageId;
			this.uiCamera.eventReceiverMask = 0;
			this.fadeManager.FadeOut("GameScene");
		}
	}
	
	private void OnPressUndo(){
		if(!fadeManager.IsFade()){
			this.fadeManager.FadeOut("TitleScene");
		}
	}
	
	private void OnPressRight(){
		if(!this.noScroll){
			this.scrollBar.scrollValue = Mathf.Clamp01(this.scrollBar.scrollValue + 0.15f);
			this.centerOnChild.Recenter();
			StartCoroutine(StopScroll());
		}
	}
	
	private void OnPressLeft(){
		if(!this.noScroll){
			this.scrollBar.scrollValue = Mathf.Clamp01(this.scrollBar.scrollValue - 0.15f);
			this.centerOnChild.Recenter();
			StartCoroutine(StopScroll());
		}
	}
	
	/// <summary>
	/// Arrow presses are ignored for half a second after each step.
	/// </summary>
	IEnumerator StopScroll() {
		this.noScroll = true;
		yield return new WaitForSeconds(0.5f);
		this.noScroll = false;
	}
	
	/// <summary>
	/// The left arrow is enabled only above 0.15 and the right arrow only below 0.85.
	/// </summary>
	private void OnScroll(UIScrollBar sb){
		this.leftButton.isEnabled = this.scrollBar.scrollValue > 0.15f;
		this.rightButton.isEnabled = this.scrollBar.scrollValue < 0.85f;
	}
}
