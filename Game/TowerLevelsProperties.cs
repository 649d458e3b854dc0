/*
 * Groups the serializable values for one tower level: integers, an area-attack switch, floats,
 * object references, effect spawn points and a shot clip, all set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class TowerLevelsProperties {
	public int damage;
	public int resourceToLevel;
	public int areaNumber;
	
	public bool ataqueArea;
	
	public float attackDistance;
	public float cadencia;
	public float areaRange;
	
	public GameObject objCompleto;
	public GameObject objAnim;
	public GameObject objRotHoriz;
	public GameObject objRotVert;
	public GameObject partTiro;
	public GameObject partTiroInimigo;
	public GameObject inCamera;
	
	public Transform[] posPart;
	
	public AudioClip somTiro;
}
