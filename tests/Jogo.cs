using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start as a player does: its scenes on the engine stand-in, its typed commands.
static class Jogo
{
	public static string Prefs;

	public static void Novo(string prefs = null, int semente = 1)
	{
		Prefs = prefs ?? Path.GetTempFileName();
		Program.Iniciar(Prefs, semente);
	}

	public static string Cmd(params string[] linhas) => string.Concat(linhas.Select(Program.Executar));

	public static string Tela => Program.Executar("screen");

	public static void Carregar(string cena) => Program.Carregar(cena);

	// Story and hints passed: the match is on.
	public static void Partida(string fase = "Level1", int semente = 1)
	{
		Novo(null, semente);
		Carregar(fase);
		Cmd("click Start", "wait 1", "click Next", "click Start", "wait 1");
	}

	public static Tower Construir(string torre, string ponto)
	{
		Cmd("click " + torre, "tap " + ponto, "wait 2.5");
		return GameManager.Instance.torresEmCena.Last();
	}

	// Runs the match until it ends, won or lost.
	public static void Jogar()
	{
		for (int i = 0; i < 120 && !GameManager.Instance.jogoAcabou; i++)
			Cmd("wait 1");
	}

	// Builds the two attacking towers where they cover the paths, and plays the match out.
	public static void Defender()
	{
		Construir("Cannon", "Ponto2");
		Construir("Missile", "Ponto3");
		Jogar();
	}

	// Kills every enemy in the field until the match ends.
	public static void Vencer(Tower torre)
	{
		for (int i = 0; i < 100 && !GameManager.Instance.jogoAcabou; i++)
		{
			foreach (var inimigo in GameManager.Instance.inimigosEmCena.ToList())
				inimigo.Dano(1000, torre);
			Cmd("wait 1");
		}
	}

	public static T Obj<T>(string nome) where T : Component => Host.Find(nome).GetComponent<T>();

	public static T Campo<T>(object alvo, string nome) => (T)alvo.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(alvo);

	public static int Recursos => GameManager.Instance.ResourcesAtuais();
}
