/*
 * Hides the object destroyTime seconds after each enable, first restoring the parent recorded at
 * Start.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DALSAREX_destroyThisTimed : MonoBehaviour
{
	public float destroyTime;
	public Transform meuPai;

	public DALSAREX_destroyThisTimed() => destroyTime = 5;

	public virtual void Start() => meuPai = transform.parent;
	public virtual void OnEnable() => Invoke("Desligando", destroyTime);

	public virtual void Desligando()
	{
		CancelInvoke();
		// Reattaches to the Start parent, undoing any reparenting made while it was active.
		transform.parent = meuPai;
		gameObject.SetActive(false);
	}
}
