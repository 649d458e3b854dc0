/*
 * Runs one placed tower from construction to sale. Start tweens a 0–100 build value over
 * timeToCreate, which OnGUI draws as a bar until ConstruindoTorreTerminou sets torreConstruida;
 * only then do targeting, firing, boosting and selection work. FixedUpdate keeps or picks a target
 * from GameManager's enemy list, aims the rotating parts at it and fires when the Reload timer
 * allows, while Update rescales this tower's damage from a nearby boost tower. When the tower is
 * selected, OnGUI draws a stats panel and buttons for the inside camera, upgrade, sale and
 * deselection, all reading the levels array at currentLevel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tower : MonoBehaviour
{
	public bool antiAerea;
	public bool partSeguidora;
	/// <summary>
	/// A boost tower raises the damage of others: its level damage value is read as a percentage
	/// added to nearby towers' damage, and it never boosts itself.
	/// </summary>
	public bool boost;
	public int resourcesToCreate;
	public float timeToCreate;
	public Texture2D imagemTorre;
	public GameObject planoAreaAtaque;
	public GameObject posVida;	
	public bool animacaoTiro;
	public AudioClip somVenda;
	public AudioClip somConstruir;
	public AudioClip somLevel;
	public AudioClip somSelecao;
	
	public string name = string.Empty;
	public bool torreAtaque = true;
	public bool terrestre = true;
	public float rotTimUpdate = 1f;
	/// <summary>
	/// Start reads the damage of entries 0, 1 and 2, so the array needs at least three levels.
	/// </summary>
	public TowerLevelsProperties[] levels = new TowerLevelsProperties[3];
	/// <summary>
	/// Pools of effect objects that Atirando reuses in a ring instead of creating new ones for each
	/// shot.
	/// </summary>
	public GameObject[] partTiro = new GameObject[0];
	public GameObject[] partInimigo = new GameObject[0];
				
	[HideInInspector]
	public bool selecionouTorre;
	[HideInInspector]
	public bool torreConstruida;
	[HideInInspector]
	public int killCount;
	[HideInInspector]
	public int currentLevel;
	[HideInInspector]
	public TowerCreator posCriacao;
	private bool cameraAtivada;
	private bool possoAtirarNovamente;	
	private float torreConstruidaValorAtual;
	private float heightProximoBotao;
	private float planoAtaqueScaleOriginal;
	private int resourcesSpent;
	/// <summary>
	/// Unboosted damage per level, kept separately because AnalisandoBoost overwrites
	/// levels[i].damage.
	/// </summary>
	private int damageLevel0;
	private int damageLevel1;
	private int damageLevel2;
	private int partTiroAt;
	private int partInimigoAt;
	private EachEnemy currentTarget;	
	
	void Start () 
	{
		cameraAtivada = false;
		torreConstruida = false;
		selecionouTorre = false;
		possoAtirarNovamente = true;
		currentLevel = 0;
		partTiroAt = 0;
		partInimigoAt = 0;
		currentTarget = null;	
		// Captured before any boost is applied, so the base values are never already multiplied.
		damageLevel0 = levels[0].damage;
		damageLevel1 = levels[1].damage;
		damageLevel2 = levels[2].damage;
		
		planoAtaqueScaleOriginal = planoAreaAtaque.transform.localScale.x;
		// The range indicator is scaled to the diameter: an original scale of 1 and an
		// attackDistance of 4 give an 8×8 plane.
		planoAreaAtaque.transform.localScale = new Vector3(planoAtaqueScaleOriginal*levels[currentLevel].attackDistance*2, 
		                                                   1, 
		                                                   planoAtaqueScaleOriginal*levels[currentLevel].attackDistance*2);
	
		// Starts the running total that sets the sale price; each upgrade adds to it.
		resourcesSpent += resourcesToCreate;
		
		ConstruindoTorre();
	
		SoundManager.Som(somConstruir);
	}
	
	void FixedUpdate()
	{
		// Nothing aims or fires until construction finishes, and towers with torreAtaque false
		// never do.
		if(!torreConstruida || !torreAtaque)
			return;
		
		// Aiming uses the target kept from earlier steps, so a newly chosen target is aimed at
		// from the next step on.
		if(currentTarget != null)
			Mirando();
		
		if(ProcurandoTarget())
			Atirando();				
	}	
	
	void Update()
	{
		if(!torreConstruida || !torreAtaque)
			return;
		
		AnalisandoBoost();
	}
	
	void OnGUI()
	{		
		// A negative depth draws this GUI in front of GUI elements with a higher depth.
		GUI.depth = -1;
		
		if(!torreConstruida)
			ConstruindoTorreVida();
		
		// The panel is hidden while paused, but the build bar above still draws.
		if(!selecionouTorre || !torreConstruida || GameManager.Instance.jogoPausado)
			return;
					
		Informacoes();
		Opcoes();
	}
	
	void Informacoes()
	{
		GUI.Box (new Rect(Screen.width-Utils.W(290), Utils.H(10), Utils.W(90), Utils.W(90)), string.Empty, Utils.Instance.guiSkin.box);
		
		if(imagemTorre != null)			
			GUI.DrawTexture(new Rect(Screen.width-Utils.W(285), Utils.H(15), Utils.W(80), Utils.W(80)), imagemTorre);			
		
		GUI.Box(new Rect(Screen.width-Utils.W(200), Utils.H(10), Utils.W(190), Screen.height-Utils.H(20)), 
			    "Tower Properties", Utils.Instance.guiSkin.box);
			
		GUI.Label(new Rect(Screen.width-Utils.W(180), Utils.H(55), Utils.W(160), Utils.H(40)), name, Utils.Instance.guiSkin.label);

		// Font sizes on the shared skin are changed for this panel and restored at the end,
		// because other GUI code uses the same skin.
		int prevSize = Utils.Instance.guiSkin.label.fontSize;
		Utils.Instance.guiSkin.label.fontSize = (int)Utils.H(13.5f);
		
		// Target label: antiAerea with terrestre shows both, antiAerea alone shows air, and
		// otherwise the label shows ground.
		string dif = string.Empty;
		if(antiAerea)
		{
			if(terrestre)
				dif = "\tAir - Ground";
			else
				dif = "\tAir";
		}
		else
			dif = "\tGround";
		
		GUI.Label(new Rect(Screen.width-Utils.W(160), Utils.H(80), Utils.W(160), Utils.H(40)), "\tLevel " + System.Convert.ToString(currentLevel+1), Utils.Instance.guiSkin.label);
		GUI.Label(new Rect(Screen.width-Utils.W(160), Utils.H(100), Utils.W(160), Utils.H(40)), dif, Utils.Instance.guiSkin.label);		
		
		// heightProximoBotao carries the vertical layout position from here into Opcoes, so
		// Informacoes must run first each pass.
		heightProximoBotao = Utils.H(130);
		
		int aux = Utils.Instance.guiSkin.customStyles[2].fontSize;
		Utils.Instance.guiSkin.customStyles[2].fontSize = (int)Utils.H(14);
		
		GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
		          "Kill Count: " + killCount, Utils.Instance.guiSkin.customStyles[2]);
		heightProximoBotao += Utils.H(20);

		// The next level's gain is shown only when that level exists and the value is larger;
		// damage 10 now and 15 next prints "Damage: 10 (+5)". The values include any active boost.
		if(currentLevel < levels.Length-1 && levels[currentLevel+1].damage > levels[currentLevel].damage)
			GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
			          "Damage: " + levels[currentLevel].damage + " (+" + System.Convert.ToString(levels[currentLevel+1].damage - levels[currentLevel].damage) + ")", 
			          Utils.Instance.guiSkin.customStyles[2]);
		else
			GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
			          "Damage: " + levels[currentLevel].damage, 
			          Utils.Instance.guiSkin.customStyles[2]);		
		heightProximoBotao += Utils.H(20);
	
		if(currentLevel < levels.Length-1 && levels[currentLevel+1].attackDistance > levels[currentLevel].attackDistance)
			GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
			          "Radius: " + levels[currentLevel].attackDistance + " (+" + System.Convert.ToString(levels[currentLevel+1].attackDistance - levels[currentLevel].attackDistance) + ")", 
			          Utils.Instance.guiSkin.customStyles[2]);
		else
			GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
			          "Radius: " + levels[currentLevel].attackDistance, 
			          Utils.Instance.guiSkin.customStyles[2]);			
		
		heightProximoBotao += Utils.H(20);
		
		if(currentLevel < levels.Length-1 && levels[currentLevel+1].cadencia > levels[currentLevel].cadencia)
			GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
			          "Fire Rate: " + levels[currentLevel].cadencia + " (+" + System.Convert.ToString(levels[currentLevel+1].cadencia - levels[currentLevel].cadencia) + ")", 
			          Utils.Instance.guiSkin.customStyles[2]);
		else
			GUI.Label(new Rect(Screen.width-Utils.W(185), heightProximoBotao, Utils.W(160), Utils.H(25)), 
			          "Fire Rate: " + levels[currentLevel].cadencia, 
			          Utils.Instance.guiSkin.customStyles[2]);		
		
		heightProximoBotao += Utils.H(40);
		Utils.Instance.guiSkin.label.fontSize = prevSize;
		Utils.Instance.guiSkin.customStyles[2].fontSize = aux;
	}
	
	void Opcoes()
	{
		int prevSize = Utils.Instance.guiSkin.button.fontSize;
		Utils.Instance.guiSkin.button.fontSize = (int)Utils.H(13);
		
		Rect areaBotao = new Rect(Screen.width-Utils.W(170), heightProximoBotao, Utils.W(140), Utils.H(40));
		// Only one of the two camera buttons is drawn, chosen by cameraAtivada. Turning the inside
		// view on hides the range plane, shows the current level's interior camera and records it
		// in GameManager.cameraAt.
		if(!cameraAtivada && GUI.Button(areaBotao, "Camera Inside", Utils.Instance.guiSkin.button))
		{
			SoundManager.Botao();

			cameraAtivada = true;
			planoAreaAtaque.SetActive(false);
			levels[currentLevel].inCamera.SetActive(true);
			GameManager.Instance.cameraAt = levels[currentLevel].inCamera.GetComponent<Camera>();
		}
		
		if(cameraAtivada && GUI.Button(areaBotao, "Camera Outside", Utils.Instance.guiSkin.button))
		{
			SoundManager.Botao();

			cameraAtivada = false;
			planoAreaAtaque.SetActive(true);
			levels[currentLevel].inCamera.SetActive(false);
			GameManager.Instance.cameraAt = Camera.main;
		}
		
		heightProximoBotao += Utils.H(50);
		
		// Upgrade appears only below the last level, and it is disabled rather than hidden when
		// resources are short.
		if(currentLevel < levels.Length-1)
        {		
            // A level's resourceToLevel is the price of moving from that level to the next one.
            if(GameManager.Instance.ResourcesAtuais() >= levels[currentLevel].resourceToLevel)
				GUI.enabled = true;
			else
				GUI.enabled = false;
        
            if(GUI.Button(new Rect(Screen.width-Utils.W(170), heightProximoBotao, Utils.W(140), Utils.H(40)), 
			           	  "Upgrade (" + levels[currentLevel].resourceToLevel.ToString() + ")", 
			           	  Utils.Instance.guiSkin.button))
			{
				SoundManager.Botao();
				MudarLevel();
			}
			
			heightProximoBotao += Utils.H(50);			
		}
		else
		{				
			GUI.enabled = false;
			GUI.Button(new Rect(Screen.width-Utils.W(170), heightProximoBotao, Utils.W(140), Utils.H(40)), "Max Level", Utils.Instance.guiSkin.button);
			GUI.enabled = true;
			
			heightProximoBotao += Utils.H(50);
		}
		
		// Re-enables the GUI so Sell and Back stay clickable after a disabled Upgrade button.
		GUI.enabled = true;
		
		// The sale price is half of everything spent, using integer division: 151 spent sells for
		// 75.
		if(GUI.Button(new Rect(Screen.width-Utils.W(170), heightProximoBotao, Utils.W(140), Utils.H(40)), 
		           	  "Sell (" + System.Convert.ToInt16(resourcesSpent/2) + ")", 
		           	  Utils.Instance.guiSkin.button))
		{
			SoundManager.Botao();
			Vender();
		}
						
		heightProximoBotao += Utils.H(50);
		
		if(GUI.Button(new Rect(Screen.width-Utils.W(170), heightProximoBotao, Utils.W(140), Utils.H(40)), 
		           	  "Back", 
		           	  Utils.Instance.guiSkin.button))
		{
			SoundManager.Botao();
			TowerUnselected();
		}
		
		Utils.Instance.guiSkin.button.fontSize = prevSize;
	}
	
	void AnalisandoBoost()
	{
		// Only the first built boost tower found whose own current range reaches this tower
		// counts, so several boosters do not stack.
		bool achei = false;
		
		if(!boost)
		{
			for(int i=0; i<GameManager.Instance.torresEmCena.Count; i++)
			{
				if(GameManager.Instance.torresEmCena[i].boost && GameManager.Instance.torresEmCena[i].torreConstruida && 
				   (Vector3.Distance(this.transform.position, GameManager.Instance.torresEmCena[i].transform.position) <= GameManager.Instance.torresEmCena[i].levels[GameManager.Instance.torresEmCena[i].currentLevel].attackDistance))
				{
					// Example: a booster damage of 20 gives a factor of 1.2, so a base of 10
					// becomes 12; the cast truncates, so a base of 7 gives 8.
					levels[0].damage = (int)(damageLevel0 * (1f + (GameManager.Instance.torresEmCena[i].levels[GameManager.Instance.torresEmCena[i].currentLevel].damage/100f)));
					levels[1].damage = (int)(damageLevel1 * (1f + (GameManager.Instance.torresEmCena[i].levels[GameManager.Instance.torresEmCena[i].currentLevel].damage/100f)));				
					levels[2].damage = (int)(damageLevel2 * (1f + (GameManager.Instance.torresEmCena[i].levels[GameManager.Instance.torresEmCena[i].currentLevel].damage/100f)));
					
					achei = true;
					break;
				}
			}
			
			// With no booster in range, damage returns to the base values, so a sold booster stops
			// counting from the next frame.
			if(!achei)
			{
				levels[0].damage = damageLevel0;
				levels[1].damage = damageLevel1;
				levels[2].damage = damageLevel2;
			}
		}		
	}
	
	bool ProcurandoTarget()
	{		
		// Keeps the current target while it is alive and within this level's attackDistance;
		// otherwise it drops the target and searches again.
		if(currentTarget != null && !currentTarget.jaMorri && Vector3.Distance(transform.position, currentTarget.transform.position) <= levels[currentLevel].attackDistance)
			return true;
		else
			currentTarget = null;
		
		float mindist = float.PositiveInfinity;

		// Takes the first living, in-range enemy in list order that matches the tower's air/ground
		// flags and returns at once; mindist starts at infinity, so any in-range distance passes
		// that test.
		for(int i=0; i<GameManager.Instance.inimigosEmCena.Count; i++)
		{
			if(!GameManager.Instance.inimigosEmCena[i].jaMorri)
			{
				if( (antiAerea && GameManager.Instance.inimigosEmCena[i].inimigoAereo) || (terrestre && !GameManager.Instance.inimigosEmCena[i].inimigoAereo) )
				{
					float distance = Vector3.Distance(transform.position, GameManager.Instance.inimigosEmCena[i].transform.position);
					if(distance <= levels[currentLevel].attackDistance && distance < mindist)
					{
						mindist = distance;											
						currentTarget = GameManager.Instance.inimigosEmCena[i];
						return true;
					}
				}				
			}
		}
		
		return false;
	}
	
	void Mirando()
	{		
		// The horizontal part turns about y and the vertical part about z toward the target, each
		// easing over rotTimUpdate seconds.
		iTween.LookUpdate(levels[currentLevel].objRotHoriz, iTween.Hash("time", rotTimUpdate, "axis", "y", "looktarget", currentTarget.transform.position));
		iTween.LookUpdate(levels[currentLevel].objRotVert, iTween.Hash("time", rotTimUpdate, "axis", "z" , "looktarget", currentTarget.transform.position));
	}		
	
	void Atirando()
	{
		if(!possoAtirarNovamente)
			return;
		
		// Cooldown: Reload runs after cadencia seconds, so a larger cadencia means slower fire.
		possoAtirarNovamente = false;
		Invoke("Reload", levels[currentLevel].cadencia);

		// Fires one shot per muzzle point in posPart; the pooled effect is parented to the muzzle
		// so it moves with the turret.
		for(int i=0; i<levels[currentLevel].posPart.Length; i++)
		{
			if(!partSeguidora)
			{
				partTiro[partTiroAt].transform.position = levels[currentLevel].posPart[i].position;
				partTiro[partTiroAt].transform.rotation = levels[currentLevel].posPart[i].rotation;			
				partTiro[partTiroAt].transform.parent = levels[currentLevel].posPart[i].transform;
				
				partTiro[partTiroAt].GetComponent<DesligandoAnimacao>().DefinindoPai(transform);
				partTiro[partTiroAt].SetActive(true);
								
				partTiroAt++;
				// The ring index wraps around: with 3 pooled effects it goes 0, 1, 2, 0.
				if(partTiroAt > partTiro.Length-1)
					partTiroAt = 0;
			}
			else
			{
				// Homing towers create a new missile for each muzzle instead of using the pool,
				// and hand it the current target.
				GameObject tempObj = Instantiate(levels[currentLevel].partTiro, levels[currentLevel].posPart[i].position, levels[currentLevel].posPart[i].rotation) as GameObject;
				tempObj.GetComponent<TorreAntiAereaMissilSeguir>().Iniciar(currentTarget);
			}
		}

		SoundManager.Som(levels[currentLevel].somTiro);
		
		if(currentTarget != null)
		{		
			partInimigo[partInimigoAt].transform.position = currentTarget.gameObject.transform.position;
			partInimigo[partInimigoAt].transform.parent = currentTarget.gameObject.transform;
			partInimigo[partInimigoAt].SetActive(true);
			
			partInimigo[partInimigoAt].GetComponent<DesligandoAnimacao>().DefinindoPai(transform);
			
			partInimigoAt++;
			if(partInimigoAt > partInimigo.Length-1)
				partInimigoAt = 0;
					
			// Splash damage hits at most areaNumber other enemies that match the air/ground flags
			// and lie within areaRange of the target, picked in list order, each taking the full
			// level damage.
			if(levels[currentLevel].ataqueArea)
			{
				List<EachEnemy> inimigosArea = new List<EachEnemy>();
							
				for(int i=0; i<GameManager.Instance.inimigosEmCena.Count; i++)
				{
					if(GameManager.Instance.inimigosEmCena[i] != currentTarget)
					{
						if( (antiAerea && GameManager.Instance.inimigosEmCena[i].inimigoAereo) || (terrestre && !GameManager.Instance.inimigosEmCena[i].inimigoAereo) )
						{
							if(Vector3.Distance(currentTarget.transform.position, GameManager.Instance.inimigosEmCena[i].transform.position) < levels[currentLevel].areaRange)
								inimigosArea.Add(GameManager.Instance.inimigosEmCena[i]);
						}
					}
				}
							
				for(int i=0; i<inimigosArea.Count; i++)
				{
					if(i < levels[currentLevel].areaNumber)
						inimigosArea[i].Dano(levels[currentLevel].damage, this);
				}
			}
			
			// The main target always takes the hit as well, after any splash damage.
			currentTarget.Dano(levels[currentLevel].damage, this);
		}						
		
		if(animacaoTiro)
			levels[currentLevel].objAnim.animation.CrossFade("Atirar");
	}
	
	void Reload()
	{		
		possoAtirarNovamente = true;
	}
	
	void ConstruindoTorreVida()
	{
		// x comes from screen space and y from the viewport y scaled by screen height; GUI y grows
		// downward, hence the Screen.height minus y below.
		Vector3 v3_Pos = new Vector3(Camera.main.WorldToScreenPoint(posVida.transform.position).x, Camera.main.WorldToViewportPoint(posVida.transform.position).y * Screen.height, 0f);
		
		Rect posHealthBarBack = new Rect(v3_Pos.x - 30, Screen.height - v3_Pos.y - 10, 60, 10);
		
		// The fill width maps 0–100 onto 0–56 pixels: at 50 percent the fill is 28 wide inside a
		// 60-pixel backdrop.
		float healthValue = torreConstruidaValorAtual * 56 / 100;
		Rect posHealthBar = new Rect(v3_Pos.x - 28, Screen.height - v3_Pos.y -8, healthValue, 6);
		
		if(GameManager.Instance.bgEnemyHP != null)
			GUI.DrawTexture(posHealthBarBack, GameManager.Instance.bgEnemyHP);
		
		if(GameManager.Instance.bgEnemyCurrHP != null)
			GUI.DrawTexture(posHealthBar, GameManager.Instance.bgEnemyCurrHP);		
	}
	
	void ConstruindoTorre()
	{
		// The tween reports the build percentage every frame and calls back once at the end; until
		// then the tower cannot shoot or be selected.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, 
		                                 			"to", 100.0f, 
		                                 			"time", timeToCreate,     
		                                 			"easetype", iTween.EaseType.linear,
		                                 			"onupdate", "ConstruindoTorreMudandoValor",
		                                 			"oncompletetarget", this.gameObject,
		                                 			"oncomplete", "ConstruindoTorreTerminou"));	
	}
	
	void ConstruindoTorreMudandoValor(float valorAt)
	{
		torreConstruidaValorAtual = valorAt;
	}

	void ConstruindoTorreTerminou()
	{
		torreConstruida = true;
	}
	
	void MudarLevel()
	{
		SoundManager.Som(somLevel);
		// Charges the current level's upgrade price before the index moves, and adds the same
		// amount to resourcesSpent for the sale value.
		GameManager.Instance.ResourcesIncrease(-1 * levels[currentLevel].resourceToLevel);
		
		resourcesSpent += levels[currentLevel].resourceToLevel;
		currentLevel++;		
		// Resizes the range plane for the new level's attackDistance.
		planoAreaAtaque.transform.localScale = new Vector3(planoAtaqueScaleOriginal*levels[currentLevel].attackDistance*2, 1, planoAtaqueScaleOriginal*levels[currentLevel].attackDistance*2);
		
		// Swaps the visible model from the previous level to the new one.
		levels[currentLevel-1].objCompleto.SetActive(false);
		levels[currentLevel].objCompleto.SetActive(true);
		
		// If the inside view was on, the new level's interior camera is switched on.
		if(cameraAtivada)
			levels[currentLevel].inCamera.SetActive(true);
	}
	
	void Vender()
	{
		SoundManager.Som(somVenda);
		// Removes the tower from the shared tower list and frees its build spot before the object
		// is destroyed.
		GameManager.Instance.torresEmCena.Remove(this);
		
		posCriacao.estouEmUso = false;
		GameManager.Instance.ResourcesIncrease(System.Convert.ToInt16(resourcesSpent/2));
		
		TowerUnselected();
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Makes every level's interior camera clear to plain black instead of drawing the skybox.
	/// </summary>
	public void DesativarSkybox()
	{
		for(int i=0; i<levels.Length; i++)
		{
			levels[i].inCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Color;
			levels[i].inCamera.GetComponent<Camera>().backgroundColor = Color.black;
		}
	}

	void OnMouseDown()
	{
		TowerSelected();
	}

	void TowerSelected()
	{
		// Ignored while the tower is still building or when it is already selected.
		if(!torreConstruida || selecionouTorre)
			return;

		SoundManager.Som(somSelecao);
	
		cameraAtivada = false;
		// Deselects every tower, this one included, so only one panel shows; this tower's flag is
		// set again right after.
		for(int i=0; i<GameManager.Instance.torresEmCena.Count; i++)
		{
			GameManager.Instance.torresEmCena[i].TowerUnselected();
		}
		
		GameManager.Instance.mostrarTorres = false;
		selecionouTorre = true;
		planoAreaAtaque.SetActive(true);		
	}
	
	public void TowerUnselected()
	{
		levels[currentLevel].inCamera.SetActive(false);
		planoAreaAtaque.SetActive(false);

		selecionouTorre = false;
		cameraAtivada = false;
		// Restores the main camera as the active view and lets the tower menu show again.
		GameManager.Instance.mostrarTorres = true;
		GameManager.Instance.cameraAt = Camera.main;
	}	
}
