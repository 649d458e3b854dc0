using System;
using UnityEngine;

public class Utils : MonoBehaviour {
	public float widthDesejada = 800f;
	public float heightDesejada = 450f;
	public GUISkin guiSkin;
	private static float widthT;
	private static float heightT;

	public static GUISkin skinEspecial {get{return Instance.guiSkin;}}

	public static Timers timer1, timer2;

	
	public static Utils Instance {get{return instance;} }
	private static Utils instance;
	
	void Start () {
		// The singleton is set in Start rather than at creation, so skinEspecial and Instance are
		// null until this component's Start has run.
		instance = this;

		widthT = widthDesejada;
		heightT = heightDesejada;

		// Two Timers components are added to this same object and shared through static fields, so
		// every caller uses these two instances.
		timer1 = gameObject.AddComponent<Timers>();
		timer2 = gameObject.AddComponent<Timers>();
		
		// W and H divide by widthT and heightT, which are only set here, so they must not be
		// called before this Start has run. With the default reference height of 450 and a
		// 900-pixel-high screen, H(16) gives 32, so the skin's fonts double in size.
		Instance.guiSkin.box.fontSize = (int)H(16);
		Instance.guiSkin.label.fontSize = (int)H(16);
		Instance.guiSkin.button.fontSize = (int)H(16);
		
		// The skin needs at least four custom styles, or this line throws an index exception.
		Instance.guiSkin.customStyles[0].fontSize = (int)H(12);
		Instance.guiSkin.customStyles[1].fontSize = (int)H(14);
		Instance.guiSkin.customStyles[2].fontSize = (int)H(16);
		Instance.guiSkin.customStyles[3].fontSize = (int)H(18);
	}
	
	void Update () {
	
	}
	
	public static string SecondsToString (float time, SimpleTimeFormat format) {
		int seg;
		int mini;
		int hor;
		float minimo;
		float segundo;
		float totalsegundos;
		string final = string.Empty;
		string horsfinal = string.Empty;
		string minfinal = string.Empty;
		string segfinal = string.Empty;
		string msfinal = string.Empty;
		
		// The cast truncates to the whole seconds, so minimo, the remaining fraction, lies between
		// 0 and 1. For example, 59.6 gives seg 59 and minimo 0.6.
		seg = (int)time;
		minimo = (time - seg);
		hor = seg / 3600;
		mini = (seg % 3600) / 60;
		// For 3725.4 seconds: seg is 3725, hor is 1, mini is 2 and segundo is 5, and totalsegundos
		// adds back 0.4 to give 5.4. The "ms" formats then print "01h 02m 05.4s".
		segundo = seg - (hor * 3600) - (mini * 60);
		totalsegundos = (segundo + minimo);
		
		if (hor < 10) {
			horsfinal = "0" + Convert.ToString (hor);
		} else {
			horsfinal = Convert.ToString (hor);
		}
		
		if (mini < 10) {
			minfinal = "0" + Convert.ToString (mini);
		} else {
			minfinal = Convert.ToString (mini);
		}
		
		if (segundo < 10) {
			segfinal = "0" + Convert.ToString (segundo);
		} else {
			segfinal = Convert.ToString (segundo);
		}
		
		if (totalsegundos < 10) {
			msfinal = "0" + Convert.ToString (totalsegundos);
		} else {
			msfinal = Convert.ToString (totalsegundos);
		}
		
		if (format == SimpleTimeFormat._00h_00m_00ms) {
			final = horsfinal + "h " + minfinal + "m " + msfinal + "s";
		}
		
		if (format == SimpleTimeFormat._00h_00m_00s) {
			final = horsfinal + "h " + minfinal + "m " + segfinal + "s";
		}
		
		if (format == SimpleTimeFormat._00m_00ms) {
			final = minfinal + "m " + msfinal + "s";
		}
		
		if (format == SimpleTimeFormat._00m_00s) {
			final = minfinal + "m " + segfinal + "s";
		}
		
		// This format shows only the seconds within the current minute, so 3725 seconds prints
		// "5s" and not the total.
		if (format == SimpleTimeFormat._00s) {
			final = segundo.ToString ("F0") + "s";
		}
		
		// A format not matched by any branch returns an empty string.
		return final;
	}
	/// <summary>
	/// Scales a length from the reference layout to the real screen width. With widthDesejada at
	/// 800 and a 1600-pixel-wide screen, W(100) gives 200.
	/// </summary>
	public static float W (float width) {
		return width * Screen.width / widthT;
	}
	
	public static float H (float height) {
		return height * Screen.height / heightT;
	}
	
