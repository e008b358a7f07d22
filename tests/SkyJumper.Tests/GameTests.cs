using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game, played through the example's scene and host.
public class GameTests : SceneTest
{
	static GUIManager_Main Gui { get { return GUIManager_Main.Instance; } }
	static List<string> Requests { get { return MasterCenter_IOS.Instance.requests; } }

	static List<Component> WrecksNearCar()
	{
		List<Component> wrecks = new List<Component>();
		foreach (Rigidbody body in EngineHost.FindAll<Rigidbody>())
			if ((body.GetComponent<Ragdoll>() || body.GetComponent<RagDestruction>()) && Math.Abs(body.transform.position.x - Car.x) < 20) wrecks.Add(body);
		return wrecks;
	}

	[Fact]
	public void MainMenuIsDrawnWithMusicAndAnAd()
	{
		LoadGame();
		string screen = Program.Screen();
		foreach (string name in new[] { "MainMenu_Background", "MainMenu_Title", "MainMenu_Start", "MainMenu_More", "MainMenu_GameCenter", "MainMenu_Settings" })
			Assert.Contains(name + " [", screen);
		Assert.True(SoundManager.Instance.Menu.isPlaying);
		Run("tap MainMenu_More", "tap MainMenu_GameCenter");
		Assert.Equal(new[] { "ShowAd", "MoreGamesPage", "Leaderboard_ShowLeaderboard" }, Requests);
		Assert.Equal(GUIManager_Main.MainStates.MENU, Gui.mainstate);
	}

	[Fact]
	public void StartLaysTheRoadPlacesTheCarAndPlaysTheLevel()
	{
		GameScene.Load();
		Gui.Game_TXScore.Text = "";
		EngineHost.Step(1);
		Run("tap MainMenu_Start");
		Run("frames 30");
		Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
		Assert.True(RoadController.Instance.distance >= Car.z + RoadController.delta);
		Assert.Contains(Active<PowerUp>(), coin => coin.transform.position.y == 0 && coin.transform.position.z > Car.z);
		Assert.Equal(0, Car.x);
		Assert.Equal(-0.5f, Car.y, 3);
		Assert.Equal(Car.z - 10, Camera.main.transform.position.z, 3);
		Assert.True(SoundManager.Instance.Level.isPlaying && !SoundManager.Instance.Menu.isPlaying);
		Assert.True(Player.Instance.engineSource.isPlaying);
		string screen = Program.Screen();
		Assert.Contains("Game_TXScore \"0\"", screen);
		Assert.Contains("Game_PauseButton [", screen);
	}

	[Fact]
	public void ArrowsKeysAndTiltSteer()
	{
		StartRun();
		Run("press RightArrow", "frames 5");
		Assert.True(Car.x > 2);
		Assert.Equal(1, Player.Instance.animator.GetFloat("Turn"));
		Assert.NotEqual(0, Player.Instance.F_Wheels[0].transform.localEulerAngles.x);
		Run("release RightArrow", "press A", "frames 2");
		Assert.Equal(-1, Player.Instance.animator.GetFloat("Turn"));
		Run("release A", "tilt 0.25");
		Assert.Equal(0.25f, Player.Instance.animator.GetFloat("Turn"));
	}

	[Fact]
	public void SteeringStopsAtTheLimitOnBothSides()
	{
		StartRun();
		float step = Player.Instance.torqueAcceleration / 60f;
		Run("press D", "frames 60");
		Assert.InRange(Car.x, Player.Instance.limit, Player.Instance.limit + step);
		Run("release D", "press LeftArrow", "frames 60");
		Assert.InRange(Car.x, -Player.Instance.limit - step, -Player.Instance.limit);
	}

	[Fact]
	public void TrafficComesInWavesAndIsDroppedBehind()
	{
		StartRun();
		Run("frames 121");
		List<GameElement> traffic = new List<GameElement>(Active<Enemy>());
		traffic.AddRange(Active<Blockers>());
		Assert.NotEmpty(traffic);
		foreach (GameElement element in traffic)
		{
			Assert.InRange(element.transform.position.z, Car.z + 240, Car.z + 250);
			Assert.Contains(element.transform.position.x, new[] { -3.6f, -1.2f, 1.2f, 3.6f });
		}
		Enemy enemy = Active<Enemy>()[0];
		Vector3 spawned = enemy.transform.position;
		Run("frames 10");
		Assert.True(enemy.transform.position.z > spawned.z);
		Assert.Equal(-0.5f, enemy.transform.position.y, 3);
		Assert.NotEqual(0, enemy.F_Wheels[0].transform.localEulerAngles.x);
		enemy.Activate(Car + new Vector3(-3.6f, 0, LevelManager.disablerPoint - 1));
		Run("frames 1");
		Assert.False(enemy.isActive);
	}

