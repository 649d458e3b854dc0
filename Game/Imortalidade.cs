/*
 * Keeps its GameObject alive across scene loads from Awake on.
 */
using UnityEngine;

public class Imortalidade : MonoBehaviour {
	void Awake()
	{
		GameObject.DontDestroyOnLoad(gameObject);
	}
}
