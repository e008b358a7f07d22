/*
 * A four-state button whose texture follows a state chosen each frame. getTextures gathers
 * whichever state textures exist, generating a tinted Selected texture from Normal when asked, and
 * getCurrentTexture names the current state's texture, falling back to Normal. Draw runs Calcule
 * and then derives the state from the touch and hover tests.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;

[System.Serializable]
public class UIAutoStatedButton : UIAutoBase
{
  public ButtonState state;
  public Texture2D Normal;
  public Texture2D Selected;
  public Texture2D Active;
  public Texture2D Disabled;
 
  public AutoTint AutoSelectedTinting;
  public AutoTint AutoActiveTinting;
  public AutoTint AutoDisabledTinting;
  
  /// <summary>
  /// The declaration order matters: getCurrentTexture indexes an array by (int)state, so
  /// Normal..Disabled must stay 0..3.
  /// </summary>
  public enum ButtonState{ Normal, Selected, Active, Disabled }
  
  [System.Serializable] public class AutoTint
  {
    public bool enabled;
    public Color tintColor = new Color(0.5f,0.5f,0.5f,0.5f);
  }
  
  public override Texture2D[] getTextures ()
  {
    // Only textures that exist are added, so positions in the returned array need not match
    // ButtonState values.
    List<Texture2D> texList = new List<Texture2D>(4);
    
    if(Normal != null)
		texList.Add(Normal);
	else //Fatal lack of texture
		UnityEngine.Debug.Log(ui_name+" | Lacking texture for Normal state. This object shall be deactivated.");
    
	if(Selected != null)
		texList.Add(Selected);
	else if(AutoSelectedTinting.enabled) { //Auto generating texture
		// The tinted result is stored in Selected, so later calls take the first branch and reuse
		// it.
		Selected = autoTint(AutoSelectedTinting);
		if(Selected != null) texList.Add(Selected);
	}	else //No need to fail, but better than nothing
		UnityEngine.Debug.Log(ui_name+" | Lacking texture for Selected state. Normal state's texture (if set) shall be used for this state.");
                
	if(Active!=null)
		texList.Add(Active);
	else
		UnityEngine.Debug.Log(ui_name+" | Lacking texture for Active state. Normal state's texture (if set) shall be used for this state.");
                
	if(Disabled!=null)
		texList.Add(Disabled);
	else
		UnityEngine.Debug.Log(ui_name+" | Lacking texture for Disabled state. Normal state's texture (if set) shall be used for this state.");
                
	return texList.ToArray();
  }
  
  public override void destroyTextures() { }
  
  public override string getCurrentTexture()
  {
    // Array order mirrors ButtonState, so the cast picks the texture of the current state.
    Texture2D[] byState = { Normal, Selected, Active, Disabled };
    if (byState[(int)state] != null) return byState[(int)state].name;
    return Normal != null ? Normal.name : null;
  }
  
  public bool Draw ()
  {
    Calcule();
   
    if (u_linker.ui_object) {
      u_linker.ui_object.renderer.enabled = true;
    }
    
    //draw button and its next state
    if (state != ButtonState.Disabled)
    {
      // The state is rebuilt each frame: Normal, raised to Selected on hover, then to Active on a
      // new touch, which wins over hover.
      state = ButtonState.Normal;
      PerformHitTest();
      if (PerformHoverTest()) state = ButtonState.Selected;
      if (touch_active ) state = ButtonState.Active;
    
      return touch_active;
    } else {
	  return false;
	}
  }
  
  private Texture2D autoTint(AutoTint autoTint)
  {
	if(Normal == null) {
		UnityEngine.Debug.Log(ui_name+" | Normal texture not set. Auto Tinting won't be performed. This object shall be deactivated.");
		return null;
	}
                
	Texture2D newTex = new Texture2D(Normal.width, Normal.height);
	Color[] pixels = Normal.GetPixels();
	for(int i=0; i<pixels.Length; i++) {
		// Multiplication is per channel; a white pixel (1,1,1,1) times the default tint becomes
		// (0.5,0.5,0.5,0.5).
		pixels[i] *= autoTint.tintColor;
	}
	newTex.SetPixels(pixels);
	
	return newTex;
  }
}
