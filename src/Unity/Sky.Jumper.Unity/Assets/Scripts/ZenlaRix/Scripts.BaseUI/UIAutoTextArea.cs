/*
 * A GUI text area placed by the inherited layout. Calcule computes the scale, lets the relative or
 * absolute layout set GRECT, then configures GS: alignment from the pivot, font, colour and a font
 * size scaled by the screen. DrawText draws the given string into GRECT with GS, so Calcule must
 * run first.
 */
using UnityEngine;

[System.Serializable]
public class UIAutoTextArea : UIRectBase
{
	public Font font;
	public int size;
	public Color color = new Color(255, 255, 255, 255);
	
	[HideInInspector]
	public GUIStyle GS;
	
	public override void Calcule ()
	{
		Rect scale;
		CalculeScaleMode(out scale);
		
		if (relative != null)
		{
			Calcule_Relative();
		} else Calcule_Absolute();
		
		switch(pivotmode)
		{
		case PivotMode.Center:
			GS.alignment = TextAnchor.MiddleCenter;
			break;
		case PivotMode.Upper_Left:
			GS.alignment = TextAnchor.UpperLeft;
			break;
		case PivotMode.Upper_Right:
			GS.alignment = TextAnchor.UpperRight;
			break;
		case PivotMode.Upper:
			GS.alignment = TextAnchor.UpperCenter;
			break;
		case PivotMode.Botton:
			GS.alignment = TextAnchor.LowerCenter;
			break;
		case PivotMode.Botton_Left:
			GS.alignment = TextAnchor.LowerLeft;
			break;
		case PivotMode.Botton_Right:
			GS.alignment = TextAnchor.LowerRight;
			break;
		case PivotMode.Left:
			GS.alignment = TextAnchor.MiddleLeft;
			break;
		case PivotMode.Right:
			GS.alignment = TextAnchor.MiddleRight;
			break;
		}
		
		GS.font = font;
		GS.normal.textColor = color;
		// The size follows the vertical scale factor and is truncated: size 20 with factor 1.5
		// gives 30.
		GS.fontSize = (int)(size*scale.height);
	}

	public void DrawText (string text)
	{
		// GUI.TextArea works only during an OnGUI pass.
		GUI.TextArea(GRECT, text, GS);
	}
}
