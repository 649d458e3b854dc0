using UnityEngine;

/// <summary>
/// Serializable so levels can be listed and edited in the MenuInicial Inspector.
/// </summary>
[System.Serializable]
public class EachLevel {
	public Texture2D image;
	public string name = string.Empty;
	public string description = string.Empty;
	public string sceneToLoad = string.Empty;
}

public class SaveLoadPP : MonoBehaviour {
	public bool resetPP;
	public bool unlockLevels;
	
	[HideInInspector]
	public int maxLevel;
	[HideInInspector]
	public int totalScore;
	[HideInInspector]
	public int[] levelScore;
	
	// PlayerPrefs Strings
	private string maxLevelPosition = "MaxLevel";
	private string levelScorePosition = "LevelScore";
	private string audioSFXPosition = "AudioSFXPosition";
	private string audioSoundtrackPosition = "AudioSoundtrackPosition";
	
	private static SaveLoadPP instance;
	
	public static SaveLoadPP Instance
	{
		get { return instance; }
	}
	
	// Use this for initialization
	void Start () {
		// The singleton is set in Start, not Awake, so other scripts reading Instance from their
		// own Awake or Start may find it null.
		instance = this;
		// The prefs are deleted before the data is loaded, so a reset clears memory too and the
		// next save cannot write the old progress back.
		if(resetPP)
		{
			PlayerPrefs.DeleteAll();
		}
		CarregandoPlayerPrefs();
		if(unlockLevels)
		{
			maxLevel = 12;
		}
	}
	// Essa fucnao carrega todos as informacoes armazenadas em PlayerPrefs
	void CarregandoPlayerPrefs()
	{
		// Carregando Vetor de String e colocando no vetor de inteiros
		
		maxLevel = PlayerPrefs.GetInt(maxLevelPosition);
		// Carregando Level Score;
		levelScore = new int[12];
		// Scores are stored as one comma-separated string of 12 integers; a stored string with
		// fewer entries would throw here.
		string realVector = PlayerPrefs.GetString(levelScorePosition);
		if(realVector != null && realVector != string.Empty)
		{
			string[] auxiliar = realVector.Split(',');
			for(int i = 0; i < levelScore.Length; i++)
			{
				levelScore[i] = System.Convert.ToInt32(auxiliar[i]);
			}
		}
		for(int i = 0; i < levelScore.Length; i++)
		{
			totalScore += levelScore[i];
		}
		// The stored value 1 means off; a missing key reads as 0, so audio defaults to on.
		if(PlayerPrefs.GetInt(audioSFXPosition) == 1)
		{
			SoundManager.DesligarSFX();
		}
		if(PlayerPrefs.GetInt(audioSoundtrackPosition) == 1)
		{
			SoundManager.MusicaFundoDesligar();
		}
	}
	// Essa funcao salvas as informacoes de cada planeta caso elas sejam maiores do que antes
	public void SalvandoLevel(int faseAtual, int scoreFinal)
	{
		// Salvando max level
		if(maxLevel == faseAtual)
		{
			maxLevel++;
		}
		
		// Salvando o salvamento do maxLevel
		PlayerPrefs.SetInt(maxLevelPosition, maxLevel);
		string auxiliar = string.Empty;
		// The string is rewritten only when the score improves, and always with all entries, so
		// the format read on load stays valid.
		if(scoreFinal > levelScore[faseAtual])
		{
			levelScore[faseAtual] = scoreFinal;
			// Salvando a imagem realVector
			for(int i = 0; i < levelScore.Length - 1; i++)
			{
				auxiliar += levelScore[i].ToString() + "," ;
			} 
			auxiliar += levelScore[levelScore.Length - 1];
			PlayerPrefs.SetString(levelScorePosition, auxiliar);
		}
		
		// The total is recomputed from scratch so it always equals the sum of the per-level best
		// scores.
		totalScore = 0;
		for(int i = 0; i < levelScore.Length; i++)
		{
			totalScore += levelScore[i];
		}
	}
	
	// Essa funcao mudando o audio setings
	public void MudandoAudio(bool sfx, bool ligar)
	{
		// SFX
		if(sfx)
		{
			if(ligar)
			{
				// The values are inverted: 0 stores on and 1 stores off, matching the check made
				// on load.
				PlayerPrefs.SetInt(audioSFXPosition, 0);
			}
			else
			{
				PlayerPrefs.SetInt(audioSFXPosition, 1);
			}
		}
		// BGSFX
		else
		{
			if(ligar)
			{
				PlayerPrefs.SetInt(audioSoundtrackPosition, 0);
			}
			else
			{
				PlayerPrefs.SetInt(audioSoundtrackPosition, 1);
			}
		}
	}
}
