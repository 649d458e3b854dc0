// The scenes of the start, built in code from the game's own components with the values that a
// scene would hold. Art, sound and animation are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every scene of the start in code: each builder creates GameObjects, adds the game's
/// components and sets their fields. Host.LoadScene runs a builder with Host.loading set, so
/// nothing awakens partway through. Afterwards it turns null public strings, arrays and lists of
/// the new behaviours into empty ones and awakens every new object that is active.
/// </summary>
public static class Cenas
{
	/// <summary>
	/// Must run before any scene loads, because Host.LoadScene looks the name up in its dictionary
	/// and an unknown name throws. Registering a name again replaces its builder. The names Level1
	/// to Level12 are the sceneToLoad values that the menu builds.
	/// </summary>
	public static void Registrar()
	{
		Host.RegisterScene("Colaboradores", Colaboradores);
		Host.RegisterScene("Menu", Menu);
		for (int n = 1; n <= 12; n++)
		{
			// Each pass gets its own copy because all the lambdas share the loop variable. Without
			// the copy, every LevelN would build Fase(13), the value n has when the loop ends.
			int numero = n;
			Host.RegisterScene("Level" + n, () => Fase(numero));
		}
	}

	/// <summary>
	/// The position is local: with a parent it is an offset from that parent, and with none it is
	/// the world position. Objects made with no parent are roots, which Host destroys on the next
	/// scene load unless they are marked to keep.
	/// </summary>
	static GameObject Objeto(string nome, GameObject pai, Vector3 posicao)
	{
		var objeto = new GameObject(nome);
		if (pai != null) objeto.transform.parent = pai.transform;
		objeto.transform.localPosition = posicao;
		return objeto;
	}

	/// <summary>
	/// Returns the same object, so a call can wrap Objeto inline. An inactive object and all its
	/// children are skipped by Host's broadcasts and by the awakening after a scene load.
	/// </summary>
	static GameObject Inativo(GameObject objeto)
	{
		objeto.SetActive(false);
		return objeto;
	}

	/// <summary>
	/// A blank texture, 64 by 64 unless sizes are given. Only its name shows in what the start
	/// prints.
	/// </summary>
	static Texture2D Textura(string nome, int largura = 64, int altura = 64) => new Texture2D(largura, altura) { name = nome };

	static AudioClip Som(string nome) => new AudioClip { name = nome };

	/// <summary>
	/// Adds one Animation and registers each clip under its own name with the given length, so
	/// other fields can name the clips, as animsIdle does.
	/// </summary>
	static Animation Animacoes(GameObject objeto, params (string nome, float duracao)[] clipes)
	{
		var animacao = objeto.AddComponent<Animation>();
		foreach (var clipe in clipes)
			animacao.AddClip(new AnimationClip { name = clipe.nome, length = clipe.duracao }, clipe.nome);
		return animacao;
	}

	// Created first and kept across loads: Utils, SaveLoadPP and SoundManager.
	static void Colaboradores()
	{
		var gerenciadores = new GameObject("Gerenciadores");
		gerenciadores.AddComponent<Imortalidade>();
		// Five blank custom styles, at indexes 0 to 4.
		gerenciadores.AddComponent<Utils>().guiSkin = new GUISkin { customStyles = Enumerable.Range(0, 5).Select(i => new GUIStyle()).ToArray() };
		gerenciadores.AddComponent<SaveLoadPP>();
		var sons = gerenciadores.AddComponent<SoundManager>();
		sons.somBotao = Som("botao");
		sons.musicaDeFundo = Som("trilha");

		var colaboradores = new GameObject("Colaboradores").AddComponent<Colaboradores>();
		colaboradores.skipOnClick = true;
		colaboradores.sceneToLoad = "Menu";
		// Two screens in order: a 1024x768 one with telaInteira and proporcional set, then a
		// 512x256 one with neither; skipOnClick and sceneToLoad lead on to Menu.
		colaboradores.telas = new[]
		{
			new TelasEspeciais { textura = Textura("estudio", 1024, 768), telaInteira = true, proporcional = true },
			new TelasEspeciais { textura = Textura("parceiros", 512, 256) },
		};
	}

