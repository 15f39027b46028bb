/*
 * Instantiates every prefab in go_prefabs as a child at local origin. This happens on Start when
 * b_showOnPlay is set, or when InitPrefab gets a matching id. In the editor, toggling b_show adds
 * or removes the instances through OnDrawGizmos. b_shownPrefabs stops the instances being created
 * twice or removed twice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class prefab : MonoBehaviour {
	
	public e_prefabID		s_prefabID;
	
	public GameObject[]		go_prefabs	=	new GameObject[1];
	
	public bool				b_show						=	false;
	private bool			b_shown						=	false;
	
	public bool				b_showOnPlay				=	true;
	
	private	List<GameObject>	go_instantiatedPrefabs	=	new List<GameObject>();
	
	private bool				b_shownPrefabs			=	false;
	
	public virtual void Start(){
		if (b_showOnPlay)
			ShowPrefab();
	}
	
	public virtual void OnDrawGizmos(){
		if (b_show && !b_shown) {
			b_shown	=	true;
			ShowPrefab();
		}
		
		if (!b_show && b_shown) {
			b_shown	=	false;
			HidePrefab();
		}
	}
	
	public virtual void ShowPrefab(){
		if (!b_shownPrefabs) {
			b_shownPrefabs	=	true;
			
			int		a					=	0;
			
			foreach (GameObject data in go_prefabs) {
				// Index a equals each item's position in the list because the list starts empty
				// each time, which HidePrefab ensures by clearing it.
				go_instantiatedPrefabs.Add((GameObject)Instantiate(data));
				go_instantiatedPrefabs[a].transform.parent				=	transform;
				go_instantiatedPrefabs[a].transform.localPosition		=	new Vector3(0, 0, 0);
				go_instantiatedPrefabs[a].transform.localRotation		=	Quaternion.identity;
				
				a++;
			}
		}
	}
	
	public virtual void HidePrefab(){
		if (b_shownPrefabs) {
			b_shownPrefabs	=	false;
			
			foreach (GameObject data in go_instantiatedPrefabs) {
				// DestroyImmediate also works in edit mode, where OnDrawGizmos calls this.
				DestroyImmediate(data);
			}
			
			go_instantiatedPrefabs.Clear();
		}
	}

	public virtual void InitPrefab(string as_id){
		// Compares the enum's name as text. A prefab whose s_prefabID is named A shows for any id.
		if (as_id == s_prefabID.ToString() || s_prefabID.ToString() == "A")
			ShowPrefab();
	}
}
