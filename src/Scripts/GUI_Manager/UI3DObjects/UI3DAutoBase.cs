/*
 * Places an instantiated 3D model on screen using the same pivot layout as flat UI elements. Each
 * calculation first creates the model from Element3D if it is missing, then gets a scale rect from
 * CalculeScaleMode and sets GRECT's x and y from Position and the pivot mode. It then passes that
 * corner and a uniform scale to the linker, which converts pixels to world units. The relative
 * variant anchors to another element's GRECT, the absolute one to the screen origin.
 */
using UnityEngine;

[System.Serializable]
public class UI3DAutoBase : UIBase {
    public GameObject Element3D;
    public float ScaleSize = 1f;

    /// <summary>
    /// Owns the instantiated model; Create leaves ui_object unset when Element3D is empty, and
    /// UpdateObject then does nothing, so the create check runs again on every calculation.
    /// </summary>
    public UIController.UI3DObject u_linker = new UIController.UI3DObject();

    /// <summary>
    /// Anchors to relative.GRECT, so relative must be set. Position is multiplied by sScale, so it
    /// is given in unscaled units. Center example: relative x 100 and width 200, Position.x 10,
    /// sScale.x 2, own width 50 give 100 + 100 + 20 - 25 = 195.
    /// </summary>
    protected void Calcule_Relative() {
        if(!u_linker.ui_object) {
            u_linker.Create(Element3D);
        }

        Rect sScale;
        CalculeScaleMode(out sScale);

        switch(pivotmode) {
            case PivotMode.Center:
                GRECT.x = (relative.GRECT.x + relative.GRECT.width / 2f) + (Position.x * sScale.x) - (GRECT.width / 2f);
                GRECT.y = (relative.GRECT.y + relative.GRECT.height / 2f) + (Position.y * sScale.y) - (GRECT.height / 2f);
                break;
            // Upper cases take y from the relative rect's yMax, while Botton cases take it from
            // the relative rect's y minus this element's height; the default case leaves GRECT's
            // previous x and y in place.
            case PivotMode.Upper_Left:
                GRECT.x = relative.GRECT.x + (Position.x * sScale.x);
                GRECT.y = (relative.GRECT.yMax) + (Position.y * sScale.y);
                break;
            case PivotMode.Upper_Right:
                GRECT.x = (relative.GRECT.xMax) + (Position.x * sScale.x) - GRECT.width;
                GRECT.y = (relative.GRECT.yMax) + (Position.y * sScale.y);
                break;
            case PivotMode.Upper:
                GRECT.x = (relative.GRECT.x + relative.GRECT.width / 2f) + (Position.x * sScale.x) - GRECT.width / 2f;
                GRECT.y = (relative.GRECT.yMax) + (Position.y * sScale.y);
                break;
            case PivotMode.Botton:
                GRECT.x = (relative.GRECT.x + relative.GRECT.width / 2f) + (Position.x * sScale.x) - GRECT.width / 2f;
                GRECT.y = (relative.GRECT.y) + (Position.y * sScale.y) - GRECT.height;
                break;
            case PivotMode.Botton_Left:
                GRECT.x = (relative.GRECT.x) + (Position.x * sScale.x);
                GRECT.y = (relative.GRECT.y) + (Position.y * sScale.y) - GRECT.height;
                break;
            case PivotMode.Botton_Right:
                GRECT.x = (relative.GRECT.xMax) + (Position.x * sScale.x) - GRECT.width;
                GRECT.y = (relative.GRECT.y) + (Position.y * sScale.y) - GRECT.height;
                break;
            case PivotMode.Left:
                GRECT.x = (relative.GRECT.x) + (Position.x * sScale.x) - GRECT.width;
                GRECT.y = (relative.GRECT.y + relative.GRECT.height / 2f) + (Position.y * sScale.y) - GRECT.height / 2f;
                break;
            case PivotMode.Right:
                GRECT.x = (relative.GRECT.xMax) + (Position.x * sScale.x);
                GRECT.y = (relative.GRECT.y + relative.GRECT.height / 2f) + (Position.y * sScale.y) - GRECT.height / 2f;
                break;
            default:
                break;
        }
        // The model is scaled by sScale.height on all three axes, so it keeps its proportions;
        // GRECT's width and height only shift the pivot and never resize the model.
        u_linker.UpdateObject(new Vector2(GRECT.x, GRECT.y),
            new Vector3(sScale.height * ScaleSize, sScale.height * ScaleSize, sScale.height * ScaleSize), layer);
    }

    /// <summary>
    /// Position scaled by sScale is the anchor point in screen pixels, and the pivot offsets move
    /// the corner from it. Botton_Right example: Position (500, 300), scale 1 and size 40x20 give x
    /// 460, y 280.
    /// </summary>
    protected void Calcule_Absolute() {
        if (!u_linker.ui_object) {
            u_linker.Create(Element3D);
        }

        Rect sScale;
        CalculeScaleMode(out sScale);

        switch(pivotmode) {
            case PivotMode.Center:
                GRECT.x = (Position.x * sScale.x) - (GRECT.width / 2f);
                GRECT.y = (Position.y * sScale.y) - (GRECT.height / 2f);
                break;
            case PivotMode.Upper_Left:
                GRECT.x = (Position.x * sScale.x);
                GRECT.y = (Position.y * sScale.y);
                break;
            case PivotMode.Upper_Right:
                GRECT.x = (Position.x * sScale.x) - GRECT.width;
                GRECT.y = (Position.y * sScale.y);
                break;
            case PivotMode.Upper:
                GRECT.x = (Position.x * sScale.x) - GRECT.width / 2f;
                GRECT.y = (Position.y * sScale.y);
                break;
            case PivotMode.Botton:
                GRECT.x = (Position.x * sScale.x) - GRECT.width / 2f;
                GRECT.y = (Position.y * sScale.y) - GRECT.height;
                break;
            case PivotMode.Botton_Left:
                GRECT.x = (Position.x * sScale.x);
                GRECT.y = (Position.y * sScale.y) - GRECT.height;
                break;
            case PivotMode.Botton_Right:
                GRECT.x = (Position.x * sScale.x) - GRECT.width;
                GRECT.y = (Position.y * sScale.y) - GRECT.height;
                break;
            case PivotMode.Left:
                GRECT.x = (Position.x * sScale.x);
                GRECT.y = (Position.y * sScale.y) - GRECT.height / 2f;
                break;
            case PivotMode.Right:
                GRECT.x = (Position.x * sScale.x) - GRECT.width;
                GRECT.y = (Position.y * sScale.y) - GRECT.height / 2f;
                break;
            default:
                break;
        }
        u_linker.UpdateObject(new Vector2(GRECT.x, GRECT.y),
            new Vector3(sScale.height * ScaleSize, sScale.height * ScaleSize, sScale.height * ScaleSize), layer);
    }
}