	static void Menu()
	{
		var menu = new GameObject("MenuInicial").AddComponent<MenuInicial>();
		menu.usarFadeTransicao = true;
		menu.fundoTela = Textura("fundoMenu", 1024, 576);
		// One entry per level, Sector 1 to Sector 12. Each sceneToLoad must be a name that
		// Registrar registered, so the count here has to follow the loop bound there.
		menu.fases = Enumerable.Range(1, 12).Select(n => new EachLevel
		{
			name = "Sector " + n,
			image = Textura("fase" + n, 128, 128),
			sceneToLoad = "Level" + n,
		}).ToArray();
	}

	/// <summary>
	/// numero runs from 1 to 12. Every level has the same layout; only levelID, the next scene name
	/// and the story text depend on numero.
	/// </summary>
	static void Fase(int numero)
	{
		// The camera sits 18 up and 16 back from the origin, pitched 50 degrees about x toward the
		// field.
		var camera = Objeto("Main Camera", null, new Vector3(0, 18, -16));
		camera.tag = "MainCamera";
		camera.transform.rotation = Quaternion.Euler(50, 0, 0);
		camera.AddComponent<Camera>();

		var chao = Objeto("Chao", null, Vector3.zero).AddComponent<LimitadorInferior>();
		// Chained assignment: both X limits are 4 and both Z limits are 3.
		chao.camMinX = chao.camMaxX = 4;
		chao.camMinZ = chao.camMaxZ = 3;

		var luzes = Objeto("Luzes", null, new Vector3(0, 10, 0));
		for (int i = 1; i <= 2; i++)
		{
			// The two lights sit at local x -3 and 3 (i*6-9 for i = 1, 2), which is world (-3, 10,
			// 0) and (3, 10, 0) under Luzes. GameManager receives the parent through jogo.luzes.
			var luz = Objeto("Luz" + i, luzes, new Vector3(i * 6 - 9, 0, 0));
			luz.AddComponent<Light>().intensity = 0.6f;
			luz.AddComponent<LuzesFade>();
		}

		// An inactive parent 50 below the field. Its children (the explosions, the missile and the
		// towers built by Torre) are inactive in hierarchy, so they are never awakened or updated
		// here. The fields below only hold them as references.
		var prefabs = Inativo(Objeto("Prefabs", null, new Vector3(0, -50, 0)));
		var explosaoBase = Objeto("ExplosaoBase", prefabs, Vector3.zero);
		explosaoBase.AddComponent<TorreFogoPartDestroy>().tempo = 2;
		var explosaoJaula = Objeto("ExplosaoJaula", prefabs, Vector3.zero);
		explosaoJaula.AddComponent<TorreFogoPartDestroy>().tempo = 2;
		var missil = Objeto("Missil", prefabs, Vector3.zero);
		missil.AddComponent<TorreAntiAereaMissilSeguir>();

		// Balance: a cannon on Ponto2 and a missile launcher on Ponto3 hold the base through both
		// waves; with nothing built a soldier breaks the cage and the base falls after it.
		var objBase = Objeto("Base", null, new Vector3(0, 0, -6));
		var baseJogador = objBase.AddComponent<Base>();
		baseJogador.hp = 150;
		baseJogador.posTop = Objeto("TopoBase", objBase, new Vector3(0, 3, 0)).transform;
		baseJogador.partDestruicao = explosaoBase;
		Objeto("PlacaBase", objBase, new Vector3(0, 4, 0)).AddComponent<CameraFacingBillboard>();

		var objJaula = Objeto("Jaula", null, new Vector3(7, 0, 2));
		var jaula = objJaula.AddComponent<Prisoes>();
		jaula.hp = 40;
		jaula.posTop = Objeto("TopoJaula", objJaula, new Vector3(0, 2.5f, 0)).transform;
		jaula.partDestruicao = explosaoJaula;
		jaula.somMorte = Som("jaulaDestruida");
		// Two prisoners inside the cage at local x -0.5 and 0.5 (i - 1.5). Each has a child model
		// carrying two idle clips and a death clip, and animsIdle names the idle ones.
		jaula.internos = Enumerable.Range(1, 2).Select(i =>
		{
			var preso = Objeto("Prisioneiro" + i, objJaula, new Vector3(i - 1.5f, 0, 0)).AddComponent<HumanosPrisioneiros>();
			preso.objAnim = Objeto("ModeloPrisioneiro" + i, preso.gameObject, Vector3.zero);
			Animacoes(preso.objAnim, ("idle0", 2), ("idle1", 2), ("death0", 1.5f));
			preso.animsIdle = new[] { "idle0", "idle1" };
			return preso;
		}).ToArray();

		// The path name is both pathName and the key GameManager receives in camBaseAereo and the
		// three fields after it, so the two must stay equal. The air path runs at height 4 and
		// ends at (-1, 4, -4), 2 in front of the base at z -6. Both ground paths to the base end
		// at (0, 0, -3.5), and TerraJaula ends at (7, 0, 4.5), 2.5 in front of the cage at z 2.
		Caminho("ArBase", new Vector3(-8, 4, 12), new Vector3(-4, 4, 4), new Vector3(-1, 4, -4));
		Caminho("TerraBase", new Vector3(8, 0, 12), new Vector3(0, 0, 6), new Vector3(0, 0, -3.5f));
		Caminho("TerraJaula", new Vector3(8, 0, 12), new Vector3(7, 0, 4.5f));
		Caminho("JaulaBase", new Vector3(6, 0, 3), new Vector3(2, 0, -1), new Vector3(0, 0, -3.5f));

		// ondas is filled inside the Select below, and the ToArray at its end is what runs it. So
		// the list holds Wave 1 then Wave 2 before EnemyWaves receives it; without the ToArray the
		// lambda would never run and the list would stay empty.
		var ondas = new List<EachWave>();
		var objetosOndas = Enumerable.Range(1, 2).Select(o =>
		{
			var onda = Objeto("Onda" + o, null, new Vector3(0, 0, 40));
			// Each wave holds soldier, drone, soldier, soldier. The soldier numbers 3o-2 to 3o
			// give Soldado1 to Soldado3 in wave 1 and Soldado4 to Soldado6 in wave 2, so every
			// enemy name in a level is distinct and show can find each one.
			var inimigos = new[]
			{
				Inimigo(onda, "Soldado" + (3 * o - 2), false),
				Inimigo(onda, "Drone" + o, true),
				Inimigo(onda, "Soldado" + (3 * o - 1), false),
				Inimigo(onda, "Soldado" + (3 * o), false),
			};
			// One of each enemy, with the delay copied from its delayNextMob, which Inimigo sets
			// to 2.
			ondas.Add(new EachWave
			{
				name = "Wave " + o,
				enemies = inimigos.Select(i => new EachWaveEnemies { whatEnemy = i, quantity = 1, delayPerEnemy = i.delayNextMob }).ToArray(),
			});
			return onda;
		}).ToArray();
		new GameObject("EnemyWaves").AddComponent<EnemyWaves>().waves = ondas;

		var pontos = Enumerable.Range(1, 3).Select(i =>
		{
			// Build spots by index: Ponto1 at (-2, 0, 2), Ponto2 at (2, 0, 2) and Ponto3 at (3, 0,
			// -1).
			var ponto = Objeto("Ponto" + i, null, new[] { new Vector3(-2, 0, 2), new Vector3(2, 0, 2), new Vector3(3, 0, -1) }[i - 1]);
			ponto.AddComponent<Renderer>();
			var brilho = ponto.AddComponent<MaterialShiny>();
			brilho.valorMax = 255;
			brilho.valorMin = 100;
			brilho.tempo = 1;
			// pontosTorres receives these TowerCreator components, not their objects.
			return ponto.AddComponent<TowerCreator>();
		}).ToArray();

		// Index 0 to 2 of each array is level 1 to 3. The cannon costs 50 and deals 20, 30, 45,
		// with range 6 to 8 and cadencia 1, 0.8, 0.6. Its level costs are 40, 60 and 0 at the last
		// level.
		var canhao = Torre(prefabs, "Canhao", "Cannon", 50, new[] { 20, 30, 45 }, new[] { 40, 60, 0 }, new[] { 6f, 7f, 8f }, new[] { 1f, 0.8f, 0.6f });
		canhao.animacaoTiro = true;
		// Only the third level gets the area attack.
		canhao.levels[2].ataqueArea = true;
		canhao.levels[2].areaNumber = 2;
		canhao.levels[2].areaRange = 3;
		var misseis = Torre(prefabs, "Lancador", "Missile Launcher", 70, new[] { 15, 25, 35 }, new[] { 50, 70, 0 }, new[] { 6f, 7f, 8f }, new[] { 1f, 0.9f, 0.8f });
		misseis.antiAerea = true;
		misseis.partSeguidora = true;
		// All three launcher levels use the inactive Missil object as their shot.
		foreach (var nivel in misseis.levels)
			nivel.partTiro = missil;
		var reforco = Torre(prefabs, "Reforco", "Booster", 60, new[] { 20, 30, 40 }, new[] { 50, 60, 0 }, new[] { 5f, 6f, 7f }, new[] { 1f, 1f, 1f });
		reforco.boost = true;
		reforco.torreAtaque = false;

		var faixa = Objeto("Faixa", null, new Vector3(0, 6, 10));
		faixa.AddComponent<Renderer>();
		var gif = faixa.AddComponent<GIFParser>();
		// Three frame textures, faixa0 to faixa2.
		gif.imagens = Enumerable.Range(0, 3).Select(i => Textura("faixa" + i)).ToArray();
		gif.velocidadeQuadrosSegundo = 5;
		gif.inicioAutomatico = true;

		var tempestade = Objeto("Tempestade", null, new Vector3(0, 10, 8));
		var raios = Enumerable.Range(1, 3).Select(i =>
		{
			// Three inactive lights under Tempestade. Take(2) and Skip(2) split them into obj1,
			// with Raio1 and Raio2, and obj2, with Raio3.
			var raio = Inativo(Objeto("Raio" + i, tempestade, Vector3.zero));
			raio.AddComponent<Light>();
			raio.AddComponent<DALSAREX_destroyThisTimed>().destroyTime = 1;
			return raio;
		}).ToArray();
		var tempestade9000 = tempestade.AddComponent<Tempestade9000>();
		tempestade9000.obj1 = raios.Take(2).ToArray();
		tempestade9000.obj2 = raios.Skip(2).ToArray();
		tempestade9000.spawnRate = 2;
		tempestade9000.posRandomSize = new Vector3(3, 0, 3);
		tempestade9000.posRandomOffset = new Vector3(0, -2, 0);

		var jogo = new GameObject("GameManager").AddComponent<GameManager>();
		// levelID counts from 0, so Level1 is 0.
		jogo.levelID = numero - 1;
		jogo.cenaMenu = "Menu";
		jogo.cenaNextLevel = "Level" + (numero + 1);
		jogo.camBaseAereo = new[] { "ArBase" };
		jogo.camBaseTerra = new[] { "TerraBase" };
		jogo.camJaula = new[] { "TerraJaula" };
		jogo.camJauBase = new[] { "JaulaBase" };
		jogo.resourcesInitial = 120;
		jogo.pontBase = 1000;
		jogo.pontPris = 500;
		jogo.tempoRecomendado = 120;
		jogo.showEnemyLife = true;
		jogo.usarFadeTransicao = true;
		jogo.somWin = Som("vitoria");
		jogo.somLoose = Som("derrota");
		jogo.luzes = luzes;
		jogo.bgEnemyHP = Textura("barraFundo");
		jogo.bgEnemyCurrHP = Textura("barraVida");
		jogo.story = "Sector " + numero + ": the enemy marches on our base and on the cage that holds our people. Hold the line.";
		jogo.tutoriais = new[] { "Pick a tower from the list, then a glowing spot to build it.", "Tap a built tower to upgrade or sell it." };
		// The three towers from under Prefabs and the three TowerCreators, in the order they were
		// built.
		jogo.torresDisponivies = new[] { canhao, misseis, reforco };
		jogo.pontosTorres = pontos;
		jogo.jaulas = new[] { jaula };
		jogo.waves = objetosOndas;
	}

