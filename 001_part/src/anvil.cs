/*
 * Runs the anvil's mixing step. Clicking the anvil opens or closes the shop, and each item name
 * passed to AddComponent is collected; the third one starts a search of the profile's herb
 * combinations. A match passes the recipe's level to the Mixing object's StartArrows, and
 * ArrowsEnd then takes that minigame's result. No match, or a failed result, plays the
 * wrong-particle effect and shows an attention message. b_active blocks clicks from the start of a
 * mix until its outcome is settled. EmptyAnvil returns collected items to the inventory and their
 * gold to the money total when the anvil is disabled or reinitialised, the shop is closed, or the
 * minigame fails.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security;

[Serializable]
public class anvil : MonoBehaviour
{
    private GameObject prof;

    private profile properties;

    private GameObject go_shop;

    private bool b_shopActive;

    /// <summary>
    /// Item names collected for the current mix, in the order AddComponent received them;
    /// EmptyAnvil refunds whatever is still in here.
    /// </summary>
    private ArrayList s_items = new ArrayList();

    private GameObject go_particle;

    private GameObject go_tutorial;

    private string s_tutorialText;

    private GameObject go_mixing;

    /// <summary>
    /// Set false at the start of StartHorseShoe and back to true only when an outcome is settled,
    /// so OnMouseDown ignores clicks during a mix.
    /// </summary>
    private bool b_active = true;

    /// <summary>
    /// Result name from the matched recipe, kept between StartHorseShoe and ArrowsEnd so the
    /// finished horseshoe can be told which item it became.
    /// </summary>
    private string s_itemName;

    public GameObject go_horseShoe;

    public GameObject go_wrongParticle;

    public GameObject go_goodParticle;

    public virtual void Start()
    {
        prof = GameObject.Find("profile");
        properties = (profile) prof.GetComponent(typeof(profile));
        go_shop = GameObject.Find("Shop");
        go_tutorial = GameObject.Find("Tutorial");
        go_mixing = GameObject.Find("Mixing");
        // The tutorial text is two dictionary lookups joined by ';', the same pairing used for
        // every attention message below.
        s_tutorialText = dictionary.GetWord("M_AnvilTutorial", profile.language, 2) + ";";
        s_tutorialText = s_tutorialText + dictionary.GetWord("M_AnvilTutorial", profile.language, 3);
    }

    public virtual void OnMouseDown()
    {
        if (b_active)
        {
            // With no current icon the click works the shop; otherwise it only switches the shop's
            // icon position mode off.
            if (properties.o_currentIcon.icon == string.Empty)
            {
                go_shop.SendMessage("SetIconPosition", true);
                go_shop.SendMessage("Refresh", 1);
                // In tutorial mode the first click shows the anvil tutorial instead of opening the
                // shop, and registers this object so the tutorial can call back into it, for
                // example through TutorialClose, which opens the shop via ClickWithoutIcon.
                if (profile.b_tutorial && !b_shopActive)
                {
                    go_tutorial.SendMessage("InitTutorial", s_tutorialText);
                    go_tutorial.SendMessage("RegisterCaller", gameObject);
                }
                else
                {
                    ClickWithoutIcon();
                }
            }
            else
            {
                go_shop.SendMessage("SetIconPosition", false);
            }
        }
    }

    public virtual void OnDisable()
    {
        EmptyAnvil();
    }

    public virtual void Init()
    {
        EmptyAnvil();
    }

    public virtual void AddComponent(string as_itemName)
    {
        s_items.Add(as_itemName);
        // Only the third item starts a mix, matching the three ingredient fields of each recipe.
        if (s_items.Count == 3) StartCoroutine(StartHorseShoe());
    }

    public virtual IEnumerator StartHorseShoe()
    {
        bool b_notFound = true;
        int i_index = 0;
        string[] s_combination = null;
        ArrayList s_components = new ArrayList();
        int i_level = 0;
        b_active = false;
        foreach (object o_item in s_items)
        {
            s_components.Add(o_item);
        }
        b_shopActive = false;
        go_shop.SendMessage("SetShop", false);
        // Each recipe string splits on commas into three ingredient names and, at index 3, the
        // result name. The first entry whose three names all appear among the collected items
        // wins. Only membership is tested, so order doesn't matter, and a recipe naming an
        // ingredient twice matches items that hold it once.
        while (b_notFound && i_index < properties.s_herbCombination.Length)
        {
            s_combination = properties.s_herbCombination[i_index].Split(new char[] { ',' });
            if (s_components.Contains(s_combination[0]) && s_components.Contains(s_combination[1]) && s_components.Contains(s_combination[2]))
            {
                b_notFound = false;
                s_itemName = s_combination[3];
                // The level comes from the result item's 'level' property and is what StartArrows
                // receives below.
                i_level = UnityBuiltins.parseInt(properties.GetItemProperty(s_itemName, "level"));
            }
            i_index++;
        }
        if (b_notFound)
        {
            // No match: the items are cleared directly rather than through EmptyAnvil, so they are
            // not refunded.
            s_items.Clear();
            yield return StartCoroutine(WrongParticle());
            go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_Mixbad", profile.language, 3));
            go_tutorial.SendMessage("ResetCaller");
            b_active = true;
        }
        else
        {
            go_mixing.SendMessage("StartArrows", i_level);
            go_goodParticle.particleEmitter.emit = true;
        }
    }

    public virtual IEnumerator ArrowsEnd(bool ab_result)
    {
        if (ab_result)
        {
            s_items.Clear();
            // On success the box collider's centre is lifted to y = 10, which moves the anvil's
            // click area.
            BoxCollider collider = (BoxCollider) GetComponent(typeof(BoxCollider));
            Vector3 v_center = collider.center;
            v_center.y = 10;
            collider.center = v_center;
            go_goodParticle.audio.Play();
            go_goodParticle.particleEmitter.emit = false;
            go_horseShoe.SetActive(true);
            go_horseShoe.SendMessage("ShoeReady", s_itemName);
            go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_Mixsuccess", profile.language, 3));
            // Registering as caller lets the success message call back, for example through
            // AnswerOK, which shows the shoe tutorial in tutorial mode.
            go_tutorial.SendMessage("RegisterCaller", gameObject);
            b_active = true;
            s_itemName = string.Empty;
        }
        else
        {
            // A failed minigame refunds the ingredients through EmptyAnvil, unlike the no-match
            // branch in StartHorseShoe.
            EmptyAnvil();
            go_goodParticle.particleEmitter.emit = false;
            yield return StartCoroutine(WrongParticle());
            go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_MixArrowBad", profile.language, 3));
            go_tutorial.SendMessage("ResetCaller");
            b_active = true;
        }
    }

    /// <summary>
    /// Emits the wrong-mix particles for two seconds; callers yield on it, so their attention
    /// message appears only after the effect ends.
    /// </summary>
    public virtual IEnumerator WrongParticle()
    {
        go_wrongParticle.particleEmitter.emit = true;
        yield return new WaitForSeconds((float) 2);
        go_wrongParticle.particleEmitter.emit = false;
    }

    /// <summary>
    /// Refunds every collected item: its 'gold' property, parsed as an integer, is added to
    /// profile.money, the herb goes back to the inventory, and then the list is emptied. For
    /// example, two items worth 5 and 8 gold add 13. With no items it only clears.
    /// </summary>
    public virtual void EmptyAnvil()
    {
        int num = 0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(s_items);
        while (enumerator.MoveNext())
        {
            object obj2 = enumerator.Current;
            num = UnityBuiltins.parseInt(properties.GetItemProperty((string) Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(string)), "gold"));
            UnityRuntimeServices.Update(enumerator, obj2);
            profile.money += num;
            properties.AddInventoryHerb((string) Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(string)));
            UnityRuntimeServices.Update(enumerator, obj2);
        }
        s_items.Clear();
    }

    /// <summary>
    /// Toggles the shop; closing it this way also refunds the collected items.
    /// </summary>
    public virtual void ClickWithoutIcon()
    {
        if (!b_shopActive)
        {
            b_shopActive = true;
            go_shop.SendMessage("SetShop", true);
            go_shop.SendMessage("Refresh", 1);
        }
        else
        {
            b_shopActive = false;
            go_shop.SendMessage("SetShop", false);
            EmptyAnvil();
        }
    }

    /// <summary>
    /// Refunds the items and closes the shop; ShopOff does exactly the same.
    /// </summary>
    public virtual void ItemFocusChanged()
    {
        EmptyAnvil();
        b_shopActive = false;
        go_shop.SendMessage("SetShop", false);
    }

    public virtual void ShopOff()
    {
        ItemFocusChanged();
    }

    public virtual void TutorialClose()
    {
        ClickWithoutIcon();
    }

    public virtual void AnswerOK()
    {
        string s;
        if (profile.b_tutorial)
        {
            s = dictionary.GetWord("M_ShoeTutorial", profile.language, 2) + ";";
            s = s + dictionary.GetWord("M_ShoeTutorial", profile.language, 3);
            go_tutorial.SendMessage("InitTutorial", s);
            go_tutorial.SendMessage("ResetCaller");
        }
    }
}
