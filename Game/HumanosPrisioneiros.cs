/*
 * Animates a caged prisoner with a random idle clip every two seconds. Morrer stops this, plays
 * death0 and destroys the object one second after that clip ends.
 */
using UnityEngine;

public class HumanosPrisioneiros : MonoBehaviour {
	
	public GameObject objAnim;
	public string[] animsIdle = new string[]{};
	
	void Start (){
		InvokeRepeating("MudarAnimacaoIdle", 0.01f, 2.0f);
	}
	
	void MudarAnimacaoIdle (){
		int random = Random.Range(0, animsIdle.Length);
		objAnim.animation.CrossFade(animsIdle[random]);
	}
	
	public void Morrer (){
		CancelInvoke("MudarAnimacaoIdle");
		objAnim.animation.CrossFade("death0");
		Destroy(gameObject, objAnim.animation.GetClip("death0").length + 1.0f);
	}
}