	/// <summary>
	/// Places the path object on the first node and gives every node, the first included, to the
	/// path in order. At least one node is needed, since nos[0] throws when there are none.
	/// </summary>
	static void Caminho(string nome, params Vector3[] nos)
	{
		var caminho = Objeto("Caminho" + nome, null, nos[0]).AddComponent<iTweenPath>();
		caminho.pathName = nome;
		caminho.nodes = nos.ToList();
	}

	/// <summary>
	/// One table of stats, split by aereo. An air enemy has 40 hp, is worth 15 resources, does 4
	/// damage and has speed 2.5; a ground enemy has 60, 10, 5 and 2. The model and the explosion
	/// start as inactive children. The model holds one walk0 and one morte0 clip, and quantWalks
	/// and quantMortes are both 1.
	/// </summary>
	static EachEnemy Inimigo(GameObject onda, string nome, bool aereo)
	{
		var inimigo = Objeto(nome, onda, Vector3.zero).AddComponent<EachEnemy>();
		inimigo.name = nome;
		inimigo.inimigoAereo = aereo;
		inimigo.hp = aereo ? 40 : 60;
		inimigo.resourcesValue = aereo ? 15 : 10;
		inimigo.damage = aereo ? 4 : 5;
		inimigo.cadencia = 1;
		inimigo.speed = aereo ? 2.5f : 2;
		inimigo.velAnim = 1;
		inimigo.delayNextMob = 2;
		inimigo.image = Textura("imagem" + nome);
		inimigo.objAnimacao = Inativo(Objeto("Modelo" + nome, inimigo.gameObject, Vector3.zero));
		Animacoes(inimigo.objAnimacao, ("walk0", 1), ("morte0", 1));
		inimigo.quantWalks = 1;
		inimigo.quantMortes = 1;
		inimigo.posCabeca = Objeto("Cabeca" + nome, inimigo.gameObject, new Vector3(0, 1.5f, 0)).transform;
		inimigo.partDestruicao = Inativo(Objeto("Explosao" + nome, inimigo.gameObject, Vector3.zero));
		return inimigo;
	}