	/// <summary>
	/// Retorna o Rect com tamanho correto do gui style se for forçada a largura, método impede que a image fique distorcida.
	/// </summary>
	/// <returns>Rect com tamanho correto</returns>
	/// <param name="rectOriginal">Rect a corrigir</param>
	/// <param name="estiloUtilizado">GUI Style utilizado</param>
	/// <param name="forceWidth">Se coloca true, força o width com a propocionalidade certa da imagem no GUI Style utilizado</param>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, GUIStyle estiloUtilizado, bool forceWidth){
		// The style's normal background texture must be set, and its width and height must not be
		// zero, because they are used as divisors below.
		float widthTexture = estiloUtilizado.normal.background.width;
		float heightTexture = estiloUtilizado.normal.background.height;
		
		if(forceWidth){
			// Keeps the texture's proportions at the given width. A 200x100 texture at width 300
			// gets height 150.
			float heightfinal = heightTexture * rectOriginal.width/widthTexture;
			return new Rect (rectOriginal.x, rectOriginal.y, rectOriginal.width, heightfinal);
		} else {
			// Keeps the texture's proportions at the given height. A 200x100 texture at height 50
			// gets width 100.
			float widthFinal = widthTexture * rectOriginal.height/heightTexture;
			return new Rect (rectOriginal.x, rectOriginal.y, widthFinal, rectOriginal.height);
		}
		
	}
	
	/// <summary>
	/// Retorna o Rect com tamanho correto do gui style se for forçada a largura, método impede que a image fique distorcida.
	/// </summary>
	/// <returns>Rect com tamanho correto</returns>
	/// <param name="rectOriginal">Rect a corrigir</param>
	/// <param name="estiloUtilizado">GUI Style utilizado</param>
	/// <param name="forceWidth">Se coloca true, força o width com a propocionalidade certa da imagem no GUI Style utilizado</param>
	/// <param name="posicaoRelativa">Posição relativa a alinhar.</param>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, GUIStyle estiloUtilizado, bool forceWidth, PosicoesRect posicaoRelativa){
		float widthTexture = estiloUtilizado.normal.background.width;
		float heightTexture = estiloUtilizado.normal.background.height;
		float heightfinal = 0f;
		float widthFinal = 0f;
		
		Rect RectFinal = new Rect(0,0,0,0);
		
		if(forceWidth){
			switch(posicaoRelativa){
			case PosicoesRect.centralizadoHorizontal:
				heightfinal = heightTexture * rectOriginal.width/widthTexture;
				// Centres horizontally by placing the left edge at half the screen width minus
				// half the rect's width.
				RectFinal = new Rect ((Screen.width/2)-(rectOriginal.width/2), rectOriginal.y, rectOriginal.width, heightfinal);
				break;
			case PosicoesRect.centralizadoVertical:
				heightfinal = heightTexture * rectOriginal.width/widthTexture;
				RectFinal = new Rect (rectOriginal.x, (Screen.height/2)-(heightfinal/2), rectOriginal.width, heightfinal);
				break;
			case PosicoesRect.centralizadoHorizontalVertical:
				heightfinal = heightTexture * rectOriginal.width/widthTexture;
				RectFinal = new Rect ((Screen.width/2)-(rectOriginal.width/2), (Screen.height/2)-(heightfinal/2), rectOriginal.width, heightfinal);
				break;
			}
			
			return RectFinal;
		}else {
			switch(posicaoRelativa){
			case PosicoesRect.centralizadoHorizontal:
				widthFinal = widthTexture * rectOriginal.height/heightTexture;
				// The width is derived first because the centring needs the final width, not the
				// requested one.
				RectFinal = new Rect ((Screen.width/2)-(widthFinal/2), rectOriginal.y, widthFinal, rectOriginal.height);
				break;
			case PosicoesRect.centralizadoVertical:
				widthFinal = widthTexture * rectOriginal.height/heightTexture;
				RectFinal = new Rect (rectOriginal.x, (Screen.height/2)-(rectOriginal.height/2), widthFinal, rectOriginal.height);
				break;
			case PosicoesRect.centralizadoHorizontalVertical:
				widthFinal = widthTexture * rectOriginal.height/heightTexture;
				RectFinal = new Rect ((Screen.width/2)-(widthFinal/2), (Screen.height/2)-(rectOriginal.height/2), widthFinal, rectOriginal.height);
				break;
			}
			
			return RectFinal;
		}
		
	}
	
	/// <summary>
	/// Retorna o Rect com tamanho correto da imagem passada se for forçada a largura, método impede que a image fique distorcida.
	/// </summary>
	/// <returns>Rect com tamanho correto</returns>
	/// <param name="rectOriginal">Rect a corrigir.</param>
	/// <param name="imagem">Imagen passada para verificar proporção.</param>
	/// <param name="forceWidth">Se coloca true, força o width com a propocionalidade certa da imagem no GUI Style utilizado</param>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, Texture2D imagem, bool forceWidth){
		float widthTexture = imagem.width;
		float heightTexture = imagem.height;
		
		if(forceWidth){
			float heightfinal = heightTexture * rectOriginal.width/widthTexture;
			return new Rect (rectOriginal.x, rectOriginal.y, rectOriginal.width, heightfinal);
		} else {
			float widthFinal = widthTexture * rectOriginal.height/heightTexture;
			return new Rect (rectOriginal.x, rectOriginal.y, widthFinal, rectOriginal.height);
		}
		
	}
	
	/// <summary>
	/// Retorna o Rect com tamanho correto da imagem passada se for forçada a largura, método impede que a image fique distorcida.
	/// </summary>
	/// <returns>Rect com tamanho correto</returns>
	/// <param name="rectOriginal">Rect a corrigir.</param>
	/// <param name="imagem">Imagen passada para verificar proporção.</param>
	/// <param name="forceWidth">Se coloca true, força o width com a propocionalidade certa da imagem no GUI Style utilizado</param>
	/// <param name="posicaoRelativa">Posição relativa a alinhar.</param>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, Texture2D imagem, bool forceWidth, PosicoesRect posicaoRelativa){
		float widthTexture = imagem.width;
		float heightTexture = imagem.height;
		float heightfinal = 0f;
		float widthFinal = 0f;
		
		Rect RectFinal = new Rect(0,0,0,0);
		
		if(forceWidth){
			switch(posicaoRelativa){
			case PosicoesRect.centralizadoHorizontal:
				// Works the same way as the GUIStyle overload, but takes the proportions from the
				// texture itself.
				heightfinal = heightTexture * rectOriginal.width/widthTexture;
				RectFinal = new Rect ((Screen.width/2)-(rectOriginal.width/2), rectOriginal.y, rectOriginal.width, heightfinal);
				break;
			case PosicoesRect.centralizadoVertical:
				heightfinal = heightTexture * rectOriginal.width/widthTexture;
				RectFinal = new Rect (rectOriginal.x, (Screen.height/2)-(heightfinal/2), rectOriginal.width, heightfinal);
				break;
			case PosicoesRect.centralizadoHorizontalVertical:
				heightfinal = heightTexture * rectOriginal.width/widthTexture;
				RectFinal = new Rect ((Screen.width/2)-(rectOriginal.width/2), (Screen.height/2)-(heightfinal/2), rectOriginal.width, heightfinal);
				break;
			}
			
			return RectFinal;
		}else {
			switch(posicaoRelativa){
			case PosicoesRect.centralizadoHorizontal:
				widthFinal = widthTexture * rectOriginal.height/heightTexture;
				RectFinal = new Rect ((Screen.width/2)-(widthFinal/2), rectOriginal.y, widthFinal, rectOriginal.height);
				break;
			case PosicoesRect.centralizadoVertical:
				widthFinal = widthTexture * rectOriginal.height/heightTexture;
				RectFinal = new Rect (rectOriginal.x, (Screen.height/2)-(rectOriginal.height/2), widthFinal, rectOriginal.height);
				break;
			case PosicoesRect.centralizadoHorizontalVertical:
				widthFinal = widthTexture * rectOriginal.height/heightTexture;
				RectFinal = new Rect ((Screen.width/2)-(widthFinal/2), (Screen.height/2)-(rectOriginal.height/2), widthFinal, rectOriginal.height);
				break;
			}
			
			return RectFinal;
		}
		
	}
	
	/// <summary>
	/// Retorna o Rect com tamanho correto que encaixe na tela toda, margins retangulares nas laterais se necessário.
	/// </summary>
	/// <returns>Rect adequado a tela.</returns>
	/// <param name="imagem">Imagem a ser usado para cálculos.</param>
	public static Rect RectTelaInteiraProporcionalSemCortar(Texture imagem){
		// Letterboxes the image: the whole image stays visible and the rest of the screen is left
		// as side or top margins. On a 1920x1080 screen, a 1024x768 image gets height 1080 and
		// width 1440, placed at x 240.
		float aspectRatio = (float)Screen.width/Screen.height;
		float imgAspectRatio = 0f;
		if(imagem!=null){
			imgAspectRatio = (float)imagem.width / imagem.height;
		}
		
		Rect resultado = new Rect(0,0,0,0);
		float w = 0f;
		float h = 0f;
		
		// The ratios are compared as floats with exact equality, so only an exact match takes the
		// full-screen branch. Any other ratio goes through the scaling branches, which give the
		// same rect when the ratios are nearly equal.
		if(aspectRatio != imgAspectRatio) {
			if (imgAspectRatio < 1) {//vertical
				if(aspectRatio < 1){//mobile screen
					// When the screen is narrower than the image, the image is fitted to the
					// width; otherwise it is fitted to the height.
					if(aspectRatio < imgAspectRatio){
						w = Screen.width;
						h = w * ((float)imagem.height / imagem.width);
						resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
					}else{
						h = Screen.height;
						w = h * ((float)imagem.width / imagem.height);
						resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
					}
					
				}else{
					h = Screen.height;
					w = h * ((float)imagem.width / imagem.height);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}
			} else {
				if(aspectRatio < 1){//mobile screen
					w = Screen.width;
					h = w * ((float)imagem.height / imagem.width);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}else if(aspectRatio > imgAspectRatio){//desktop screen wide
					h = Screen.height;
					w = h * ((float)imagem.width / imagem.height);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}else{
					w = Screen.width;
					h = w * ((float)imagem.height / imagem.width);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}
			}
		}else{
			resultado = new Rect(0,0,Screen.width, Screen.height);
		}
		return resultado;
	}
	/// <summary>
	/// Retorna o Rect com tamanho correto que encaixe na tela toda, rect pode cortar alguns pixeis da imagem se não for proporcional.
	/// </summary>
	/// <returns>Rect adequado a tela.</returns>
	/// <param name="imagem">Imagem a ser usado para cálculos.</param>
	public static Rect RectTelaInteiraProporcionalCortando(Texture imagem){
		// Fills the screen and lets the overflow fall outside it. On a 1920x1080 screen, a
		// 1024x768 image gets width 1920 and height 1440, placed at y -180, so 180 pixels are cut
		// off at the top and at the bottom.
		float aspectRatio = (float)Screen.width/Screen.height;
		float imgAspectRatio = 0f;
		if(imagem!=null){
			imgAspectRatio = (float)imagem.width / imagem.height;
		}
		
		// Cases that no branch below assigns return this zero-sized rect.
		Rect resultado = new Rect(0,0,0,0);
		float w = 0f;
		float h = 0f;
		
		if(aspectRatio != imgAspectRatio) {
			if (imgAspectRatio < 1) {//vertical
				if(aspectRatio < 1){//mobile screen
					if(aspectRatio < imgAspectRatio){
						h = Screen.height;
						w = h * ((float)imagem.width / imagem.height);
						resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
					}else{
						
					}
					
				}else{
					w = Screen.width;
					h = w * ((float)imagem.height / imagem.width);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}
			} else {
				if(aspectRatio < 1){//mobile screen
					
				}else if(aspectRatio > imgAspectRatio){//desktop screen wide
					w = Screen.width;
					h = w * ((float)imagem.height / imagem.width);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}else{
					h = Screen.height;
					w = h * ((float)imagem.width / imagem.height);
					resultado = new Rect((Screen.width/2)-(w/2), (Screen.height/2)-(h/2), w, h);
				}
			}
		}else{
			resultado = new Rect(0,0,Screen.width, Screen.height);
		}
		return resultado;
	}
	public static Texture2D ImagemMelhorProporcaoTelaInteira(Texture2D[] imagens, bool paisagem){
		float aspectRatio = (float)Screen.width/Screen.height;
		// The starting value of 100 means that any image whose ratio differs from the screen's by
		// 100 or more is never chosen, and index 0 is returned instead.
		float minDifferenceBetweenScreenAndImg = 100f;// use to find the bigger or smaller image based on the difference between proportions, used images and screen
		int imageToUse=0;//index of image to use
		
		//select the most proporcional image available
		for (int i = 0; i < imagens.Length; i++) {
			// The comparison is strict, so when two images tie, the earlier one in the array wins.
			if(Mathf.Abs((float)imagens[i].width/imagens[i].height - aspectRatio)<minDifferenceBetweenScreenAndImg){
				imageToUse = i;
				minDifferenceBetweenScreenAndImg = Mathf.Abs((float)imagens[i].width/imagens[i].height - aspectRatio);
			}
		}
		
		// An empty array throws an index exception here, because index 0 is always read.
		return imagens[imageToUse];//using image
	}
}

public enum PosicoesRect{
	centralizadoHorizontal,
	centralizadoVertical,
	centralizadoHorizontalVertical,
}

public enum SimpleTimeFormat{
	_00h_00m_00ms,
	_00h_00m_00s,
	_00m_00ms,
	_00m_00s,
	_00s
}

public enum AnimacoesPossiveisInimigos {
	Walk=00,
	Run=01,
	Apanhou=02,
	Morte=03,
	Ataque=04
	
}
