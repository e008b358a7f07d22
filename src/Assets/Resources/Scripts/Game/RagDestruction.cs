/*
 * Removes a single-rigidbody wreck once it falls behind LevelManager.disablerPoint during play, or
 * at once on game over; SetVelocity sets its linear and angular velocity.
 */
using UnityEngine;

public class RagDestruction: MonoBehaviour 
{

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
		rigidbody.velocity = staticforce;
		rigidbody.angularVelocity = angular;
	}
	
}