	[Fact]
	public void SpawnIntervalShortensAsTheScoreGrows()
	{
		StartRun();
		LevelManager level = LevelManager.Instance;
		level.CreateArray();
		Assert.Equal(1.5f, level.spawntimer, 4);
		level.coin_count = 50;
		level.CreateArray();
		Assert.Equal(1.5f - 0.225f * (float)Math.Log(2), level.spawntimer, 4);
		level.coin_count = 500;
		level.CreateArray();
		Assert.Equal(1.5f - 0.225f * (float)Math.Log(11), level.spawntimer, 4);
	}

	[Fact]
	public void NoWaveComesTwiceInARow()
	{
		StartRun();
		LevelManager level = LevelManager.Instance;
		CallArray one = new CallArray(), two = new CallArray();
		one.enemy_position = new[] { LevelManager.LevelSpawnPointer.LEFT };
		two.enemy_position = new[] { LevelManager.LevelSpawnPointer.LEFT, LevelManager.LevelSpawnPointer.RIGHT };
		one.addcall_position = two.addcall_position = new LevelManager.LevelSpawnPointer[0];
		level.callArray = new[] { one, two };
		int last = 0;
		for (int i = 0; i < 20; i++)
		{
			foreach (GameElement element in EngineHost.FindAll<GameElement>()) element.Deactivate();
			level.CreateArray();
			int count = Active<Enemy>().Count + Active<Blockers>().Count;
			Assert.NotEqual(last, count);
			last = count;
		}
	}

	[Fact]
	public void PooledElementsAreReusedBeforeNewOnesAreMade()
	{
		LoadGame();
		int pooled = EngineHost.FindAll<PowerUp>().Count;
		for (int i = 0; i < 5; i++) LevelManager.Instance.CreateCoin(new Vector3(0, 0, i * 10));
		List<PowerUp> all = EngineHost.FindAll<PowerUp>();
		Assert.Equal(pooled + 2, all.Count);
		Assert.Equal(5, Active<PowerUp>().Count);
		PowerUp coin = all.Find(p => p.isActive);
		coin.Deactivate();
		LevelManager.Instance.CreateCoin(new Vector3(0, 0, 100));
		Assert.Equal(pooled + 2, EngineHost.FindAll<PowerUp>().Count);
		Assert.True(coin.isActive);
	}

	[Fact]
	public void AddOnsGiveACoinEveryThirdCallAndASackAfterThirteenCoins()
	{
		LoadGame();
		int calls = 0;
		Func<int, int> call = n => { for (int i = 0; i < n; i++, calls++) LevelManager.Instance.CallAddOn(new Vector3(0, 0, calls)); return n; };
		Func<string, int> active = name => Active<PowerUp>().FindAll(p => p.name == name + "(Clone)").Count;
		call(2);
		Assert.Equal(0, active("Coin"));
		call(1);
		Assert.Equal(1, active("Coin"));
		call(36);
		Assert.Equal(13, active("Coin"));
		Assert.Equal(0, active("Sack"));
		call(3);
		Assert.Equal(1, active("Sack"));
		call(3);
		Assert.Equal(14, active("Coin"));
	}

	[Fact]
	public void RoadPiecesAreRecycledOnceBehind()
	{
		StartRun();
		LevelManager.Instance.spawntimer = 1e9f;
		Run("frames 900");
		List<RoadElement> pieces = EngineHost.FindAll<RoadElement>();
		foreach (RoadElement piece in pieces)
			if (piece.isActive) Assert.True(piece.transform.position.z + RoadController.disablerPoint >= Car.z - 1);
			else Assert.Equal(-150, piece.transform.position.x);
		Assert.True(pieces.Count * 50 < RoadController.Instance.distance - RoadController.start_point);
	}

	[Fact]
	public void PickUpsScoreAndShowALabel()
	{
		StartRun();
		LevelManager.Instance.CreateCoin(Car + new Vector3(0, 0, 2));
		Run("frames 1");
		Assert.Equal(25, LevelManager.Instance.coin_count);
		Assert.Contains("\"+25p\" at viewport", Program.Screen());
		PowerUp sack = EngineHost.FindAll<PowerUp>().Find(p => p.name == "Sack(Clone)");
		sack.Activate(Car + new Vector3(0, 0, 2));
		Run("frames 1");
		Assert.Equal(125, LevelManager.Instance.coin_count);
		Assert.False(sack.isActive);
		Assert.Contains("\"+100p\" at viewport", Program.Screen());
		Run("frames 16");
		Assert.Empty(EngineHost.FindAll<GUIText>());
	}

