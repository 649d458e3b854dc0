/*
 * Each time the object is enabled, this activates the obj1 objects one by one and then the obj2
 * objects, spawnRate seconds apart. Each object is placed at this transform's position plus
 * posRandomOffset plus a random point inside a box with half-extents posRandomSize.
 */
using UnityEngine;
using System.Collections;

public class Tempestade9000 : MonoBehaviour
{
	public GameObject[] obj1;
	public GameObject[] obj2;
	public float spawnRate;	
	public Vector3 posRandomSize;
	public Vector3 posRandomOffset;
	
	private Vector3 temp;
	
	void OnEnable()
	{
		StartCoroutine(LigandoRaios());
	}

	IEnumerator LigandoRaios()
	{
		for(int i=0; i<obj1.Length; i++)
		{
			// Each axis is drawn independently in [-size, size], so a size of zero on an axis pins
			// the objects to the offset on that axis.
			temp = new Vector3(Random.Range(-posRandomSize.x, posRandomSize.x), 
			                   Random.Range(-posRandomSize.y, posRandomSize.y), 
			                   Random.Range(-posRandomSize.z, posRandomSize.z));
		
			obj1[i].transform.position = transform.position + posRandomOffset + temp;	
			obj1[i].SetActive(true);
			
			yield return new WaitForSeconds(spawnRate);
		}
		
		for(int i=0; i<obj2.Length; i++)
		{
			temp = new Vector3(Random.Range(-posRandomSize.x, posRandomSize.x), 
			                   Random.Range(-posRandomSize.y, posRandomSize.y), 
			                   Random.Range(-posRandomSize.z, posRandomSize.z));
			
			obj2[i].transform.position = transform.position + posRandomOffset + temp;
			obj2[i].SetActive(true);
			
			yield return new WaitForSeconds(spawnRate);
		}
		
		yield return null;		
	}
}
