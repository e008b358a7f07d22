/*
 * A text label drawn through a TextMesh on a linked scene object. Each Calcule creates that object
 * on first use, hides it when there is no font, no text or a zero character size, otherwise pushes
 * font, size, text and colour into the TextMesh. The relative path computes GRECT from the
 * parent's GRECT and the pivot and places the object at its centre; the absolute path sets the
 * TextMesh anchor from the pivot and places the object at the scaled Position. DrawText then only
 * re-enables the renderer and copies Text in if it changed.
 */
using UnityEngine;

[System.Serializable]
public class UIAutoText : UIBase
{
	public UIController.UITextObject u_textLinker = new UIController.UITextObject();
	
	//TextMesh mod
	public string Text;
	public Font font;
	
	/// <summary>
	/// Cached by Calcule; stays null until a Calcule passes the visibility check, so DrawText skips
	/// its text refresh until then.
	/// </summary>
	[HideInInspector]
	public TextMesh textmesh;
	public int fontSize = 40;
	public float characterSize = 1f;
	public Color color = Color.white;
	
	public override void Calcule ()
	{
		if (relative == null) Calcule_Absolute();
		else Calcule_Relative();
	}
	
	//private function for handling relative calculation
	private void Calcule_Relative ()
	{
		// The linked object is created lazily, on the first Calcule.
		if (!u_textLinker.ui_object) u_textLinker.Create(this.ui_name);
		// Any of these leaves nothing to render, so the object is deactivated and layout is
		// skipped.
		if (font == null || string.IsNullOrEmpty(Text) || characterSize==0)
		{
			u_textLinker.ui_object.SetActive(false);
			return;
		} else {
			u_textLinker.ui_object.SetActive(true);
			u_textLinker.ui_object.GetComponent<MeshRenderer>().enabled = true;
		}
		
		Rect scale;
		CalculeScaleMode(out scale);
		
		//calculate
		textmesh = u_textLinker.ui_object.GetComponent<TextMesh>();
		textmesh.font = font;
		textmesh.fontSize = fontSize;
		textmesh.characterSize = characterSize;
		u_textLinker.ui_object.GetComponent<MeshRenderer>().material = font.material;
		textmesh.text = Text;
		textmesh.color = color;
		u_textLinker.UpdateResize();
		
		// Size is scaled and rounded up; Size (100,40) with factors 2 and 1.5 gives a 200 by 60
		// GRECT.
		GRECT.width = Mathf.CeilToInt(Size.x*scale.width);
		GRECT.height = Mathf.CeilToInt(Size.y*scale.height);
		
		// Each pivot picks a point on the parent's GRECT, adds the scaled Position and shifts by
		// this GRECT's size. Center example: parent x 100, width 200, Position.x 10, scale.x 2,
		// width 50 gives 100 + 100 + 20 - 25 = 195.
		switch(pivotmode)
		{
		case PivotMode.Center:
			GRECT.x = relative.GRECT.x + relative.GRECT.width/2 + Position.x*scale.x - GRECT.width/2;
			GRECT.y = relative.GRECT.y + relative.GRECT.height/2 + Position.y*scale.y - GRECT.height/2;
			break;
		case PivotMode.Upper_Left:
			GRECT.x = relative.GRECT.x + Position.x*scale.x;
			GRECT.y = relative.GRECT.yMax + Position.y*scale.y;
			break;
		case PivotMode.Upper_Right:
			GRECT.x = relative.GRECT.xMax + Position.x*scale.x - GRECT.width;
			GRECT.y = relative.GRECT.yMax + Position.y*scale.y;
			break;
		case PivotMode.Upper:
			GRECT.x = relative.GRECT.x + relative.GRECT.width/2 + Position.x*scale.x - GRECT.width/2;
			GRECT.y = relative.GRECT.yMax + Position.y*scale.y;
			break;
		case PivotMode.Botton:
			GRECT.x = relative.GRECT.x + relative.GRECT.width/2 + Position.x*scale.x - GRECT.width/2;
			GRECT.y = relative.GRECT.y + Position.y*scale.y - GRECT.height;
			break;
		case PivotMode.Botton_Left:
			GRECT.x = relative.GRECT.x + Position.x*scale.x;
			GRECT.y = relative.GRECT.y + Position.y*scale.y - GRECT.height;
			break;
		case PivotMode.Botton_Right:
			GRECT.x = relative.GRECT.xMax + Position.x*scale.x - GRECT.width;
			GRECT.y = relative.GRECT.y + Position.y*scale.y - GRECT.height;
			break;
		case PivotMode.Left:
			GRECT.x = relative.GRECT.x + Position.x*scale.x - GRECT.width;
			GRECT.y = relative.GRECT.y + relative.GRECT.height/2 + Position.y*scale.y - GRECT.height/2;
			break;
		case PivotMode.Right:
			GRECT.x = relative.GRECT.xMax + Position.x*scale.x;
			GRECT.y = relative.GRECT.y + relative.GRECT.height/2 + Position.y*scale.y - GRECT.height/2;
			break;
		}
		// The object is placed at the middle of the computed GRECT whatever the pivot.
		u_textLinker.UpdateTransform(GRECT.center, Rotation, layer);
	}
	
