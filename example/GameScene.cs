/*
 * Builds the game's scene entirely in code. Load hands Build to EngineHost. Build then creates the
 * camera, the manager objects, the road, car, pickup and warning prefabs, the level's wave table
 * and the GUI manager's screens. Part is the basic step: it creates a named GameObject with one
 * component and an optional parent, and Prefab then marks a finished object as a template through
 * EngineHost.MakePrefab. Art is blank Texture2D objects that carry only a name and a size. UI
 * elements are plain objects positioned by Place; Box, Button and Text use a centered pivot and
 * Background the upper-left one, so a caller wanting another anchor calls Place again on the
 * result.
 */
using UnityEngine;

// The game's main scene, built in code as Unity would load it: every inspector field set, prefabs as templates, blank placeholder art.
public static class GameScene
{
	public static void Load()
	{
		// Build is passed as a delegate rather than called, so the objects are created when
		// EngineHost loads the scene, not here.
		EngineHost.LoadScene(Build);
	}

	/// <summary>
	/// The texture holds no drawn content, only the given size and name, so the name is what tells
	/// one placeholder from another.
	/// </summary>
	public static Texture2D Tex(string name, int width, int height)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// A null parent leaves the object at the root, since Unity's object-to-bool conversion treats
	/// null as false. The added component is returned, so callers reach the object itself through
	/// its gameObject.
	/// </summary>
	public static T Part<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Returns the same element it was given, so calls can be chained and an element built by
	/// another helper can be re-anchored afterwards.
	/// </summary>
	public static T Place<T>(T ui, float x, float y, UIBase.PivotMode pivot) where T : UIBase
	{
		ui.Position = new Vector2(x, y);
		ui.pivotmode = pivot;
		return ui;
	}

	public static UIAutoBox Box(string texture, int width, int height, float x, float y)
	{
		UIAutoBox box = new UIAutoBox();
		box.texture = Tex(texture, width, height);
		return Place(box, x, y, UIBase.PivotMode.Center);
	}

	/// <summary>
	/// The 256 by 192 texture is stretched to a 1024 by 768 size from the upper-left corner at (0,
	/// 0), a factor of 4 on each axis, so a background covers the whole 1024 by 768 layout that
	/// BuildGUI places elements on.
	/// </summary>
	public static UIAutoBox Background(string texture)
	{
		UIAutoBox box = Place(new UIAutoBox(), 0, 0, UIBase.PivotMode.Upper_Left);
		box.texture = Tex(texture, 256, 192);
		box.Size = new Vector2(1024, 768);
		return box;
	}

	public static UIAutoButton Button(string texture, float x, float y)
	{
		UIAutoButton button = new UIAutoButton();
		button.texture = Tex(texture, 300, 90);
		return Place(button, x, y, UIBase.PivotMode.Center);
	}

	public static UIAutoText Text(string text, float x, float y)
	{
		UIAutoText label = Place(new UIAutoText(), x, y, UIBase.PivotMode.Center);
		label.Text = text;
		label.font = new Font("Placeholder");
		return label;
	}

	/// <summary>
	/// Returns the object it was given, so a builder can end with return Prefab(...).
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		EngineHost.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// The center's y of 1 lifts the box's middle one unit above the object's origin. A null tag
	/// leaves the object's tag untouched, which is how the player's hit scanner gets an untagged
	/// trigger while enemy bodies and pickups get tags.
	/// </summary>
	static BoxCollider Trigger(string name, GameObject parent, string tag, Vector3 size)
	{
		BoxCollider box = Part<BoxCollider>(name, parent);
		box.isTrigger = true;
		box.center = new Vector3(0, 1, 0);
		box.size = size;
		if (tag != null) box.tag = tag;
		return box;
	}

	/// <summary>
	/// With a controller height of 2, a center at y 1 puts the bottom of the controller at the
	/// object's origin, so the car's origin rests on whatever it lands on.
	/// </summary>
	static CharacterController Controller(GameObject go)
	{
		CharacterController controller = go.AddComponent<CharacterController>();
		controller.center = new Vector3(0, 1, 0);
		controller.radius = 1;
		return controller;
	}

