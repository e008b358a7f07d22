/*
 * Keeps the sound switches and a three-entry high-score table in PlayerPrefs. Awake loads them; if
 * any key is missing, LoadConfigs writes defaults instead, with both sounds on and the current
 * score values.
 */
using UnityEngine;

public class Preferences : MonoBehaviour 
{

	private const string fxkey = "fxenabled";
	private const string musickey = "musicenabled";
	private const string scorekey = "score_";

	private static Preferences instance;
	public int lastScore;
	public bool musicEnabled;
	public bool fxEnabled;
	public int []score= new int[3];
	public int gamecenterscore;
	
	public static Preferences Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
		
		LoadConfigs();
	}
	
	public void LoadConfigs()
	{
		if(CheckConfigs())
		{
			fxEnabled = PlayerPrefs.GetInt(fxkey)==1;
			musicEnabled = PlayerPrefs.GetInt(musickey)==1;
			for(int i=0;i<score.Length;i++)
			{
				score[i] = PlayerPrefs.GetInt(scorekey+i);
			}
			
		}
		else 
		{
			fxEnabled = true;
			PlayerPrefs.SetInt(fxkey,1);
			musicEnabled = true;
			PlayerPrefs.SetInt(musickey,1);

			for(int i=0;i<score.Length;i++)
			{
				PlayerPrefs.SetInt(scorekey+i,score[i]);
			}
		}
		
	}
	
	public bool CheckConfigs()
	{
		bool fx = PlayerPrefs.HasKey(fxkey);
		bool music = PlayerPrefs.HasKey(musickey);
		
		int i=0;
		bool points = true;
		while(i<score.Length && points)
		{
			if(!PlayerPrefs.HasKey(scorekey+i))
			{
				points = false;	
			}
			i++;
		}
		
		return fx&&music&&points;
	}
	
	public void SaveConfigs()
	{
		if(fxEnabled)
		{
			PlayerPrefs.SetInt(fxkey,1);
		}
		else 
		{
			PlayerPrefs.SetInt(fxkey,0);
		}
		
		if(musicEnabled)
		{
			PlayerPrefs.SetInt(musickey,1);
		}
		else 
		{
			PlayerPrefs.SetInt(musickey,0);
		}

		
		for(int i=0;i<score.Length;i++)
		{
			PlayerPrefs.SetInt(scorekey+i,score[i]);
		}
	}
	
	/// <summary>
	/// Keeps score in descending order: the first entry smaller than insertion is replaced after
	/// the rest shift down, so [300,200,100] with 250 becomes [300,250,200]. A tie goes after the
	/// existing score, a value below all three is dropped, and lastScore is set either way.
	/// </summary>
	public void InsertScore(int insertion)
	{
		int i = 0;
		bool inserted = false;
		
		while(!inserted && i<score.Length)
		{
			if(score[i]<insertion)
			{
				for(int j=score.Length-1;j>i;j--)
				{
					score[j] = score[j-1];
				}
				score[i] = insertion;
				inserted = true;
			}
			i++;
		}
		
		lastScore = insertion;
	}
	
	
}
