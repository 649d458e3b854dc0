/*
 * Checks the game's numbers rather than its screens: score parts, saving and unlocking, tower
 * prices and sale values, the booster's percentage, area attacks, when a win is allowed, where a
 * cage's enemy goes, and the Utils rect helpers. Tests set fields on live objects to force a case,
 * step time with Cmd or Host.Frame, and compare exact values. Each expected number is derived from
 * the starting 120 resources, the game's prices and the 800×450 screen that the rect results
 * imply.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Jogo;

// The game rules that its features rest on.
public class Regras
{
	[Fact]
	public void Pontuacao_soma_as_partes_e_nenhuma_fica_abaixo_de_zero()
	{
		Partida();
		// Setting tempoRecomendado to 0 makes the time part 0, the broken cage makes the cage part
		// 0, and halving the base fixes the base part.
		GameManager.Instance.tempoRecomendado = 0;
		GameManager.Instance.jaulas[0].Dano(1000);
		Base.Instance.Dano(Base.Instance.hp / 2);
		var torre = Construir("Cannon", "Ponto1");
		int recursos = 0;
		// Each frame kills every enemy with the cannon and keeps the resources read before that
		// frame, so the last value is the one from just before the match ends. The loop gives up
		// after 5000 frames.
		for (int i = 0; i < 5000 && !GameManager.Instance.jogoAcabou; i++)
		{
			foreach (var inimigo in GameManager.Instance.inimigosEmCena.ToList())
				inimigo.Dano(1000, torre);
			recursos = Recursos;
			Host.Frame();
		}
		// The score is resources × 1.2 + 1000 × currentHP / hp, the base part in integers. For
		// example, 100 resources and a base at 50 of 100 give 120 + 500 = 620.
		int basePontos = 1000 * Base.Instance.currentHP / Base.Instance.hp;
		Cmd("wait 1");
		Assert.Contains("\"Score: " + (recursos * 1.2f + basePontos).ToString("F0") + "\\n\t\tTime: 0\\n\t\tResources: " + (recursos * 1.2f).ToString("F0") +
			"\\n\t\tBase: " + basePontos + "\\n\t\tCages: 0\"", Tela);
	}

	[Fact]
	public void Salvamento_libera_so_a_partir_da_maior_fase_e_guarda_o_melhor()
	{
		Novo();
		var salvo = SaveLoadPP.Instance;
		// Saving level 0 raises maxLevel to 1. Level 3 is stored but unlocks nothing, and a later
		// 300 for level 0 keeps the best 500. Level 1 then raises maxLevel to 2, and level 11 does
		// not.
		salvo.SalvandoLevel(0, 500);
		salvo.SalvandoLevel(3, 900);
		Assert.Equal(1, salvo.maxLevel);
		salvo.SalvandoLevel(0, 300);
		Assert.Equal(500, salvo.levelScore[0]);
		salvo.SalvandoLevel(1, 200);
		salvo.SalvandoLevel(11, 7);
		// The second audio call wins: the prefs file ends with SFX position 1 and soundtrack 0,
		// and a restart reads them back as SFX off and soundtrack on.
		salvo.MudandoAudio(true, false);
		salvo.MudandoAudio(false, true);
		Assert.Contains("AudioSFXPosition=1", File.ReadAllLines(Prefs));
		Assert.Contains("AudioSoundtrackPosition=0", File.ReadAllLines(Prefs));

		Novo(Prefs);
		salvo = SaveLoadPP.Instance;
		Assert.Equal(2, salvo.maxLevel);
		// totalScore is the sum of the stored scores: 500 + 200 + 900 + 7 = 1607.
		Assert.Equal(new[] { 500, 200, 0, 900, 0, 0, 0, 0, 0, 0, 0, 7 }, salvo.levelScore);
		Assert.Equal(1607, salvo.totalScore);
		Assert.False(SoundManager.Instance.sfxOn);
		Assert.True(SoundManager.Instance.musicaDeFundoOn);
	}

	[Fact]
	public void Torres_cobram_vendem_pela_metade_e_o_reforco_soma_seu_percentual()
	{
		Partida();
		// At a price of 75 the cannon leaves 45, too little for Missile, so its points stay hidden
		// and no prompt is shown. Selling returns 75 / 2 = 37 in integers, for 82.
		GameManager.Instance.torresDisponivies[0].resourcesToCreate = 75;
		var canhao = Construir("Cannon", "Ponto1");
		Assert.Equal(45, Recursos);
		Cmd("click Missile");
		Assert.False(Host.Find("Ponto2").activeSelf);
		Assert.DoesNotContain("Select a place", Tela);

		Cmd("tap Canhao(Clone)", "click Sell");
		Assert.Equal(45 + 37, Recursos);

		// 82 − 75 + 100 = 107 pays for the booster. While it stands, the cannon's damage of 20, 30
		// and 45 is raised by 20% to 24, 36 and 54, and selling the booster restores the exact
		// values.
		canhao = Construir("Cannon", "Ponto1");
		GameManager.Instance.ResourcesIncrease(100);
		var reforco = Construir("Booster", "Ponto2");
		Assert.Equal(new[] { 24, 36, 54 }, canhao.levels.Select(l => l.damage));
		Cmd("tap Reforco(Clone)", "click Sell");
		Assert.Equal(new[] { 20, 30, 45 }, canhao.levels.Select(l => l.damage));
	}

	[Fact]
	public void Ataque_em_area_atinge_no_maximo_areaNumber_outros()
	{
		Partida();
		var canhao = Construir("Cannon", "Ponto1");
		// Range 0 is set while three enemies arrive, so all of them are unhurt when the area
		// attack starts. One frame with areaNumber 1 then hits the target and one other, leaving
		// the third at full hp, which is read through the private currentHP.
		canhao.levels[0].attackDistance = 0;
		Cmd("wait 9");
		var inimigos = GameManager.Instance.inimigosEmCena.ToList();
		Assert.Equal(3, inimigos.Count);
		canhao.antiAerea = true;
		canhao.levels[0].attackDistance = 100;
		canhao.levels[0].ataqueArea = true;
		canhao.levels[0].areaRange = 100;
		canhao.levels[0].areaNumber = 1;
		Host.Frame();
		Assert.Equal(new[] { true, true, false }, inimigos.Select(i => Campo<int>(i, "currentHP") < i.hp));
	}

	[Fact]
	public void Sem_vitoria_antes_da_ultima_onda_surgir_e_ser_limpa()
	{
		Partida();
		var torre = Construir("Cannon", "Ponto1");
		// Killing the first enemies at 11 s and waiting 9 s leaves only Soldado4. Killing it is
		// still no win, and the match ends only after Vencer, with maxLevel 1.
		Cmd("wait 11");
		foreach (var inimigo in GameManager.Instance.inimigosEmCena.ToList())
			inimigo.Dano(1000, torre);
		Cmd("wait 9");
		Assert.False(GameManager.Instance.jogoAcabou);
		var primeiro = GameManager.Instance.inimigosEmCena.Single();
		Assert.Equal("Soldado4", primeiro.name);
		primeiro.Dano(1000, torre);
		Cmd("wait 1");
		Assert.False(GameManager.Instance.jogoAcabou);
		Vencer(torre);
		Assert.True(GameManager.Instance.jogoAcabou);
		Assert.Equal(1, SaveLoadPP.Instance.maxLevel);
	}

	[Fact]
	public void Inimigo_da_jaula_segue_para_a_base_quando_ela_cai()
	{
		// After its cage falls, the soldier must go on and stop at (0, 0, −3.5).
		Partida("Level1", 2);
		Cmd("wait 13");
		var jaula = GameManager.Instance.jaulas[0];
		Assert.True(jaula.currentHP < jaula.hp);
		jaula.Dano(jaula.hp);
		Cmd("wait 7");
		Assert.Equal("(0.00, 0.00, -3.50)", Obj<EachEnemy>("Soldado1").transform.position.ToString());
	}

	/// <summary>
	/// Turning rects into text lets each check compare one exact string.
	/// </summary>
	static string R(Rect r) => r.ToString();

	[Fact]
	public void Retangulos_proporcionais()
	{
		Novo();
		var imagem = new Texture2D(200, 100);
		var estilo = new GUIStyle();
		estilo.normal.background = imagem;
		// With a 200×100 image, a width of 300 gives a height of 150 and a height of 50 gives a
		// width of 100. A GUIStyle gives the same results through its normal background.
		Assert.Equal("(10, 20, 300, 150)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 300, 0), imagem, true)));
		Assert.Equal("(10, 20, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), estilo, false)));
		Assert.Equal("(10, 20, 300, 150)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 300, 0), estilo, true)));
		Assert.Equal("(10, 20, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), imagem, false)));
		// Centering uses the 800×450 screen: x = (800 − 300) / 2 = 250 or (800 − 100) / 2 = 350,
		// and y = (450 − 150) / 2 = 150 or (450 − 50) / 2 = 200.
		Assert.Equal("(250, 20, 300, 150)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 300, 0), imagem, true, PosicoesRect.centralizadoHorizontal)));
		Assert.Equal("(10, 150, 300, 150)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 300, 0), estilo, true, PosicoesRect.centralizadoVertical)));
		Assert.Equal("(350, 20, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), estilo, false, PosicoesRect.centralizadoHorizontal)));
		Assert.Equal("(250, 150, 300, 150)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 300, 0), estilo, true, PosicoesRect.centralizadoHorizontalVertical)));
		Assert.Equal("(250, 150, 300, 150)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 300, 0), imagem, true, PosicoesRect.centralizadoHorizontalVertical)));
		Assert.Equal("(10, 200, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), estilo, false, PosicoesRect.centralizadoVertical)));
		Assert.Equal("(10, 200, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), imagem, false, PosicoesRect.centralizadoVertical)));
		Assert.Equal("(350, 200, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), estilo, false, PosicoesRect.centralizadoHorizontalVertical)));
		Assert.Equal("(350, 200, 100, 50)", R(Utils.RectTamanhoCorreto(new Rect(10, 20, 0, 50), imagem, false, PosicoesRect.centralizadoHorizontalVertical)));

		// Cortando covers the screen by the larger ratio: 1024×768 × 0.78125 gives 800×600 at y
		// −75. SemCortar fits it by the smaller ratio, 0.5859, giving 600×450 at x 100.
		Assert.Equal("(0, -75, 800, 600)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(1024, 768))));
		Assert.Equal("(100, 0, 600, 450)", R(Utils.RectTelaInteiraProporcionalSemCortar(new Texture2D(1024, 768))));
		Assert.Equal("(-200, 0, 1200, 450)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(800, 300))));
		Assert.Equal("(0, 75, 800, 300)", R(Utils.RectTelaInteiraProporcionalSemCortar(new Texture2D(800, 300))));
		Assert.Equal("(0, 0, 800, 450)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(1600, 900))));
		Assert.Equal("(0, -1375, 800, 3200)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(100, 400))));
		Assert.Equal("(344, 0, 112, 450)", R(Utils.RectTelaInteiraProporcionalSemCortar(new Texture2D(100, 400))));
		// On a 300×450 screen, the 300×400 image is covered at 1.125, giving 337.5 wide at x
		// −18.75, shown as 338 and −19. The 800×300 and 100×400 images give an empty rect there.
		Screen.width = 300;
		Assert.Equal("(0, 0, 0, 0)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(800, 300))));
		Assert.Equal("(0, 169, 300, 112)", R(Utils.RectTelaInteiraProporcionalSemCortar(new Texture2D(800, 300))));
		Assert.Equal("(0, 0, 0, 0)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(100, 400))));
		Assert.Equal("(-19, 0, 338, 450)", R(Utils.RectTelaInteiraProporcionalCortando(new Texture2D(300, 400))));
		Assert.Equal("(0, 25, 300, 400)", R(Utils.RectTelaInteiraProporcionalSemCortar(new Texture2D(300, 400))));
		// The test expects the 300×400 image at width 300 and the 800×300 image at width 800.
		var imagens = new[] { new Texture2D(100, 400), new Texture2D(300, 400), new Texture2D(800, 300) };
		Assert.Same(imagens[1], Utils.ImagemMelhorProporcaoTelaInteira(imagens, false));
		Screen.width = 800;
		Assert.Same(imagens[2], Utils.ImagemMelhorProporcaoTelaInteira(imagens, true));
	}
}
