using UnityEngine;

/// <summary>
/// Paired minimum and maximum bounds for zoom and the X/Y offsets.
/// </summary>
[System.Serializable]
public class MovingIntroPic //сам объект с подлежащееся настройке зумом 
{
	public float f_minZoom;
	public float f_maxZoom;
	
	public float f_minOffsetX; //х - горизонталь поля точек
	public float f_maxOffsetX;
	
	public float f_minOffsetY; //у - вертикаль поля точек
	public float f_maxOffsetY;
}
