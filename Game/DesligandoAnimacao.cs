/*
 * Turns an effect object off a set time after each enable, clearing its particles and, if a parent
 * was registered through DefinindoPai, reattaching it to that parent before deactivating.
 */
using UnityEngine;

public class DesligandoAnimacao : MonoBehaviour {
	private bool definiMeuPai = false;
	private Transform meuPai;
	public float destroyTime = 5.0f;
	
	void OnEnable(){
		Invoke("Desligando", destroyTime);
	}
	
	public void DefinindoPai(Transform quem){
		meuPai = quem;
		definiMeuPai = true;	
	}
	
	public void Desligando(){
		
		ParticleEmitter[] particles = GetComponentsInChildren<ParticleEmitter>();
		
		if(particles.Length > 0){
			foreach (ParticleEmitter item in particles) {
				item.ClearParticles();
			}
		}
		
		CancelInvoke();
		if(definiMeuPai){
			transform.parent = meuPai;
		}
		gameObject.SetActive(false);
	}
}
