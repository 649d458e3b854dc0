/*
 * Sends this missile in a straight line at speed 15 toward the point where the target stood when
 * Iniciar was called, turning it to face its path, and destroys the missile on arrival. It does
 * not follow later target movement and deals no damage itself.
 */
using UnityEngine;

public class TorreAntiAereaMissilSeguir : MonoBehaviour 
{
	private EachEnemy alvoFinal;
	private bool encontreiAlguem;
	private float velocidade = 15;
	
	public void Iniciar(EachEnemy alvo)
	{
		alvoFinal = alvo;
		encontreiAlguem = true;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", alvo.transform.position, 
		                                       "speed", velocidade, 
		                                       "oncompletetarget", gameObject,
		                                       "oncomplete", "Destruindo", 
		                                       "easetype", iTween.EaseType.linear,
		                                       "orienttopath", true, 
		                                       "looktime", 5f)); 	
	}
	
	void Destruindo()
	{
		Destroy(gameObject);
	}	
}
