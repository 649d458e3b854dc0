/*
 * Represents a cage that holds prisoners and that enemies attack through Dano. It draws an HP bar
 * the same way the base does while the game runs. Once HP reaches zero, MatarTodos kills every
 * prisoner, plays a death sound and spawns a destruction effect.
 */
using UnityEngine;

public class Prisoes : MonoBehaviour {
	
	public HumanosPrisioneiros[] internos = new HumanosPrisioneiros[]{};
	public int hp; //total de HP
	public Transform posTop;
	public GameObject partDestruicao;
	public AudioClip somMorte;
	
	[HideInInspector] public int currentHP;
	/// <summary>
	/// Public so attacking enemies can check it and turn toward the base once the cage has fallen.
	/// </summary>
	[HideInInspector] public bool morri = false;
	
	void Start (){
		morri = false;
		currentHP = hp;
	}
	
	void OnGUI(){
		if(morri || GameManager.Instance.jogoAcabou || GameManager.Instance.jogoPausado || !GameManager.Instance.jogoComecou){
			return;
		}
		//desenho das barras
		GUI.depth = 1;
		Vector3 posTopToScreen = new Vector3(GameManager.Instance.cameraAt.WorldToScreenPoint(posTop.position).x, GameManager.Instance.cameraAt.WorldToViewportPoint(posTop.position).y * Screen.height);
		Rect bgEnemyHPRect = new Rect(posTopToScreen.x - 30, Screen.height - posTopToScreen.y - 10, 60, 10);
		float enemyCurrHPSize = (currentHP * 56f) / hp;
		Rect bgCurrEnemyHPRect = new Rect(posTopToScreen.x - 28, Screen.height - posTopToScreen.y - 8, enemyCurrHPSize, 6);
		
		if( GameManager.Instance.bgEnemyHP != null){
			GUI.DrawTexture(bgEnemyHPRect, GameManager.Instance.bgEnemyHP);
		}
	
		if( GameManager.Instance.bgEnemyCurrHP != null){
			GUI.DrawTexture(bgCurrEnemyHPRect, GameManager.Instance.bgEnemyCurrHP);
		}
	}
	
	public void Dano(int ammount){
		currentHP -= ammount;
		
		// Hits after the cage falls still lower HP and call MatarTodos again, which returns at
		// once because morri is already set.
		if(currentHP <= 0){
			MatarTodos();
		}
	}
	
	public void MatarTodos(){
		if(morri){
			return;	
		}
		for (int i = 0; i < internos.Length; i++){
			internos[i].Morrer();
		}
		morri = true;
		if(somMorte != null){
			SoundManager.Som(somMorte);
		}
		if(partDestruicao != null){
			Instantiate(partDestruicao, transform.position, partDestruicao.transform.rotation);
		}
	}
}
