/*
 * A UI element that shows a single texture taken from the atlas, with Draw only turning its
 * renderer on. Once the atlas is built, destroyTextures unloads the source texture asset as well
 * as dropping the reference to it.
 */
using UnityEngine;
using System;

[Serializable]
public class UIAutoBox : UIAutoBase 
{
	private String ui_texture;
	public Texture2D texture;
	public override Texture2D[] getTextures()
	{
		if (texture == null) 
		{
			Debug.Log(ui_name + " | Texture is not assigned. This object shall be deactivated.");
			return null;
		}
		ui_texture = texture.name;
		return new Texture2D[]{texture};
	}
	public override String getCurrentTexture()
	{
		return ui_texture;
	}
	public override void Calcule()
	{
		if (relative != null) Calcule_Relative();
		else Calcule_Absolute();
	}
	public override void destroyTextures()
	{
		// Resources.UnloadAsset frees the texture's memory, since the element is drawn from the
		// atlas after the first Calcule.
		Resources.UnloadAsset(texture);
		texture = null;
	}
	public void Draw()
	{
		if (u_linker.ui_object != null)
		{
			u_linker.ui_object.renderer.enabled = true;
		}
	}
}
