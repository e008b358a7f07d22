/*
 * A clickable UI element with a single texture taken from the atlas. Draw runs the hit test and
 * reports a touch only while buttonEnabled is true, and DrawTriggering shows the element and
 * returns GetTriggering without running a new hit test.
 */
using UnityEngine;
using System;

[Serializable]
public class UIAutoButton : UIAutoBase
{
	public Texture2D texture;
	private String ui_texture;
	public bool buttonEnabled = true;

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
	public override void destroyTextures()
	{
		texture = null;
	}
	public bool Draw()
	{
		// The hit test runs even while the button is disabled, so the touch state keeps updating;
		// only the returned result is masked.
		PerformHitTest();
		if (u_linker.ui_object != null)
		{
			u_linker.ui_object.renderer.enabled = true;
		}
		return (touch_active && buttonEnabled);
	}
	public bool DrawTriggering()
	{
		if (u_linker.ui_object != null)
		{
			u_linker.ui_object.renderer.enabled = true;
		}
		return GetTriggering();
	}
}
