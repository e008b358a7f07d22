using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The UI framework, through the example's scenes and host.
public class UITests : SceneTest
{
	/// <summary>
	/// The UI camera's orthographic size 1 spans 2 world units over the 768-pixel screen height, so
	/// one pixel is 2/768 units.
	/// </summary>
	const float Pixel = 2f / 768;

	[Fact]
	public void GUIManagerPacksLaysOutAndRedrawsItsFields()
	{
		LoadGame();
		GUIManager_Main gui = GUIManager_Main.Instance;
		Assert.NotEmpty(UIAtlasBuffer.Instance.buffers);
		Assert.Equal("MainMenu_Start", gui.MainMenu_Start.ui_name);
		Assert.Equal(new Rect(362, 255, 300, 90), gui.MainMenu_Start.GRECT);
		Assert.Equal(new Rect(20, 20, 260, 80), gui.Game_Score.GRECT);
		Vector3 start = gui.MainMenu_Start.u_linker.ui_object.transform.position;
		// The button's centre is (512, 300) in pixels from the top left, which is 384 - 300 = 84
		// pixels above the screen middle.
		Assert.Equal(new Vector3(0, (384 - 300) * Pixel, 0), start);
		UIAutoText score = gui.Game_TXScore;
		score.relative = gui.Game_Score;
		score.Position = Vector2.zero;
		score.color = new Color(1, 0, 0, 1);
		Run("frames 1");
		Assert.Equal(new Color(1, 0, 0, 1), score.textmesh.color);
		// Position zero relative to Game_Score puts the text at that rect's centre: 20 + 260/2 =
		// 150, 20 + 80/2 = 60.
		Assert.Equal(new Vector3((150 - 512) * Pixel, (384 - 60) * Pixel, 0), score.u_textLinker.ui_object.transform.position);
		EngineHost.SetScreen(2048, 1536);
		Run("frames 1");
		// Doubling the screen doubles every field of the rect: 362 becomes 724, 90 becomes 180.
		Assert.Equal(new Rect(724, 510, 600, 180), gui.MainMenu_Start.GRECT);
		Run("tap MainMenu_Settings");
		Assert.False(gui.MainMenu_Start.u_linker.ui_object.renderer.enabled);
		Assert.True(gui.Settings_Back.u_linker.ui_object.renderer.enabled);
	}

	[Fact]
	public void AnElementWithoutTextureIsDeactivatedAndTheOthersGoOn()
	{
		// There is no step yet, so the textures are cleared before the elements' first frame
		// checks them.
		WidgetsScene.Load();
		WidgetsGUI gui = EngineHost.FindAll<WidgetsGUI>()[0];
		gui.MouseCursor.texture = null;
		gui.ArrayBox.textures[1] = null;
		gui.StatedButton.Normal = null;
		EngineHost.Step(1);
		Assert.Contains("StatedButton | Normal texture not set. Auto Tinting won't be performed. This object shall be deactivated.", EngineHost.Log);
		Assert.False(gui.StatedButton.u_linker.ui_object.activeSelf);
		Assert.Contains("MouseCursor | Texture is not assigned. This object shall be deactivated.", EngineHost.Log);
		Assert.Contains("ArrayBox | There is 1 textures unassigned. This object shall be deactivated.", EngineHost.Log);
		Assert.False(gui.MouseCursor.u_linker.ui_object.activeSelf);
		Assert.False(gui.ArrayBox.u_linker.ui_object.activeSelf);
		Assert.Contains("ArrayButton [arraybutton_0]", Program.Screen());
	}

	[Fact]
	public void ArraysMoveThroughTheirTexturesAndWrap()
	{
		WidgetsGUI gui = LoadWidgets();
		Run("tap ArrayButton");
		Assert.Equal(1, gui.ArrayButton.Current);
		Assert.Equal(1, gui.ArrayBox.Current);
		Assert.Contains("ArrayBox [arraybox_1]", Program.Screen());
		// The box holds three textures: 1 + 2 wraps to 0, 0 - 1 wraps to 2, and an out-of-range
		// Set is ignored.
		gui.ArrayBox.Add(2);
		Assert.Equal(0, gui.ArrayBox.Current);
		gui.ArrayBox.Sub(1);
		Assert.Equal(2, gui.ArrayBox.Current);
		gui.ArrayBox.Set(3);
		Assert.Equal(2, gui.ArrayBox.Current);
		gui.ArrayBox.Set(0);
		Assert.Equal("arraybox_0", gui.ArrayBox.getCurrentTexture());
	}

