/*
 * Plays the game end to end through the static helpers of Jogo. Each test starts a fresh run,
 * loads a scene or a match, and feeds scripted commands such as waits, clicks, taps and drags. It
 * then checks the objects in Host, the GUI calls in GUI.record and the text dump in Tela. Expected
 * values are tied to the delays written before them, so the waits in a test add up to the times
 * its checks describe. Buttons and labels are matched with their quotes, and often with their rect
 * and a disabled flag, so a change of wording or layout in the game breaks these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Jogo;

// One short test for each feature of the game, driven through the start.
public class Funcionalidades
{
	/// <summary>
	/// Reads the alpha of every GUITexture in Host.objects order and skips objects without one, so
	/// the splash checks compare the two images by position in that list.
	/// </summary>
	static float[] Alfas() => Host.objects.Select(g => g.GetComponent<GUITexture>()).Where(t => t != null).Select(t => t.color.a).ToArray();

	[Fact]
	public void Colaboradores_entram_e_saem_um_a_um_e_o_clique_pula()
	{
		// The two splash images alternate: at 2 s the first is half visible, at 6 s the second is,
		// and at 8.1 s the menu is loaded.
		Novo();
		Cmd("wait 2");
		Assert.Equal(new[] { 0.5f, 0f }, Alfas());
		Cmd("wait 4");
		Assert.Equal(new[] { 0f, 0.5f }, Alfas());
		Cmd("wait 2.1");
		Assert.Equal("Menu", Application.loadedLevelName);

		// A click anywhere skips the splashes, so half a second is enough to reach the menu.
		Novo();
		Cmd("clickat 10 10", "wait 0.5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Menu_mostra_titulo_e_botoes_e_Exit_encerra()
	{
		Novo();
		Carregar("Menu");
		var tela = Tela;
		// The title is told apart by its rect, a Label spanning the full 800-wide screen at y 30.
		Assert.Contains(GUI.record, d => d.kind == "Label" && d.rect.ToString() == "(0, 30, 800, 60)");
		foreach (var texto in new[] { "\"Start Game\"", "\"Options\"", "\"Credits\"", "\"Exit\"" })
			Assert.Contains(texto, tela);
		Cmd("click Credits", "wait 1");
		Assert.Contains("Studio.example", Tela);
		Cmd("click Back", "wait 1");
		Assert.Contains("\"Start Game\"", Tela);
		Cmd("click Exit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Opcoes_de_som_ficam_salvas_para_a_proxima_execucao()
	{
		Novo();
		Carregar("Menu");
		// The managers object carries two audio sources: index 0 receives the one-shot effects and
		// index 1 plays the soundtrack, as the asserts after the clicks show.
		var efeitos = Host.Find("Gerenciadores").GetComponents<AudioSource>();
		Cmd("click Options", "wait 1", "click SFX: On", "click Soundtrack: On");
		Assert.Contains("\"SFX: Off\"", Tela);
		Assert.False(efeitos[1].isPlaying);
		// Across the three clicks only one one-shot is recorded and the soundtrack source ends up
		// stopped.
		Assert.Single(efeitos[0].oneShots);

		// Novo(Prefs) starts again from the file the previous run wrote, so both Off settings must
		// come back from it. Turning SFX back on and restarting once more checks the write in the
		// other direction.
		Novo(Prefs);
		Assert.False(SoundManager.Instance.sfxOn);
		Assert.False(SoundManager.Instance.musicaDeFundoOn);
		Carregar("Menu");
		Cmd("click Options", "wait 1", "click SFX: Off");
		Novo(Prefs);
		Assert.True(SoundManager.Instance.sfxOn);
	}

	[Fact]
	public void Selecao_de_fases_pagina_e_so_abre_as_liberadas()
	{
		Novo();
		Carregar("Menu");
		Cmd("click Start Game", "wait 1");
		// Level buttons are drawn with empty text: there are twelve, and in a fresh run only the
		// first is enabled.
		var botoes = GUI.record.Where(d => d.kind == "Button" && d.text == "").ToList();
		Assert.Equal(12, botoes.Count);
		Assert.Equal(new[] { true, false }, botoes.Take(2).Select(b => b.enabled));
		Assert.DoesNotContain("\"<<\"", Tela);
		// The second page starts with Level 5, whose label sits at x 124 once the 1.2 s wait is
		// over.
		Cmd("click >>", "wait 1.2");
		Assert.Equal(124, GUI.record.First(d => d.text == "Level 5").rect.x);
		Cmd("click <<", "wait 1.2");
		var menu = Obj<MenuInicial>("MenuInicial");
		// Cutting the level list to six still leaves a second page, so >> stays on the first one.
		menu.fases = menu.fases.Take(6).ToArray();
		Cmd("wait 0.1");
		Assert.Contains("\">>\"", Tela);

		// Saving a score for level 0 enables the second button and shows the 700. The click at
		// 328, 225 then loads Level2 with the ad flag off.
		SaveLoadPP.Instance.SalvandoLevel(0, 700);
		Cmd("wait 0.1");
		Assert.True(GUI.record.Where(d => d.kind == "Button" && d.text == "").ElementAt(1).enabled);
		Assert.Contains("Label \"Score: 700\"", Tela);
		Cmd("clickat 328 225");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.False(LoadingScreenMobileDone.mostrarAnuncio);
	}

	[Fact]
	public void Fase_comeca_com_historia_e_dicas()
	{
		Novo();
		Carregar("Level1");
		// A level opens on the History box, and Start leads to two hints. The match begins only
		// after the second Start, with 120 resources and wave 1 of 2.
		Assert.Contains("Box \"History\"", Tela);
		Cmd("click Start", "wait 1");
		Assert.Contains("Box \"Hint 1:\"", Tela);
		Cmd("click Next");
		Assert.Contains("Box \"Hint 2:\"", Tela);
		Assert.False(GameManager.Instance.jogoComecou);
		Cmd("click Start", "wait 1");
		Assert.True(GameManager.Instance.jogoComecou);
		Assert.Contains("Resources: 120\\nWave: 1 / 2", Tela);
	}

	[Fact]
	public void Ondas_acendem_as_luzes_anunciam_e_os_inimigos_atacam()
	{
		Partida();
		// The times add up: the light reaches 1.1 at 1.6 s, the wave is announced by 5 s, the
		// first soldier is walking by 8 s, and the light has dropped to 0.6 by 9 s.
		Cmd("wait 1.6");
		Assert.Equal(1.1f, Obj<Light>("Luz1").intensity, 2);
		Cmd("wait 3.4");
		Assert.Contains("\"Wave 1 incoming...\"", Tela);
		Cmd("wait 3");
		var soldado = Obj<EachEnemy>("Soldado1");
		Assert.Contains(soldado, GameManager.Instance.inimigosEmCena);
		Assert.Equal("walk0", soldado.objAnimacao.animation.playing);
		var antes = soldado.transform.position;
		Cmd("wait 1");
		Assert.NotEqual(antes, soldado.transform.position);
		Assert.Equal(0.6f, Obj<Light>("Luz1").intensity, 2);

		// At 24 s the first drone is already a child of the base and moving, and the base has lost
		// hp.
		Cmd("wait 15");
		var drone = Obj<EachEnemy>("Drone1");
		Assert.Equal(GameManager.Instance.objBase.transform, drone.transform.parent);
		antes = drone.transform.position;
		Cmd("wait 0.5");
		Assert.NotEqual(antes, drone.transform.position);
		Assert.True(Base.Instance.currentHP < 100);

		// Once every enemy is killed, the base must take no more damage.
		foreach (var inimigo in GameManager.Instance.inimigosEmCena.ToList())
			inimigo.Dano(1000, GameManager.Instance.torresDisponivies[0]);
		int vida = Base.Instance.currentHP;
		Cmd("wait 1");
		Assert.Equal(vida, Base.Instance.currentHP);
	}

	[Fact]
	public void Construir_torre_cobra_mostra_pontos_e_a_barra()
	{
		Partida();
		// Choosing a tower shows the build points, and Cancel or a tap on the ground hides them
		// again.
		Cmd("click Cannon");
		Assert.True(Host.Find("Ponto1").activeSelf);
		Cmd("click Cancel");
		Assert.False(Host.Find("Ponto1").activeSelf);
		Cmd("click Cannon", "tap Chao");
		Assert.False(Host.Find("Ponto1").activeSelf);
		Assert.Contains("\"Cannon (50)\"", Tela);

		// Missile costs 70, so 120 − 70 leaves 50. The tower first stands unfinished with a life
		// bar between 20 and 36 wide. With 50 left, Cannon (50) is enabled, and the trailing
		// newline shows that no disabled flag follows it, while Booster (60) is disabled. After
		// 1.5 s more the tower is built and its point stays hidden.
		Cmd("click Missile", "tap Ponto1", "wait 1");
		Assert.Equal(50, Recursos);
		var torre = GameManager.Instance.torresEmCena.Single();
		Assert.False(torre.torreConstruida);
		Assert.Contains(GUI.record, d => d.texture == "barraVida" && d.rect.width > 20 && d.rect.width < 36);
		Assert.Contains("\"Cannon (50)\" (640, 10, 150, 40)\n", Tela);
		Assert.Contains("\"Booster (60)\" (640, 110, 150, 40) disabled", Tela);
		Cmd("wait 1.5");
		Assert.True(torre.torreConstruida);
		Assert.False(Host.Find("Ponto1").activeSelf);
	}

	[Fact]
	public void Torres_miram_atiram_matam_e_pagam()
	{
		Partida();
		var canhao = Construir("Cannon", "Ponto2");
		var lancador = Construir("Missile", "Ponto1");
		Cmd("wait 8");
		var tiro = Host.Find("CanhaoTiro1");
		// Frames are stepped one at a time, up to 100, so the test catches the cannon shot and the
		// missile clone as soon as each appears instead of guessing a fixed wait.
		for (int i = 0; i < 100 && !tiro.activeSelf; i++)
			Host.Frame();
		Assert.True(tiro.activeSelf);
		for (int i = 0; i < 100 && Host.Find("Missil(Clone)") == null; i++)
			Host.Frame();
		var missil = Host.Find("Missil(Clone)");
		Assert.NotNull(missil);
		// Half a second later the missile is destroyed and the cannon's horizontal part has
		// turned. After another half second the shot is hidden again, with the cannon as its
		// parent.
		Cmd("wait 0.5");
		Assert.True(missil == null);
		Assert.NotEqual(0f, canhao.levels[0].objRotHoriz.transform.rotation.eulerAngles.y);
		Cmd("wait 0.5");
		Assert.False(tiro.activeSelf);
		Assert.Equal(canhao.transform, tiro.transform.parent);
		Cmd("wait 2");
		Assert.True(canhao.killCount + lancador.killCount > 0);

		var inimigo = GameManager.Instance.inimigosEmCena.First();
		int recursos = Recursos;
		// A kill pays resourcesValue at once and drops the enemy from the list, and the object
		// itself is gone after 1.1 s.
		inimigo.Dano(1000, canhao);
		Assert.Equal(recursos + inimigo.resourcesValue, Recursos);
		Assert.DoesNotContain(inimigo, GameManager.Instance.inimigosEmCena);
		Cmd("wait 1.1");
		Assert.True(inimigo == null);
	}

	[Fact]
	public void Painel_da_torre_melhora_e_vende()
	{
		Partida();
		var torre = Construir("Cannon", "Ponto1");
		Cmd("tap Canhao(Clone)");
		var tela = Tela;
		// The panel of a level-1 cannon shows damage 20 with +10 next, radius 6 with +1, an
		// upgrade at 40 and a sale value of 25, half of the 50 paid.
		foreach (var texto in new[] { "\"\\tLevel 1\"", "\"\\tGround\"", "\"Kill Count: 0\"", "\"Damage: 20 (+10)\"", "\"Radius: 6 (+1)\"", "\"Fire Rate: 1\"", "\"Upgrade (40)\"", "\"Sell (25)\"" })
			Assert.Contains(texto.Replace("\\t", "\t"), tela);
		Cmd("click Camera Inside");
		Assert.Equal(torre.levels[0].inCamera.GetComponent<Camera>(), GameManager.Instance.cameraAt);
		// Resources go 120 − 50 − 40 = 30, below the 60 of the next upgrade, so that click does
		// nothing and currentLevel stays 1. After +60 (90) the last upgrade leaves 30, and selling
		// returns 75, half of 50 + 40 + 60, for 105.
		Cmd("click Camera Outside", "click Upgrade");
		Assert.Equal(30, Recursos);
		Assert.True(torre.levels[1].objCompleto.activeSelf);
		Assert.Contains("\"Upgrade (60)\" (630, 280, 140, 40) disabled", Tela);
		Cmd("click Upgrade");
		Assert.Equal(1, torre.currentLevel);
		GameManager.Instance.ResourcesIncrease(60);
		Cmd("click Upgrade");
		Assert.Contains("\"Max Level\" (630, 280, 140, 40) disabled", Tela);
		Cmd("click Sell");
		Assert.Equal(105, Recursos);
		Assert.Empty(GameManager.Instance.torresEmCena);
		// Selling frees the build point, and the Cannon button is offered again.
		Assert.False(Host.Find("Ponto1").GetComponent<TowerCreator>().estouEmUso);
		Assert.Contains("\"Cannon (50)\"", Tela);
	}

	[Fact]
	public void Pausa_e_velocidade()
	{
		Partida();
		// >>> sets the speed to 1.5 and Pause sets 0. Back restores the 1.5 chosen before, >
		// returns to 1, and Restart must also reset the scale to 1.
		Cmd("click >>>");
		Assert.Equal(1.5f, Time.timeScale);
		Cmd("click Pause", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("\"Game paused...\"", Tela);
		Cmd("click SFX: On");
		Assert.False(SoundManager.Instance.sfxOn);
		Cmd("click Back", "wait 1");
		Assert.Equal(1.5f, Time.timeScale);
		Cmd("click >");
		Assert.Equal(1f, Time.timeScale);
		Cmd("click Pause", "wait 1", "click Restart");
		Assert.Equal(("Level1", 1f), (Application.loadedLevelName, Time.timeScale));
		Assert.Contains("\"History\"", Tela);
		// Restart replays the History box and the hints, so they are clicked through before
		// pausing again to reach Menu.
		Cmd("click Start", "wait 1", "click Next", "click Start", "wait 1", "click Pause", "wait 1", "click Menu");
		Assert.Equal("Menu", Application.loadedLevelName);

		Partida();
		Cmd("click Pause", "wait 1", "click Back");
		// Dealing the base its whole hp brings up the lose screen one second later.
		Base.Instance.Dano(Base.Instance.hp);
		Cmd("wait 1");
		Assert.Contains("\"You Loose!\"", Tela);
	}

	[Fact]
	public void Vitoria_salva_a_pontuacao_e_abre_a_proxima_fase()
	{
		Partida();
		// After Defender wins the match, maxLevel is 1, the first score is positive, and the win
		// screen offers Retry, Menu and Next Level.
		Defender();
		Cmd("wait 1");
		var tela = Tela;
		Assert.Contains("TextArea \"You Win!\"", tela);
		Assert.Equal(1, SaveLoadPP.Instance.maxLevel);
		Assert.Contains("Label \"Score: ", tela);
		Assert.True(SaveLoadPP.Instance.levelScore[0] > 0);
		Assert.Contains("\"Retry\"", tela);
		Assert.Contains("\"Menu\"", tela);
		Cmd("click Next Level");
		Assert.Equal("Level2", Application.loadedLevelName);

		// Level12 is the last level: its win screen offers Finish Game instead of Next Level, and
		// that button returns to the menu.
		Carregar("Level12");
		Cmd("click Start", "wait 1", "click Next", "click Start", "wait 1");
		Defender();
		Cmd("wait 1");
		Assert.Contains("\"Finish Game\"", Tela);
		Assert.DoesNotContain("\"Next Level\"", Tela);
		Cmd("click Finish Game");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Base_e_jaula_perdem_vida_e_a_base_destruida_perde_o_jogo()
	{
		Partida();
		var jaula = GameManager.Instance.jaulas[0];
		// Destroying a cage plays death0 on its first inmate, which is gone 2.6 s later.
		jaula.Dano(jaula.hp);
		Assert.Equal("death0", jaula.internos[0].objAnim.animation.playing);
		Cmd("wait 2.6");
		Assert.True(jaula.internos[0] == null);

		Jogar();
		Assert.True(Base.Instance.currentHP <= 0);
		Cmd("wait 1");
		Assert.Contains("TextArea \"You Loose!\"", Tela);
		// A further hit on the destroyed base must not spawn a second explosion.
		Base.Instance.Dano(1);
		Assert.Single(Host.objects, g => g.name == "ExplosaoBase(Clone)");
		Cmd("click Retry");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void Arrastar_o_chao_move_a_camera_dentro_dos_limites()
	{
		Partida();
		// A drag that starts while a tower is being chosen still moves the camera and leaves the
		// build points shown. A drag of 100, 50 lands at x −1, z −16.5, and a huge drag stops at
		// the limits x −4, z −13.
		Cmd("click Cannon", "drag Chao 100 50");
		Assert.True(Host.Find("Ponto1").activeSelf);
		var posicao = Camera.main.transform.position;
		Assert.Equal(-1f, posicao.x, 2);
		Assert.Equal(-16.5f, posicao.z, 2);
		Cmd("drag Chao 1000 -1000");
		posicao = Camera.main.transform.position;
		Assert.Equal(-4f, posicao.x, 2);
		Assert.Equal(-13f, posicao.z, 2);
	}

	[Fact]
	public void Efeitos_de_cena()
	{
		Partida();
		var camera = Camera.main.transform.rotation;
		var placa = Host.Find("PlacaBase").transform.rotation;
		// The plate faces the camera: its forward equals the camera's back.
		Assert.Equal((camera * Vector3.back).ToString(), (placa * new Vector3(0, 0, 1)).ToString());

		var faixa = Obj<Renderer>("Faixa").material;
		var gif = Obj<GIFParser>("Faixa");
		// A stopped GIF keeps its frame. After a forced start, faixa0 shows at 0.1 s and faixa1 by
		// 0.3 s.
		gif.ParadaForcada();
		var quadro = faixa.mainTexture;
		Cmd("wait 1");
		Assert.Equal(quadro, faixa.mainTexture);
		gif.InicioForcado(true);
		Cmd("wait 0.1");
		Assert.Equal("faixa0", faixa.mainTexture.name);
		Cmd("wait 0.2");
		Assert.Equal("faixa1", faixa.mainTexture.name);

		Assert.StartsWith("idle", Obj<Animation>("ModeloPrisioneiro1").playing);
		Assert.Equal(Host.Find("Tempestade").transform, Host.Find("Raio1").transform.parent);
		Assert.False(Host.Find("Raio1").activeSelf);

		// The build point's green changes between 0.5 s and 0.8 s after a tower is chosen.
		Cmd("click Cannon", "wait 0.5");
		float verde = Obj<Renderer>("Ponto1").material.color.g;
		Cmd("wait 0.3");
		Assert.NotEqual(verde, Obj<Renderer>("Ponto1").material.color.g);

		// The managers object survives a scene load as the same instance.
		var gerenciadores = Host.Find("Gerenciadores");
		Carregar("Menu");
		Assert.Same(gerenciadores, Host.Find("Gerenciadores"));
	}

	[Fact]
	public void Tempestade_acende_os_raios_e_os_devolve()
	{
		Novo();
		Carregar("Level1");
		// The lightning is on right after loading. By 1.1 s it is off and back under Tempestade,
		// and by 2.1 s the next one is lit.
		var raio = Host.Find("Raio1");
		Assert.True(raio.activeSelf);
		Cmd("wait 1.1");
		Assert.False(raio.activeSelf);
		Assert.Equal(Host.Find("Tempestade").transform, raio.transform.parent);
		Cmd("wait 1");
		Assert.True(Host.Find("Raio2").activeSelf);
	}

	[Fact]
	public void Utils_escala_e_formata()
	{
		Novo();
		// W follows the screen width, so at 1600 it doubles 100, while H keeps 32. The width is
		// set back to 800 for the rest of the test.
		Screen.width = 1600;
		Assert.Equal(200f, Utils.W(100));
		Assert.Equal(32f, Utils.H(32));
		Screen.width = 800;
		// 3725.25 s is 1 h 2 m 5.25 s. Formats without hours drop them instead of adding them to
		// the minutes, and _00s shows a bare, unpadded 5.
		Assert.Equal("01h 02m 05.25s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00h_00m_00ms));
		Assert.Equal("01h 02m 05s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00h_00m_00s));
		Assert.Equal("02m 05.25s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00m_00ms));
		Assert.Equal("02m 05s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00m_00s));
		Assert.Equal("5s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00s));
		Assert.Equal("10h 10m 10s", Utils.SecondsToString(36610f, SimpleTimeFormat._00h_00m_00s));
		Assert.Equal("01m 10.25s", Utils.SecondsToString(70.25f, SimpleTimeFormat._00m_00ms));
		Assert.Equal("00m 59.75s", Utils.SecondsToString(59.75f, SimpleTimeFormat._00m_00ms));
	}
}
