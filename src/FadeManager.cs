using UnityEngine;
using System.Collections;

/// <summary>
/// Covers the screen over fadeTime, then loads the scene. fadeInOnStart is read in the first Update,
/// after every Start, and then the scene fades in from covered.
/// </summary>
public class FadeManager : MonoBehaviour {
	
	public UIWidget cover;
	
	public bool fadeInOnStart = true;
	
	public float fadeTime = 0.5f;
	
	private bool isFade;
	
	private bool started;
	
	void Update(){
		if(!this.started){
			this.started = true;
			this.cover.alpha = 0;
			if(this.fadeInOnStart){
				StartCoroutine(Fade(0, null));
			}
		}
	}
	
	public bool IsFade(){
		return this.isFade;
	}
	
	public void FadeOut(string sceneName){
		StartCoroutine(Fade(1, sceneName));
	}
	
	// A fade out stays running until the scene loads.
	IEnumerator Fade(float to, string sceneName){
		this.isFade = true;
		this.cover.alpha = 1 - to;
		while(this.cover.alpha != to){
			yield return null;
			this.cover.alpha = Mathf.Clamp01(this.cover.alpha + (to * 2 - 1) * Time.deltaTime / this.fadeTime);
		}
		if(sceneName == null){
			this.isFade = false;
		}else{
			Application.LoadLevel(sceneName);
		}
	}
}
