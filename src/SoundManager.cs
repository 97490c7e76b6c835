/*
 * Plays music on one AudioSource and sound effects in rotation over several AudioSources, through
 * static methods that use a singleton. The singleton is made on first access from a Resources
 * prefab named SoundManager and is kept across scene loads. Muting sets the sources' volumes to
 * zero but keeps the stored volumes, so turning sound back on restores them.
 */
using System;
using UnityEngine;
public class SoundManager : MonoBehaviour {
	private static SoundManager instance;
	private BGM currentBGM = BGM.NONE;
	private int currentSEPlayer;
	
	public AudioSource bgmPlayer;
	public AudioSource[] sePlayers;
	public AudioClip[] bgmClips;
	public AudioClip[] seClips;
	
	public bool isPlay = true;
	
	public float bgmVolume = 0.5f;

	public float seVolume = 0.5f;
	
	public static SoundManager Instance {
		get {
			if (instance == null) {
		        UnityEngine.Object prefab = Resources.Load("SoundManager", typeof(GameObject));
				GameObject go = GameObject.Instantiate(prefab) as GameObject;
            	DontDestroyOnLoad(go);
				instance = go.GetComponent<SoundManager>();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Each value is an index into bgmClips, so the clip order must match; NONE marks that no music
	/// is playing.
	/// </summary>
	public enum BGM {
		TITLE,
		GAME,
		CLEAR,
		NONE
	}
 
	public enum SE {
		CATVOICE1,
		CATVOICE2,
		CATVOICE3
	}
	
	void Start(){
		this.SetBGMVolume (this.bgmVolume);
		this.SetSEVolume (this.seVolume);
	}
	
	// 引数で指定したBGMを再生（ループ切り替え可能）
	public static void PlayBGM(BGM id, bool loop) {
		Instance.PlayBGMInstance(id, loop);
	}
	
	/// <summary>
	/// Returns early if the same track is still playing, so each scene can call PlayBGM without
	/// restarting the music.
	/// </summary>
	private void PlayBGMInstance(BGM id, bool loop) {
		//既に同じBGMが再生中だった場合停止しない
		if (id == currentBGM && bgmPlayer.isPlaying) {
			return;
		}
		
		currentBGM = id;
		bgmPlayer.Stop();

		bgmPlayer.clip = bgmClips[(int)id];
		bgmPlayer.loop = loop ;
		bgmPlayer.Play();
	}

	// BGMを停止させます
	public static void StopBGM(){
		Instance.bgmPlayer.Stop ();
		Instance.currentBGM = BGM.NONE;
	}
	
	// 引数で指定したSEを再生
	public static void PlaySE(SE id) {
		Instance.PlaySEInstance(id);
	}

	private void PlaySEInstance(SE id) {
		// Steps forward before playing, so with three players the calls use 1, 2, 0, 1 and so on;
		// a new effect cuts off only the one that is a full cycle older.
		this.currentSEPlayer = (this.currentSEPlayer + 1) % this.sePlayers.Length;
		AudioSource p = this.sePlayers [this.currentSEPlayer];

		p.Stop ();

		p.clip = seClips[(int)id];
		p.Play();
	}
	
	//サウンドのオンオフ
	public bool ToggleSoundInstance(){
		//スイッチを反転
		this.isPlay = !this.isPlay;

		this.SetBGMVolume (this.bgmVolume);
		this.SetSEVolume (this.seVolume);
		
		//再生を切り替え
		if(this.bgmPlayer.isPlaying){
			this.bgmPlayer.Stop();
			this.bgmPlayer.Play();
		}

		return this.isPlay;
	}
	
	//BGMが再生中か
	public bool IsBGMPlaying(){
		return this.bgmPlayer.isPlaying;
	}

	public void SetBGMVolume (float volume){
		this.bgmVolume = volume;
		
		if(this.isPlay){
			this.bgmPlayer.volume = this.bgmVolume;
		}else{
			this.bgmPlayer.volume = 0;
		}
	}
	
	public void SetSEVolume (float volume){
		this.seVolume = volume;
		
		if(this.isPlay){
			foreach (AudioSource p in this.sePlayers) {
				p.volume = this.seVolume;
			}
		}else{
			foreach (AudioSource p in this.sePlayers) {
				p.volume = 0;
			}
		}
	}
}
