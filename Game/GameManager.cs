/*
 * Runs one tower-defense level. An IMGUI state machine keyed by posicaoMenuAtual draws the intro,
 * hints, match HUD, tower placement, pause, win and lose screens, while FixedUpdate drives wave
 * spawning and the win check. Waves begin once the intro or the last hint sets
 * iniciouCarregamentoWaves. After that, CarregarWave launches the CarregarWaveFinal coroutine
 * whenever the enemy list is empty, and the coroutine puts each enemy of the wave onto a named
 * iTween path and adds it to inimigosEmCena. Screen changes go through FadeGUI, which blocks
 * clicks while the GUI alpha fades out, switches state and fades back in. On victory a score built
 * from time, leftover resources, base health and cage health is saved for the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Other scripts reach this manager through the static Instance, which holds whichever GameManager
/// ran Awake last.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int levelID;
    /// <summary>
    /// Names of iTween paths for airborne enemies heading to the base, with one drawn at random per
    /// enemy. This array, camBaseTerra and camJaula each need at least one name whenever an enemy
    /// of that kind can spawn, because an entry is indexed from Random.Range(0, Length).
    /// </summary>
    public string[] camBaseAereo;
    public string[] camBaseTerra;
    public string[] camJaula;
    public string[] camJauBase;
    /// <summary>
    /// Copied into resources by InicializadorVariavies at Start.
    /// </summary>
    public int resourcesInitial;
    /// <summary>
    /// Base score at full base HP, scaled by the fraction of base HP left when the match is won.
    /// </summary>
    public float pontBase;
    /// <summary>
    /// Score per cage at full HP, scaled by each cage's own HP fraction.
    /// </summary>
    public float pontPris;
    /// <summary>
    /// Target time in seconds; each second finished under it is worth 10 points, and finishing
    /// later gives 0.
    /// </summary>
    public float tempoRecomendado;
    public bool showEnemyLife;
    public bool usarFadeTransicao;
    public bool cenaEspaco;
    public AudioClip somWin;
    public AudioClip somLoose;
    public GameObject luzes;
    public Texture2D bgEnemyHP;
    public Texture2D bgEnemyCurrHP;

    [HideInInspector]
    public bool jogoPausado;
    [HideInInspector]
    public bool jogoAcabou;
    [HideInInspector]
    public bool mostrarTorres;
    [HideInInspector]
    public bool jogoComecou;

    /// <summary>
    /// Index of the current wave, -1 before the first one; CarregarWaveFinal increments it as its
    /// first step.
    /// </summary>
    private int waveAtual;
    private int resources;
    /// <summary>
    /// Index into torresDisponivies chosen from the tower list, read later by CriandoTorre and
    /// CriandoTorreSelecionou.
    /// </summary>
    private int torreQueQuerCriar;

    [HideInInspector]
    public List<EachEnemy> inimigosEmCena;
    [HideInInspector]
    public List<Tower> torresEmCena;
    [HideInInspector]
    public GameObject objBase;
    [HideInInspector]
    public Camera cameraAt;

    private List<TowerCreator> pontosTorresReais;
    /// <summary>
    /// State read by MaquinaDeEstados: 0 intro, 1 playing, 2 hints, 5 placing a tower, 10 paused,
    /// 50 won, 100 lost. Any other value draws nothing.
    /// </summary>
    private int posicaoMenuAtual;
    private int posicaoMenuAtualCrossFade1;
    private int posicaoMenuAtualCrossFade2;
    private int tutorialAt;
    /// <summary>
    /// Speed button state: 0 is normal speed and 1 is 1.5x. The pause screen's Back button maps it
    /// back to a timeScale.
    /// </summary>
    private int aceleracaoTempo;
    /// <summary>
    /// Alpha applied to every GUI control each OnGUI and driven by the fade tweens in FadeGUI.
    /// </summary>
    private float guiAlpha;
    private float tempoDecorrido;
    private float pontuacaoFinal;
    private float pontTempo;
    private float pontResources;
    private float pontBaseFinal;
    private float pontJaulas;
    /// <summary>
    /// False while a fade is running; buttons gated on it ignore clicks until MudandoMenuFinal sets
    /// it again.
    /// </summary>
    private bool podeClicar;
    private bool crossFadePontoUmAtivado;
    private bool jogoAcelerado;
    /// <summary>
    /// True while CarregarWaveFinal runs, so CarregarWave does not start a second coroutine when
    /// the enemy list is empty between spawns.
    /// </summary>
    private bool estaCriandoWave;
    private bool iniciouCarregamentoWaves;
    private bool waveText;
    /// <summary>
    /// Set once the current wave has finished spawning. The win check waits for it, so an enemy
    /// list that is briefly empty mid-spawn cannot end the match.
    /// </summary>
    private bool criouInimigosDaWave;
    /// <summary>
    /// Cleared during the countdown before each wave, so the score timer leaves that countdown out.
    /// </summary>
    private bool contandoTempo;

    public string cenaMenu = string.Empty;
    public string cenaNextLevel = string.Empty;
    public string story = string.Empty;
    public string[] tutoriais = new string[0];
    public float tempoCarregarWave = 3f;
    public float tempoFade = 0.3f;
    public Tower[] torresDisponivies = new Tower[0];
    public TowerCreator[] pontosTorres = new TowerCreator[0];
    public Prisoes[] jaulas = new Prisoes[0];
    public GameObject[] waves = new GameObject[0];

    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    private static GameManager instance;

    void Awake ()
    {
        instance = this;
    }
	
	void Start ()
    {
        // Time.timeScale is global and persists across scene loads, so it is reset here in case
        // the previous scene left the game frozen or sped up.
        Time.timeScale = 1;
        InicializadorVariavies();

        // Asks Chartboost to cache an interstitial for the "default" location ahead of use.
        Chartboost.CBBinding.cacheInterstitial("default");
    }
	
	void FixedUpdate ()
    {
        // The clock runs only after the intro screen has been left and outside wave countdowns.
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, and FixedUpdate is not called
        // while timeScale is 0, so the pause and end screens stop the clock too.
        if (posicaoMenuAtual != 0)
        {
            if (contandoTempo)
            {
                tempoDecorrido += Time.deltaTime;
            }
        }

        if (!jogoAcabou)
        {
            // With 5 waves this passes once waveAtual is 4, that wave has finished spawning and
            // every enemy has left inimigosEmCena. GanhouJogo sets jogoAcabou, so the check cannot
            // fire again.
            if (waveAtual + 1 == EnemyWaves.Instance.waves.Count)
            {
                if (criouInimigosDaWave)
                {
                    if (inimigosEmCena.Count == 0)
                    {
                        GanhouJogo();
                    }
                }
            }
        }

        // Called every step, but it returns at once until the match has started.
        CarregarWave();
	}

    void OnGUI ()
    {
        MaquinaDeEstados(posicaoMenuAtual);
    }

    void MaquinaDeEstados (int variavelAAnalizar)
    {
        // Negative depth draws this GUI above GUI from scripts with a higher depth. The alpha in
        // GUI.color makes every control fade together.
        GUI.depth = -1;
        GUI.color = new Color(1, 1, 1, guiAlpha);

        switch (variavelAAnalizar)
        {
            //INICIO DE JOGO
            case 0:
                InicioDeJogo();
                break;

            //JOGO RODANDO
            case 1:
                DurantePartida();
                break;

            //JOGO COM TUTORIAIS
            case 2:
                MostrandoTutoriais();
                break;

            //CRIANDO TORRE
            case 5:
                CriandoTorre();
                break;

            //JOGO PAUSADO
            case 10:
                JogoPausado();
                break;

            //GANHOU JOGO
            case 50:
                TelaGanhou();
                break;

            //PERDEU JOGO
            case 100:
                TelaPerdeu();
                break;
        }
    }

    //--------------------------------------------------------------------------------

    void InicioDeJogo ()
    {
        GUI.Box(new Rect(Utils.W(10f), Screen.height - Utils.H(200f), Screen.width - Utils.W(20f), Utils.H(190f)), "History", Utils.Instance.guiSkin.box);
        GUI.Label(new Rect(Utils.W(30f), Screen.height - Utils.H(160f), Screen.width - Utils.W(60f), Utils.H(120f)), story, Utils.Instance.guiSkin.customStyles[3]);

        if (GUI.Button(new Rect(Screen.width - Utils.W(140f), Screen.height - Utils.H(70f), Utils.W(120f), Utils.H(50f)), "Start", Utils.Instance.guiSkin.button))
        {
            // With no hints the match starts straight away. Otherwise hint state 2 takes over, and
            // its last Start button performs the same setup.
            if (tutoriais.Length == 0)
            {
                FadeGUI(1);
                mostrarTorres = true;

                jogoComecou = true;
                iniciouCarregamentoWaves = true;
            }
            else
            {
                FadeGUI(2);
            }
        }
    }

    void DurantePartida ()
    {
        // Wave numbers are shown 1-based. Before the first wave, waveAtual is -1, so the HUD reads
        // "Wave: 0 / N".
        GUI.Label(new Rect(Utils.W(15f), Utils.H(10f), Utils.W(200f), Utils.H(90f)), "Resources: " + resources + "\nWave: " + Convert.ToString(waveAtual + 1) + " / " + EnemyWaves.Instance.waves.Count + "\nTime: " + Utils.SecondsToString(tempoDecorrido, SimpleTimeFormat._00m_00s), Utils.Instance.guiSkin.label);

        if (waveText)
        {
            // guiSkin is shared by every screen, so each font size change is undone right after
            // its label. Otherwise the size would carry over to later controls.
            int tamAntigo = Utils.Instance.guiSkin.customStyles[4].fontSize;
            Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(18);
            GUI.Label(new Rect((Screen.width / 2) - Utils.W(150), Utils.H(10f), Utils.W(300f), Utils.H(90f)), "Wave " + Convert.ToString(waveAtual + 1) + " incoming...", Utils.Instance.guiSkin.customStyles[4]);
            Utils.Instance.guiSkin.customStyles[4].fontSize = tamAntigo;

            // Shows the image of the first enemy entry of the announced wave in EnemyWaves, so
            // that wave needs at least one entry.
            if (EnemyWaves.Instance.waves[waveAtual].enemies[0].whatEnemy.image != null)
            {
                GUI.DrawTexture(new Rect((Screen.width / 2) - Utils.W(35), Utils.H(40f), Utils.W(70f), Utils.W(70f)), EnemyWaves.Instance.waves[waveAtual].enemies[0].whatEnemy.image);
            }
        }

        DurantePartidaOpcoesBotoes();
        MostrandoTorresPossiveis();
    }

    void DurantePartidaOpcoesBotoes ()
    {
        // Pausing freezes timeScale immediately. The fade to the pause screen still plays because
        // its tweens ignore time scale.
        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(90f), Utils.W(110f), Utils.H(40f)), "Pause", Utils.Instance.guiSkin.button) && podeClicar)
        {
            FadeGUI(10);
            jogoPausado = true;
            Time.timeScale = 0;
        }

        // Only one speed button is drawn at a time, and clicking it flips between 1x and 1.5x.
        switch (aceleracaoTempo)
        {
            case 0:
                if (GUI.Button(new Rect(Utils.W(15f), Utils.H(140f), Utils.W(110f), Utils.H(40f)), ">>>", Utils.Instance.guiSkin.button) && podeClicar)
                {
                    SoundManager.Botao();
                    jogoAcelerado = true;
                    Time.timeScale = 1.5f;
                    aceleracaoTempo = 1;
                }
                break;

            case 1:
                if (GUI.Button(new Rect(Utils.W(15f), Utils.H(140f), Utils.W(110f), Utils.H(40f)), ">", Utils.Instance.guiSkin.button) && podeClicar)
                {
                    SoundManager.Botao();
                    jogoAcelerado = false;
                    Time.timeScale = 1;
                    aceleracaoTempo = 0;
                }
                break;
        }
    }

    void MostrandoTorresPossiveis ()
    {
        if (!mostrarTorres)
            return;

        float posAt = Utils.H(10);
        int antes = Utils.Instance.guiSkin.button.fontSize;
        Utils.Instance.guiSkin.button.fontSize = (int)Utils.H(13);
        for (int i = 0; i < torresDisponivies.Length; i++)
        {
            // Towers that cost more than the current resources are drawn disabled and cannot be
            // clicked. GUI.enabled is set back to true after each button so later controls and
            // other screens are not left disabled.
            if (resources >= torresDisponivies[i].resourcesToCreate)
            {
                GUI.enabled = true;
            }
            else
            {
                GUI.enabled = false;
            }

            if (GUI.Button(new Rect(Screen.width - Utils.W(160f), posAt, Utils.W(150f), Utils.H(40f)), torresDisponivies[i].name + " (" + torresDisponivies[i].resourcesToCreate + ")", Utils.Instance.guiSkin.button) && podeClicar)
            {
                SoundManager.Botao();
                torreQueQuerCriar = i;

                // Only build points not yet in use are shown, and the state jumps straight to 5
                // without a fade.
                for (int j = 0; j < pontosTorres.Length; j++)
                {
                    if (!pontosTorres[j].estouEmUso)
                    {
                        pontosTorres[j].gameObject.SetActive(true);
                    }
                }

                posicaoMenuAtual = 5;
            }

            // Buttons are 40 high and stacked 50 apart, scaled, from the top right.
            posAt += Utils.H(50f);
            GUI.enabled = true;
        }
        Utils.Instance.guiSkin.button.fontSize = antes;
    }

    void MostrandoTutoriais ()
    {
        GUI.Box(new Rect((Screen.width / 2) - Utils.W(250), (Screen.height / 2) - Utils.H(100), Utils.W(500), Utils.H(200)), "Hint " + Convert.ToString(tutorialAt + 1) + ":", Utils.Instance.guiSkin.box);
        GUI.Label(new Rect((Screen.width / 2) - Utils.W(220), (Screen.height / 2) - Utils.H(60), Utils.W(440), Utils.H(140)), tutoriais[tutorialAt], Utils.Instance.guiSkin.customStyles[3]);

        Rect botaoAt = new Rect((Screen.width / 2) + Utils.W(70), (Screen.height / 2) + Utils.H(40), Utils.W(120), Utils.H(50));

        // Next is shown until the last hint. With 3 hints, indices 0 and 1 show Next and index 2
        // shows Start.
        if (tutorialAt < tutoriais.Length - 1)
        {
            if (GUI.Button(botaoAt, "Next", Utils.skinEspecial.button))
            {
                SoundManager.Botao();
                tutorialAt++;
            }
        }
        else
        {
            if (GUI.Button(botaoAt, "Start", Utils.skinEspecial.button))
            {
                FadeGUI(1);
                mostrarTorres = true;

                jogoComecou = true;
                iniciouCarregamentoWaves = true;
            }
        }
    }

    void CriandoTorre ()
    {
        int tamAntigo = Utils.Instance.guiSkin.customStyles[4].fontSize;
        Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(24);
        GUI.Label(new Rect((Screen.width / 2) - Utils.W(250), Utils.H(10f), Utils.W(500f), Utils.H(90f)), "Select a place to build the tower:\n" + torresDisponivies[torreQueQuerCriar].name, Utils.Instance.guiSkin.customStyles[4]);
        Utils.Instance.guiSkin.customStyles[4].fontSize = tamAntigo;

        // Cancel leaves placement mode through CriandoTorreCancel, the same path other callers
        // use.
        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(10f), Utils.W(150f), Utils.H(40f)), "Cancel", Utils.Instance.guiSkin.button) && podeClicar)
        {
            SoundManager.Botao();
            CriandoTorreCancel();
        }
    }

    //-------------------------------
    
    public void CriandoTorreSelecionou (Vector3 pos, TowerCreator ondeSereiCriado)
    {
        mostrarTorres = true;

        // The tower is placed at the given position but keeps the prefab's rotation. The new tower
        // is the last item in the list, which the next lines rely on.
        torresEmCena.Add(Instantiate(torresDisponivies[torreQueQuerCriar], pos, torresDisponivies[torreQueQuerCriar].transform.rotation) as Tower);
        torresEmCena[torresEmCena.Count - 1].posCriacao = ondeSereiCriado;

        if (cenaEspaco)
        {
            torresEmCena[torresEmCena.Count - 1].DesativarSkybox();
        }

		// Marking the point as used keeps it hidden the next time a tower is picked from the list.
		ondeSereiCriado.estouEmUso = true;

        // The cost is deducted here without checking the balance. Affordability is checked only
        // when the tower button is drawn enabled.
        resources -= torresDisponivies[torreQueQuerCriar].resourcesToCreate;

        posicaoMenuAtual = 1;

        // Every build point is hidden, used or not, and the state returns to play without a fade.
        for (int i = 0; i < pontosTorres.Length; i++)
        {
            pontosTorres[i].gameObject.SetActive(false);
        }
    }

    public void CriandoTorreCancel ()
    {
        mostrarTorres = true;

        // Acts only in placement mode, so GanhouJogo can call this from any state without changing
        // it. mostrarTorres is still set either way.
        if (posicaoMenuAtual == 5)
        {
            posicaoMenuAtual = 1;
            for (int i = 0; i < pontosTorres.Length; i++)
            {
                pontosTorres[i].gameObject.SetActive(false);
            }
        }
    }

    void JogoPausado ()
    {
        int tamAntigo = Utils.Instance.guiSkin.label.fontSize;
        Utils.Instance.guiSkin.label.fontSize = (int)Utils.H(30);
        GUI.Label(new Rect(Utils.W(15f), Utils.H(10f), Utils.W(600f), Utils.H(90f)), "Game paused...", Utils.Instance.guiSkin.label);
        Utils.Instance.guiSkin.label.fontSize = tamAntigo;

        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(90f), Utils.W(200f), Utils.H(40f)), "Back", Utils.skinEspecial.button) && podeClicar)
        {
            jogoPausado = false;
            // Restores the time scale that matches the speed button before fading back to play.
            switch (aceleracaoTempo)
            {
                case 0:
                    Time.timeScale = 1;
                    break;
                case 1:
                    Time.timeScale = 1.5f;
                    break;
                case 2:
                    Time.timeScale = 2.5f;
                    break;
            }
            FadeGUI(1);
        }

        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(140f), Utils.W(200f), Utils.H(40f)), "Restart", Utils.skinEspecial.button) && podeClicar)
        {
            SoundManager.Botao();
            Time.timeScale = 1f;
            // Reloads the current scene at normal speed; timeScale is still 0 from pausing at this
            // point.
            LoadingScreen.CarregarCenaDiferente(Application.loadedLevelName);   
        }

        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(190f), Utils.W(200f), Utils.H(40f)), "Menu", Utils.skinEspecial.button) && podeClicar)
        {
            SoundManager.Botao();
            if (!jogoAcelerado)
            {
                Time.timeScale = 1f;
            }
            else
            {
                Time.timeScale = 1.5f;
            }
            LoadingScreen.CarregarCenaDiferente(cenaMenu);
        }

        string sfxOnOff = string.Empty;

        if (SoundManager.Instance.sfxOn)
        {
            sfxOnOff = "SFX: On";
        }
        else
        {
            sfxOnOff = "SFX: Off";
        }

        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(240f), Utils.W(200f), Utils.H(40f)), sfxOnOff, Utils.skinEspecial.button) && podeClicar)
        {
            if (SoundManager.Instance.sfxOn)
            {
                SoundManager.DesligarSFX();
                // The first MudandoAudio argument picks SFX (true) or soundtrack (false), and the
                // second is the new on/off state, as both toggles pass them.
                SaveLoadPP.Instance.MudandoAudio(true, false);
            }
            else
            {
                SoundManager.LigarSFX();
                SaveLoadPP.Instance.MudandoAudio(true, true);
            }
            SoundManager.Botao();
        }

        string trilhaOnOff = string.Empty;

        if (SoundManager.Instance.musicaDeFundoOn)
        {
            trilhaOnOff = "Soundtrack: On";
        }
        else
        {
            trilhaOnOff = "Soundtrack: Off";
        }

        if (GUI.Button(new Rect(Utils.W(15f), Utils.H(290f), Utils.W(200f), Utils.H(40f)), trilhaOnOff, Utils.skinEspecial.button) && podeClicar)
        {
            if (SoundManager.Instance.musicaDeFundoOn)
            {
                SoundManager.MusicaFundoDesligar();
                SaveLoadPP.Instance.MudandoAudio(false, false);
            }
            else
            {
                SoundManager.MusicaFundoLigar();
                SaveLoadPP.Instance.MudandoAudio(false, true);
            }
            SoundManager.Botao();
        }
    }

    void TelaGanhou ()
    {
        int tamAntigo = Utils.Instance.guiSkin.customStyles[4].fontSize;
        Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(30);
        GUI.TextArea(new Rect((Screen.width / 2) - Utils.W(250), Utils.H(40), Utils.W(500), Utils.H(50)), "You Win!", Utils.Instance.guiSkin.customStyles[4]);
        Utils.Instance.guiSkin.customStyles[4].fontSize = tamAntigo;

        tamAntigo = Utils.Instance.guiSkin.label.fontSize;
        Utils.Instance.guiSkin.label.fontSize = (int)Utils.H(20);
        GUI.Label(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(110), Utils.W(350), Utils.H(200)), "Score: " + pontuacaoFinal.ToString("F0") + "\n\t\tTime: " + pontTempo.ToString("F0") + "\n\t\tResources: " + pontResources.ToString("F0") + "\n\t\tBase: " + pontBaseFinal.ToString("F0") + "\n\t\tCages: " + pontJaulas.ToString("F0"), Utils.Instance.guiSkin.label);
        Utils.Instance.guiSkin.label.fontSize = tamAntigo;

        // Levels with levelID below 11 offer Next Level. From 11 up, Finish Game takes its place
        // and loads the menu scene.
        if (levelID < 11)
        {
            if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(260), Utils.W(250), Utils.H(45)), "Next Level", Utils.Instance.guiSkin.button))
            {
                SoundManager.Botao();
                SalvandoInformacoes();
                // timeScale is 0 on this screen after GanhouJogo, so it is reset before the next
                // scene loads.
                Time.timeScale = 1f;
				// LoadingScreenMobileDone.mostrarAnuncio is raised on Next Level, Menu and Finish
				// Game, but not on Retry.
				LoadingScreenMobileDone.mostrarAnuncio = true;
                LoadingScreen.CarregarCenaDiferente(cenaNextLevel);
            }
            if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(310), Utils.W(250), Utils.H(45)), "Retry", Utils.Instance.guiSkin.button))
            {
                SoundManager.Botao();
                SalvandoInformacoes();
                Time.timeScale = 1f;
                LoadingScreen.CarregarCenaDiferente(Application.loadedLevelName);
            }
            if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(360), Utils.W(250), Utils.H(45)), "Menu", Utils.Instance.guiSkin.button))
            {
                SoundManager.Botao();
                SalvandoInformacoes();
                Time.timeScale = 1f;
                LoadingScreenMobileDone.mostrarAnuncio = true;
                LoadingScreen.CarregarCenaDiferente(cenaMenu);
            }
        }
        else
        {
            if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(260), Utils.W(250), Utils.H(45)), "Retry", Utils.Instance.guiSkin.button))
            {
                SoundManager.Botao();
                SalvandoInformacoes();
                Time.timeScale = 1f;
                LoadingScreen.CarregarCenaDiferente(Application.loadedLevelName);
            }
            if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(310), Utils.W(250), Utils.H(45)), "Finish Game", Utils.Instance.guiSkin.button))
            {
                SoundManager.Botao();
                SalvandoInformacoes();
                Time.timeScale = 1f;
				LoadingScreenMobileDone.mostrarAnuncio = true;
                LoadingScreen.CarregarCenaDiferente(cenaMenu);
            }
        }
    }

    void TelaPerdeu ()
    {
        int tamAntigo = Utils.Instance.guiSkin.customStyles[4].fontSize;
        Utils.Instance.guiSkin.customStyles[4].fontSize = (int)Utils.H(30);
        // The lose screen offers only Retry and Menu and saves nothing.
        GUI.TextArea(new Rect((Screen.width / 2) - Utils.W(250), Utils.H(40), Utils.W(500), Utils.H(50)), "You Loose!", Utils.Instance.guiSkin.customStyles[4]);
        Utils.Instance.guiSkin.customStyles[4].fontSize = tamAntigo;

        if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(110), Utils.W(250), Utils.H(50)), "Retry", Utils.Instance.guiSkin.button))
        {
            SoundManager.Botao();
            Time.timeScale = 1f;
            LoadingScreen.CarregarCenaDiferente(Application.loadedLevelName);
        }
        if (GUI.Button(new Rect((Screen.width / 2) - Utils.W(125), Utils.H(170), Utils.W(250), Utils.H(50)), "Menu", Utils.Instance.guiSkin.button))
        {
            SoundManager.Botao();
            Time.timeScale = 1f;
            LoadingScreenMobileDone.mostrarAnuncio = true;
            LoadingScreen.CarregarCenaDiferente(cenaMenu);
        }
    }
    
    //--------------------------------------------------------------------------------
    
	void InicializadorVariavies ()
    {
        jogoAcabou = false;
        jogoPausado = false;
        jogoAcelerado = false;
        mostrarTorres = false;
        estaCriandoWave = false;
        criouInimigosDaWave = false;
        waveText = false;
        jogoComecou = false;

        // Starts at -1 so the first CarregarWaveFinal increments it to wave 0.
        waveAtual = -1;
        tutorialAt = 0;
        aceleracaoTempo = 0;
        tempoDecorrido = 0f;
        pontuacaoFinal = 0f;

        // inimigosEmCena is rebuilt here, while torresEmCena is left untouched by this method.
        inimigosEmCena = new List<EachEnemy>();

        // Creates an empty object at the base's local origin with a RotacaoSimples step of -1.
        // Base.Instance must already exist when Start runs.
        objBase = new GameObject();
        objBase.transform.parent = Base.Instance.gameObject.transform;
        objBase.transform.localPosition = Vector3.zero;
        objBase.AddComponent<RotacaoSimples>();
        objBase.GetComponent<RotacaoSimples>().passo = -1f;

        guiAlpha = 1f;
        posicaoMenuAtual = 0;
        podeClicar = true;

        resources = resourcesInitial;

        cameraAt = Camera.main;

        // Build points start hidden and are shown only on entering state 5.
        for (int i = 0; i < pontosTorres.Length; i++)
        {
            pontosTorres[i].gameObject.SetActive(false);
        }
    }

    void CalculoPontuacao ()
    {
        // Worked example: target 300 and elapsed 240 give 600; 50 resources give 60; pontBase 1000
        // with base HP 75/100 gives 750; pontPris 200 with cages at 100/100 and 50/100 gives 300.
        // The total is 1710.
        pontTempo = (tempoRecomendado - tempoDecorrido) * 10;

        if (pontTempo < 0)
            pontTempo = 0;

        pontResources = resources * 1.2f;

        // The float cast avoids integer division, which would give 0 for any HP below full.
        pontBaseFinal = pontBase * ((float)Base.Instance.currentHP / Base.Instance.hp);

        pontJaulas = 0;

        // Every cage is counted whether or not it has fallen. A cage at 0 HP adds 0, and a
        // negative total is clamped below.
        for (int i = 0; i < jaulas.Length; i++)
        {
            pontJaulas += pontPris * ((float)jaulas[i].currentHP / jaulas[i].hp);
        }

        //--

        if (pontTempo <= 0)
            pontTempo = 0;

        if (pontResources <= 0)
            pontResources = 0;

        if (pontBaseFinal <= 0)
            pontBaseFinal = 0;

        if (pontJaulas <= 0)
            pontJaulas = 0;

        // Kept as a float for the win screen; GanhouJogo truncates it to int when saving.
        pontuacaoFinal = pontTempo + pontResources + pontBaseFinal + pontJaulas;
    }

    void SalvandoInformacoes ()
    {

    }

    //-------------------------------

    void CarregarWave ()
    {
        if (!iniciouCarregamentoWaves)
            return;

        // A new wave starts only when no enemies remain and none is being spawned. With 5 waves,
        // the test waveAtual < 4 allows loading waves 0 through 4 and then stops.
        if (inimigosEmCena == null || (inimigosEmCena.Count == 0 && !estaCriandoWave))
        {
            if (waveAtual < EnemyWaves.Instance.waves.Count - 1)
            {
                estaCriandoWave = true;
                StartCoroutine(CarregarWaveFinal());
            }        
        }
    }

    IEnumerator CarregarWaveFinal ()
    {
        criouInimigosDaWave = false;
        waveAtual++;

        // The count check above uses EnemyWaves, while the spawned objects come from the waves
        // array. When waves is shorter, the index is still advanced and nothing spawns, so the
        // next wave, or the win check, follows.
        if (waveAtual <= waves.Length - 1)
        {
            // Every LuzesFade under luzes receives Dia() at the start of each wave that has a
            // spawn object.
            LuzesFade[] myCompLuz = luzes.GetComponentsInChildren<LuzesFade>();

            for (int i = 0; i < myCompLuz.Length; i++)
            {
                myCompLuz[i].Dia();
            }

            contandoTempo = false;
            // WaitForSeconds uses scaled time: 4.5 s of quiet, then the 3 s "incoming" banner, for
            // 7.5 s in all with the timer stopped. At 1.5x speed this takes 5 real seconds, and
            // pausing holds it.
            yield return new WaitForSeconds(4.5f);
            waveText = true;
            yield return new WaitForSeconds(3);
            waveText = false;
            contandoTempo = true;

            // The wave's enemies already exist as children of the wave object. They are moved to
            // their path start and activated rather than instantiated.
            EachEnemy[] inimigosAt = waves[waveAtual].GetComponentsInChildren<EachEnemy>();

            for (int i = 0; i < inimigosAt.Length; i++)
            {
                string qualCaminho = string.Empty;
                bool vaiPraJaula = false;

                if (inimigosAt[i].inimigoAereo)
                {
                    qualCaminho = camBaseAereo[UnityEngine.Random.Range(0, camBaseAereo.Length)];
                }
                else
                {
                    // Ground enemies head for a cage half the time, but only while some cage still
                    // stands; otherwise they take a ground path to the base.
                    float chanceIrJaula = 50;

                    if (UnityEngine.Random.Range(0f, 100f) < chanceIrJaula)
                    {
                        bool achouJaulaViva = false;

                        for (int j = 0; j < jaulas.Length; j++)
                        {
                            // The loop only confirms that some cage is alive. The path itself is
                            // drawn at random from camJaula and is not tied to cage j.
                            if (!(jaulas[j].morri))
                            {
                                achouJaulaViva = true;
                                vaiPraJaula = true;
                                qualCaminho = camJaula[UnityEngine.Random.Range(0, camJaula.Length)];
                                break;
                            }
                        }

                        if (!achouJaulaViva)
                        {
                            qualCaminho = camBaseTerra[UnityEngine.Random.Range(0, camBaseTerra.Length)];
                        }
                    }
                    else
                    {
                        qualCaminho = camBaseTerra[UnityEngine.Random.Range(0, camBaseTerra.Length)];   
                    }
                }

                // The enemy is placed on the first node of its chosen path before Iniciar receives
                // the path name and whether it is bound for a cage.
                inimigosAt[i].gameObject.transform.position = iTweenPath.GetPath(qualCaminho)[0];
                inimigosAt[i].objAnimacao.SetActive(true);
                inimigosEmCena.Add(inimigosAt[i]);
                inimigosEmCena[inimigosEmCena.Count - 1].Iniciar(qualCaminho, vaiPraJaula);

                // The gap before the next spawn comes from the enemy just spawned and runs in
                // scaled time, so speeding up shortens it.
                yield return new WaitForSeconds(inimigosAt[i].delayNextMob);
            }
        }

        // Set even when the waves array had no entry for this wave, so the next wave can start
        // and the win check can still pass.
        estaCriandoWave = false;
        criouInimigosDaWave = true;
    }

    //-------------------------------

    public void ResourcesIncrease (int ammount)
    {
        // Any int is accepted, and negative amounts lower the balance with no floor.
        resources += ammount;
    }

    public int ResourcesAtuais ()
    {
        return resources;
    }

    //-------------------------------

    public void GanhouJogo ()
    {
        SoundManager.Som(somWin);
        // Leaves placement mode and deselects every tower before the win screen appears.
        Instance.CriandoTorreCancel();

        for (int i = 0; i < Instance.torresEmCena.Count; i++)
        {
            Instance.torresEmCena[i].TowerUnselected();
        }

        // The score is computed and saved before time freezes. The fade tweens ignore timeScale,
        // so the win screen still fades in.
        CalculoPontuacao();
        SaveLoadPP.Instance.SalvandoLevel(levelID, (int)pontuacaoFinal);
        Time.timeScale = 0;

        jogoAcabou = true;
        FadeGUI(50);
    }

    public void PerdeuJogo ()
    {
        SoundManager.Som(somLoose);
        // Freezing time halts FixedUpdate and the scaled waits, so no further waves or win checks
        // run.
        Time.timeScale = 0;

        jogoAcabou = true;
        FadeGUI(100);
    }

    //-------------------------------

    void FadeGUI (int novaPosicaoMenu)
    {
        // Without fades the state switches at once. podeClicar is cleared only by the fade path
        // below.
        if (!(usarFadeTransicao))
        {
            if (podeClicar)
            {
                posicaoMenuAtual = novaPosicaoMenu;
            }

            return;
        }

        // A fade is already running, so this request is dropped instead of starting a second tween
        // that would fight over guiAlpha. The end of the match stops that fade and takes its place.
        if (!podeClicar)
        {
            if (!jogoAcabou)
                return;
            iTween.Stop(gameObject);
        }

        SoundManager.Botao();

        podeClicar = false;

        // Fades out over tempoFade, then MudandoMenuInicio receives the new state. The tween
        // ignores timeScale, so fades finish while the game is frozen. iTween finds callbacks by
        // method name, so renaming MudandoAlphaDown, MudandoMenuInicio or MudandoMenuFinal breaks
        // the fade silently.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", tempoFade, "easetype", iTween.EaseType.linear, "onupdate", "MudandoAlphaDown", "oncompletetarget", gameObject, "oncomplete", "MudandoMenuInicio", "oncompleteparams", novaPosicaoMenu, "ignoretimescale", true)); 
    }

    void MudandoAlphaDown (float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }

    void MudandoAlphaUp (float novoAlpha)
    {
        guiAlpha = novoAlpha;
    }

    void MudandoMenuInicio (int novaPosicaoMenu)
    {
        // The state changes at the fully faded point and then fades back in over twice tempoFade
        // (0.6 s with the default 0.3) before MudandoMenuFinal runs.
        posicaoMenuAtual = novaPosicaoMenu;

        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 2 * tempoFade, "easetype", iTween.EaseType.linear, "onupdate", "MudandoAlphaUp", "oncompletetarget", gameObject, "oncomplete", "MudandoMenuFinal", "ignoretimescale", true));
    }

    void MudandoMenuFinal ()
    {
        // Until this runs, buttons gated on podeClicar ignore clicks, and FadeGUI drops new
        // requests unless the match has ended.
        podeClicar = true;
    }
}
