/*
 * Destroys its own object tempo seconds after it starts, so short-lived effects clean themselves
 * up.
 */
using UnityEngine;

public class TorreFogoPartDestroy : MonoBehaviour 
{
	public float tempo;
	
	void Start () 
	{
		Destroy(gameObject, tempo);
	}
}
