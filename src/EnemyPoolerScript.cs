using UnityEngine;
using System.Collections.Generic;

public class EnemyPoolerScript : MonoBehaviour
{
	public static EnemyPoolerScript current;
	// Opponent types 0 to 7.
	public GameObject[] pooledTypes;

	private List<GameObject>[] pools;

	protected virtual void Awake ()
	{
		current = this;
	}

	// An inactive opponent of this type; one more is made when all are out.
	public GameObject GetPooledObject (int type)
	{
		if (pools == null) {
			pools = new List<GameObject>[pooledTypes.Length];
			for (int i = 0; i < pools.Length; i++) {
				pools [i] = new List<GameObject> ();
			}
		}
		foreach (GameObject obj in pools[type]) {
			if (obj != null && !obj.activeInHierarchy) {
				return obj;
			}
		}
		GameObject created = (GameObject)Instantiate (pooledTypes [type]);
		created.SetActive (false);
		pools [type].Add (created);
		return created;
	}
}
