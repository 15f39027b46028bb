/*
 * Drives seasonal grass and bonus props in the farm scene. Update watches the shared season and,
 * at any quality level above 0, sends a set of messages to the grass object once for each change.
 * DrawBonus and ShowStone create prefabs under locator objects found by name, at a random locator
 * or with a random yaw.
 */
using System;
using UnityEngine;
using System.Collections;



[Serializable]
public class farm : MonoBehaviour
{
    private GameObject prof;
    private profile properties;
    public GameObject go_clover;
    public GameObject go_rainbow;
    public GameObject go_grass;
    /// <summary>
    /// Season last applied to the grass. It starts null, so the first Update with quality above 0
    /// applies the current season.
    /// </summary>
    private string s_season;

    void Update()
    {
        // dynamic grass
        if(QualitySettings.GetQualityLevel() != 0 && s_season != profile.s_season)
        {
            s_season = profile.s_season;
        
            switch(s_season)
            {
                // Spring resets the grass: the color lerp is stopped and set back to 0, fade-out
                // is turned off and running is enabled again, undoing the Fall and Winter
                // messages.
                case "Spring":
                    go_grass.SendMessage("SetFade", 100000);
                    go_grass.SendMessage("SetRun", true);
                    go_grass.SendMessage("StartColorLerp", false);
                    go_grass.SendMessage("SetColorLerp", 0f);
                    go_grass.SendMessage("FadeOut", false);
                    break;

                case "Summer":
                    break;
                    
                case "Fall":
                    go_grass.SendMessage("StartColorLerp", true);
                    break;

                case "Winter":
                    go_grass.SendMessage("FadeOut", true);
                    break;
            }
        }
    }
    
    void DrawBonus(string as_bonus)
    {
        GameObject go_locators = null;
        ArrayList a_locators = new ArrayList();
        GameObject go_temp = null;
        int i_locatorCount;
        int i_locatorIdx;

        if(as_bonus == "Rainbow")
        {
            go_locators = GameObject.Find("Locators");
            // Only direct children of Locators are checked, so locators nested deeper are not
            // candidates.
            foreach(Transform child in go_locators.transform)
            {
                if(child.name == "rainbow")
                    a_locators.Add(child);
            }

            i_locatorCount = a_locators.Count;
            // The integer Range excludes its maximum, so with three rainbow locators the index is
            // 0, 1 or 2.
            i_locatorIdx = UnityEngine.Random.Range(0, i_locatorCount);
            go_temp = (GameObject)Instantiate(go_rainbow);
            go_temp.name = "Rainbow";
            // Assigning parent keeps the world position, which is why local position and rotation
            // are reset next to snap the bonus onto the locator.
            go_temp.transform.parent = (Transform)a_locators[i_locatorIdx];
            go_temp.transform.localPosition = new UnityEngine.Vector3(0,0,0);
            go_temp.transform.localRotation = UnityEngine.Quaternion.identity;
        }

        if(as_bonus == "Clover")
        {
            go_locators = GameObject.Find("Locators");
            foreach(Transform child in go_locators.transform)
            {
                if(child.gameObject.name == "clover")
                    a_locators.Add(child);
            }

            i_locatorCount = a_locators.Count;
            i_locatorIdx = UnityEngine.Random.Range(0, i_locatorCount);
            go_temp = (GameObject)Instantiate(go_clover);
            go_temp.name = "Clover";
            go_temp.transform.parent = (Transform)a_locators[i_locatorIdx];
            go_temp.transform.localPosition = new UnityEngine.Vector3(0,0,0);
            go_temp.transform.localRotation = UnityEngine.Quaternion.identity;
        }
    }
    
    void ShowStone(int ai_idx)
    {
        GameObject go_find = null;
        GameObject go_stone = null;
        Vector3 v3_rot;
        Quaternion rot;
        // The index picks a building name: for example, ai_idx 2 looks up
        // BuildingLocator/corralStone.
        string[] a_buildings = {"stable", "gate", "corral", "granary", "blacksmith"};

        go_stone = (GameObject)Instantiate(Resources.Load("Buildings/Stone"));
        go_find = GameObject.Find("BuildingLocator/" + a_buildings[ai_idx] + "Stone");
        go_stone.transform.parent = go_find.transform;
        go_stone.transform.localPosition = new UnityEngine.Vector3(0,0,0);
        // The integer Range gives a whole-degree yaw from 0 to 179.
        v3_rot = new UnityEngine.Vector3(0, UnityEngine.Random.Range(0, 180), 0);
        rot = go_stone.transform.localRotation;
        rot.eulerAngles = v3_rot;
        go_stone.transform.localRotation = rot;
    }

    void Main ()
    {
    }
}
