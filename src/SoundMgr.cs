/*
 * Lazily created singleton that plays sounds. The instance getter builds a GameObject holding an
 * AudioSource and this component. Awake stores the instance and caches that AudioSource for
 * looping background music. Clips play on the caller's GameObject's own AudioSource, which is
 * added if missing, and are loaded through PoolMgr under "sound/".
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour {
	private static SoundMgr _instance;
	public static SoundMgr instance{
		get{
			if (_instance == null) {
				GameObject go = new GameObject ("SoundMgr");
				go.AddComponent<AudioSource> ();
				_instance = go.AddComponent<SoundMgr> ();
			}
			return _instance;
		}
	}
	private AudioSource soundPlayer;
	/// <summary>
	/// Unity runs Awake during AddComponent on an active object, so soundPlayer is set before the
	/// getter returns.
	/// </summary>
	void Awake(){
		_instance = this;
		soundPlayer = GetComponent<AudioSource> ();
	}

	public void PlayClip(GameObject go, string clipName,float vol=1.0f,bool isLoop=false){
		AudioSource player = go.GetComponent<AudioSource> ();
		if (player == null) {
			player = go.AddComponent<AudioSource>();
		}
		player.loop = isLoop;
		player.clip = PoolMgr.instance.Load<AudioClip> ("sound/"+clipName);
		player.volume = vol;
		player.Play ();
	}

	public void PlayBgm(string fileName,float vol=1.0f){
		soundPlayer.loop = true;
		soundPlayer.clip = PoolMgr.instance.Load<AudioClip> ("sound/"+fileName);
		soundPlayer.volume = vol;
		soundPlayer.Play ();
	}

	public void ChangeBgmVol(float vol){
		soundPlayer.volume = vol;
	}

	/// <summary>
	/// Does nothing if the GameObject has no AudioSource; unlike PlayClip, it never adds one.
	/// </summary>
	public void ChangeClipVol(GameObject go ,float vol){
		AudioSource player = go.GetComponent<AudioSource> ();
		if (player == null) {
			return;
		}
		player.volume = vol;
	}

	public void StopClip(GameObject go){
		AudioSource player = go.GetComponent<AudioSource> ();
		if (player == null) {
			return;
		}
		player.Stop ();
	}
}
