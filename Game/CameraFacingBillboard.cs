using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {
	
	public Camera cameraAtual;
	// Use this for initialization
	void Start () {
		if(cameraAtual == null)
		{
			cameraAtual = Camera.main;
		}
	}
	// Update is called once per frame
	void Update () {
		// The sprite takes the camera's rotation instead of turning toward the camera position, so
		// all billboards stay parallel to the view plane.
		transform.LookAt(transform.position + cameraAtual.transform.rotation * Vector3.back,
                         cameraAtual.transform.rotation * Vector3.up);
	}
}
