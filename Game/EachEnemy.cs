/*
 * Drives one enemy from spawn to death. Iniciar sets HP and sends the enemy along a named iTween
 * path, and TermineiCaminho turns it toward its target and enables attacks. FixedUpdate then hits
 * the base, or the first cage, once every cadencia seconds, and the enemy moves on toward the base
 * when that cage falls. Tower damage goes through Dano to Morrer, which stops movement, credits
 * the tower and resources, and plays a random death clip before DestruirObjeto removes the enemy.
 */
using UnityEngine;

[System.Serializable]
public class EachEnemy : MonoBehaviour {
	
	public string name;
	public int id;
	public int hp;
	public int resourcesValue;
	public bool inimigoAereo;
	public int damage;
	public float cadencia;
	public float distanciaAtaque;
	public float speed;
	public float velAnim;
	public float delayNextMob;
	
	public GameObject partDestruicao;
	public GameObject objAnimacao;
	public Transform posCabeca;
	public Texture2D image;
	public int quantWalks;
	public int quantRuns;
	public int quantApanhou;
	public int quantMortes;
	
	[HideInInspector] public bool jaMorri;
	
	private bool mostrarHP;
	private bool iniciouPersonagem = false;
	private bool horaDeAtacar = false;
	private bool destinoJaula = false;
	private int currentHP;
	private float tempoCorrido = 0.0f;
	private string caminhoEscolhido = string.Empty;
	
	void Start(){
		if(GameManager.Instance.showEnemyLife){
			mostrarHP = true;
		}else{
			mostrarHP = false;
		}
		
		iniciouPersonagem = false;
		jaMorri = false;
		horaDeAtacar = false;
		
		// Walk clips are named walk0 up to walk(quantWalks-1), and each plays at velAnim speed.
		if(quantWalks > 0){
			for (int i = 0; i < quantWalks; i++) {
				objAnimacao.animation["walk" + i.ToString()].speed = velAnim;
			}
		}
	}
	
	void OnGUI(){
		// The bar stays hidden until LigarVida runs half a second after Iniciar, and while the
		// enemy is at full HP.
		if(!mostrarHP || !iniciouPersonagem || jaMorri || currentHP == hp){
			return;
		}
		//desenho das barras
		GUI.depth = 1;
		// Both x and y here are measured from the screen bottom, but GUI rects measure from the
		// top, hence Screen.height minus y below. With a 600 px screen and y at 400, the
		// background's top is at 190.
		Vector3 posTopToScreen = new Vector3(GameManager.Instance.cameraAt.WorldToScreenPoint(posCabeca.position).x, GameManager.Instance.cameraAt.WorldToViewportPoint(posCabeca.position).y * Screen.height);
		Rect bgEnemyHPRect = new Rect(posTopToScreen.x - 30, Screen.height - posTopToScreen.y - 10, 60, 10);
		float enemyCurrHPSize = (currentHP * 56f) / hp;
		Rect bgCurrEnemyHPRect = new Rect(posTopToScreen.x - 28, Screen.height - posTopToScreen.y - 8, enemyCurrHPSize, 6);
		
		if(GameManager.Instance.bgEnemyHP != null){
			GUI.DrawTexture(bgEnemyHPRect, GameManager.Instance.bgEnemyHP);
		}
	
		if(GameManager.Instance.bgEnemyCurrHP != null){
			GUI.DrawTexture(bgCurrEnemyHPRect, GameManager.Instance.bgEnemyCurrHP);
		}
	}
	
	void FixedUpdate (){
		Ataque();
	}
	
	void Ataque (){
		// tempoCorrido starts at 0, so the first hit can land at once on arrival if Time.time is
		// already past cadencia. Later hits are spaced cadencia seconds apart.
		if(horaDeAtacar && Time.time > tempoCorrido + cadencia){ //atacou
			tempoCorrido = Time.time;
			
			if(!destinoJaula){
				Base.Instance.Dano(damage);
			} else {
				// Only jaulas[0] is attacked; once it is dead, the enemy stops attacking and heads
				// for the base.
				if(!GameManager.Instance.jaulas[0].morri){
					GameManager.Instance.jaulas[0].Dano(damage);
				} else {
					MovimentoJaulaBase1 ();
				}
			}
		}
	}

	void MovimentoJaulaBase1 (){
		horaDeAtacar = false;
		destinoJaula = false;
		string camJauBase = GameManager.Instance.camJauBase [Random.Range(0, GameManager.Instance.camJauBase.Length)];
		// The first tween only reaches the start of the chosen path. Its oncomplete passes the
		// path name to MovimentoJaulaBase2, which follows the whole path and then calls
		// TermineiCaminho with destinoJaula now false, so the base becomes the target.
		iTween.MoveTo(gameObject, iTween.Hash("position", iTweenPath.GetPath(camJauBase)[0], "speed", speed, "easetype", iTween.EaseType.linear, "movetopath", true, "orienttopath", true, "oncompletetarget", gameObject, "oncomplete", "MovimentoJaulaBase2", "oncompleteparams", camJauBase));
	}

