using UnityEngine;

/// <summary>
/// Plays the effects and the looping soundtrack. Sits on the managers object that is kept across
/// scene loads; sfxOn and musicaDeFundoOn start on.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioClip somBotao;
	public AudioClip musicaDeFundo;
	
	[HideInInspector] public bool sfxOn = true;
	[HideInInspector] public bool musicaDeFundoOn = true;
	
	private AudioSource efeitos;
	private AudioSource trilha;
	
	private static SoundManager instance;
	public static SoundManager Instance{ get{ return instance; } }
	
	void Awake(){
		// Set in Awake, so SaveLoadPP.Start can already switch the sound off.
		instance = this;
		efeitos = gameObject.AddComponent<AudioSource>();
		trilha = gameObject.AddComponent<AudioSource>();
		trilha.clip = musicaDeFundo;
		trilha.loop = true;
		trilha.Play();
	}
	
	public static void Botao(){
		Som(instance.somBotao);
	}
	
	public static void Som(AudioClip clip){
		if(instance.sfxOn && clip != null){
			instance.efeitos.PlayOneShot(clip);
		}
	}
	
	public static void DesligarSFX(){
		instance.sfxOn = false;
	}
	
	public static void LigarSFX(){
		instance.sfxOn = true;
	}
	
	public static void MusicaFundoDesligar(){
		instance.musicaDeFundoOn = false;
		instance.trilha.Stop();
	}
	
	public static void MusicaFundoLigar(){
		instance.musicaDeFundoOn = true;
		instance.trilha.Play();
	}
}
