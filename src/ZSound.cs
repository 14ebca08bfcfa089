using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Music and sound effects: each sound name has its own AudioSource, muted while its type is switched off.
/// </summary>
public class ZSound : MonoBehaviour {
	public static ZSound zSound;
	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
	private Dictionary<string, SourceType> sourceTypes = new Dictionary<string, SourceType>();

	void Awake () {
		zSound = this;
	}

	public void PlaySound(string Name, bool Loop, SourceType Type, string Path){
		AudioSource source;
		if(!sources.TryGetValue(Name, out source)){
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load(Path + Name) as AudioClip;
			sources[Name] = source;
			sourceTypes[Name] = Type;
		}
		source.loop = Loop;
		source.mute = GetSourceState(Type) == 0;
		source.Play();
	}

	public void PlaySound(string Name){
		AudioSource source;
		if(sources.TryGetValue(Name, out source))
			source.Play();
	}

	public void StopSound(string Name){
		AudioSource source;
		if(sources.TryGetValue(Name, out source))
			source.Stop();
	}

	/// <summary>
	/// 1 when that type is on, 0 when off; on until it is first set.
	/// </summary>
	public int GetSourceState(SourceType Type){
		string key = "Sound" + Type;
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 1;
	}

	public void SetSourceState(SourceType Type, int State){
		PlayerPrefs.SetInt("Sound" + Type, State);
		foreach(KeyValuePair<string, AudioSource> pair in sources){
			if(sourceTypes[pair.Key] == Type)
				pair.Value.mute = State == 0;
		}
	}
}

public enum SourceType { Bg, Fx }