	void MovimentoJaulaBase2 (string caminhoFinal){
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(caminhoFinal), "speed", speed, "easetype", iTween.EaseType.linear, "movetopath", true, "orienttopath", true, "oncompletetarget", gameObject, "oncomplete", "TermineiCaminho"));
	}

	
	public void Iniciar(string caminhoEscolhido, bool praJaula){
		destinoJaula = praJaula;
		currentHP = hp;
		Invoke("LigarVida", 0.5f);
		
		RodarAnimacao(AnimacoesPossiveisInimigos.Walk);
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(caminhoEscolhido), "speed", speed, "easetype", iTween.EaseType.linear, "movetopath", true, "orienttopath", true, "oncompletetarget", gameObject, "oncomplete", "TermineiCaminho"));
	}
	
	void TermineiCaminho (){
		RodarAnimacao(AnimacoesPossiveisInimigos.Ataque);
		if(!inimigoAereo){
			if(destinoJaula){
				iTween.LookTo(gameObject, iTween.Hash("time", 0.5f, "looktarget", GameManager.Instance.jaulas[0].transform.position, "axis", "y"));
			} else {
				iTween.LookTo(gameObject, iTween.Hash("time", 0.5f, "looktarget", Base.Instance.transform.position, "axis", "y"));
			}
		}
		
		if(inimigoAereo){
			// Flying enemies become children of objBase while attacking.
			transform.parent = GameManager.Instance.objBase.transform;	
		}
		horaDeAtacar = true;
	}
	
	void LigarVida (){
		iniciouPersonagem = true;	
	}
	
	public void Dano(int quantidade, Tower quemAtirouEmMim){ //levou tiro
		if(jaMorri){
			return;	
		}
		currentHP -= quantidade;
		if(currentHP <= 0){
			Morrer(quemAtirouEmMim);
		}
	}
	
	public void Morrer(Tower quemMeMatou){ //está morrendo
		if(jaMorri){
			return;	
		}
		jaMorri = true;
		horaDeAtacar = false;
		// Stopping the tween and clearing horaDeAtacar keeps a dying enemy from moving on or
		// hitting its target.
		iTween.Stop(gameObject);
		quemMeMatou.killCount++;
		GameManager.Instance.ResourcesIncrease(resourcesValue);
		GameManager.Instance.inimigosEmCena.Remove(this);
		if(partDestruicao != null){
			// The effect is detached so it outlives this object, and it removes itself after three
			// seconds.
			partDestruicao.SetActive(true);
			partDestruicao.transform.parent = null;
			Destroy(partDestruicao, 3.0f);
		}
		RodarAnimacao(AnimacoesPossiveisInimigos.Morte);
	}
	
	void RodarAnimacao(AnimacoesPossiveisInimigos qualAnimacao){
		int random = 0;
		int random2 = 0;
		switch (qualAnimacao){
			case AnimacoesPossiveisInimigos.Walk:
				if(quantWalks == 0){
					return;	
				}
				random = Random.Range(0, quantWalks);
				objAnimacao.animation.CrossFade("walk" + random.ToString());
				break;
			
			case AnimacoesPossiveisInimigos.Run:
				if(quantRuns == 0){
					return;	
				}
				random = Random.Range(0, quantRuns);
				objAnimacao.animation.CrossFade("run" + random.ToString());
				break;
			
			case AnimacoesPossiveisInimigos.Apanhou:
				if(quantApanhou == 0){
					return;	
				}
				random = Random.Range(0, quantApanhou);
				random2 = Random.Range(0, quantWalks);
				objAnimacao.animation.CrossFade("apanhou" + random.ToString());
				// A random walk clip is queued after the hit reaction so the walk resumes.
				objAnimacao.animation.CrossFadeQueued("walk" + random2.ToString());
				break;
			
			
			case AnimacoesPossiveisInimigos.Morte:
				random = Random.Range(0, quantMortes);
				
				if(quantMortes != 0){
					objAnimacao.animation.CrossFade("morte" + random.ToString());
					// Destruction waits for the chosen death clip's length so the clip can finish
					// playing.
					Invoke("DestruirObjeto", objAnimacao.animation.GetClip("morte" + random.ToString()).length);
				} else {
					DestruirObjeto();
				}
				
				break;
			
		}	
	}
	
	void DestruirObjeto (){
		// Child effects are turned off, and moved back to any parent they registered, before this
		// enemy is destroyed.
		foreach (DesligandoAnimacao item in GetComponentsInChildren<DesligandoAnimacao>()) {
			item.Desligando();
		}
		Destroy(gameObject);	
	}
}
