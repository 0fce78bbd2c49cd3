// Stand-in for InfiniteListPopulator of the InfiniteList_NGUI add-on: holds the list's scroll view; nothing is recycled.
using System.Collections;
using UnityEngine;

public class InfiniteListPopulator : MonoBehaviour
{
	public UIScrollView draggablePanel;

	public IEnumerator ItemIsInvisible(int itemNumber)
	{
		yield break;
	}
}
