using System;
using UnityEngine;

[Serializable]
public class treePlaceing : MonoBehaviour
{
	public GameObject go_treePrefab;

	public virtual void Start()
	{
		GameObject prof = null;
		foreach (Transform dummy in this.transform)
		{
			if (dummy.name == "TreeDummy")
			{
				prof = (GameObject)GameObject.Instantiate(go_treePrefab);
				prof.transform.parent = dummy;
				prof.transform.localPosition = new Vector3(0, 0, 0);
				prof.transform.localRotation = Quaternion.identity;
				prof.transform.localScale = new Vector3(1, 1, 1);
			}
		}
	}
}
