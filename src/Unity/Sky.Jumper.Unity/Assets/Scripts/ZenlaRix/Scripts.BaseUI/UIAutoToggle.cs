/*
 * A two-texture toggle bound to a caller's bool. getTextures requires both On and Off, returning
 * null if either is missing, and caches their names; Draw flips the caller's bool on a new touch
 * inside GRECT and records it in laststate, so getCurrentTexture reports the texture name matching
 * the last state drawn.
 */
using UnityEngine;

[System.Serializable]
public class UIAutoToggle : UIAutoBase
{
  public Texture2D On;
  public Texture2D Off;
  /// <summary>
  /// Mirrors the caller's bool as of the last Draw; getCurrentTexture reads it.
  /// </summary>
  private bool laststate;
  
  private string ui_tex_on;
  private string ui_tex_off;
  
  public override Texture2D[] getTextures ()
  {
    bool success = true;
    
    if(On == null) {
		success = false;
		UnityEngine.Debug.Log(ui_name+" | Texture 'On' is unassigned. This object shall be deactivated.");
	}
    
    if(Off == null) {
		success = false;
		UnityEngine.Debug.Log(ui_name+" | Texture 'Off' is unassigned. This object shall be deactivated.");
	}
    
    if(success) {
		ui_tex_on = On.name;
		ui_tex_off = Off.name;
		return new Texture2D[] { On, Off };
	} else {
		return null;
	}
  }
  
  public override string getCurrentTexture ()
  {	
	if(laststate)
		return ui_tex_on;
	else
		return ui_tex_off;
  }
  
  public override void destroyTextures ()
  {
	On = null;
	Off = null;
  }
  
  public bool Draw (ref bool state)
  {	
    PerformHitTest();
   
    if (u_linker.ui_object) {
      u_linker.ui_object.renderer.enabled = true;
    }
    
    // Only a new touch inside GRECT flips the state, and Calcule reruns only after a flip.
    if (touch_active) {
      state = !state;
      laststate = state;
      Calcule();
    } laststate = state;
    
    return touch_active;
  }
}
