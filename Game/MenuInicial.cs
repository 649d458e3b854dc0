/*
 * Draws the main menu in immediate-mode GUI on each OnGUI call, choosing the screen from the
 * integer posicaoMenuAtual: main buttons, options, credits or level selection. Screen changes go
 * through FadeGUI. It tweens guiAlpha from 1 to 0, MudandoMenuInicio then switches the screen and
 * tweens back to 1, and MudandoMenuFinal re-enables the buttons. Level selection lays levels out
 * in pages of four on a strip whose offset, fasePosRealEsquerda, is tweened by one screen width
 * per page.
 */
using UnityEngine;

public class MenuInicial : MonoBehaviour {
    public bool usarFadeTransicao = false;
	public Texture2D fundoTela;
	public EachLevel[] fases = new EachLevel[0];
	
	/// <summary>
	/// posicaoMenuAtual codes: 0 main, 50 options, 60 credits, 100 level selection; posEsquerda is
	/// the index of the page of four levels in view.
	/// </summary>
	private int posicaoMenuAtual, posicaoMenuAtualCrossFade1, posicaoMenuAtualCrossFade2, posEsquerda;
	/// <summary>
	/// Alpha put into GUI.color for the current screen's controls; the fade tweens move it between
	/// 0 and 1.
	/// </summary>
	private float guiAlpha;
	// GUI.color.alpha
	
	private float fasePosRealEsquerda;

	/// <summary>
	/// podeClicar locks the menu buttons during a fade and after a level is chosen; podeClicarFase
	/// locks the level buttons and page arrows during a page slide and after a level is chosen.
	/// </summary>
	private bool podeClicar, podeClicarFase;

    private bool crossFadePontoUmAtivado;

	public float tempoFade = 0.3f;
	// Use this for initialization
	void Start () {
				guiAlpha = 1;
				posicaoMenuAtual = 0;
				posEsquerda = 0;
				podeClicar = true;
				podeClicarFase = true;
				Chartboost.CBBinding.cacheInterstitial("default");
	}
	void OnGUI()
	{
		// OnGUI can run several times per frame, once per GUI event, so the whole menu is rebuilt
		// on each call.
		MaquinaDeEstados(posicaoMenuAtual);
	}
	void MaquinaDeEstados(int variavelAAnalizar)
	{
		// Fundo
				if (fundoTela != null) {
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fundoTela);
				}
		
		// Titulo
        GUI.depth = -1;
        // customStyles[4] is a shared style object, so its font size is saved and restored around
        // each use; otherwise the enlarged size would carry over to every later label drawn with
        // that style.
        int storeFontSize = Utils.Instance.guiSkin.customStyles[4].fontSize;
        Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(50);
        GUI.Label(new Rect(Screen.width / 2 - Utils.W(400), Utils.H(30), Utils.W(800), Utils.H(60)), "645th Resistance", Utils.Instance.guiSkin.customStyles[4]);
        Utils.Instance.guiSkin.customStyles[4].fontSize = storeFontSize;
		
