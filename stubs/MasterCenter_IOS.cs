// Stand-in for MasterCenter_IOS, the game's iOS services wrapper (ads, Game Center, App Store pages).
// Those services are not rebuilt: each request is logged and kept where a test can see it.
using UnityEngine;
using System.Collections.Generic;

public class MasterCenter_IOS : MonoBehaviour
{
	private static MasterCenter_IOS instance;
	public List<string> requests = new List<string>();

	public static MasterCenter_IOS Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	private void Request(string request)
	{
		requests.Add(request);
		Debug.Log("MasterCenter_IOS: " + request);
	}

	public void ShowAd() { Request("ShowAd"); }
	public void ChartboostShowAd() { Request("ChartboostShowAd"); }
	public void Leaderboard_ShowLeaderboard() { Request("Leaderboard_ShowLeaderboard"); }
	public void RateIt() { Request("RateIt"); }
	public void MoreGamesPage() { Request("MoreGamesPage"); }
}