	[Fact]
	public void StatedButtonShowsEachStatesTexture()
	{
		WidgetsGUI gui = LoadWidgets();
		UIAutoStatedButton button = gui.StatedButton;
		Assert.Equal("stated_normal", button.getCurrentTexture());
		// Mouse y counts from the bottom, so 668 on a 768 screen is 100 pixels from the top.
		Run("mouse 600 668");
		Assert.Equal(UIAutoStatedButton.ButtonState.Selected, button.state);
		Assert.Equal(button.Selected.name, button.getCurrentTexture());
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), button.Selected.GetPixels()[0]);
		EngineHost.Tap(600, 668);
		EngineHost.Step(1);
		Assert.Equal(UIAutoStatedButton.ButtonState.Active, button.state);
		Assert.Equal("stated_active", button.getCurrentTexture());
		button.Active = null;
		Assert.Equal("stated_normal", button.getCurrentTexture());
		button.state = UIAutoStatedButton.ButtonState.Disabled;
		Run("tap StatedButton");
		EngineHost.Tap(600, 668);
		EngineHost.Step(1);
		Assert.False(button.Draw());
		Assert.Equal("stated_disabled", button.getCurrentTexture());
	}

	[Fact]
	public void TextFieldTypesWhileActive()
	{
		WidgetsGUI gui = LoadWidgets();
		UIAutoTextField field = gui.TextField;
		Vector3 text = field.u_textLinker.ui_object.transform.position;
		Assert.Equal(0, text.x, 4);
		Assert.Equal((384 - 260) * Pixel, text.y, 4);
		Run("click 512 508");
		Assert.Contains("TextField activated", EngineHost.Log);
		// The backspace removes the typed "b", and the newline is dropped while enableNewline is
		// false.
		Run("type ab", "type \\b", "type \\n");
		Assert.Equal("Edit mea", field.Text);
		field.enableNewline = true;
		Run("type \\n");
		Assert.Equal("Edit mea\n", field.Text);
		// Clicking outside the field deactivates it, so later typing is ignored.
		Run("click 10 10", "type x");
		Assert.Equal("Edit mea\n", field.Text);
		field.Text = "a";
		Run("frames 1", "click 512 508", "type \\b\\b");
		Assert.Equal("", field.Text);
	}

	[Fact]
	public void TextAreaIsPlacedByPixelSizeAndScaled()
	{
		WidgetsGUI gui = LoadWidgets();
		KeyValuePair<Rect, string> area = Assert.Single(EngineHost.GUIDrawn);
		Assert.Equal(new Rect(312, 330, 400, 100), area.Key);
		Assert.Equal("Widgets of the UI framework", area.Value);
		Assert.Equal(TextAnchor.MiddleCenter, gui.TextArea.GS.alignment);
		EngineHost.SetScreen(2048, 1536);
		Run("frames 1");
		Assert.Equal(new Rect(624, 660, 800, 200), EngineHost.GUIDrawn[0].Key);
		Assert.Equal(40, gui.TextArea.GS.fontSize);
		gui.TextArea.scalemode = UIBase.ScaleMode.Quadratic;
		EngineHost.SetScreen(2048, 768);
		foreach (var pivot in new[] { (UIBase.PivotMode.Left, 1024f), (UIBase.PivotMode.Right, 624f), (UIBase.PivotMode.Upper_Right, 624f) })
		{
			gui.TextArea.pivotmode = pivot.Item1;
			Run("frames 1");
			Assert.Equal(pivot.Item2, gui.TextArea.GRECT.x);
		}
	}

	[Fact]
	public void RelativeBottomRightElementsSitOnTheParentsTopEdgeLikeTheOtherBottomPivots()
	{
		WidgetsGUI gui = LoadWidgets();
		// GUI rects grow downward, so yMax is the bottom edge that must meet the parent's top y.
		UIBase[] children = { gui.Fader, gui.Model, gui.TextArea, gui.TextField };
		foreach (UIBase child in children)
		{
			child.relative = gui.ArrayBox;
			child.pivotmode = UIBase.PivotMode.Botton_Right;
			child.Position = Vector2.zero;
		}
		Run("frames 1");
		foreach (UIBase child in children) Assert.Equal(gui.ArrayBox.GRECT.y, child.GRECT.yMax);
	}

	[Fact]
	public void MouseCursorFollowsTheMouse()
	{
		WidgetsGUI gui = LoadWidgets();
		Run("mouse 300 400");
		// The cursor's top left follows the mouse, with y 400 from the bottom becoming 768 - 400 =
		// 368 from the top.
		Assert.Equal(new Rect(300, 368, 32, 32), gui.MouseCursor.GRECT);
	}

	[Fact]
	public void ThreeDBoxSitsInTheUILayer()
	{
		WidgetsGUI gui = LoadWidgets();
		GameObject model = gui.Model.u_linker.ui_object;
		Assert.Equal(LayerMask.NameToLayer("UIClass"), model.layer);
		Assert.Equal(new Vector3((850 - 512) * Pixel, (384 - 260) * Pixel, 0), model.transform.position);
		Assert.Equal(Vector3.one, model.transform.localScale);
		Assert.True(model.renderer.enabled);
		Assert.Same(UIController.UIRoot.transform, model.transform.parent);
	}

	[Fact]
	public void JoystickFollowsAHeldTouch()
	{
		WidgetsGUI gui = LoadWidgets();
		UIAutoJoystick stick = gui.Joystick;
		Assert.True(stick.JoyStick.u_linker.ui_object.activeSelf);
		Run("hold 150 168", "frames 3");
		Assert.Equal(Vector3.zero, stick.Axis);
		// The hold at y 168 from the bottom puts the knob centre at 768 - 168 = 600.
		Assert.Equal(new Vector2(150, 600), stick.JoyStick.GRECT.center);
		Run("drag 155 168");
		Assert.Equal(Vector3.zero, stick.Axis);
		Run("drag 450 168");
		// Travel is clamped to 100 pixels, so a 300-pixel drag gives axis 1 and a knob at 150 +
		// 100.
		Assert.Equal(new Vector3(1, 0, 0), stick.Axis);
		Assert.Equal(new Vector2(250, 600), stick.JoyStick.GRECT.center);
		Run("drag 150 118");
		// A 50-pixel offset is half of the 100-pixel range, giving 0.5.
		Assert.Equal(new Vector3(0, 0, 0.5f), stick.Axis);
		Run("lift");
		Assert.Equal(Vector3.zero, stick.Axis);
		Run("frames 1", "hold 600 168");
		Assert.Equal(Vector3.zero, stick.Axis);
	}

	[Fact]
	public void TweensAnimateThroughTheFrameUpdate()
	{
		WidgetsGUI gui = LoadWidgets();
		float farthest = 0;
		for (int i = 0; i < 120; i++)
		{
			Run("frames 1");
			farthest = System.Math.Max(farthest, gui.Slider.Position.x);
			// Frame 30 falls mid-tween: the spinner has turned and sits above its final y of 600.
			if (i == 30) Assert.True(gui.Spinner.Rotation.z > 0 && gui.Spinner.Position.y < 600);
		}
		Assert.InRange(farthest, 695, 700);
		Assert.InRange(gui.Slider.Position.x, 400, 420);
		Assert.Equal(new Vector2(850, 600), gui.Spinner.Position);
		Assert.Empty(gui.Spinner.tweens);
		Color32 color = gui.Fader.u_linker.ui_object.GetComponent<MeshFilter>().mesh.colors32[0];
		Assert.True(color.r == 255 && color.g < 10 && color.b < 10);
		Tween_LinearTransform loop = new Tween_LinearTransform(gui.Slider, new Vector2(700, 720), gui.Slider.Size, Vector3.zero, 1);
		// A looped tween restarts instead of ending and being removed like the spinner's.
		loop.isLooped = true;
		gui.Slider.tweens[0] = loop;
		Run("frames 90");
		Assert.InRange(gui.Slider.Position.x, 500, 600);
	}

	[Fact]
	public void UIControllerMakesTheOrthographicCameraAndCorners()
	{
		LoadGame();
		Camera camera = UIController.UICamera;
		Assert.True(camera.orthographic);
		Assert.Equal(1, camera.orthographicSize);
		Assert.Equal(1 << LayerMask.NameToLayer("UIClass"), camera.cullingMask);
		// The UI layer is culled from the main camera, so the main camera does not draw UI
		// objects.
		Assert.Equal(0, Camera.main.cullingMask & camera.cullingMask);
		Assert.Equal(Pixel, UIController.UIObject.pixel_scale_x, 6);
		Assert.Equal(Pixel, UIController.UITextObject.pixel_scale_y, 6);
		Component[] corners = camera.gameObject.GetComponentsInChildren(typeof(DrawBondaries), true);
		Assert.Equal(4, corners.Length);
		// Size 1 at a 1024 by 768 aspect gives a half width of 4/3.
		Assert.Equal(new Vector3(-4 / 3f, -1, 0), corners[0].transform.position);
		Assert.Equal(new Vector3(4 / 3f, 1, 0), corners[3].transform.position);
	}
}
