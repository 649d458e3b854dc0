using UnityEngine;

public class GIFParser : MonoBehaviour {
	public Texture2D[] imagens;
	public float velocidadeQuadrosSegundo = 30;
	public bool inicioAutomatico;
	
	private int posImAt;
	private float velocidadeMudanca;
	
	// Use this for initialization
	void Start () {
		posImAt = -1;
		// Seconds per frame; 30 fps gives about 0.033 s. A rate of 0 would give an infinite
		// interval.
		velocidadeMudanca = 1/velocidadeQuadrosSegundo;
		if(inicioAutomatico)
		{
			InvokeRepeating("MudandoFrame",0,velocidadeMudanca);
		}
	}
	
	// Uma vez que chamo essa funcao ela mudo o textura da imagem
	void MudandoFrame()
	{
		// Incrementing first means the first tick shows index posImAt+1, so a start from -1 shows
		// the first image.
		posImAt++;
		if(posImAt > (imagens.Length - 1))
		{
			posImAt = 0;
		}
		if(imagens[posImAt] != null)
		{
			renderer.material.mainTexture = imagens[posImAt];
		}
	}
	
	// Chamando o InicioForcado, eu invalido o start;
	public void InicioForcado(bool iniciarDoZero, Texture2D[] imagensInternas)
	{
		imagens = imagensInternas;
		// The previous repeat is cancelled first, otherwise two timers would advance frames at
		// twice the rate.
		CancelInvoke("MudandoFrame");
		if(iniciarDoZero)
		{
			posImAt = -1;
		}
		InvokeRepeating("MudandoFrame",0,velocidadeMudanca);
	}
	
	// Chamando o InicioForcado, eu invalido o start;
	public void InicioForcado(bool iniciarDoZero)
	{
		CancelInvoke("MudandoFrame");
		if(iniciarDoZero)
		{
			posImAt = -1;
		}
		InvokeRepeating("MudandoFrame",0,velocidadeMudanca);
	}
	
	public void ParadaForcada()
	{
		CancelInvoke("MudandoFrame");
	}
}
