/*
 * Destroys the linked Enemy when an Enemy-tagged collider enters this trigger.
 */
using UnityEngine;

public class EnemyHitScanner : MonoBehaviour {
    public Enemy enemy;

    void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.tag.Equals("Enemy"))
        {
            enemy.CallDestroy();
        }
    }
}