	[Fact]
	public void CrashEndsTheRunAndKeepsTheScore()
	{
		StartRun();
		LevelManager.Instance.coin_count = 150;
		Enemy enemy = Active<Enemy>().Count > 0 ? Active<Enemy>()[0] : EngineHost.FindAll<Enemy>()[0];
		enemy.Activate(Car + new Vector3(0, 0, 3));
		Run("frames 1");
		Assert.NotEmpty(EngineHost.FindAll<Ragdoll>());
		Assert.False(enemy.isActive);
		Assert.Equal(new[] { 150, 0, 0 }, Preferences.Instance.score);
		Assert.Equal(150, PlayerPrefs.GetInt("score_0"));
		float camera = Camera.main.transform.position.z;
		Run("frames 170");
		Assert.Equal(camera, Camera.main.transform.position.z);
		Assert.False(Player.Instance.engineSource.isPlaying);
		Assert.Equal(new Vector3(100, 0, 0), Car);
		Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
		Run("frames 12");
		Assert.Equal(LevelManager.LevelStates.GAMEOVER, LevelManager.Instance.levelstate);
		Assert.Contains("\"Your Score was 150\"", Program.Screen());
		Run("tap GameOver_toScore");
		string screen = Program.Screen();
		Assert.Contains("\"1 ... 150\"", screen);
		Assert.Contains("\"3 ... 0\"", screen);
		Run("tap Score_toMenu");
		Assert.Equal(GUIManager_Main.MainStates.MENU, Gui.mainstate);
	}

	[Fact]
	public void PauseFreezesAndResumes()
	{
		StartRun();
		Run("tap Game_PauseButton");
		Assert.Equal(LevelManager.LevelStates.PAUSE, LevelManager.Instance.levelstate);
		Assert.False(Player.Instance.engineSource.isPlaying);
		Assert.Contains("ChartboostShowAd", Requests);
		Assert.Contains("Pause_Play [", Program.Screen());
		float z = Car.z;
		Run("frames 10");
		Assert.Equal(z, Car.z);
		Run("tap Pause_Play", "frames 2");
		Assert.True(Car.z > z);
		Assert.True(Player.Instance.engineSource.isPlaying);
		Run("background");
		Assert.Equal(LevelManager.LevelStates.PAUSE, LevelManager.Instance.levelstate);
		Run("tap Pause_More", "tap Pause_Menu");
		Assert.Contains("MoreGamesPage", Requests);
		Assert.Equal(GUIManager_Main.MainStates.MENU, Gui.mainstate);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SettingsSwitchMusicRateAndTutorial()
	{
		LoadGame();
		Run("tap MainMenu_Settings", "tap Settings_Music");
		Assert.False(Preferences.Instance.musicEnabled);
		Assert.False(SoundManager.Instance.Menu.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("musicenabled"));
		Run("tap Settings_RateApp", "tap Settings_Tutorial");
		Assert.Contains("RateIt", Requests);
		Assert.Contains("Tutorial_Phone [", Program.Screen());
		Run("tap Tutorial_Back", "tap Settings_Back", "tap MainMenu_Start", "frames 2");
		Assert.False(Player.Instance.engineSource.isPlaying || SoundManager.Instance.Level.isPlaying);
		Run("tap Game_PauseButton", "tap Pause_Menu", "tap MainMenu_Settings", "tap Settings_Music", "tap Settings_Back");
		Assert.True(SoundManager.Instance.Menu.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("musicenabled"));
	}

	[Fact]
	public void ALaterStartLoadsTheSavedPreferences()
	{
		LoadGame();
		Assert.Equal(1, PlayerPrefs.GetInt("musicenabled"));
		Preferences.Instance.musicEnabled = false;
		Preferences.Instance.score = new[] { 300, 200, 100 };
		Preferences.Instance.SaveConfigs();
		EngineHost.Reset();
		LoadGame();
		Assert.False(Preferences.Instance.musicEnabled);
		Assert.Equal(new[] { 300, 200, 100 }, Preferences.Instance.score);
		Assert.False(SoundManager.Instance.Menu.isPlaying);
	}

	[Fact]
	public void EnemiesThatTouchPileUpAndWrecksAreClearedAtGameOver()
	{
		StartRun();
		List<Enemy> enemies = EngineHost.FindAll<Enemy>();
		enemies[0].Activate(Car + new Vector3(3.6f, 0, 60));
		Run("frames 1");
		enemies[1].Activate(enemies[0].transform.position + new Vector3(0, 0, 1));
		Run("frames 1");
		Assert.False(enemies[0].isActive || enemies[1].isActive);
		List<Component> wrecks = WrecksNearCar();
		Assert.Equal(2, wrecks.Count);
		Assert.Equal(20, wrecks[0].rigidbody.velocity.z, 0);
		enemies[0].Activate(Car + new Vector3(0, 0, 3));
		Run("frames 185");
		Assert.Equal(LevelManager.LevelStates.GAMEOVER, LevelManager.Instance.levelstate);
		Assert.Empty(EngineHost.FindAll<RagDestruction>());
		Assert.Empty(EngineHost.FindAll<Ragdoll>());
	}
}
