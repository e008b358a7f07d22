/*
 * A UI element that shows one texture from an array, chosen by an index that wraps around.
 * getTextures rejects the whole array if any slot is empty and otherwise records the names that
 * getCurrentTexture looks up. Add, Sub and Set move the index and then call Calcule to lay the
 * element out again.
 */
using UnityEngine;
using System;

[Serializable]
public class UIAutoArrayBox : UIAutoBase
{
	public int Current { get { return current; } }
	private int current = 0;

	public Texture2D[] textures;
	private String[] ui_textures;

	public int Length { get { return ui_textures.Length; } }
	public override Texture2D[] getTextures()
	{
		int count = 0;
		foreach (var texture in textures)
		{
			if (texture == null) count++;
		}
		if (count > 0)
		{
			Debug.Log(ui_name + " | There is " + count + " textures unassigned. This object shall be deactivated.");
			return null;
		}
		// ui_textures is filled only here, so Length, Add, Sub and Set depend on this call having
		// succeeded.
		ui_textures = new String[textures.Length];
		for (int i = 0; i < textures.Length; i++) ui_textures[i] = textures[i].name;
		return textures;
	}
	public override String getCurrentTexture()
	{
		return ui_textures != null ? ui_textures[current] : null;
	}
	public override void destroyTextures()
	{
		textures = null;
	}
	public void Draw()
	{
		if (u_linker.ui_object != null)
		{
			u_linker.ui_object.renderer.enabled = true;
		}
	}
	public void Add(int adds)
	{
		// Wraps forward: with 4 textures, index 3 plus 2 gives 5, which becomes 1.
		current += adds;
		while (current >= ui_textures.Length) current -= ui_textures.Length;
		Calcule();
	}
	public void Sub(int subs)
	{
		current -= subs;
		while (current < 0) current += ui_textures.Length;
		Calcule();
	}
	public void Set(int setup)
	{
		// An index outside the array leaves current as it was, but the layout is still
		// recalculated.
		if (setup >= 0 && setup < ui_textures.Length) current = setup;
		Calcule();
	}
}
