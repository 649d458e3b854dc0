using UnityEngine;

/// <summary>
/// Every scene change goes through here; a load that asked for an ad shows the cached
/// interstitial first.
/// </summary>
public class LoadingScreen {
	public static void CarregarCenaDiferente(string cena){
		if(LoadingScreenMobileDone.mostrarAnuncio){
			LoadingScreenMobileDone.mostrarAnuncio = false;
			Chartboost.CBBinding.showInterstitial("default");
		}
		Application.LoadLevel(cena);
	}
}
