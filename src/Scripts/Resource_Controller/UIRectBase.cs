/*
 * Lays out a rectangle with no texture: it sizes GRECT from PixelSize scaled by the screen factor
 * and places it by pivot, either against a relative parent's GRECT or in screen coordinates. It
 * only writes GRECT and never creates, updates or shows a scene object.
 */
using UnityEngine;
using System;

[Serializable]
public class UIRectBase : UIBase
{
	public Vector2 PixelSize;
	protected void Calcule_Relative()
	{
		// GRECT keeps its previous values unless both sides of PixelSize are positive.
		if (PixelSize.x > 0 && PixelSize.y > 0)
		{
			Rect screen_factor;
			CalculeScaleMode(out screen_factor);
			// Width and height are rounded up, but the pivot offsets below use the unrounded
			// PixelSize times the factor, so the two can differ by less than one unit.
			GRECT.width = Mathf.CeilToInt(PixelSize.x * screen_factor.width);
			GRECT.height = Mathf.CeilToInt(PixelSize.y * screen_factor.height);
			switch (this.pivotmode)
			{
				case PivotMode.Center:
					{
						// Centre here is taken from the parent's x and y, not from the parent's
						// midpoint as in UIAutoBase.
						GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x - PixelSize.x / 2.0f * screen_factor.width;
						GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - PixelSize.y / 2.0f * screen_factor.height;
					}
					break;
				case PivotMode.Upper_Left:
					{
						GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x;
						// Upper pivots start at the parent's yMax, while bottom pivots subtract
						// the scaled height from the parent's y.
						GRECT.y = this.relative.GRECT.yMax + this.Position.y * screen_factor.y;
					}
					break;
				case PivotMode.Upper_Right:
					{
						GRECT.x = this.relative.GRECT.xMax + this.Position.x * screen_factor.x - PixelSize.x * screen_factor.width;
						GRECT.y = this.relative.GRECT.yMax + this.Position.y * screen_factor.y;
					}
					break;
				case PivotMode.Upper:
					{
						GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x - PixelSize.x / 2.0f * screen_factor.width;
						GRECT.y = this.relative.GRECT.yMax + this.Position.y * screen_factor.y;
					}
					break;
				case PivotMode.Botton:
					{
						GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x - PixelSize.x / 2.0f * screen_factor.width;
						GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - PixelSize.y * screen_factor.height;
					}
					break;
				case PivotMode.Botton_Left:
					{
						GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x;
						GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - PixelSize.y * screen_factor.height;
					}
					break;
				case PivotMode.Botton_Right:
					{
						GRECT.x = this.relative.GRECT.xMax + this.Position.x * screen_factor.x - PixelSize.x * screen_factor.width;
						GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - PixelSize.y * screen_factor.height;
					}
					break;
				case PivotMode.Left:
					{
						// Left starts at the parent's x and Right ends at its xMax, which keeps
						// the rectangle inside the parent's horizontal span when Position.x is 0.
						GRECT.x = this.relative.GRECT.x + this.Position.x * screen_factor.x;
						GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - PixelSize.y / 2.0f * screen_factor.height;
					}
					break;
				case PivotMode.Right:
					{
						GRECT.x = this.relative.GRECT.xMax + this.Position.x * screen_factor.x - PixelSize.x * screen_factor.width;
						GRECT.y = this.relative.GRECT.y + this.Position.y * screen_factor.y - PixelSize.y / 2.0f * screen_factor.height;
					}
					break;
			}
		}
	}
	/// <summary>
	/// Position is scaled straight into screen coordinates with no parent offset.
	/// </summary>
	protected void Calcule_Absolute()
	{
		if (PixelSize.x > 0 && PixelSize.y > 0)
		{
			Rect screen_factor;
			CalculeScaleMode(out screen_factor);
			GRECT.width = Mathf.CeilToInt(PixelSize.x * screen_factor.width);
			GRECT.height = Mathf.CeilToInt(PixelSize.y * screen_factor.height);
			switch (this.pivotmode)
			{
				case PivotMode.Center:
					{
						GRECT.x = this.Position.x * screen_factor.x - PixelSize.x / 2.0f * screen_factor.width;
						GRECT.y = this.Position.y * screen_factor.y - PixelSize.y / 2.0f * screen_factor.height;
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
						GRECT.x = this.Position.x * screen_factor.x - PixelSize.x * screen_factor.width;
						GRECT.y = this.Position.y * screen_factor.y;
					}
					break;
				case PivotMode.Upper:
					{
						GRECT.x = this.Position.x * screen_factor.x - PixelSize.x / 2.0f * screen_factor.width;
						GRECT.y = this.Position.y * screen_factor.y;
					}
					break;
				case PivotMode.Botton:
					{
						GRECT.x = this.Position.x * screen_factor.x - PixelSize.x / 2.0f * screen_factor.width;
						GRECT.y = this.Position.y * screen_factor.y - PixelSize.y * screen_factor.height;
					}
					break;
				case PivotMode.Botton_Left:
					{
						GRECT.x = this.Position.x * screen_factor.x;
						GRECT.y = this.Position.y * screen_factor.y - PixelSize.y * screen_factor.height;
					}
					break;
				case PivotMode.Botton_Right:
					{
						// PixelSize (100, 40) and Position (800, 600), all factors 1.25: width
						// 125, height 50, x = 1000 - 125 = 875, y = 750 - 50 = 700.
						GRECT.x = this.Position.x * screen_factor.x - PixelSize.x * screen_factor.width;
						GRECT.y = this.Position.y * screen_factor.y - PixelSize.y * screen_factor.height;
					}
					break;
				case PivotMode.Left:
					{
						GRECT.x = this.Position.x * screen_factor.x;
						GRECT.y = this.Position.y * screen_factor.y - PixelSize.y / 2.0f * screen_factor.height;
					}
					break;
				case PivotMode.Right:
					{
						GRECT.x = this.Position.x * screen_factor.x - PixelSize.x * screen_factor.width;
						GRECT.y = this.Position.y * screen_factor.y - PixelSize.y / 2.0f * screen_factor.height;
					}
					break;
			}
		}
	}
}
