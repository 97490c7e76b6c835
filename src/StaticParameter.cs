/*
 * Holds game-wide state made on first access: the chosen stage id, the clear flags read from
 * PlayerPrefs keys STAGE_0 to STAGE_40, and whether the title scene has run. Flush writes all 41
 * flags back and saves them.
 */
using UnityEngine;

public class StaticParameter {
	
	public const int STAGE_NUM = 40;
	
	private static StaticParameter instance;
	
	public int currentStageId;
	
	public bool[] stageClearFlags = new bool[STAGE_NUM + 1];
	
	public bool titleSceneLoaded;
	
	public static StaticParameter Instance{
		get{
			if(instance == null){
				instance = new StaticParameter();
				for(int i = 0; i <= StaticParameter.STAGE_NUM; i++){
					instance.stageClearFlags[i] = PreviewLabs.PlayerPrefs.GetBool("STAGE_" + i, false);
				}
			}
			return instance;
		}
	}
	
	//クリア情報をPlayerPrefsに書き込みます
	public static void Flush(){
		for(int i = 0; i <= StaticParameter.STAGE_NUM; i++){
			PreviewLabs.PlayerPrefs.SetBool("STAGE_" + i, instance.stageClearFlags[i]);
		}
		
		PreviewLabs.PlayerPrefs.Flush();
	}
}
