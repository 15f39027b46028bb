/*
 * Instantiates go_treePrefab under every direct child named TreeDummy, resetting its local
 * position, rotation and scale so it sits exactly on the dummy.
 */
using System;
using UnityEngine;

[Serializable]
public class treePlaceing : MonoBehaviour
{
	public GameObject go_treePrefab;

	public virtual void Start()
	{
		GameObject go_tree = null;
		foreach (Transform dummy in this.transform)
		{
			if (dummy.name == "TreeDummy")
			{
				go_tree = (GameObject)GameObject.Instantiate(go_treePrefab);
				go_tree.transform.parent = dummy;
				go_tree.transform.localPosition = new Vector3(0, 0, 0);
				go_tree.transform.localRotation = Quaternion.identity;
				go_tree.transform.localScale = new Vector3(1, 1, 1);
			}
		}
	}
}
