/*
 * Uses the same cleanup rule as RagDestruction for a multi-body wreck; SetVelocity, called by
 * Player.ApplyDamage, gives every body in root_body the same linear and angular velocity.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour 
{
	public Rigidbody [] root_body;
	
	void Update()
	{
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
			if(transform.position.z < LevelManager.disablerPoint)
			{
				Destroy(gameObject);
			}
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
		{
			Destroy(gameObject);
		}
	}
	
	public void SetVelocity(Vector3 staticforce,Vector3 angular)
	{
	foreach(Rigidbody body in root_body)
	{
		body.velocity = staticforce;
		body.angularVelocity = angular;	
	}
	}
	
}
