/*
 * Slides this object between two local positions with iTween. MoveOn tweens to onPosition and
 * MoveOff tweens back to offPosition, each with its own ease type and duration. Both ignore the
 * time scale, so the tween still runs when Time.timeScale is zero.
 */
using UnityEngine;

/// <summary>
/// The positions are local, so onPosition and offPosition are measured from the parent transform.
/// </summary>
public class MoveWindow : MonoBehaviour {
	
	//　可動位置
	public Vector3 offPosition;
	
	//　可動位置
	public Vector3 onPosition;
	
	//　イージングタイプ
	public iTween.EaseType moveOnEaseType = iTween.EaseType.easeOutBounce;
	
	//　可動時間
	public float moveOnTime = 1.5f;
	
	//　イージングタイプ
	public iTween.EaseType moveOffEaseType = iTween.EaseType.easeOutQuart;
	
	//　可動時間
	public float moveOffTime = 1.0f;

	//動く
	public void MoveOn() {
		//　位置の可動
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"position", this.onPosition,
			"time", this.moveOnTime,
			"easeType", this.moveOnEaseType,	// イージングタイプ
			"isLocal", true,	// ローカルの座標をアニメーションする場合：true
			"ignoreTimeScale", true
			));
	}
	
	//戻る
	public void MoveOff(){
		//　位置の可動
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"position", this.offPosition,
			"time", this.moveOffTime,
			"easeType", this.moveOffEaseType,	// イージングタイプ
			"isLocal", true,	// ローカルの座標をアニメーションする場合：true
			"ignoreTimeScale", true
			));
	}
}
