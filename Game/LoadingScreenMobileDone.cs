/// <summary>
/// Set before a scene load that should show an ad; LoadingScreen reads and clears it.
/// </summary>
public class LoadingScreenMobileDone {
	public static bool mostrarAnuncio;
}
