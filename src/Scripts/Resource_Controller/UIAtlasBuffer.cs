/*
 * Builds texture atlases for the UI and keeps every built atlas in one lazily created scene
 * component, so UI elements can look up which atlas holds a texture by its name. Each AtlasBuffer
 * packs its textures into one compressed atlas when it is constructed, records each texture's
 * rectangle in the atlas under the texture's name, wraps the atlas in a material and adds itself
 * to the shared list. GetBuffer then scans that list in the order the atlases were built.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIAtlasBuffer : MonoBehaviour
{
	/// <summary>
	/// The first access creates a GameObject under UIController.UIRoot and attaches this component
	/// to it, so UIController.UIRoot must exist by then.
	/// </summary>
	public static UIAtlasBuffer Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject atlasBuffer = new GameObject("UI_AtlasBuffer");
				atlasBuffer.transform.parent = UIController.UIRoot.transform;
				atlasBuffer.AddComponent(typeof(UIAtlasBuffer));
				instance = atlasBuffer.GetComponent<UIAtlasBuffer>();
			}
			return instance;
		}
	}
	private static UIAtlasBuffer instance;

	public List<TextureBuffer> buffers = new List<TextureBuffer>();

	/// <summary>
	/// Returns the first buffer in the list that reports the name, or null if none does.
	/// </summary>
	public TextureBuffer GetBuffer(string ui_name)
	{
		foreach (var buffer in buffers)
		{
			if (buffer.checkHasTexture(ui_name)) return buffer;
		}
		return null;
	}
}

[Serializable]
public abstract class TextureBuffer
{
	public virtual Material getSharedMaterial() { return null; }
	public virtual bool checkHasTexture(string ui_name) { return false; }
}

[Serializable]
public class AtlasBuffer : TextureBuffer
{
	public float inverse_scale;
	public Dictionary<string, Rect> referencedTextures = new Dictionary<string, Rect>();
	public Material atlasMaterial;
	public AtlasBuffer(List<Texture2D> textures)
	{
		Texture2D _atlas = new Texture2D(1, 1);
		// Removes repeated references to the same texture from the caller's own list, because
		// PackTextures returns its rectangles in input order and textures[i] must stay paired with
		// rect_atlas[i].
		for (int i = 0; i < textures.Count; i++)
		{
			for (int j = textures.Count - 1; j > i; j--)
				if (textures[i] == textures[j]) textures.RemoveAt(j);
		}
		// Padding is 2 pixels and the atlas is capped at 2048; the returned rectangles are
		// fractions of the atlas size, not pixels.
		Rect[] rect_atlas = _atlas.PackTextures(textures.ToArray(), 2, 2048);
		_atlas.Compress(true);
		_atlas.name = "UIAtlasBuffer";
		// Dictionary.Add throws if two different textures share a name.
		for (int i = 0; i < rect_atlas.Length; i++) { referencedTextures.Add(textures[i].name, rect_atlas[i]); }
		atlasMaterial = new Material(Resources.Load("UIFastGUI") as Shader);
		atlasMaterial.mainTexture = _atlas;
		// Ratio of original to packed pixel width, taken from the first texture only: 256 px
		// packed at width 0.125 in a 2048 atlas gives 256/256 = 1, and at 0.0625 it gives 2.
		inverse_scale = textures[0].width / (rect_atlas[0].width * _atlas.width);
		UIAtlasBuffer.Instance.buffers.Add(this);
	}
	public Rect? getRect(string ui_name)
	{
		if (referencedTextures.ContainsKey(ui_name)) return referencedTextures[ui_name];
		return null;
	}
	public override Material getSharedMaterial()
	{
		return atlasMaterial;
	}
	public override bool checkHasTexture(string ui_name)
	{
		return ui_name != null && referencedTextures.ContainsKey(ui_name);
	}
}
