/*
 * Lays out textured UI elements whose images come from a shared atlas. Subclasses supply the
 * textures and the name of the one currently shown. Calcule chooses a layout from the element's
 * relative parent, or from the screen when there is none. Each layout creates the scene object on
 * first use, points it at the current texture in the atlas, works out the size and the
 * pivot-adjusted position in screen units, and passes the rectangle and rotation on through
 * u_linker. Translate changes only the position and reuses the size already stored in GRECT.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class UIAutoBase : UIBase
{
	public abstract Texture2D[] getTextures();
	public abstract String getCurrentTexture();
	public abstract void destroyTextures();
	/// <summary>
	/// Link to the scene object that draws this element; its ui_object stays null until the first
	/// Calcule creates it.
	/// </summary>
	public UIController.UIObject u_linker = new UIController.UIObject();
	public override void Calcule()
	{
		if (relative != null) Calcule_Relative();
		else Calcule_Absolute();
	}
	/// <summary>
	/// Positions the element against relative.GRECT, so the parent's layout must be computed before
	/// this one.
	/// </summary>
	protected void Calcule_Relative()
	{
		// On the first run the object is created and the subclass drops its texture references,
		// since from then on the element is drawn from the atlas by name.
		if (u_linker.ui_object == null)
		{
			u_linker.Create(ui_name);
			destroyTextures();
		}
		// If the current texture cannot be found in an atlas, the object is hidden and the layout
		// is skipped.
		if (u_linker.UpdateAtlas(getCurrentTexture())) { u_linker.ui_object.SetActive(true); }
		else { u_linker.ui_object.SetActive(false); return; }
		Rect screen_factor;
		CalculeScaleMode(out screen_factor);
		// A zero size is filled in once with the texture's original pixel size: an atlas rect
		// 0.125 wide in a 2048 atlas with inverse scale 1 gives 256. The value is stored in Size,
		// so later runs keep it.
		if (Size.x == 0 && u_linker.ui_object.renderer.sharedMaterial.mainTexture != null) Size.x = (u_linker.ui_atlasrect.width * u_linker.ui_object.renderer.sharedMaterial.mainTexture.width) * u_linker.ui_inversescale;
		if (Size.y == 0 && u_linker.ui_object.renderer.sharedMaterial.mainTexture != null) Size.y = (u_linker.ui_atlasrect.height * u_linker.ui_object.renderer.sharedMaterial.mainTexture.height) * u_linker.ui_inversescale;
		// Rounded up to whole units so a scaled element never comes out narrower than its scaled
		// size.
		GRECT.width = Mathf.CeilToInt(Size.x * screen_factor.width);
		GRECT.height = Mathf.CeilToInt(Size.y * screen_factor.height);
		switch (this.pivotmode)
		{
			case PivotMode.Center:
				{
					// Centres on the parent's midpoint: parent x 100 and width 200, Position.x 10
					// at factor 1, and width 50 give 100 + 100 + 10 - 25 = 185.
					GRECT.x = (this.relative.GRECT.x + this.relative.GRECT.width / 2.0f) + this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = (this.relative.GRECT.y + this.relative.GRECT.height / 2.0f) + this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
			case PivotMode.Upper_Left:
				{
					GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x;
					// Upper pivots start at the parent's yMax, while bottom pivots subtract the
					// element's own height from the parent's y.
					GRECT.y = this.relative.GRECT.yMax + this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Upper_Right:
				{
					GRECT.x = this.relative.GRECT.xMax + this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.relative.GRECT.yMax + this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Upper:
				{
					GRECT.x = (this.relative.GRECT.x + this.relative.GRECT.width / 2.0f) + this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.relative.GRECT.yMax + this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Botton:
				{
					GRECT.x = (this.relative.GRECT.x + this.relative.GRECT.width / 2.0f) + this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Botton_Left:
				{
					GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x;
					GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Botton_Right:
				{
					GRECT.x = this.relative.GRECT.xMax + this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Left:
				{
					// Left subtracts the element's width from the parent's x and Right starts at
					// the parent's xMax, which puts the element beside the parent rather than
					// inside it.
					GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = (this.relative.GRECT.y + this.relative.GRECT.height / 2.0f) + this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
			case PivotMode.Right:
				{
					GRECT.x = this.relative.GRECT.xMax + this.Position.x * screen_factor.x;
					GRECT.y = (this.relative.GRECT.y + this.relative.GRECT.height / 2.0f) + this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
		}
		u_linker.UpdateRect(GRECT, layer);
		u_linker.UpdateTransform(GRECT, Rotation, layer);
	}
	/// <summary>
	/// Same steps as the relative layout, but Position is scaled straight into screen coordinates
	/// with no parent offset.
	/// </summary>
	protected void Calcule_Absolute()
	{
		if (u_linker.ui_object == null)
		{
			u_linker.Create(ui_name);
			destroyTextures();
		}
		if (u_linker.UpdateAtlas(getCurrentTexture())) { u_linker.ui_object.SetActive(true); }
		else { u_linker.ui_object.SetActive(false); return; }
		Rect screen_factor;
		CalculeScaleMode(out screen_factor);
		if (Size.x == 0 && u_linker.ui_object.renderer.sharedMaterial.mainTexture != null) Size.x = (u_linker.ui_atlasrect.width * u_linker.ui_object.renderer.sharedMaterial.mainTexture.width) * u_linker.ui_inversescale;
		if (Size.y == 0 && u_linker.ui_object.renderer.sharedMaterial.mainTexture != null) Size.y = (u_linker.ui_atlasrect.height * u_linker.ui_object.renderer.sharedMaterial.mainTexture.height) * u_linker.ui_inversescale;
		GRECT.width = Mathf.CeilToInt(Size.x * screen_factor.width);
		GRECT.height = Mathf.CeilToInt(Size.y * screen_factor.height);
		switch (this.pivotmode)
		{
			case PivotMode.Center:
				{
					// Position (400, 300) at factor 1.5 with width 60 and height 40 gives x = 600
					// - 30 = 570 and y = 450 - 20 = 430.
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
			case PivotMode.Upper_Left:
				{
					GRECT.x = this.Position.x * screen_factor.x;
					GRECT.y = this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Upper_Right:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Upper:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Botton:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Botton_Left:
				{
					GRECT.x = this.Position.x * screen_factor.x;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Botton_Right:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Left:
				{
					// Here Left anchors the left edge at the point and Right anchors the right
					// edge, whereas the relative layout places the element outside its parent.
					GRECT.x = this.Position.x * screen_factor.x;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
			case PivotMode.Right:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
		}
		u_linker.UpdateRect(GRECT, layer);
		u_linker.UpdateTransform(GRECT, Rotation, layer);
	}
	/// <summary>
	/// Uses the absolute formulas even when relative is set, reuses the width and height already
	/// stored in GRECT, and skips the atlas update, so Calcule must have run at least once to size
	/// the element.
	/// </summary>
	public void Translate(Vector2 offset)
	{
		Position = offset;
		Rect screen_factor;
		CalculeScaleMode(out screen_factor);
		switch (this.pivotmode)
		{
			case PivotMode.Center:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
			case PivotMode.Upper_Left:
				{
					GRECT.x = this.Position.x * screen_factor.x;
					GRECT.y = this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Upper_Right:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Upper:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.Position.y * screen_factor.y;
				}
				break;
			case PivotMode.Botton:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width / 2.0f;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Botton_Left:
				{
					GRECT.x = this.Position.x * screen_factor.x;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Botton_Right:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height;
				}
				break;
			case PivotMode.Left:
				{
					GRECT.x = this.Position.x * screen_factor.x;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
			case PivotMode.Right:
				{
					GRECT.x = this.Position.x * screen_factor.x - this.GRECT.width;
					GRECT.y = this.Position.y * screen_factor.y - this.GRECT.height / 2.0f;
				}
				break;
		}
		u_linker.UpdateRect(GRECT, layer);
		u_linker.UpdateTransform(GRECT, Rotation, layer);
	}
}
