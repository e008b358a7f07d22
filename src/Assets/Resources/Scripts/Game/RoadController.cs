/*
 * Lays road segments ahead of the player from per-prefab pools. Start builds one pool and one
 * search cursor per RoadArray prefab, then Reset puts the build point, distance, at -100. Each
 * frame in GAME, Update adds random segments at the far end until distance reaches 250 past the
 * player's z.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadController : MonoBehaviour 
{
	private static RoadController instance;
	
	public GameObject [] RoadArray;
	public static float start_point = -100f;
	public static float delta = 250f;
	public static float point_height = -7f; 
	
	private RoadElement firstRoad;
	private RoadElement nextRoad;
	private RoadElement createdRoad;
	
	private List<List<RoadElement> > roadpool;
	public static float roadpreserver;
	public static int disablerPoint = 175;


	private int [] index_road;
	private int index;
	private int randomroad;
	
	public float distance;

	public static RoadController Instance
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
	
	void Start()
	{
		roadpool = new List<List<RoadElement>>();
		index = 0;
		while(index<RoadArray.Length)
		{
			roadpool.Add(new List<RoadElement>());
			index ++;
		}
		index_road = new int [RoadArray.Length];
		
		Reset();
	}
	
	void Update()
	{
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
			// Each segment is centred half its road_space_constant past distance, which then
			// advances by the full length: with length 50 from -100, the first segment sits at z
			// -75 and distance becomes -50. The length must be positive for this loop to end.
			while(Player.Instance.transform.position.z+delta>distance)
			{
				randomroad = Random.Range(0,RoadArray.Length);
				createdRoad = FindRoadElement(randomroad,ref RoadArray,ref roadpool,ref index_road[randomroad]);
				createdRoad.Activate(new Vector3(0,point_height,distance+createdRoad.road_space_constant/2f));
				distance+= createdRoad.road_space_constant;				
			}
		}
	}
	
	public void Reset()
	{
		distance = RoadController.start_point;
	}
	

	/// <summary>
	/// Uses the same forward, wrap-around and grow search as LevelManager.CreateElement, but
	/// returns the element without activating it; Update activates it right away.
	/// </summary>
	RoadElement FindRoadElement(int n_element,ref GameObject [] RoadObjects,ref List<List<RoadElement> > elements,ref int index)
	{
		index ++;
		while(index<elements[n_element].Count)
		{
			if(index<elements[n_element].Count)
			{
				if(elements[n_element][index].isActive == false)
				{
					return elements[n_element][index];
				}
				index ++;
			}
		}
		
		index = 0;
		while(index<elements[n_element].Count)
		{
			if(elements[n_element][index].isActive == false)
			{
				return elements[n_element][index];
			}
			index ++;
		}
				
		elements[n_element].Add(((GameObject)Instantiate(RoadObjects[n_element],Vector3.zero,Quaternion.identity)).GetComponent<RoadElement>());
		index = elements[n_element].Count-1;
		return elements[n_element][index];
	}
}
