/*
 * Forwards its one public call to GameUIManager's time-warp key animation.
 */
using UnityEngine;

public class TimeWarpKeyCollider : MonoBehaviour {

	public TimeWarpKeyCollider()
	{
		
	}
	
	public void timeWarpKeyCollider()
	{
		GameUIManager.instance.TimeWarpKeyAnimation ();
	}
}
