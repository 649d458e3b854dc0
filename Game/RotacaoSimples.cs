using UnityEngine;

/// <summary>
/// Turns its object about the vertical axis by passo degrees each frame.
/// </summary>
public class RotacaoSimples : MonoBehaviour {
	public float passo;
	
	void Update(){
		transform.Rotate(0, passo, 0);
	}
}
