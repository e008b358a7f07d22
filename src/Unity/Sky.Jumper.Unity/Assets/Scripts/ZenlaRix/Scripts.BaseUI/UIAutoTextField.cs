/*
 * An editable text field shown through a TextMesh on a linked scene object. Calcule creates that
 * object on first use, hides it when there is no font, no text or a zero character size, otherwise
 * updates the TextMesh and computes GRECT from the pivot, either against the parent's GRECT or
 * from the scaled Position alone, and places the object at GRECT's centre. DrawText decides each
 * frame whether the field is under the pointer, turns typing on or off on a mouse press, and
 * appends or deletes characters in Text. Typed changes reach the TextMesh only when Calcule next
 * runs.
 */
using UnityEngine;

[System.Serializable]
public class UIAutoTextField : UIBase
{
	public UIController.UITextObject u_textLinker = new UIController.UITextObject();
	
	//TextMesh mod
	public string Text;
	public Font font;
	public bool enableNewline;
	
	public int fontSize = 40;
	public float characterSize = 1f;
	
	public UIMouseCursor hoverCursor = new UIMouseCursor();
	
	/// <summary>
	/// Set on a mouse press over the field and cleared on a press elsewhere; while set, keyboard
	/// input edits Text.
	/// </summary>
	private bool typingActive;
	
	protected string previousText;
	protected Font previousFont;
	protected int previousFontSize;
	protected float previousCharacterSize;
	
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
		// Nothing can be rendered, so the object is deactivated and layout is skipped; an empty
		// field therefore has no visible mesh.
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
		u_textLinker.ui_object.GetComponent<TextMesh>().font = font;
		u_textLinker.ui_object.GetComponent<TextMesh>().fontSize = fontSize;
		u_textLinker.ui_object.GetComponent<TextMesh>().characterSize = characterSize;
		u_textLinker.ui_object.GetComponent<MeshRenderer>().material = font.material;
		u_textLinker.ui_object.GetComponent<TextMesh>().text = Text;
		u_textLinker.UpdateResize();
		
		// Size is scaled and rounded up: Size (100,40) with factors 2 and 2 gives a 200 by 80
		// GRECT.
		GRECT.width = Mathf.CeilToInt(Size.x*scale.width);
		GRECT.height = Mathf.CeilToInt(Size.y*scale.height);
		
		// Each pivot picks a point on the parent's GRECT, adds the scaled Position and shifts by
		// this GRECT's size, as in the label's relative layout.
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
		u_textLinker.ui_object.GetComponent<TextMesh>().font = font;
		u_textLinker.ui_object.GetComponent<TextMesh>().fontSize = fontSize;
		u_textLinker.ui_object.GetComponent<TextMesh>().characterSize = characterSize;
		u_textLinker.ui_object.GetComponent<MeshRenderer>().material = font.material;
		u_textLinker.ui_object.GetComponent<TextMesh>().text = Text;
		u_textLinker.UpdateResize();
		
		GRECT.width = Mathf.CeilToInt(Size.x*scale.width);
		GRECT.height = Mathf.CeilToInt(Size.y*scale.height);
		
		// Position, scaled, is the pivot point on the screen; each case shifts GRECT so that point
		// lands on the matching edge or centre. Botton_Right example: Position (300,200), factors
		// 2, size 200 by 80 gives x 400, y 320.
		switch(pivotmode)
		{
		case PivotMode.Center:
			GRECT.x = Position.x*scale.x - GRECT.width/2;
			GRECT.y = Position.y*scale.y - GRECT.height/2;
			break;
		case PivotMode.Upper_Left:
			GRECT.x = Position.x*scale.x;
			GRECT.y = Position.y*scale.y;
			break;
		case PivotMode.Upper_Right:
			GRECT.x = Position.x*scale.x- GRECT.width;
			GRECT.y = Position.y*scale.y;
			break;
		case PivotMode.Upper:
			GRECT.x = Position.x*scale.x - GRECT.width/2;
			GRECT.y = Position.y*scale.y;
			break;
		case PivotMode.Botton:
			GRECT.x = Position.x*scale.x - GRECT.width/2;
			GRECT.y = Position.y*scale.y - GRECT.height;
			break;
		case PivotMode.Botton_Left:
			GRECT.x = Position.x*scale.x;
			GRECT.y = Position.y*scale.y - GRECT.height;
			break;
		case PivotMode.Botton_Right:
			GRECT.x = Position.x*scale.x- GRECT.width;
			GRECT.y = Position.y*scale.y - GRECT.height;
			break;
		case PivotMode.Left:
			GRECT.x = Position.x*scale.x;
			GRECT.y = Position.y*scale.y - GRECT.height/2;
			break;
		case PivotMode.Right:
			GRECT.x = Position.x*scale.x- GRECT.width;
			GRECT.y = Position.y*scale.y - GRECT.height/2;
			break;
		}
		// The object is placed at the middle of GRECT whatever the pivot.
		u_textLinker.UpdateTransform(GRECT.center, Rotation, layer);
	}
	
	//draw and check input
	public void DrawText ()
	{
		// An empty Text leaves the mesh hidden, so the field falls back to the touch hit test
		// against GRECT.
		if (string.IsNullOrEmpty(Text)) {
			PerformHitTest();
		} else {
			// With text shown, the mouse ray from the UI camera is tested against the rendered
			// text's bounds.
			Bounds bounds = u_textLinker.ui_object.renderer.bounds;
			Ray ray = UIController.UICamera.ScreenPointToRay(Input.mousePosition);
			touch_active = bounds.IntersectRay(ray);
		}
		
		// A press decides focus: inside the field it starts typing, anywhere else it stops.
		if (Input.GetMouseButtonDown(0)) {
			if (touch_active) {
				typingActive = true;
				UnityEngine.Debug.Log("TextField activated");
			} else {
				typingActive = false;
				UnityEngine.Debug.Log("TextField deactivated");
			}
		}
		
		if (typingActive) {
			// inputString holds the characters typed this frame. Example: Text "ab" and input "c",
			// backspace, backspace gives "abc", then "ab", then "a".
			foreach (char c in Input.inputString) {
				
				if (c == "\b"[0]) {
					if (Text.Length > 0) {
						Text = Text.Substring(0, Text.Length - 1);
					}
				} else if (c == "\n"[0] || c == "\r"[0]) {
					// Enter or return adds a newline only when enableNewline is set; otherwise it
					// is dropped.
					if (enableNewline) Text += "\n";
				} else {
					Text += c;
				}
			}
		}
	
		if (u_textLinker.ui_object)
		{
			//draw text
			u_textLinker.ui_object.renderer.enabled = true;
		}
	}
}
