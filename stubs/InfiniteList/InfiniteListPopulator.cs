// Stand-in for InfiniteListPopulator of the InfiniteList_NGUI add-on: holds the list's scroll view and the items scrolled out of sight.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfiniteListPopulator : MonoBehaviour
{
	public UIScrollView draggablePanel;
	public readonly List<int> invisibleItems = new List<int>();

	public IEnumerator ItemIsInvisible(int itemNumber)
	{
		if (!invisibleItems.Contains(itemNumber)) invisibleItems.Add(itemNumber);
		yield break;
	}
}
