/*
 * Holds a 2D sprite reference; its pixel-perfect method has an empty body.
 */
using UnityEngine;

public class EnemyEvent : MonoBehaviour {

	public UI2DSprite sprite;
	
	private void SpriteMakePixelPerfect() {
	}
}
