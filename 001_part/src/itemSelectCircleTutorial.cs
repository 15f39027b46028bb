/*
 * Shows a tutorial tooltip on the mouse cursor while this object is enabled and tutorial mode is
 * on, and clears it on disable. The text is looked up from the parent's name with a T_ prefix and
 * cached in s_tooltip. The first OnEnable only arms b_show, so the tooltip appears from the second
 * enable onward.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class itemSelectCircleTutorial : UnityEngine.MonoBehaviour
{
    private string s_tooltip;

    private bool b_show;

    public itemSelectCircleTutorial()
    {
        s_tooltip = string.Empty;
    }

    public virtual void OnEnable()
    {
        string key = default(string);
        string tooltip = default(string);
        if (b_show && profile.b_tutorial)
        {
            // The lookup runs only while the cache is empty; for example, a parent named Saddle
            // reads the word for T_Saddle.
            if (s_tooltip == string.Empty)
            {
                key = ((UnityEngine.Object)transform.parent).name;
                tooltip = dictionary.GetWord(RuntimeServices.op_Addition("T_", key), profile.language, 2);
                SetTooltip(tooltip);
            }
            mouseCursor.SetTooltip(true, s_tooltip);
        }
        b_show = true;
    }

    public virtual void OnDisable()
    {
        string key = default(string);
        string tooltip = default(string);
        if (profile.b_tutorial)
        {
            b_show = true;
            DisableTooltip();
            if (s_tooltip == string.Empty)
            {
                key = ((UnityEngine.Object)transform.parent).name;
                tooltip = dictionary.GetWord(RuntimeServices.op_Addition("T_", key), profile.language, 2);
                SetTooltip(tooltip);
            }
        }
    }

    public virtual void DisableTooltip()
    {
        mouseCursor.SetTooltip(false, string.Empty);
    }

    public virtual void SetTooltip(string as_tooltip)
    {
        s_tooltip = as_tooltip;
    }

    public virtual void Main()
    {
    }
}
