/*
 * Turns off optional camera effects on low quality levels: bloom at level 0, sun shafts below
 * level 3. DisableSunShaft lets other code switch sun shafts off later, and either slot may be
 * left empty.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class cameraQuality : MonoBehaviour {
	public MonoBehaviour sc_bloomEffect;
	public MonoBehaviour sc_sunShaft;
	
	public virtual void Start() {
		if ((QualitySettings.GetQualityLevel()) == 0) {
			if ((sc_bloomEffect) != (null)) {
				sc_bloomEffect.enabled = false;
			}
		}
		if ((QualitySettings.GetQualityLevel()) < 3) {
			if ((sc_sunShaft) != (null)) {
				sc_sunShaft.enabled = false;
			}
		}
	}
	
	public virtual void DisableSunShaft() {
		if ((sc_sunShaft) != (null)) {
			sc_sunShaft.enabled = false;
		}
	}
}
