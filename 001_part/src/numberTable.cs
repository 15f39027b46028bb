/*
 * Shows a tutorial tooltip on hover and, through Refresh, keeps active only the child whose name
 * number matches an index.
 */
using UnityEngine;


[System.Serializable]
public class numberTable : MonoBehaviour
{
	private string s_tooltip;

	public void Start()
	{
		s_tooltip = dictionary.GetWord("T_Box", profile.language, 2);
	}

    public void OnMouseEnter()
    {
        if(profile.b_tutorial)
            mouseCursor.SetTooltip(true, s_tooltip);
    }


    public void OnMouseExit()
    {
        if(profile.b_tutorial)
            mouseCursor.SetTooltip(false, string.Empty);
    }


    public void Refresh(int ai_idx)
    {
        string[] s_id = null;
        
        foreach(Transform tr_child in transform)
        {
			// A child name such as "Box_3" yields 3. Every child name needs an underscore followed
			// by an integer.
			s_id = tr_child.name.Split("_"[0]);
			if(UnityScript.Lang.UnityBuiltins.parseInt(s_id[1]) == ai_idx)
				tr_child.gameObject.SetActive(true);
				
			else
				tr_child.gameObject.SetActive(false);
		}
	}
}
