/*
 * Holds the wave list as inspector data, reached through the static Instance set in Awake. Each
 * wave lists entries that give an enemy prefab, a quantity and a delay per enemy.
 */
using UnityEngine;
using System.Collections.Generic; 

public class EnemyWaves : MonoBehaviour {

	private static EnemyWaves instance;
	public List<EachWave> waves = new List<EachWave>();
	
	public static EnemyWaves Instance{
		get{ return instance; }
	}
	
	void Awake(){
		instance = this;
	}
}
[System.Serializable]
public class EachWave {
	public string name = string.Empty;
	public EachWaveEnemies[] enemies = new EachWaveEnemies[]{};
}
	
[System.Serializable]
public class EachWaveEnemies {
	public EachEnemy whatEnemy;
	public int quantity;
	public float delayPerEnemy;
}
