/*
 * Sizes the GUITexture on the same object to cover the screen, either keeping the texture's
 * proportion through Utils or stretched to the full screen. It can also move the object to the
 * origin and redo this sizing on every physics step.
 */
using UnityEngine;

public class GUITextureTelaInteira : MonoBehaviour {

    public bool calcularOnAwake;
    public bool zeroPosition;
    public bool updatePosition;
	public bool retainProportion = true;
	
	public GUITextureTelaInteira(bool zeroPosition1, bool updatePosition1, bool retainProportion1)
	{
		zeroPosition = zeroPosition1;
		updatePosition = updatePosition1;
		retainProportion = retainProportion1;
	}

    void Awake()
    {
        if (calcularOnAwake == true)
        {
            Inicializando();
        }

    }
    public void Inicializando()
    {
        if (zeroPosition)
        {
            transform.position = Vector3.zero;
        }
		if(retainProportion)
		{
        	GetComponent<GUITexture>().pixelInset = Utils.RectTelaInteiraProporcionalCortando(GetComponent<GUITexture>().texture);
		}
		else
		{
			GetComponent<GUITexture>().pixelInset = new Rect(0,0,Screen.width,Screen.height);
		}
    }
    
    /// <summary>
    /// Repeating the sizing on each fixed step keeps the texture matched to the current Screen
    /// size.
    /// </summary>
    void FixedUpdate()
    {
        if (updatePosition)
        {
            Inicializando();
            if (zeroPosition)
            {
                transform.position = Vector3.zero;
            }
        }
    }
}
