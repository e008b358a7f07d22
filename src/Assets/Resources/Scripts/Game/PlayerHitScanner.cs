/*
 * Turns trigger contacts into game events: an Enemy tag ends the run through ApplyDamage, while
 * Coin and Sack tags add points. The hit object's parent GameElement is then released through
 * CallDestroy, so each tagged collider must sit under one.
 */
using UnityEngine;

public class PlayerHitScanner : MonoBehaviour 
{
	
	public Player player;
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "Enemy")
		{
			player.ApplyDamage(collider.transform.position);
			collider.transform.parent.GetComponent<GameElement>().CallDestroy();
		}
		else if(collider.gameObject.tag == "Coin")
		{
			player.AddCoin(collider.transform.position);
			collider.transform.parent.GetComponent<GameElement>().CallDestroy();
		}
		else if(collider.gameObject.tag == "Sack")
		{
			player.AddSack(collider.transform.position);
			collider.transform.parent.GetComponent<GameElement>().CallDestroy();
		}
	}
	
}