	//private function for handling absolute calculation
	private void Calcule_Absolute ()
	{
		if (!u_textLinker.ui_object) u_textLinker.Create(this.ui_name);
		if (font == null || string.IsNullOrEmpty(Text) || characterSize==0)
		{
			u_textLinker.ui_object.SetActive(false);
			return;
		} else {
			u_textLinker.ui_object.SetActive(true);
			u_textLinker.ui_object.GetComponent<MeshRenderer>().enabled = true;
		}
		
		Rect scale;
		CalculeScaleMode(out scale);
		
		//calculate
		textmesh = u_textLinker.ui_object.GetComponent<TextMesh>();
		textmesh.font = font;
		textmesh.fontSize = fontSize;
		textmesh.characterSize = characterSize;
		u_textLinker.ui_object.GetComponent<MeshRenderer>().material = font.material;
		textmesh.text = Text;
		textmesh.color = color;
		u_textLinker.UpdateResize();
		
		// Here the pivot is applied by the TextMesh anchor rather than by moving GRECT, which this
		// path leaves untouched.
		switch(pivotmode)
		{
		case PivotMode.Center:
			textmesh.anchor = TextAnchor.MiddleCenter;
			break;
		case PivotMode.Upper_Left:
			textmesh.anchor = TextAnchor.UpperLeft;
			break;
		case PivotMode.Upper_Right:
			textmesh.anchor = TextAnchor.UpperRight;
			break;
		case PivotMode.Upper:
			textmesh.anchor = TextAnchor.UpperCenter;
			break;
		case PivotMode.Botton:
			textmesh.anchor = TextAnchor.LowerCenter;
			break;
		case PivotMode.Botton_Left:
			textmesh.anchor = TextAnchor.LowerLeft;
			break;
		case PivotMode.Botton_Right:
			textmesh.anchor = TextAnchor.LowerRight;
			break;
		case PivotMode.Left:
			textmesh.anchor = TextAnchor.MiddleLeft;
			break;
		case PivotMode.Right:
			textmesh.anchor = TextAnchor.MiddleRight;
			break;
		}
		
		// Only the scaled Position is used, so the anchor chosen above decides which point of the
		// text sits there.
		Vector2 realpos = new Vector2(Position.x*scale.x, Position.y*scale.y);
		u_textLinker.UpdateTransform(realpos, Rotation, layer);
	}
	
	public void DrawText ()
	{
		if (u_textLinker.ui_object)
		{
			//draw text (and refresh text if suddenly changed)
			if (textmesh && !textmesh.text.Equals(Text)) textmesh.text = Text;
			u_textLinker.ui_object.renderer.enabled = true;
		}
	}
}
