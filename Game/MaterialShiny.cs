/*
 * Cycles the material's green channel between valorMin and valorMax without end. The values are on
 * a 0–255 scale and are divided by 255 for Color. Each iTween ValueTo starts the opposite one when
 * it completes: MudandoDois rises and MudandoUm falls. The tween only stores the current value in
 * valorAt, and FixedUpdate copies it into the color each physics step while keeping red, blue and
 * alpha.
 */
using UnityEngine;

public class MaterialShiny : MonoBehaviour 
{
	public int valorMax;
	public int valorMin;
	public float tempo = 2f;
	private Material mat;
	private float valorAt;

	void Start () 
	{
		// Renderer.material gives this object its own material instance, so other objects sharing
		// the asset are not tinted.
		mat = this.gameObject.GetComponent<Renderer>().material;
	
		// Example: valorMax 255 and valorMin 51 tween green from 1.0 down to 0.2 over tempo
		// seconds.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", valorMax/255f, 
		                                 			"to", valorMin/255f, 
		                                 			"time", tempo,     
		                                 			"easetype", iTween.EaseType.linear,
		                                 			"onupdate", "UpdateValor",
		                                 			"oncompletetarget", this.gameObject,
		                                 			"oncomplete", "MudandoDois"));
	}
	
	void FixedUpdate()
	{
		// Runs at the physics rate, so the color follows the tween in fixed steps rather than
		// every rendered frame.
		mat.color = new Color(mat.color.r, valorAt, mat.color.b, mat.color.a);
	}

	void MudandoUm()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", valorMax/255f, 
		                                 			"to", valorMin/255f, 
		                                 			"time", tempo,     
		                                 			"easetype", iTween.EaseType.linear,
		                                 			"onupdate", "UpdateValor",
		                                 			"oncompletetarget", this.gameObject,
		                                 			"oncomplete", "MudandoDois"));
	}
	
	void MudandoDois()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", valorMin/255f, 
		                                 			"to", valorMax/255f, 
		                                 			"time", tempo,     
		                                 			"easetype", iTween.EaseType.linear,
		                                 			"onupdate", "UpdateValor",
		                                 			"oncompletetarget", this.gameObject,
		                                 			"oncomplete", "MudandoUm"));
	}		
	
	void UpdateValor(float valor)
	{
		valorAt = valor;
	}
}