		// Alpha do personagem
		GUI.color = new Color(1,1,1,guiAlpha);
        // Verificando qual a posicao da GUI
        switch (variavelAAnalizar)
        {
            // Any other code draws only the background and the title.
            case 0:
                // Inicio
                TelaInicial();
                break;
            case 50:
                // Opcoes
                Opcoes();
                Voltar(0);
                break;
            case 60:
                // Creditos
                Creditos();
                Voltar(0);
                break;
			case 100:
                // Tela para jogar os niveis
                TelaSelecaoFase();
                Voltar(0);
                break;
        }
	}
	
    void TelaInicial()
    {
        int storeFontSize = Utils.Instance.guiSkin.button.fontSize;
        Utils.Instance.guiSkin.button.fontSize = (int)Utils.H(20);
        // GUI.Button is evaluated before podeClicar, so the buttons still draw and take clicks
        // during a fade; the click simply does nothing.
        if (GUI.Button(new Rect(Screen.width / 2 - Utils.W(120), Screen.height / 2 - Utils.H(100), Utils.W(240), Utils.H(60)), "Start Game", Utils.Instance.guiSkin.button) && podeClicar)
        {
            FadeGUI(100);
        }
		
        if (GUI.Button(new Rect(Screen.width / 2 - Utils.W(120), Screen.height / 2 - Utils.H(30), Utils.W(240), Utils.H(60)), "Options", Utils.Instance.guiSkin.button) && podeClicar)
        {
            FadeGUI(50);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - Utils.W(120), Screen.height / 2 + Utils.H(40), Utils.W(240), Utils.H(60)), "Credits", Utils.Instance.guiSkin.button) && podeClicar)
        {
            FadeGUI(60);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - Utils.W(120), Screen.height / 2 + Utils.H(110), Utils.W(240), Utils.H(60)), "Exit", Utils.Instance.guiSkin.button) && podeClicar)
        {
            Application.Quit();
        }
        Utils.Instance.guiSkin.button.fontSize = storeFontSize;
    }

    void Opcoes()
    {
        string sfxText = string.Empty;
        if (SoundManager.Instance.sfxOn) { sfxText = "SFX: On"; }
        else { sfxText = "SFX: Off"; }
        // Flips the SFX state in SoundManager and stores it through SaveLoadPP, which keeps 1 for
        // off and 0 for on.
        if (GUI.Button(new Rect(Screen.width/2 - Utils.W(100),Screen.height/2 - Utils.H(65),Utils.W(200),Utils.H(60)), sfxText, Utils.skinEspecial.button) && podeClicar)
        {
            if (SoundManager.Instance.sfxOn) { SoundManager.DesligarSFX();SaveLoadPP.Instance.MudandoAudio(true,false); }
            else { SoundManager.LigarSFX();SaveLoadPP.Instance.MudandoAudio(true,true);}
            SoundManager.Botao();
        }

        string bgsfxText = string.Empty;
        if (SoundManager.Instance.musicaDeFundoOn) { bgsfxText = "Soundtrack: On"; }
        else { bgsfxText = "Soundtrack: Off"; }
        if (GUI.Button(new Rect(Screen.width/2 - Utils.W(100),Screen.height/2 + Utils.H(5),Utils.W(200),Utils.H(60)), bgsfxText, Utils.skinEspecial.button) && podeClicar)
        {
            if (SoundManager.Instance.musicaDeFundoOn) { SoundManager.MusicaFundoDesligar();SaveLoadPP.Instance.MudandoAudio(false,false); }
            else { SoundManager.MusicaFundoLigar();SaveLoadPP.Instance.MudandoAudio(false,true); }
            SoundManager.Botao();
        }				
    }

    void Creditos()
    {
        int storeFontSize = Utils.Instance.guiSkin.customStyles[4].fontSize;
        Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(50);
        GUI.Label(new Rect(Screen.width / 2 -Utils.W(250), Screen.height / 2 - Utils.H(50), Utils.W(500), Utils.H(60)), "Studio.example", Utils.Instance.guiSkin.customStyles[4]);
        Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(20);
        GUI.Label(new Rect(Screen.width / 2 -Utils.W(350), Screen.height / 2 + Utils.H(50), Utils.W(700), Utils.H(50)), "Soundtracks: http://www.freesfx.co.uk", Utils.Instance.guiSkin.customStyles[4]);
        Utils.Instance.guiSkin.customStyles[4].fontSize = storeFontSize;
    }
	
	/// <summary>
	/// Worked layout: column c of page p starts at p*Screen.width + fasePosRealEsquerda + W(124) +
	/// c*W(144), so level 5 (i = 4) is column 0 of page 1, one screen width to the right of level
	/// 1.
	/// </summary>
	void TelaSelecaoFase()
	{
		int batidaHorizontal = 0;
		int batidaVertical = 0;
		
		for(int i = 0; i < fases.Length; i++)
		{
			float posX = Screen.width * batidaVertical + fasePosRealEsquerda + Utils.W(100) + (batidaHorizontal + 1) * Utils.W(24) + batidaHorizontal * Utils.W(120);
			// Buttons are square, W(120) on both sides, and the vertical centering uses the width
			// scale for the height as well.
			Rect fasePos = new Rect(posX,Screen.height/2 - Utils.W(60),Utils.W(120),Utils.W(120));
			
			// Verificando se o usuario ja pode clicar neste level
			if(i > SaveLoadPP.Instance.maxLevel)
			{
				// maxLevel is an index: with maxLevel 0 only the first level (i = 0) stays
				// enabled.
				GUI.enabled = false;
			}
			
			// Desenhando o botao
			if(GUI.Button(fasePos,string.Empty,Utils.skinEspecial.button) && podeClicarFase)
			{
				// Clearing both locks stops further menu, level and arrow clicks while the new
				// scene loads.
				podeClicar = false;				
				podeClicarFase = false;
                SoundManager.Botao();
				LoadingScreenMobileDone.mostrarAnuncio = true;
				LoadingScreen.CarregarCenaDiferente(fases[i].sceneToLoad);
			}
			if(fases[i].image != null)
			{
				GUI.DrawTexture(fasePos,fases[i].image);
			}
            int storeFontSize = Utils.Instance.guiSkin.customStyles[4].fontSize;
            Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(16);
			GUI.Label(new Rect(posX,Screen.height/2 - Utils.W(60) - Utils.H(30),Utils.W(120),Utils.H(30)),"Level " + System.Convert.ToString(i+1), Utils.Instance.guiSkin.customStyles[4]);
			
			GUI.Label(new Rect(posX,Screen.height/2 + Utils.W(60) + Utils.H(10),Utils.W(120),Utils.H(30)),fases[i].name, Utils.Instance.guiSkin.customStyles[4]);
			
			GUI.Label(new Rect(posX,Screen.height/2 + Utils.W(60) + Utils.H(50),Utils.W(120),Utils.H(70)),"Score: " + SaveLoadPP.Instance.levelScore[i], Utils.Instance.guiSkin.customStyles[4]);
            Utils.Instance.guiSkin.customStyles[4].fontSize = storeFontSize;
			// Trocando a linha
			batidaHorizontal++;
			// After four levels the column wraps to 0 and the page index grows, which moves the
			// next level one screen width to the right.
			if(batidaHorizontal >= 4)
			{
				batidaHorizontal -= 4;
				batidaVertical++;
			}
			// Re-enabling at the end of each pass limits the disabled state to one locked level
			// and leaves the arrows enabled.
			GUI.enabled = true;
		}
		// Botoes para passar as fases
		if(posEsquerda != 0)
		{
			// "<<" appears on every page but the first and slides the strip right to the previous
			// page.
			if(GUI.Button(new Rect(Utils.W(15),Screen.height/2 - Utils.H(20),Utils.W(70),Utils.H(40)),"<<", Utils.Instance.guiSkin.button) && podeClicarFase)
			{	
                SoundManager.Botao();
				MudandoFasesDireita();
			}
		}
		// The last page is the one holding the last level, full or not; 12 levels give pages 0 to 2.
		if(posEsquerda < ((fases.Length - 1) / 4))
		{
			// ">>" slides the strip left to the next page.
			if(GUI.Button(new Rect(Screen.width - Utils.W(85),Screen.height/2 - Utils.H(20),Utils.W(70),Utils.H(40)),">>", Utils.Instance.guiSkin.button) && podeClicarFase)
			{
				SoundManager.Botao();
				MudandoFasesEsquerda();
			}
		}
	}
	
	void Voltar(int posicao)
	{
		// Back has no podeClicar check of its own; FadeGUI drops the click while podeClicar is
		// cleared.
		if(GUI.Button(new Rect(Screen.width - Utils.W(130), Screen.height - Utils.H(55), Utils.W(120), Utils.H(45)), "Back", Utils.skinEspecial.button))
		{
			FadeGUI(posicao);
		}
	}
	
    // FADE
    void FadeGUI(int novaPosicaoMenu)
    {
		// Without fading and while unlocked, the screen switches at once. Whenever podeClicar is
		// cleared, the call is dropped, so a second click cannot start an overlapping fade.
		if(usarFadeTransicao == false && podeClicar == true)
		{
			posicaoMenuAtual = novaPosicaoMenu;
			return;
		}
		else
		{
			if(podeClicar == false)
			{
				return;
			}
		}
        SoundManager.Botao();
        podeClicar = false;
        // ignoretimescale keeps the fade running when Time.timeScale is 0, and oncompleteparams
        // hands the target screen code to MudandoMenuInicio.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", tempoFade, "easetype",iTween.EaseType.linear,
                                                                   "onupdate", "MudandoAlphaDown",
                                                                   "oncompletetarget", this.gameObject,
                                                                   "oncomplete","MudandoMenuInicio",
                                                                   "oncompleteparams",novaPosicaoMenu,
                                                                   "ignoretimescale",true));
    }
    /// <summary>
    /// Both setters only store the tweened alpha, which the next OnGUI call reads.
    /// </summary>
    void MudandoAlphaDown(float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }
	void MudandoAlphaUp(float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }
    /// <summary>
    /// Switches screens while fully transparent, then fades in over twice tempoFade; with 0.3, the
    /// whole change takes 0.3 + 0.6 = 0.9 seconds.
    /// </summary>
    void MudandoMenuInicio(int novaPosicaoMenu)
    {
        posicaoMenuAtual = novaPosicaoMenu;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 2f*tempoFade, "easetype", iTween.EaseType.linear,
                                                                   "onupdate", "MudandoAlphaUp",
                                                                   "oncompletetarget", this.gameObject,
                                                                   "oncomplete","MudandoMenuFinal",
                                                                   "ignoretimescale", true));
    }
    // Deixando os botoes disponiveis
    void MudandoMenuFinal()
    {
        // Only the end of the fade-in unlocks the menu buttons again.
        podeClicar = true;
    }
	/// <summary>
	/// posEsquerda changes before the 1-second bounce starts, so the arrows already reflect the
	/// target page, while podeClicarFase blocks clicks until HabilitandoPassarFase runs.
	/// </summary>
	void MudandoFasesEsquerda()
	{
		podeClicarFase = false;
		posEsquerda++;
		iTween.ValueTo(gameObject, iTween.Hash("from", fasePosRealEsquerda, "to", fasePosRealEsquerda - Screen.width,"time", 1f, "easetype", iTween.EaseType.easeOutBounce, "onupdate", "MudandoPosicaoBarraFases",
                                                                                                                    "oncompletetarget", this.gameObject,
                                                                                                                    "oncomplete","HabilitandoPassarFase"));
	}
	void MudandoFasesDireita()
	{
		podeClicarFase = false;
		posEsquerda--;
		iTween.ValueTo(gameObject, iTween.Hash("from", fasePosRealEsquerda, "to", fasePosRealEsquerda + Screen.width,"time", 1f, "easetype", iTween.EaseType.easeOutBounce, "onupdate", "MudandoPosicaoBarraFases",
                                                                                                                    "oncompletetarget", this.gameObject,
                                                                                                                    "oncomplete","HabilitandoPassarFase"));
	}
	void HabilitandoPassarFase()
	{
		podeClicarFase = true;
	}
	/// <summary>
	/// Tween update callback; TelaSelecaoFase reads this offset on every OnGUI call.
	/// </summary>
	void MudandoPosicaoBarraFases(float valor)
	{
		fasePosRealEsquerda = valor;
	}
}