	/// <summary>
	/// Both wheels are empty children of the car; the array is always left then right.
	/// </summary>
	static GameObject[] Wheels(GameObject car)
	{
		GameObject left = new GameObject("Wheel_L"), right = new GameObject("Wheel_R");
		left.transform.parent = car.transform;
		right.transform.parent = car.transform;
		return new GameObject[] { left, right };
	}

	/// <summary>
	/// Each warner is its own root-level prefab holding a GUIText at font size 30; the player keeps
	/// only the three templates.
	/// </summary>
	static GameObject Warner(string name)
	{
		Warner warner = Part<Warner>(name, null);
		warner.warner = warner.gameObject.AddComponent<GUIText>();
		warner.fontSize = 30;
		return Prefab(warner.gameObject);
	}

	/// <summary>
	/// The speed argument becomes the enemy's speedAcceleration: 12 for the red car and 16 for the
	/// blue one. The wreck is a separate root-level prefab with a Rigidbody that the enemy refers
	/// to through RagCar; it is not a child of the car.
	/// </summary>
	static GameObject EnemyCar(string name, float speed)
	{
		Enemy enemy = Part<Enemy>(name, null);
		enemy.controller = Controller(enemy.gameObject);
		enemy.speedAcceleration = speed;
		enemy.wheelDirection = Enemy.WheelRotator.X;
		enemy.F_Wheels = Wheels(enemy.gameObject);
		RagDestruction wreck = Part<RagDestruction>(name + "_Wreck", null);
		wreck.gameObject.AddComponent<Rigidbody>();
		enemy.RagCar = Prefab(wreck.gameObject);
		// The Body trigger is tagged Enemy and given an EnemyHitScanner that points back at this
		// enemy, so a hit on the trigger can be traced to its car.
		Trigger("Body", enemy.gameObject, "Enemy", new Vector3(1.8f, 1.6f, 4)).gameObject.AddComponent<EnemyHitScanner>().enemy = enemy;
		return Prefab(enemy.gameObject);
	}

	/// <summary>
	/// The tag goes on the child Pickup trigger, not on the root object: "Coin" for the coin and
	/// "Sack" for the sack.
	/// </summary>
	static GameObject PickUp(string name, string tag)
	{
		PowerUp powerUp = Part<PowerUp>(name, null);
		powerUp.system = powerUp.gameObject.AddComponent<ParticleSystem>();
		powerUp.trail = powerUp.gameObject.AddComponent<TrailRenderer>();
		Trigger("Pickup", powerUp.gameObject, tag, new Vector3(1.5f, 2, 1.5f));
		return Prefab(powerUp.gameObject);
	}

	/// <summary>
	/// The ground box has its center at y 6 and a height of 1, so its top is at y 6.5. It is 12
	/// wide and as long along z as the road length. The one coin point sits at local y 7, half a
	/// unit above that top. Its x matches a lane: -1.2 is pointer_midleft and 3.6 is pointer_right.
	/// </summary>
	static GameObject Road(string name, float length, float coinX)
	{
		RoadElement road = Part<RoadElement>(name, null);
		road.mesh = road.gameObject.AddComponent<MeshRenderer>();
		road.road_space_constant = length;
		BoxCollider ground = road.gameObject.AddComponent<BoxCollider>();
		ground.center = new Vector3(0, 6, 0);
		ground.size = new Vector3(12, 1, length);
		Transform point = new GameObject("CoinPoint").transform;
		point.parent = road.transform;
		point.localPosition = new Vector3(coinX, 7, 0);
		road.StaticPowerUps = new Transform[] { point };
		return Prefab(road.gameObject);
	}

