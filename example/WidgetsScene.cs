/*
 * Shows every widget of the UI framework in one scene. WidgetsScene.Build creates a WidgetsGUI
 * object and fills its fields with positioned elements and placeholder textures. Start reads those
 * fields to build the joystick's atlas and attach tweens, so it relies on Build having set them.
 * Each Update then draws every widget, and OnGUI draws the text area in the GUI pass.
 */
using UnityEngine;
using System.Collections.Generic;

// The UI framework's example: a GUIManager subclass holding one of each component, and the scene that carries it.
public class WidgetsGUI : GUIManager
{
	public UIAutoArrayBox ArrayBox;
	public UIAutoArrayButton ArrayButton;
	public UIAutoStatedButton StatedButton;
	public UIAutoTextField TextField;
	public UIAutoTextArea TextArea;
	public UIMouseCursor MouseCursor;
	public UI3DAutoBox Model;
	public UIAutoJoystick Joystick;
	public UIAutoBox Slider;
	public UIAutoBox Fader;
	public UIAutoBox Spinner;

	public override void Start()
	{
		base.Start();
		// The atlas is generated only for the joystick's two boxes, its base and its stick.
		UIController.Instance.GenerateAtlas(new List<UIAutoBase> { Joystick.JoyBase, Joystick.JoyStick });
		// The slider moves from its built position (400, 720) toward (700, 720) with its size
		// unchanged. Looping with reflection sends it back and forth rather than jumping back to
		// the start.
		Tween_LinearTransform slide = new Tween_LinearTransform(Slider, new Vector2(700, 720), Slider.Size, Vector3.zero, 1);
		slide.isLooped = true;
		slide.isReflected = true;
		Slider.tweens.Add(slide);
		// The fader is tweened toward opaque red.
		Fader.tweens.Add(new Tween_UniformColor(Fader, new Color32(255, 0, 0, 255), 2));
		Tween spin = new Tween_DynamicTransform(Spinner, new Vector2(0, -40), Vector2.zero, Vector2.zero, Vector2.zero, new Vector3(0, 0, 90), Vector3.zero, 1);
		// The spinner combines two tweens into one: a dynamic tween with a vertical offset of -40
		// and a z rotation of 90, and a linear move to (850, 600), its built position.
		Spinner.tweens.Add(new Tween_ComplexTween(Spinner, new List<Tween> { spin, new Tween_LinearTransform(Spinner, new Vector2(850, 600), Spinner.Size, Vector3.zero, 0.5f) }));
	}

	public override void Update()
	{
		base.Update();
		ArrayBox.Draw();
		// When the array button reports a press, both arrays advance by one together. Each has
		// three textures, so they stay in step.
		if (ArrayButton.Draw())
		{
			ArrayBox.Add(1);
			ArrayButton.Add(1);
		}
		StatedButton.Draw();
		TextField.DrawText();
		MouseCursor.Draw();
		Model.Draw();
		// Calcule runs before Draw, so the stick is drawn where this frame's input puts it.
		Joystick.Calcule();
		Joystick.Draw();
		Slider.Draw();
		Fader.Draw();
		Spinner.Draw();
	}

	void OnGUI()
	{
		// This is drawn in OnGUI rather than Update because Unity's GUI calls belong in that pass.
		TextArea.DrawText("Widgets of the UI framework");
	}
}

public static class WidgetsScene
{
	public static void Load()
	{
		EngineHost.LoadScene(Build);
	}

	/// <summary>
	/// Names the textures name_0 through name_{count-1}; for example, "arraybox" with 3 gives
	/// arraybox_0, arraybox_1 and arraybox_2.
	/// </summary>
	static Texture2D[] Textures(string name, int count, int width, int height)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++) textures[i] = GameScene.Tex(name + "_" + i, width, height);
		return textures;
	}

	static void Build()
	{
		WidgetsGUI gui = GameScene.Part<WidgetsGUI>("WidgetsGUI", null);
		gui.ArrayBox = GameScene.Place(new UIAutoArrayBox(), 150, 100, UIBase.PivotMode.Center);
		gui.ArrayBox.textures = Textures("arraybox", 3, 128, 128);
		gui.ArrayButton = GameScene.Place(new UIAutoArrayButton(), 350, 100, UIBase.PivotMode.Center);
		gui.ArrayButton.textures = Textures("arraybutton", 3, 160, 80);

		gui.StatedButton = GameScene.Place(new UIAutoStatedButton(), 600, 100, UIBase.PivotMode.Center);
		gui.StatedButton.Normal = GameScene.Tex("stated_normal", 200, 80);
		gui.StatedButton.Active = GameScene.Tex("stated_active", 200, 80);
		gui.StatedButton.Disabled = GameScene.Tex("stated_disabled", 200, 80);
		// All three tint settings are created, but only the selected-state tint is enabled.
		gui.StatedButton.AutoSelectedTinting = new UIAutoStatedButton.AutoTint();
		gui.StatedButton.AutoSelectedTinting.enabled = true;
		gui.StatedButton.AutoActiveTinting = new UIAutoStatedButton.AutoTint();
		gui.StatedButton.AutoDisabledTinting = new UIAutoStatedButton.AutoTint();

		gui.TextField = GameScene.Place(new UIAutoTextField(), 512, 260, UIBase.PivotMode.Center);
		gui.TextField.Size = new Vector2(400, 60);
		gui.TextField.Text = "Edit me";
		gui.TextField.font = new Font("Placeholder");

		gui.TextArea = GameScene.Place(new UIAutoTextArea(), 512, 380, UIBase.PivotMode.Center);
		gui.TextArea.PixelSize = new Vector2(400, 100);
		gui.TextArea.size = 20;
		// The text area shares the text field's placeholder font object.
		gui.TextArea.font = gui.TextField.font;
		gui.TextArea.GS = new GUIStyle();

		gui.MouseCursor = GameScene.Place(new UIMouseCursor(), 0, 0, UIBase.PivotMode.Upper_Left);
		gui.MouseCursor.texture = GameScene.Tex("mouse_cursor", 32, 32);
		// The cursor is put on layer_10, the only element here given a layer.
		gui.MouseCursor.layer = UIBase.Layer.layer_10;

		MeshRenderer cube = GameScene.Part<MeshRenderer>("Cube", null);
		cube.gameObject.AddComponent<MeshFilter>();
		// The cube becomes a prefab template; the 3D box is handed that template as its Element3D.
		EngineHost.MakePrefab(cube.gameObject);
		gui.Model = GameScene.Place(new UI3DAutoBox(), 850, 260, UIBase.PivotMode.Center);
		gui.Model.Element3D = cube.gameObject;

		gui.Joystick = new UIAutoJoystick();
		// The joystick base is built as a button, and its 300 by 90 button texture is then
		// replaced by a 200 by 200 one.
		gui.Joystick.JoyBase = GameScene.Button("joystick_base", 150, 600);
		gui.Joystick.JoyBase.texture = GameScene.Tex("joystick_base", 200, 200);
		// The stick is created centered at (0, 0); only the base is given a screen position here.
		gui.Joystick.JoyStick = GameScene.Box("joystick_stick", 80, 80, 0, 0);

		gui.Slider = GameScene.Box("slider", 100, 40, 400, 720);
		gui.Fader = GameScene.Box("fader", 120, 60, 850, 450);
		gui.Spinner = GameScene.Box("spinner", 80, 80, 850, 600);
	}
}
