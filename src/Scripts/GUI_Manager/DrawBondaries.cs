/*
 * Draws a small cyan wire sphere in the editor at this object's position.
 */
using UnityEngine;

public class DrawBondaries : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(transform.position, 0.1f);
	}
}
