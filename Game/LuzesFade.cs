/*
 * Pulses the attached Light. Dia tweens its intensity up to the starting value plus diferenca over
 * 1.5 s, and Noite later tweens it back to the starting value; both fades go through MudandoValor.
 * Setting ativar to false stops both steps.
 */
using UnityEngine;

public class LuzesFade : MonoBehaviour 
{
	public bool ativar = true;
	public float diferenca = 0.5f;
	private Light luzAt;
	private float valorOriginal;
	
	
	void Start () 
	{
		luzAt = GetComponent<Light>();
		valorOriginal = luzAt.intensity;
	}

	public void Dia () 
	{
		if(!ativar)
			return;
		
		// The fade starts from the current intensity, so a call made during a running fade
		// continues from wherever the light stands.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", luzAt.intensity, 
		                                 			"to", valorOriginal+diferenca, 
		                                 			"time", 1.5f,     
		                                 			"easetype", iTween.EaseType.linear,
		                                 			"onupdate", "MudandoValor"));	
	
		// Noite starts 3 s after Dia, when the 1.5 s rise has already ended, so the light holds at
		// its peak for about 1.5 s.
		Invoke("Noite", 3f);
	}

	void Noite()
	{
		if(!ativar)
			return;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", luzAt.intensity, 
		                                 			"to", valorOriginal, 
		                                 			"time", 1.5f,     
		                                 			"easetype", iTween.EaseType.linear,
		                                 			"onupdate", "MudandoValor"));	
	}

	void MudandoValor(float valor)
	{
		luzAt.intensity = valor;
	}
}
