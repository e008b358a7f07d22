/*
 * Works as a virtual joystick: the stick box is laid out relative to the base button. Each Draw
 * turns the touch offset from the base centre into an x/z axis, zeroes it inside the dead zone,
 * clamps it to length 1 and moves the stick to match.
 */
using UnityEngine;

[System.Serializable]
public class UIAutoJoystick {
    public Vector3 Axis;
    public UIAutoBox JoyStick;
    public UIAutoButton JoyBase;

    public float deadzone_distance = 0.1f;

    public void Calcule() {
        JoyBase.Calcule();
        JoyStick.relative = JoyBase;
        JoyStick.Calcule();
    }

    public bool Draw() {
        if (JoyBase.GetTouchActive()) {
            JoyStick.Position = JoyBase.touch_position - JoyBase.GRECT.center;
            // The factor 2 maps half the base size to 1, so a touch on the base's right edge gives
            // Axis.x 1.
            Axis = 2 * new Vector3(JoyStick.Position.x / JoyBase.GRECT.width, 0, JoyStick.Position.y / JoyBase.GRECT.height);

            if (Axis.magnitude < deadzone_distance) {
                JoyStick.Position = Vector2.zero;
                Axis = Vector2.zero;
            } else if (Axis.magnitude > 1f) {
                Axis = Axis.normalized;
                JoyStick.Position = new Vector2(Axis.x * JoyBase.GRECT.width / 2f, Axis.z * JoyBase.GRECT.height / 2f);
            }
        } else {
            JoyStick.Position = Vector2.zero;
            Axis = Vector3.zero;
        }

        JoyStick.Calcule();

        if (JoyBase.u_linker.ui_object) {
            JoyBase.u_linker.ui_object.renderer.enabled = true;
        }
        if (JoyStick.u_linker.ui_object) {
            JoyStick.u_linker.ui_object.renderer.enabled = true;
        }

        return JoyBase.touch_active;
    }
}
