/*
 * Reads the current stage from one comma-separated line of a text asset, spawns the stage prefab
 * and tracks how many cats of each of six kinds are still needed. StaticParameter's currentStageId
 * selects the line. OnFixedCat and OnDeleteFixedCat change the count fixed for one kind, recompute
 * every remaining count, and update that kind's display.
 */
using UnityEngine;

[System.Serializable]
public class StageData {
	public string stagePrefabName;
	public int[] norma = new int[StageManager.CAT_NUM];
	
	public void SetStageData(string text){
		// Example: "S1,2,0,0,1,0,3" gives the prefab name S1 and norma {2,0,0,1,0,3}.
		string[] separated = text.Split(',');
		stagePrefabName = separated [0];
		for(int i = 0; i < StageManager.CAT_NUM; i++){
			norma[i] = int.Parse (separated [i + 1]);
		}
	}
}

public class StageManager : MonoBehaviour {
	
	public const int CAT_NUM = 6;
	public Transform stageDataParent;
	public StageData[] stageData;
	public Number stageIdDisp1;
	public Number stageIdDisp2;
	public Number[] restDisp = new Number[CAT_NUM];
	public TextAsset stageDataText;
	private int[] fixedNum = new int[CAT_NUM];
	private int[] rest = new int[CAT_NUM];
	private StageData currentStageData;

	// Use this for initialization
	void Start () {
		string[] separated = stageDataText.text.Split('\n');
		currentStageData = new StageData();
		currentStageData.SetStageData(separated[StaticParameter.Instance.currentStageId]);
		
		GameObject prefab = Resources.Load ("Stages/" + currentStageData.stagePrefabName, typeof(GameObject)) as GameObject;
		if (prefab != null) {
			GameObject go = GameObject.Instantiate (prefab) as GameObject;
			go.transform.parent = this.stageDataParent;
		}
		
		for(int i = 0; i < CAT_NUM; i++){
			this.rest[i] = currentStageData.norma[i];
			this.restDisp[i].SetNumber(this.rest[i]);
		}
		
		// Ids below 10 use one display and hide the second; id 23 shows 2 on the first display and
		// 3 on the second.
		if(StaticParameter.Instance.currentStageId < 10){
			this.stageIdDisp1.SetNumber(StaticParameter.Instance.currentStageId);
			this.stageIdDisp2.gameObject.SetActiveRecursively(false);
		}else{
			this.stageIdDisp1.SetNumber(StaticParameter.Instance.currentStageId/10);
			this.stageIdDisp2.SetNumber(StaticParameter.Instance.currentStageId%10);
		}
	}
	
	public bool OnFixedCat(int id){
		this.fixedNum[id]++;
		bool clear = UpdateRest();
		this.restDisp [id].SetNumber (this.rest [id]);
		return clear;
	}
	
	public void OnDeleteFixedCat(int id){
		this.fixedNum[id]--;
		UpdateRest();
		this.restDisp [id].SetNumber (this.rest [id]);
	}
	
	private bool UpdateRest(){
		bool clear = true;
		for(int i = 0; i < CAT_NUM; i++){
			// Extra fixes don't make the count negative: norma 2 with 3 fixed gives rest 0. Clear
			// is true only when every kind reaches 0.
			rest [i] = Mathf.Max (currentStageData.norma [i] - fixedNum [i], 0);
			if(rest[i] > 0){
				clear = false;
			}
		}
		return clear;
	}
}
