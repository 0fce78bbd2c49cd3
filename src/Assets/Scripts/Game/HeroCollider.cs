/*
 * Passes each hero collision to the enemy as a hit that is not targeted.
 */
using UnityEngine;

public class HeroCollider : MonoBehaviour {

	public void heroCollider() {
		EnemyController.instance.enemyTriggerEnter(false);
	}
}
