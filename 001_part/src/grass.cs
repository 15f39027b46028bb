using UnityEngine;

// the grass of the farm and of the buildings: it waves while it runs, turns to its autumn colour, and fades away for the winter
[System.Serializable]
public class grass : MonoBehaviour
{
	public Color c_summerColor = new Color(0.4f, 0.7f, 0.2f, 1f);
	public Color c_fallColor = new Color(0.7f, 0.5f, 0.2f, 1f);
	public float f_changeTime = 5f;

	private bool b_colorLerp;
	private float f_colorLerp;
	private bool b_fadeOut;
	private float f_alpha = 1f;

	void SetFade(int ai_distance)
	{
		renderer.material.SetFloat("_FadeDistance", ai_distance);
	}

	void SetRun(bool ab_run)
	{
		renderer.material.SetFloat("_Wave", ab_run ? 1f : 0f);
	}

	void StartColorLerp(bool ab_lerp)
	{
		b_colorLerp = ab_lerp;
	}

	void SetColorLerp(float af_value)
	{
		f_colorLerp = af_value;
	}

	void FadeOut(bool ab_fadeOut)
	{
		b_fadeOut = ab_fadeOut;
	}

	void Update()
	{
		if (b_colorLerp) f_colorLerp = Mathf.Min(1f, f_colorLerp + Time.deltaTime / f_changeTime);
		f_alpha = Mathf.Clamp01(f_alpha + (b_fadeOut ? -1f : 1f) * Time.deltaTime / f_changeTime);
		Color c_color = Color.Lerp(c_summerColor, c_fallColor, f_colorLerp);
		c_color.a = f_alpha;
		renderer.material.color = c_color;
		renderer.enabled = f_alpha > 0f;
	}
}
