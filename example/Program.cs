// The start: it does the engine host's part. It registers the scenes, loads the first, steps
// frames and reads typed commands from standard input, one a line, printing what they show.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The first argument, if there is one, names the PlayerPrefs file; the seed is always 1. Lines
	/// run until Application.Quit sets Host.quit, input ends, or a line reads quit.
	/// </summary>
	public static void Main(string[] args)
	{
		Iniciar(args.Length > 0 ? args[0] : "save.prefs", 1);
		string linha;
		while (!Host.quit && (linha = Console.ReadLine()) != null && linha.Trim() != "quit")
			Console.Write(Executar(linha));
	}

	// A fresh engine on an 800x450 screen, with PlayerPrefs in the named file, on the first scene.
	public static void Iniciar(string arquivoPrefs, int semente)
	{
		Screen.width = 800;
		Screen.height = 450;
		// Reset clears objects and time but not the registered scenes. PlayerPrefs.file is set
		// after it and loads that file's values at once.
		Host.Reset(semente);
		PlayerPrefs.file = arquivoPrefs;
		Cenas.Registrar();
		Carregar("Colaboradores");
	}

	// Loads a scene and runs its first frames, so that the screen shows it.
	public static void Carregar(string cena)
	{
		// LoadLevel only marks the scene. The first frame builds it at its end, and the second
		// runs Start, Update and OnGUI on it, which fills GUI.record for the screen command.
		Application.LoadLevel(cena);
		Host.Frame();
		Host.Frame();
	}

	public static string Executar(string linha)
	{
		// Splits off the command word and keeps the rest as one string. Tokens of the rest that
		// are not numbers count as 0.
		var partes = linha.Trim().Split(' ', 2);
		string resto = partes.Length > 1 ? partes[1].Trim() : string.Empty;
		float[] numeros = resto.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0f).ToArray();
		switch (partes[0])
		{
			case "screen":
				return Tela();
			case "click":
				// Tries the exact text first, then the first button whose text starts with it. An
				// empty rest matches the first button recorded.
				var botao = GUI.record.FirstOrDefault(d => d.kind == "Button" && d.text == resto)
					?? GUI.record.FirstOrDefault(d => d.kind == "Button" && d.text.StartsWith(resto));
				if (botao == null) return "no button \"" + resto + "\"\n";
				// Clicks the centre of the button's rect, in GUI coordinates with y down.
				Clicar(botao.rect.x + botao.rect.width / 2, botao.rect.y + botao.rect.height / 2);
				return "clicked " + botao + "\n";
			case "clickat":
				Clicar(numeros[0], numeros[1]);
				return "clicked at " + resto + "\n";
			case "tap":
			case "drag":
				// drag drops the last two tokens, DX and DY, from the name, so "drag Spot A 40
				// -20" looks for Spot A. Host.Find prefers an active object, and an inactive match
				// is refused.
				var nome = partes[0] == "tap" ? resto : string.Join(" ", resto.Split(' ').SkipLast(2));
				var alvo = Host.Find(nome);
				if (alvo == null || !alvo.activeInHierarchy) return "no active object " + nome + "\n";
				// The pointer starts at the screen centre, (400, 225) on the 800x450 screen. For
				// drag it then moves in ten steps to the centre plus DX, DY: with DX 40, the fifth
				// step puts x at 420.
				Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
				Host.Press(alvo);
				Host.Frame();
				for (int i = 1; partes[0] == "drag" && i <= 10; i++)
				{
					Input.mousePosition = new Vector3(Screen.width / 2 + numeros[^2] * i / 10, Screen.height / 2 + numeros[^1] * i / 10, 0);
					Host.Frame();
				}
				// Release, then two frames, so that what the release led to is drawn.
				Host.Release(alvo);
				Host.Frame();
				Host.Frame();
				return partes[0] + " " + nome + "\n";
			case "wait":
				// Runs seconds / 0.02 frames, rounded, so wait 1 is 50 frames; it stops early if
				// the game quits.
				Host.Run(numeros[0]);
				return "waited " + resto + "s\n";
			case "show":
				return Mostrar(Host.Find(resto), resto);
			default:
				return "commands: screen, click TEXT, clickat X Y, tap NAME, drag NAME DX DY, wait SECONDS, show NAME, quit\n";
		}
	}

	// The click lands in one frame; the next frame draws what it led to.
	static void Clicar(float x, float y)
	{
		Host.Click(x, y);
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// Lists the GUI calls recorded during the last frame's OnGUI, then every active GUITexture
	/// with its texture name, inset and alpha.
	/// </summary>
	static string Tela()
	{
		var texto = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (var desenho in GUI.record)
			texto.Append("  " + desenho + "\n");
		foreach (var textura in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<GUITexture>()).Where(t => t != null))
			texto.Append("  GUITexture [" + textura.texture?.name + "] " + textura.pixelInset + " alpha " + textura.color.a.ToString("F2", CultureInfo.InvariantCulture) + "\n");
		return texto.ToString();
	}

	static string Mostrar(GameObject objeto, string nome)
	{
		if (objeto == null) return "no object " + nome + "\n";
		var t = objeto.transform;
		var texto = new StringBuilder(nome + ": active " + objeto.activeInHierarchy + ", position " + t.position + ", rotation " + t.rotation.eulerAngles + ", parent " + (t.parent == null ? "none" : t.parent.name) + "\n");
		var renderer = objeto.GetComponent<Renderer>();
		if (renderer != null) texto.Append("  Renderer: color " + renderer.material.color + ", texture " + renderer.material.mainTexture?.name + "\n");
		var luz = objeto.GetComponent<Light>();
		if (luz != null) texto.Append("  Light: intensity " + luz.intensity.ToString("F2", CultureInfo.InvariantCulture) + "\n");
		var animacao = objeto.GetComponent<Animation>();
		if (animacao != null) texto.Append("  Animation: playing " + animacao.playing + (animacao.queued != null ? ", queued " + animacao.queued : "") + "\n");
		var textura = objeto.GetComponent<GUITexture>();
		if (textura != null) texto.Append("  GUITexture: texture " + textura.texture?.name + ", inset " + textura.pixelInset + ", alpha " + textura.color.a.ToString("F2", CultureInfo.InvariantCulture) + "\n");
		return texto.ToString();
	}
}
