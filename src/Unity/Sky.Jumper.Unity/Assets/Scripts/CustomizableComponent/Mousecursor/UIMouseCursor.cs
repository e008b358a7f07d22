/*
 * A UI element that tracks the mouse: Calcule copies the pointer into Position before the
 * inherited layout runs, and getTextures hands over its single texture and caches its name for
 * getCurrentTexture.
 */
using UnityEngine;

[System.Serializable]
public class UIMouseCursor : UIAutoBase
{
  public Texture2D texture;
  
  private string ui_texture;
  
  public override Texture2D[] getTextures ()
  {
    if(texture == null) {
		UnityEngine.Debug.Log(ui_name+" | Texture is not assigned. This object shall be deactivated.");
		return null;
	} ui_texture = texture.name;
	
	return new Texture2D[] { texture };
  }
  
  public override string getCurrentTexture () { return ui_texture; }
  
  public override void destroyTextures () { texture = null; }
   
  public override void Calcule ()
  {
    //get mouse position before calculation
    Position.x = Input.mousePosition.x;
    // Input measures Y upward from the bottom, so subtracting it from Screen.height makes Y grow
    // downward like GRECT.
    Position.y = Screen.height - Input.mousePosition.y;    
    
    if (relative != null) Calcule_Relative();
    else Calcule_Absolute();
  }
  
  public void Draw ()
  {  
    if (u_linker.ui_object) {
      u_linker.ui_object.renderer.enabled = true;
    }
  }
}