	// A tower prefab with three levels, each with its own model, turning parts, fire point and
	// in-tower camera, and pools of shot and hit effects.
	static Tower Torre(GameObject prefabs, string nome, string titulo, int custo, int[] dano, int[] custoNivel, float[] alcance, float[] cadencia)
	{
		// The root sits under the inactive Prefabs, so the whole tower is inactive in hierarchy.
		var raiz = Objeto(nome, prefabs, Vector3.zero);
		var torre = raiz.AddComponent<Tower>();
		torre.name = titulo;
		torre.resourcesToCreate = custo;
		torre.timeToCreate = 2;
		torre.imagemTorre = Textura("icone" + nome);
		torre.somConstruir = Som("construir");
		torre.somLevel = Som("nivel");
		torre.somVenda = Som("venda");
		torre.somSelecao = Som("selecao");
		torre.planoAreaAtaque = Inativo(Objeto(nome + "Alcance", raiz, Vector3.zero));
		torre.posVida = Objeto(nome + "Barra", raiz, new Vector3(0, 3, 0));
		// Each effect is an inactive child of the tower root, with a ParticleEmitter and a
		// DesligandoAnimacao whose destroyTime is 0.5.
		GameObject Efeito(string efeito)
		{
			var objeto = Inativo(Objeto(efeito, raiz, Vector3.zero));
			objeto.AddComponent<ParticleEmitter>();
			objeto.AddComponent<DesligandoAnimacao>().destroyTime = 0.5f;
			return objeto;
		}
		torre.partTiro = new[] { Efeito(nome + "Tiro1"), Efeito(nome + "Tiro2") };
		torre.partInimigo = new[] { Efeito(nome + "Acerto1"), Efeito(nome + "Acerto2") };
		for (int k = 0; k < 3; k++)
		{
			var modelo = Objeto(nome + "Nivel" + (k + 1), raiz, Vector3.zero);
			// Only the level 1 model starts active.
			modelo.SetActive(k == 0);
			Animacoes(modelo, ("Atirar", 0.3f));
			var giro = Objeto(nome + "Giro" + (k + 1), modelo, new Vector3(0, 1, 0));
			var cano = Objeto(nome + "Cano" + (k + 1), giro, new Vector3(0, 0.3f, 0));
			// Each level's camera is an inactive child of its barrel, 0.5 up and 1 back. The fire
			// point, Ponta, sits 1 ahead on the same barrel.
			var camera = Inativo(Objeto(nome + "Camera" + (k + 1), cano, new Vector3(0, 0.5f, -1)));
			camera.AddComponent<Camera>();
			// levels is written by index, so it must already hold three entries when the Tower is
			// added; this method does not create it. objCompleto and objAnim are the same model,
			// the one carrying the Atirar clip.
			torre.levels[k] = new TowerLevelsProperties
			{
				damage = dano[k],
				resourceToLevel = custoNivel[k],
				attackDistance = alcance[k],
				cadencia = cadencia[k],
				objCompleto = modelo,
				objAnim = modelo,
				objRotHoriz = giro,
				objRotVert = cano,
				inCamera = camera,
				posPart = new[] { Objeto(nome + "Ponta" + (k + 1), cano, new Vector3(0, 0, 1)).transform },
				somTiro = Som("tiro" + nome),
			};
		}
		return torre;
	}
}
