/*
 * Colors a timing arrow as another object moves past it along z, then plays a hit or miss effect.
 * On enable it picks three band fractions from a level number parsed from its grandparent's name
 * and turns the Arrow child red. SetStart and SetEnd store the z distances to the start and end
 * markers, and StartColoring polls Coloring every 0.03 seconds. PressKey or Disable then spawns an
 * effect and deactivates the object, which stops the polling.
 */
using UnityEngine;

[System.Serializable]
public class iconTick : MonoBehaviour
{
	private GameObject go_particle;
	private Transform tr_this;
	private Transform tr_pull;
	private Transform tr_start;
	private Transform tr_end;
	
	private float f_startDist;
	private float f_endDist;
	
	private Material m_arrow;
	
	private int i_level;
	private float[] f_distancePercents;

	public virtual void SetKey()
	{
	}
	
	public virtual void PressKey(object as_result)
	{
		switch (as_result as string)
		{
		case "Perfect":
			ShowParticle("Good");
			break;
		case "Good":
			ShowParticle("Good");
			break;
		case "Early":
			ShowParticle("Bad");
			break;
		case "Late":
			ShowParticle("Bad");
			break;
		}
	}
	
	public virtual void Disable()
	{
		ShowParticle("Bad");
	}
	
	public virtual void ShowParticle(string as_result)
	{
		if (as_result == "Good")
			go_particle = (GameObject)Instantiate(Resources.Load("ParticleFX/ArrowGoodFX"));
		
		if (as_result == "Bad")
			go_particle = (GameObject)Instantiate(Resources.Load("ParticleFX/ArrowBadFX"));
		
		go_particle.transform.position = transform.position;
		// The effect is destroyed after 5 seconds; deactivating this object runs OnDisable, which
		// cancels Coloring.
		Destroy(go_particle, 5);
		gameObject.SetActive(false);
	}
	
	public virtual void OnEnable()
	{			
		// Reads the two characters at index 9 and 10 of the grandparent's name, so a name whose
		// tenth and eleventh characters are "03" gives level 3; any level outside 1 to 5 leaves
		// f_distancePercents unchanged.
		i_level = System.Int32.Parse(transform.parent.parent.name.Substring(9, 2));
		switch (i_level)
		{
			case 1:
				// Each set sums to 1 and gives three bands: green, then green-to-yellow, then
				// yellow-to-red.
				f_distancePercents = new float[] {0.5f, 0.3f, 0.2f};
				break;
			case 2:
				f_distancePercents = new float[] {0.4f, 0.3f, 0.3f};
				break;
			case 3:
				f_distancePercents = new float[] {0.3f, 0.3f, 0.4f};
				break;
			case 4:
				f_distancePercents = new float[] {0.25f, 0.3f, 0.45f};
				break;
			case 5:	
				f_distancePercents = new float[] {0.2f, 0.3f, 0.5f};
				break;	
		}
	
		tr_this = transform;
		foreach (Transform child in tr_this)
		{
			if (child.name == "Arrow")
				m_arrow = child.renderer.material;
		}
		
		m_arrow.SetColor("_Color", new Color(1, 0, 0));
	}
	
	public virtual void SetStart(object atr_start)
	{
		tr_start = (Transform) atr_start;
		f_startDist = tr_this.position.z - tr_start.position.z;
	}
	
	public virtual void SetEnd(object atr_end)
	{
		tr_end = (Transform) atr_end;
		f_endDist = tr_end.position.z - tr_this.position.z;
	}
		
	public virtual void StartColoring(Transform atr_pull)
	{
		tr_pull = atr_pull;
		InvokeRepeating("Coloring", 0.03f, 0.03f);
	}
	
	public virtual void Coloring()
	{
		float f_percent = 0;
		
		if (tr_pull.position.z < tr_this.position.z)
		{
			// Before the tick the fraction is 1 at the start marker and 0 at the tick; at level 1
			// a fraction of 0.9 exceeds 0.8 and gives green = 1 - 0.1/0.2 = 0.5, which is orange.
			f_percent = (tr_this.position.z - tr_pull.position.z) / f_startDist;
						
			if (f_percent > f_distancePercents[0] + f_distancePercents[1])
				m_arrow.SetColor("_Color", new Color(1, 1 - ((f_percent - f_distancePercents[0] - f_distancePercents[1]) / f_distancePercents[2]), 0));
			else if (f_percent > f_distancePercents[0])
				m_arrow.SetColor("_Color", new Color((f_percent - f_distancePercents[0]) / f_distancePercents[1], 1, 0));
			else if(f_percent < f_distancePercents[0])
				m_arrow.SetColor("_Color", new Color(0, 1, 0));
		}
		else
		{
			// Past the tick the fraction runs from 0 at the tick to 1 at the end marker, so the
			// color goes back through yellow to red.
			f_percent = 1 - (tr_end.position.z - tr_pull.position.z) / f_endDist;
			if(f_percent < f_distancePercents[0])
				m_arrow.SetColor("_Color", new Color(0, 1, 0));
			else if(f_percent >= f_distancePercents[0] && f_percent < f_distancePercents[0] + f_distancePercents[1])
				m_arrow.SetColor("_Color", new Color((f_percent - f_distancePercents[0]) / f_distancePercents[1], 1, 0));
			else if(f_percent > f_distancePercents[0] + f_distancePercents[1])
				m_arrow.SetColor("_Color", new Color(1, 1 - ((f_percent - (f_distancePercents[0] + f_distancePercents[1])) / f_distancePercents[2]), 0));
		}
			
		// Polling stops once the moving object passes the end marker.
		if(tr_pull.position.z > tr_end.position.z)
			CancelInvoke("Coloring");
	}

	public virtual void OnDisable()
	{
		if(IsInvoking("Coloring"))
			CancelInvoke("Coloring");
	}
}
