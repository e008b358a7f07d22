/*
 * Base for the UI elements: holds the layout settings, the computed screen rectangle GRECT, touch
 * state and a list of tweens. CalculeScaleMode turns the static design resolution (bwidth by
 * bheight) into the scale factors that subclasses' Calcule overrides use to place GRECT. The hit,
 * hover and touch tests then compare pointer positions, with Y flipped to grow downward, against
 * GRECT. Touch tests write touch_active, touch_position and touch_fingerid, which later calls
 * read, so GetTouchActive can keep following the finger that first hit the element.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UIBase
{
  public enum Layer
  { layer_1, layer_2, layer_3, layer_4, layer_5, layer_6, layer_7, layer_8, layer_9, layer_10 }
  
  public enum ScaleMode
  { ScaleToFit, Quadratic }
  
  public enum PivotMode
  { Center, Upper, Upper_Left, Upper_Right, Left, Right, Botton, Botton_Right, Botton_Left }
  
  public ScaleMode scalemode;
  public PivotMode pivotmode;
  public Layer layer;
  
  [HideInInspector]
  public UIBase relative;
  public Vector2 Position;
  public Vector3 Rotation = Vector3.zero;
  public Vector2 Size;
  [HideInInspector]
  public Rect GRECT;
  [HideInInspector]
  public bool touch_active;
  [HideInInspector]
  public Vector2 touch_position;
  /// <summary>
  /// -1 means no finger is being tracked.
  /// </summary>
  [HideInInspector]
  public int touch_fingerid = -1;
  [HideInInspector]
  public string ui_name;
 
  
  
  [HideInInspector]
  public List<Tween> tweens = new List<Tween>();
  
  /// <summary>
  /// Design width shared by every element; the setter ignores values below 1, which keeps the scale
  /// divisions from dividing by zero.
  /// </summary>
  protected static int _bwidth = 1;
  public static int bwidth 
  {
    get { return _bwidth; }
    set { if(value >= 1) {_bwidth = value;} }
  }
  
  protected static int _bheight = 1;
  
  public static int bheight 
  {
    get { return _bheight; }
    set { if(value >= 1) {_bheight = value;} }
  }
 
  public virtual void Calcule (){}
  
  //return the rect area of ui scale (for calculation purpose only)
  public void CalculeScaleMode(out Rect scale)
  {
    //returned rect: x = deltaX, y = deltaY, width = deltaX factor, height = deltaY factor 
    scale = new Rect();
    // ScaleToFit stretches each axis on its own. With a design size of 800 by 480 on a 1920 by 960
    // screen, x and width get 2.4 and y and height get 2; Quadratic on that landscape screen uses
    // the height factor 2 for both width and height, keeping shapes square.
    if (scalemode == ScaleMode.ScaleToFit)
    {
      //calculate GRECT rect (in XY format) using current Screen.W/H or using Screen.H (for square scale) as deltaWidth and deltaHeight
      scale.x = (float)Screen.width / bwidth;
      scale.y = (float)Screen.height / bheight;
      scale.width = (float)Screen.width / bwidth;
      scale.height = (float)Screen.height / bheight;
    }
    else if (Screen.width > Screen.height)
    {
      //obtain precalculated delta from original width
      scale.x = (float)Screen.width / bwidth;
      scale.y = (float)Screen.height / bheight;
      scale.width = (float)Screen.height / bheight;
      scale.height = (float)Screen.height / bheight;
    }
    else
    {
      //obtain precalculated deltas from original height   
      scale.x = (float)Screen.width / bwidth;
      scale.y = (float)Screen.height / bheight;
      scale.width = (float)Screen.width / bwidth;
      scale.height = (float)Screen.width / bwidth;
    }
  }
  
  //For processing touch inputs
  public void PerformHitTest ()
  {
    // Cleared first, so a frame with no touches reports false.
    touch_active = false;
    
    if(Input.touchCount > 0) {
		foreach (Touch touch in Input.touches)
		{
		  if (touch.phase == TouchPhase.Began)
		  {
			//(touch.position.x, Screen.height - touch.position.y) means: Starting from upper left as (0,0)
			if (touch_active = CheckButton(new Vector2(touch.position.x, Screen.height - touch.position.y)) )
			{
			  touch_fingerid = touch.fingerId;
			  break;
			}
		  }
		}
	}
  }
  
   public bool PerformHoverTest ()
  {
    Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
   
    // Uses the mouse, not touches, and strict bounds, so a point on an edge does not count.
    return mousePos.x > GRECT.xMin && mousePos.x < GRECT.xMax && mousePos.y > GRECT.yMin && mousePos.y < GRECT.yMax;
  }
  
  /// <summary>
  /// Unlike PerformHitTest, any touch still in contact counts, not only one that began this frame.
  /// </summary>
  public bool GetTriggering ()
  {
    touch_active = false;
    
    if(Input.touchCount > 0) {
		foreach (Touch touch in Input.touches)
		{
		  if (touch.phase != TouchPhase.Ended  && touch.phase != TouchPhase.Canceled)
		  {
			if (touch_active = CheckButton(new Vector2(touch.position.x, Screen.height - touch.position.y)))
			{
			  touch_fingerid = touch.fingerId;
			  break;
			}
		  }
		}
	}
    
    return touch_active;
  }
  
  //Input on iOS/Android can use 2-time touch
  public bool GetTouchActive ()
  {
    touch_active = false;
    
    // Follows only the remembered finger, so other touches cannot take over while it is down.
    if(Input.touchCount > 0 && touch_fingerid != -1) {
		foreach (Touch touch in Input.touches) {
		  if (touch.fingerId == touch_fingerid && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
			touch_position = new Vector2(touch.position.x, Screen.height - touch.position.y);
			touch_active = true;
			break;
		  }
		}
	}
	// When the tracked finger is gone, tracking resets and any ongoing touch inside GRECT may
	// become the new one.
	if (!touch_active) {
		touch_fingerid = -1;
		GetTriggering();
	}
    
    return touch_active;
  }
  
  //check button Input.mousePosition (or touch position)
  private bool CheckButton (Vector2 touch_position)
  {
    // Stored even on a miss, so touch_position holds the last point tested.
    this.touch_position = touch_position;
    return touch_position.x > GRECT.xMin && touch_position.x < GRECT.xMax && touch_position.y > GRECT.yMin && touch_position.y < GRECT.yMax ;
  }
  
  public void updateTweens ()
  {
	// Walking backward lets finished tweens be removed without skipping the next one.
	for (int i=tweens.Count-1; i>-1; i--)
	{
		tweens[i].Update();
		if (tweens[i].isCompleted) tweens.RemoveAt(i);
	}
  }
}
