/*
 * Runs the spawning side of a run. Awake creates the player and fills pools of enemies, coins and
 * sacks. Once the main GUI reports GAME, Update counts time and calls CreateArray whenever the
 * spawn interval passes. CreateArray picks a pattern from callArray and places its enemies in
 * lanes ahead of the player, then its pickups through CallAddOn. The shared position field carries
 * each lane from Calcule_Position to the spawn call that follows it, so the two must run in that
 * order. StartGame, Pause, Resume and CallGameEnd change levelstate, which the other game scripts
 * read each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour 
{

	private static LevelManager instance;
	
	/// <summary>
	/// World z below which Ragdoll and RagDestruction destroy their object while the level is in
	/// GAME.
	/// </summary>
	public static int disablerPoint = -23;
	public enum LevelStates {LOAD, GAME, PAUSE, GAMEOVER}
	public enum LevelMode {NORMAL, TURBO, SKID}
	public enum LevelSpawnPointer {MIDLEFT, MIDRIGHT ,RIGHT, LEFT}
	
	public LevelMode levelmode;
				
					public float pointer_midleft;
					public float pointer_midright;
					public float pointer_right;		
					public float pointer_left;		
	
			private float spawndistance = 250;
			
	public LevelStates levelstate;
	
	public GameObject player;
	public GameObject [] enemys;
	public GameObject add_coin;
	public GameObject add_sack;
	
	public const float EulerNumber = 2.7182817f;

	public CallArray [] callArray;
	
	private float T_constGrow = 1.5f;
	private float T_angularGrow;
	private float T_primaryGrow = -0.225f;
	
	public float spawntimed;
	public float spawntimer;
	
	public float turbotime;
	
	private int randomarray;
		private int lastarray;
	
	private int randomspawn;
	
	
	private int addcall;
	private int addon;

	int i;

	
	private int index;
	public Vector3 position;
	
	bool hasCreated;
	
	Player mplayer;
	
	List<GameElement> enemys_l;
	List<GameElement> coins;
	List<GameElement> sacks;
	
	int index_enemys;
	int index_sacks;
	int index_coin;
	
	public int coin_count;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static LevelManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () 
	{
		addon = 0;
		addcall = 0;
		
		turbotime = 0;
		
		instance = this;
		
		// Creates the position vector 
		position = new Vector3(50,0,0);


		enemys_l = new List<GameElement>();
		coins = new List<GameElement>();
		sacks = new List<GameElement>();
		
		// The player appears at z -6, and the pooled objects wait at (50,0,0), off the road, until
		// they are activated at a spawn position.
		mplayer = ((GameObject)Instantiate(player,new Vector3(0,0,-6),Quaternion.identity)).GetComponent<Player>();

		// Cria uma lista para armazenar as instancias e nao ter alocacao de memoria alem do necessario
		index = 0;
		while(index<enemys.Length)
		{
			enemys_l.Add(((GameObject)Instantiate(enemys[index],position,Quaternion.identity)).GetComponent<GameElement>());
			index++;
		}
		
		index = 0;
		while(index<2)
		{
			sacks.Add(((GameObject)Instantiate(add_sack,position,Quaternion.identity)).GetComponent<GameElement>());
			index++;
		}
		
		index = 0;
		while(index<3)
		{
			coins.Add(((GameObject)Instantiate(add_coin,position,Quaternion.identity)).GetComponent<GameElement>());
			index++;
		}
		
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		
		// LOAD switches to GAME on the first frame the main menu is in its GAME state, and
		// spawning begins the frame after.
		if(GUIManager_Main.Instance.mainstate == GUIManager_Main.MainStates.GAME)
		{
			if(levelstate == LevelStates.LOAD)
			{
				levelstate = LevelStates.GAME;
			}
			else if(levelstate == LevelStates.GAME)
			{	
				// Time.deltaTime is zero while Pause holds timeScale at 0, so no time accrues
				// then; any time beyond spawntimer is dropped when the counter resets.
				spawntimed += Time.deltaTime;
				if(spawntimed>=spawntimer)
				{
					CreateArray();
					spawntimed = 0;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Writes the lane for element i of the pattern into position, spawndistance ahead of the
	/// player; for example, RIGHT with the player at z 10 gives (pointer_right, 0, 260).
	/// </summary>
	public void Calcule_Position(ref LevelSpawnPointer [] spawnpointer, ref int i)
	{
		if(spawnpointer[i] == LevelSpawnPointer.LEFT)
		{
			 position = new Vector3(pointer_left,0,Player.Instance.transform.position.z+spawndistance);
		}
		if(spawnpointer[i] == LevelSpawnPointer.RIGHT)
		{
			 position = new Vector3(pointer_right,0,Player.Instance.transform.position.z+spawndistance);

		}
		if(spawnpointer[i] == LevelSpawnPointer.MIDLEFT)
		{
			 position = new Vector3(pointer_midleft,0,Player.Instance.transform.position.z+spawndistance);

		}
		if(spawnpointer[i] == LevelSpawnPointer.MIDRIGHT)
		{
			 position = new Vector3(pointer_midright,0,Player.Instance.transform.position.z+spawndistance);

		}
	}
	
	/// <summary>
	/// Shortens the interval as the score grows: spawntimer = 1.5 - 0.225 * ln(1 + coin_count/50),
	/// which is 1.5 s at 0 points, about 1.34 s at 50 and about 1.25 s at 100.
	/// </summary>
	void CalculeTimer()
	{
		T_angularGrow = Instance.coin_count/50f;
		spawntimer = T_constGrow + T_primaryGrow*(Mathf.Log(1+T_angularGrow,EulerNumber));
	}
	
	void OnApplicationPause(bool pause)
	{
		if(levelstate == LevelStates.GAME && pause)
		{
			Instance.Pause();
		}
	}
	
	/// <summary>
	/// Only every third call spawns anything; of those spawns, thirteen in a row are coins (addon 0
	/// through 12), the next is a sack, and then addon restarts at 0.
	/// </summary>
	public void CallAddOn(Vector3 position)
	{
		addcall ++;
		if(addcall>=3)
		{
			
			if(addon<=12)
			{
				CreateElement(add_coin,ref coins,position,ref index_coin);
				addon +=1;
			}
			else 
			{
				CreateElement(add_sack,ref sacks,position,ref index_sacks);
				addon = 0;	
			}
			addcall = 0;
		}
	}
	
	public void CreateCoin(Vector3 position)
	{
		CreateElement(add_coin,ref coins,position,ref index_coin);
	}
	
	
	public void CreateArray ()
	{		
		//Get the array
		randomarray = Random.Range(0,callArray.Length); 		
		// A repeat is bumped to the next index, wrapping to 0: with four patterns and lastarray 3,
		// a roll of 3 becomes 0. Since lastarray starts at 0, the first pattern is never index 0
		// unless there is only one.
		if(randomarray == lastarray)
		{
			randomarray +=1;	
			if(randomarray == callArray.Length)
			{
				randomarray =0;
			}
		
		}
		lastarray = randomarray;
		//Create the center enemys
		if(callArray[randomarray].enemy_position.Length>0)
		{		
			for(i=0;i<callArray[randomarray].enemy_position.Length;i++)
			{
				Calcule_Position(ref callArray[randomarray].enemy_position,ref i);				
				// The prefab rolled here matters only when the enemy pool has no inactive object,
				// since CreateElement reuses any inactive enemy regardless of its type.
				randomspawn = Random.Range(0,enemys.Length); 
				CreateElement(enemys[randomspawn],ref enemys_l,position,ref index_enemys);
			}
		}		
		
		CalculeTimer();
		
		if(callArray[randomarray].addcall_position.Length>0)
		{
			for(i=0;i<callArray[randomarray].addcall_position.Length;i++)
			{
				Calcule_Position(ref callArray[randomarray].addcall_position,ref i);
				CallAddOn(position);		
			}
		}
	}
	
	
	/// <summary>
	/// Activates a pooled object in three stages: scan forward from the cursor plus one, scan again
	/// from 0, and otherwise instantiate ThisElement and append it. With three coins and cursor 0,
	/// the scan starts at 1; if coin 1 is free, it is activated and the cursor ends at 2.
	/// </summary>
	private void CreateElement(GameObject ThisElement,ref List<GameElement> elements,Vector3 position,ref int index)
	{
		hasCreated = false;
		index ++;
		while(!hasCreated && index<elements.Count)
		{
			if(index<elements.Count)
			{
				if(elements[index].isActive == false)
				{
					elements[index].Activate(position);
					hasCreated = true;
				}
				index ++;
			}
		}
		
		if(!hasCreated)
		{
			index = 0;
			while(index<elements.Count)
			{
				if(elements[index].isActive == false)
				{
					elements[index].Activate(position);
					hasCreated = true;
					break;
				}
				index ++;
			}
		}
		
		if(!hasCreated)
		{			 
			elements.Add(((GameObject)Instantiate(ThisElement,position,Quaternion.identity)).GetComponent<GameElement>());
			index = elements.Count-1;
			elements[index].Activate(position);
		}
	}
	
	private void CreateElement(int n_element,ref GameObject [] TheseElement,ref List<List<GameElement> > elements,Vector3 position,ref int index)
	{
		hasCreated = false;
		index ++;
		
		while(!hasCreated && index<elements[n_element].Count)
		{
			if(index<elements[n_element].Count)
			{
				if(elements[n_element][index].isActive == false)
				{
					elements[n_element][index].Activate(position);
					hasCreated = true;

				}
				index ++;
			}
		}
		
		if(!hasCreated)
		{
			index = 0;
			while(index<elements[n_element].Count)
			{
				if(elements[n_element][index].isActive == false)
				{
					elements[n_element][index].Activate(position);
					hasCreated = true;

					break;
				}
				index ++;
			}
		}
		
		if(!hasCreated)
		{			 
			elements[n_element].Add(((GameObject)Instantiate(TheseElement[n_element],position,Quaternion.identity)).GetComponent<GameElement>());
			index = elements[n_element].Count-1;
			elements[n_element][index].Activate(position);
			Debug.Log("Created New Element: "+n_element);
		}
	}
	
	private void DeactivateAll(ref List<GameElement> elements)
	{
		foreach(GameElement element in elements)
		{
			element.Deactivate();
		}
	}
	
	private void DeactivateAll(ref List<List<GameElement> > elements)
	{
		foreach(List<GameElement> elements_l in elements)
		{
			foreach(GameElement element in elements_l)
			{
					element.Deactivate();
			}
		}
	}
	
	private void SetSpeed(ref List<GameElement> elements,float speed)
	{
		foreach(GameElement element in elements)
		{
			element.SetSpeed(speed);
		}
	}
	
	private void SetSpeed(ref List<List<GameElement> > elements,float speed)
	{
		foreach(List<GameElement> elements_l in elements)
		{
			foreach(GameElement element in elements_l)
			{
					element.SetSpeed(speed);
			}
		}
	}
	
	public void Reload()
	{
		spawntimed = 0;
		spawntimer = 2;
		turbotime = 0;
		coin_count = 0;
	}
	
	/// <summary>
	/// Sets GAME directly, so Update skips LOAD; RoadController.Reset moves the road build point
	/// back to its start.
	/// </summary>
	public void StartGame()
	{		
		levelmode = LevelMode.NORMAL;
		RoadController.Instance.Reset();
		Instance.levelstate = LevelStates.GAME;
		mplayer.Activate();
		mplayer.PlayCarSound();
		Time.timeScale = 1;
	}
	
	public void Pause()
	{
		Time.timeScale = 0;
		mplayer.StopCarSound();
		MasterCenter_IOS.Instance.ChartboostShowAd();
		levelstate = LevelStates.PAUSE;
	}
	
	public void Resume()
	{
		Time.timeScale = 1;
		mplayer.PlayCarSound();
		Instance.levelstate = LevelStates.GAME;
	}
	
	public bool Turbo()
	{
		return false;
	}
	
	/// <summary>
	/// Started by Player.ApplyDamage. It stores and saves the score, sets SKID, waits three scaled
	/// seconds, fills the game-over and top-three texts and shows an ad. Only then does it set
	/// GAMEOVER, which makes the player and the wrecks clear themselves.
	/// </summary>
	public IEnumerator CallGameEnd()
	{
		Preferences.Instance.InsertScore(coin_count);
		Preferences.Instance.SaveConfigs();		
		levelmode = LevelMode.SKID;
		yield return new WaitForSeconds(3);
		GUIManager_Main.Instance.GameOver_YouScoreTX.Text = "Your Score was "+Preferences.Instance.lastScore.ToString();
		GUIManager_Main.Instance.Score_Score1.Text = "1 ... "+Preferences.Instance.score[0].ToString();
		GUIManager_Main.Instance.Score_Score2.Text = "2 ... "+Preferences.Instance.score[1].ToString();
		GUIManager_Main.Instance.Score_Score3.Text = "3 ... "+Preferences.Instance.score[2].ToString();
		MasterCenter_IOS.Instance.ShowAd();
		levelstate = LevelStates.GAMEOVER;
	}
	
}
