/*
 * Switches among child UI panels so that at most one is meant to be shown. Awake registers each
 * child that has a UIPanel under an ID read from its name, then hides it. BringIn sends Dismiss to
 * the current panel and shows the new one after f_dismissDelay, while the Immediate variants
 * toggle panels at once. An ID of -1 means no panel is active.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

internal class ChildPanel
{
  public string s_name;
  public int i_ID;
  public GameObject go_root;

  public ChildPanel(string name, int ID, GameObject root)
  {
    s_name = name;
    i_ID = ID;
    go_root = root;
  }
}

public class UIPanelManager : MonoBehaviour
{
  List<ChildPanel> l_panels;
  
  private int i_activeID = -1;

  public float f_dismissDelay = 0.5f;


  void Awake()
  {
    l_panels = new List<ChildPanel>();

    foreach (Transform child in this.transform)
    {
      if (child.GetComponent<UIPanel>() != null)
      {
        // The ID is the first two characters of the name, so "03Options" gives 3. A name shorter
        // than two characters or with a non-numeric prefix throws.
        ChildPanel o_panel = new ChildPanel(child.gameObject.name, Convert.ToInt16(child.gameObject.name.Substring(0,2)), child.gameObject);
        l_panels.Add(o_panel); 
        o_panel.go_root.SetActive(false);
      }
    }
  }

  public void BringIn(int ID)
  {
    if (i_activeID != ID)
    {
      for (int ii = 0; ii < l_panels.Count; ii++)
      {
        if (l_panels[ii].i_ID == i_activeID)
        {
          l_panels[ii].go_root.SendMessage("Dismiss");
        }
      }

      i_activeID = ID;

      StartCoroutine("DismissDelay");
    }
  }

  /// <summary>
  /// Reads i_activeID only when the delay ends, so a later BringIn within the delay decides which
  /// panel appears.
  /// </summary>
  IEnumerator DismissDelay()
  {
    yield return new WaitForSeconds(f_dismissDelay);

    for (int ii = 0; ii < l_panels.Count; ii++)
    {
      if (l_panels[ii].i_ID == i_activeID)
      {
        l_panels[ii].go_root.SetActive(true);
      }
    }
  }

  public void BringInImmediate(int ID)
  {
    if (i_activeID != ID)
    {
      for (int ii = 0; ii < l_panels.Count; ii++)
      {
        if (l_panels[ii].i_ID == i_activeID)
        {
          l_panels[ii].go_root.SetActive(false);
        }
      }

      i_activeID = ID;

      for (int ii = 0; ii < l_panels.Count; ii++)
      {
        if (l_panels[ii].i_ID == i_activeID)
        {
          l_panels[ii].go_root.SetActive(true);
        }
      }
    }
  }

  public void Dismiss()
  {
    for (int ii = 0; ii < l_panels.Count; ii++)
    {
      if (l_panels[ii].i_ID == i_activeID)
      {
        l_panels[ii].go_root.SendMessage("Dismiss");
      }
    }

    i_activeID = -1;
  }

  public void DismissImmediate()
  {
    for (int ii = 0; ii < l_panels.Count; ii++)
    {
      if (l_panels[ii].i_ID == i_activeID)
      {
        l_panels[ii].go_root.SetActive(false);
      }
    }

    i_activeID = -1;
  }
}
