/*
 * Plays a series of images one after another, each shown as a GUITexture created in Start, and
 * then loads sceneToLoad. Start builds one object per TelasEspeciais entry and schedules every
 * fade up front with iTween delays, plus one delayed PassandoLevel call for the end. When
 * skipOnClick is set, Update watches for a touch or a Fire1 press, cancels the scheduled load,
 * fades all images out and loads after one fade time; estaPassandoForcado lets this happen only
 * once.
 */
using UnityEngine;

/// <summary>
/// Inspector settings for one image; objeto is filled in by Colaboradores.Start and is hidden
/// because it exists only at runtime.
/// </summary>
[System.Serializable]
public class TelasEspeciais{
	public Texture2D textura;
	public bool telaInteira;
	public bool proporcional;
	public bool updatePosition;
	
	[HideInInspector]
	public GameObject objeto;
}

public class Colaboradores : MonoBehaviour {
	public bool skipOnClick;
	public string sceneToLoad = string.Empty;
	public float tempoFade = 0.4f;
	public float tempoAtivo = 3.2f;
	public TelasEspeciais[] telas = new TelasEspeciais[0];
	
	private bool estaPassandoForcado;
	
	// Use this for initialization
	void Start () {
		if(telas.Length > 0)
		{
			estaPassandoForcado = false;
			for(int i = 0; i < telas.Length; i++)
			{
				// Criando o objeto
				telas[i].objeto = new GameObject();
				telas[i].objeto.transform.localScale = new Vector3(0,0,1);
				telas[i].objeto.AddComponent<GUITexture>();
				GUITexture textura = telas[i].objeto.GetComponent<GUITexture>();
				textura.texture = telas[i].textura;
				textura.pixelInset = new Rect(0,0,Screen.width,Screen.height);
				// Each image starts fully transparent, so nothing shows before its scheduled
				// fade-in.
				textura.color = new Color(textura.color.r,textura.color.g,textura.color.b,0);
				// Verificando se esta ligado a tela inteira
				if(telas[i].telaInteira)
				{
					// AddComponent runs Awake before the flags below are set, so the sizing is
					// applied by calling Inicializando explicitly afterwards.
					GUITextureTelaInteira scriptAnexar = telas[i].objeto.AddComponent<GUITextureTelaInteira>();
					scriptAnexar.zeroPosition = true;
					if(telas[i].proporcional)
					{
						scriptAnexar.retainProportion = true;
					}
					else
					{
						scriptAnexar.retainProportion = false;
					}
					if(telas[i].updatePosition)
					{
						scriptAnexar.updatePosition = true;
					}
					else
					{
						scriptAnexar.updatePosition = false;
					}
					scriptAnexar.Inicializando();
				}
				else
				{
					// Setando Posicao Copiando
					textura.pixelInset = Utils.RectTamanhoCorreto(new Rect(Screen.width/2 - Utils.W(telas[i].textura.width)/2, 
					                                                       0, 
					                                                       Utils.W(telas[i].textura.width),
					                                                       0),
					                                              telas[i].textura,true,
					                                              PosicoesRect.centralizadoVertical);
				}
				
				
				// Pelo ITween atualizando ela
				iTween.FadeTo(telas[i].objeto,iTween.Hash("a",0.5f,
					                                          "delay", i*(tempoAtivo + 2*tempoFade),
					                                 		  "time",tempoFade));
				// Each image owns a slot of tempoAtivo + 2*tempoFade: fade in, hold, fade out.
				// With 0.4 and 3.2, image 1 fades in at 4.0s, starts fading out at 7.6s and is
				// gone at 8.0s.
				iTween.FadeTo(telas[i].objeto,iTween.Hash("a",0f, 
					                                      "delay",(i+1)*(tempoAtivo + tempoFade) + i*tempoFade,
					                                      "time",tempoFade));
			}
			// Fires once the last slot ends; two images give 8.0s with the default times.
			Invoke("PassandoLevel",telas.Length*(2*tempoFade + tempoAtivo));
		}
		else
		{
			// With no images, the next scene loads immediately.
			LoadingScreen.CarregarCenaDiferente(sceneToLoad);
		}
	}
	
	void Update () {
		PassarColaboradores();	
	}
	
	// Passar os colaboradores
	void PassarColaboradores()
	{
		// estaPassandoForcado stops a second skip from restarting the fade and rescheduling the
		// load.
		if(skipOnClick == false || estaPassandoForcado)
		{
			return;
		}
		// Versao mobile
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					// Cancelando todos os Invoke;
					CancelInvoke("PassandoLevel");
					for(int i = 0; i < telas.Length; i++)
					{
						iTween.FadeTo(telas[i].objeto,iTween.Hash("a",0f, "time",tempoFade));
					}
					Invoke("PassandoLevel",tempoFade);
					estaPassandoForcado = true;
				}
			}
		}
		// Demais plataformas
		else
		{
			if(Input.GetButtonDown("Fire1"))
			{
				// Cancelando todos os Invoke;
				CancelInvoke("PassandoLevel");
				for(int i = 0; i < telas.Length; i++)
				{
					iTween.FadeTo(telas[i].objeto,iTween.Hash("a",0f, "time",tempoFade));
				}
				Invoke("PassandoLevel",tempoFade);
				estaPassandoForcado = true;
			}
		}
	}
	
	// Passando o level agora
	void PassandoLevel()
	{
		LoadingScreen.CarregarCenaDiferente(sceneToLoad);
	}
}
