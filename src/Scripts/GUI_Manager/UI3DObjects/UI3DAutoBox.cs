/*
 * Picks relative or absolute placement by whether relative is set; Draw turns the model back on
 * after the controller's Clear.
 */
using UnityEngine;

[System.Serializable]
public class UI3DAutoBox : UI3DAutoBase {

    public override void Calcule() {
        if(relative != null) {
            Calcule_Relative();
        } else {
            Calcule_Absolute();
        }
    }

    public void Draw() {
        if (u_linker.ui_object) {
            u_linker.ui_object.renderer.enabled = true;
        }
    }
}
