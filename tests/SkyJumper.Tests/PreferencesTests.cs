using UnityEngine;
using Xunit;

public class PreferencesTests : SceneTest
{
	static Preferences Fresh()
	{
		return new GameObject("Preferences").AddComponent<Preferences>();
	}

	[Fact]
	public void FirstStartWritesTheDefaults()
	{
		Preferences preferences = Fresh();
		Assert.True(preferences.musicEnabled && preferences.fxEnabled);
		Assert.Equal(1, PlayerPrefs.GetInt("musicenabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("fxenabled"));
		Assert.True(PlayerPrefs.HasKey("score_2"));
		Assert.Equal(new[] { 0, 0, 0 }, preferences.score);
	}

	[Fact]
	public void InsertScoreKeepsTheTopThreeInOrder()
	{
		Preferences preferences = Fresh();
		preferences.InsertScore(100);
		preferences.InsertScore(300);
		preferences.InsertScore(200);
		preferences.InsertScore(250);
		Assert.Equal(new[] { 300, 250, 200 }, preferences.score);
		Assert.Equal(250, preferences.lastScore);
		preferences.InsertScore(50);
		Assert.Equal(new[] { 300, 250, 200 }, preferences.score);
		Assert.Equal(50, preferences.lastScore);
	}

	[Fact]
	public void SavedConfigsLoadBack()
	{
		Preferences preferences = Fresh();
		preferences.musicEnabled = false;
		preferences.InsertScore(75);
		preferences.SaveConfigs();
		EngineHost.Reset();
		Preferences loaded = Fresh();
		Assert.False(loaded.musicEnabled);
		Assert.True(loaded.fxEnabled);
		Assert.Equal(new[] { 75, 0, 0 }, loaded.score);
	}

	[Fact]
	public void ScaleModes()
	{
		UIBase.bwidth = 1024;
		UIBase.bheight = 768;
		UIBase ui = new UIBase();
		Rect scale;
		EngineHost.SetScreen(2048, 768);
		ui.CalculeScaleMode(out scale);
		Assert.Equal(new Rect(2, 1, 2, 1), scale);
		ui.scalemode = UIBase.ScaleMode.Quadratic;
		ui.CalculeScaleMode(out scale);
		Assert.Equal(new Rect(2, 1, 1, 1), scale);
		EngineHost.SetScreen(512, 1536);
		ui.CalculeScaleMode(out scale);
		Assert.Equal(new Rect(0.5f, 2, 0.5f, 0.5f), scale);
	}
}
