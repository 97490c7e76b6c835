/*
 * Puts a copy of clearStamp on this button when its stage is flagged cleared, and passes presses
 * on to the manager with its stageId.
 */
using UnityEngine;

public class StageSelectButton : MonoBehaviour {
	
	public int stageId;
	public StageSelectManager manager;
	public GameObject clearStamp;
	
	void Awake(){
		if(StaticParameter.Instance.stageClearFlags[stageId]){
			GameObject go = GameObject.Instantiate(this.clearStamp) as GameObject;
			
			go.transform.parent = this.transform;
			go.transform.localPosition = go.transform.position;
			go.transform.localScale = go.transform.lossyScale;
		}
	}

	//ボタンを押したとき（UIButtonでコールバックを指定）
	void OnPressButton(){
		manager.OnPressStageSelectButton (this.stageId);
	}
}