	/// <summary>
	/// The player gets a controller, animator, engine audio child, one Turbo particle child,
	/// wheels, a velocity of 30 and three warner templates. Its hit scanner box is 4.2 long against
	/// the enemy body's 4.
	/// </summary>
	static GameObject PlayerCar()
	{
		Player player = Part<Player>("PlayerCar", null);
		player.controller = Controller(player.gameObject);
		player.animator = player.gameObject.AddComponent<Animator>();
		player.engineSource = Part<AudioSource>("Engine", player.gameObject);
		player.systems = new ParticleSystem[] { Part<ParticleSystem>("Turbo", player.gameObject) };
		player.velocity = 30;
		player.F_Wheels = Wheels(player.gameObject);
		Ragdoll wreck = Part<Ragdoll>("PlayerCar_Wreck", null);
		// The wreck has two rigidbodies, one on its root and one on a Roof child, and both are
		// listed in root_body.
		wreck.root_body = new Rigidbody[] { wreck.gameObject.AddComponent<Rigidbody>(), Part<Rigidbody>("Roof", wreck.gameObject) };
		player.RagCar = Prefab(wreck.gameObject);
		player.warner_red = Warner("Warner_Red");
		player.warner_green = Warner("Warner_Green");
		player.warner_yellow = Warner("Warner_Yellow");
		Trigger("HitScanner", player.gameObject, null, new Vector3(1.8f, 1.6f, 4.2f)).gameObject.AddComponent<PlayerHitScanner>().player = player;
		return Prefab(player.gameObject);
	}

	/// <summary>
	/// A wave pairs the lanes that get enemies with the lanes that get add-ons; the arrays are
	/// stored as given.
	/// </summary>
	static CallArray Wave(LevelManager.LevelSpawnPointer[] enemies, LevelManager.LevelSpawnPointer[] addOns)
	{
		CallArray wave = new CallArray();
		wave.enemy_position = enemies;
		wave.addcall_position = addOns;
		return wave;
	}

	/// <summary>
	/// The camera comes first and is tagged MainCamera, which is how Camera.main finds it. It
	/// starts at (0, 4, -15), behind and above the road origin.
	/// </summary>
	static void Build()
	{
		Camera camera = Part<Camera>("Main Camera", null);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 4, -15);
		camera.gameObject.AddComponent<CameraFollow>();

		Part<MasterCenter_IOS>("MasterCenter_IOS", null);
		Part<Preferences>("Preferences", null);
		Part<InputManager>("InputManager", null);
		SoundManager sound = Part<SoundManager>("SoundManager", null);
		sound.Menu = Part<AudioSource>("MenuMusic", sound.gameObject);
		sound.Level = Part<AudioSource>("LevelMusic", sound.gameObject);
		// The RoadController gets two road templates: a 50-long one with its coin in lane -1.2 and
		// an 80-long one with its coin in lane 3.6.
		Part<RoadController>("RoadController", null).RoadArray = new GameObject[] { Road("Road_Straight", 50, -1.2f), Road("Road_Long", 80, 3.6f) };

		LevelManager level = Part<LevelManager>("LevelManager", null);
		// The four lane x positions are symmetric about 0 and 2.4 apart: -3.6, -1.2, 1.2, 3.6.
		level.pointer_left = -3.6f;
		level.pointer_midleft = -1.2f;
		level.pointer_midright = 1.2f;
		level.pointer_right = 3.6f;
		level.spawntimer = 2;
		LevelManager.LevelSpawnPointer L = LevelManager.LevelSpawnPointer.LEFT, ML = LevelManager.LevelSpawnPointer.MIDLEFT;
		LevelManager.LevelSpawnPointer MR = LevelManager.LevelSpawnPointer.MIDRIGHT, R = LevelManager.LevelSpawnPointer.RIGHT;
		// In each of the four waves no lane appears in both lists. For example, the first wave
		// puts enemies at L (-3.6) and MR (1.2) and an add-on at ML (-1.2).
		level.callArray = new CallArray[] {
			Wave(new[] { L, MR }, new[] { ML }),
			Wave(new[] { ML, R }, new[] { L }),
			Wave(new[] { L, ML, R }, new[] { MR }),
			Wave(new[] { MR }, new[] { L, R })
		};
		level.player = PlayerCar();
		// The enemy templates are, in order: the red car at speed 12, the blue car at speed 16,
		// and the blocker.
		level.enemys = new GameObject[] { EnemyCar("EnemyCar_Red", 12), EnemyCar("EnemyCar_Blue", 16), BlockerPrefab() };
		level.add_coin = PickUp("Coin", "Coin");
		level.add_sack = PickUp("Sack", "Sack");

