/*
 * Turns a press-and-drag on this collider into a camera pan over the X/Z plane. A press released
 * almost where it began instead clears the tower selection and any pending tower placement.
 * OnMouseDown and OnMouseUp only record pointer positions and set the apertou/soltou flags. Update
 * reads those flags each frame, pans while the press is held, and on release decides between a
 * drag and a tap. Pan limits are offsets from the camera position captured in Start, and nothing
 * runs while the game is paused or over.
 */
using UnityEngine;

public class LimitadorInferior : MonoBehaviour
{
	/// <summary>
	/// The limits are distances from the starting camera position, not world coordinates: camMinX
	/// bounds travel toward negative X and camMaxX toward positive X, and the Z pair does the same
	/// on Z.
	/// </summary>
	public float camMinX;
	public float camMaxX;
	public float camMinZ;
	public float camMaxZ;
	private bool apertou;
	private bool soltou;
	private float tempoDecorrido;
	private Vector2 posMouseInicio;
	private Vector2 posMouseApertou;
	private Vector2 posMouseFinal;
	private Vector2 posMouseAtual;
	private Vector3 posInicialCamera;

	void Start () 
	{
		posInicialCamera = Camera.main.transform.position;
		tempoDecorrido = 0;
		apertou = false;
		soltou = false;
	}
	
	void Update () 
	{
		// Returning here also leaves the flags untouched, so a release during a pause is handled
		// on the first unpaused frame.
		if(GameManager.Instance.jogoPausado || GameManager.Instance.jogoAcabou)
			return;
		
		if(apertou && !soltou)
			MovimentandoCamera();
		
		if(soltou)
		{
			apertou = false;
			soltou = false;
			
			// The tap test is in screen pixels against the press point: a release under half a
			// pixel away counts as a tap, and any real drag leaves the selection alone.
			if( Vector2.Distance(posMouseApertou, posMouseFinal) < 0.5f )
				UnselectEverything();
		}
	}
	
	void OnMouseDown()
	{
		tempoDecorrido = 0;
		apertou = true;
		soltou = false;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			posMouseInicio = Input.GetTouch(0).position;
		else
			posMouseInicio = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		posMouseApertou = posMouseInicio;
	}
	
	void OnMouseUp()
	{
		soltou = true;
		apertou = false;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			posMouseFinal = Input.GetTouch(0).position;
		else
			posMouseFinal = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}
	
	void UnselectEverything()
	{
		GameManager.Instance.CriandoTorreCancel();
		
		for(int i=0; i<GameManager.Instance.torresEmCena.Count; i++)
		{
			GameManager.Instance.torresEmCena[i].TowerUnselected();
		}		
	}	
	
	void MovimentandoCamera()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			posMouseAtual = Input.GetTouch(0).position;
		else
			posMouseAtual = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		
		// Movement under one pixel since the last frame is ignored. Example: a 100-pixel rightward
		// drag times fatorSpeed 0.01 moves the camera 1 unit toward negative X, so the scene
		// follows the finger; screen Y maps to world Z.
		if( Vector2.Distance(posMouseAtual, posMouseInicio) > 1f )
		{			
			float fatorSpeed = 0.01f;
			
			float posX = Camera.main.transform.position.x - ((posMouseAtual.x - posMouseInicio.x) * fatorSpeed);
			float posZ = Camera.main.transform.position.z - ((posMouseAtual.y - posMouseInicio.y) * fatorSpeed);
			
			// Each axis is clamped separately; for example, with a start x of 0 and camMaxX 5, a
			// computed x of 6.2 becomes 5.
			if(posX > posInicialCamera.x + camMaxX)
				posX = posInicialCamera.x + camMaxX;
			
			if(posX < posInicialCamera.x - camMinX)
				posX = posInicialCamera.x - camMinX;
			
			if(posZ > posInicialCamera.z + camMaxZ)
				posZ = posInicialCamera.z + camMaxZ;
			
			if(posZ < posInicialCamera.z - camMinZ)
				posZ = posInicialCamera.z - camMinZ;
			
			Camera.main.transform.position = new Vector3(posX, Camera.main.transform.position.y, posZ);
		}
		
		// The start point moves every frame so each step pans only by the change since the last
		// frame, not the whole drag; the tap check uses posMouseApertou, where the press began.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			posMouseInicio = Input.GetTouch(0).position;
		else
			posMouseInicio = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}	
}
