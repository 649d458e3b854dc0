/*
 * Represents the player's base, a single instance that enemies reach through Instance to deal
 * damage. It draws its own HP bar while a game is running, and the first time HP reaches zero it
 * spawns a destruction effect and tells the GameManager the game is lost.
 */
using UnityEngine;

public class Base : MonoBehaviour {
	public int hp; //total de HP
	public Transform posTop;
	public GameObject partDestruicao;
	
	[HideInInspector] public int currentHP;
	private bool morri = false;
	
	private static Base instance;
	public static Base Instance{ get{ return instance; } }
	
	void Awake(){
		// Set in Awake so Instance is ready before any Start or attack uses it; a second Base
		// would replace the first.
		instance = this;
	}
	
	void Start(){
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
		// The fill is at most 56 px inside the 60 px background, so 30 of 100 HP gives 16.8 px.
		float enemyCurrHPSize = (currentHP * 56f) / hp;
		Rect bgCurrEnemyHPRect = new Rect(posTopToScreen.x - 28, Screen.height - posTopToScreen.y - 8, enemyCurrHPSize, 6);
		
		if(GameManager.Instance.bgEnemyHP != null){
			GUI.DrawTexture(bgEnemyHPRect, GameManager.Instance.bgEnemyHP);
		}
	
		if(GameManager.Instance.bgEnemyCurrHP != null){
			GUI.DrawTexture(bgCurrEnemyHPRect, GameManager.Instance.bgEnemyCurrHP);
		}
	}
	
	/// <summary>
	/// Hits after death still lower HP, but Destruir and PerdeuJogo run only once.
	/// </summary>
	public void Dano(int ammount){
		currentHP -= ammount;
		
		if(currentHP <= 0 && !morri){
			Destruir();
		}
	}
	
	void Destruir(){
		morri = true;
		if(partDestruicao != null){
			Instantiate(partDestruicao, transform.position, partDestruicao.transform.rotation);
		}
		GameManager.Instance.PerdeuJogo();
	}
}