		// The GUI manager is created last, after every game object it might refer to exists.
		BuildGUI(Part<GUIManager_Main>("GUIManager", null));
	}

	/// <summary>
	/// The blocker has a controller and an Enemy-tagged body trigger only 1 deep, against a car's
	/// 4. It has no wheels and no wreck.
	/// </summary>
	static GameObject BlockerPrefab()
	{
		Blockers blocker = Part<Blockers>("Blocker", null);
		blocker.controller = Controller(blocker.gameObject);
		Trigger("Body", blocker.gameObject, "Enemy", new Vector3(1.8f, 1.6f, 1));
		return Prefab(blocker.gameObject);
	}

	/// <summary>
	/// Positions are in a 1024 by 768 layout, with x 512 as the horizontal center. Titles sit at y
	/// 130, and the screens' buttons and texts are stacked below them.
	/// </summary>
	static void BuildGUI(GUIManager_Main gui)
	{
		gui.MainMenu_Background = Background("menu_background");
		gui.MainMenu_Title = Box("menu_title", 600, 150, 512, 130);
		gui.MainMenu_Start = Button("menu_start", 512, 300);
		gui.MainMenu_More = Button("menu_more", 512, 410);
		gui.MainMenu_GameCenter = Button("menu_gamecenter", 512, 520);
		gui.MainMenu_Settings = Button("menu_settings", 512, 630);

		gui.Settings_Background = Background("settings_background");
		gui.Settings_Title = Box("settings_title", 600, 150, 512, 130);
		gui.Settings_Music = Place(new UIAutoToggle(), 512, 300, UIBase.PivotMode.Center);
		gui.Settings_Music.On = Tex("settings_music_on", 300, 90);
		gui.Settings_Music.Off = Tex("settings_music_off", 300, 90);
		gui.Settings_RateApp = Button("settings_rateapp", 512, 410);
		gui.Settings_Tutorial = Button("settings_tutorial", 512, 520);
		gui.Settings_Back = Button("settings_back", 512, 630);
		gui.Tutorial_Title = Box("tutorial_title", 600, 150, 512, 130);
		gui.Tutorial_PhoneBG = Box("tutorial_phonebg", 400, 300, 512, 380);
		gui.Tutorial_Phone = Box("tutorial_phone", 200, 250, 512, 380);
		gui.Tutorial_Back = Button("tutorial_back", 512, 640);

		gui.Pause_Background = Background("pause_background");
		gui.Pause_Title = Box("pause_title", 600, 150, 512, 130);
		gui.Pause_Play = Button("pause_play", 512, 300);
		gui.Pause_Menu = Button("pause_menu", 512, 410);
		gui.Pause_More = Button("pause_more", 512, 520);

		// Box first centers the score panel at (0, 0); Place then re-anchors its upper-left corner
		// 20 units in from the top-left.
		gui.Game_Score = Place(Box("game_score", 260, 80, 0, 0), 20, 20, UIBase.PivotMode.Upper_Left);
		gui.Game_TXScore = Text("0", 150, 60);
		// The pause button is anchored by its upper-right corner at x 1004, which is 1024 minus
		// 20, mirroring the score panel's margin. It is then given a 90 by 90 size.
		gui.Game_PauseButton = Place(Button("game_pause", 0, 0), 1004, 20, UIBase.PivotMode.Upper_Right);
		gui.Game_PauseButton.Size = new Vector2(90, 90);

		gui.GameOver_Background = Background("gameover_background");
		gui.GameOver_Title = Box("gameover_title", 600, 150, 512, 130);
		// These are starting strings only; the score values shown in them are 0 when the scene is
		// built.
		gui.GameOver_YouScoreTX = Text("Your Score was 0", 512, 330);
		gui.GameOver_toScore = Button("gameover_toscore", 512, 520);

		gui.Score_Background = Background("score_background");
		gui.Score_Title = Box("score_title", 600, 150, 512, 130);
		gui.Score_Score1 = Text("1 ... 0", 512, 280);
		gui.Score_Score2 = Text("2 ... 0", 512, 350);
		gui.Score_Score3 = Text("3 ... 0", 512, 420);
		gui.Score_toMenu = Button("score_tomenu", 512, 600);
	}
}
