using System.Collections.Generic;
using UnityEngine;

// A horizontal row of package pages, each a packageWidth x packageHeight grid of levelPrefab
// instances (PackagePage lays them out). The listener (an IScrollPage, or an IScrollLevel to fill and
// show or hide each level) hears of every page update and of the page change.
public class tk2dUIScrollPage : MonoBehaviour
{
	public int packageWidth = 4;
	public int packageHeight = 5;
	public Vector2 levelSize = Vector2.one;
	public Vector2 packageMargin;
	public Vector2 packageOffset;
	public GameObject levelPrefab;
	public float pageSpacing = 10f;
	public int pageCount;
	public MonoBehaviour listener;

	readonly List<PackagePage> pages = new List<PackagePage>();
	int currentPage = -1;

	void Start()
	{
		ShowPage(0);
	}

	public void ShowPage(int pageIndex)
	{
		if (pageCount == 0)
			return;
		while (pages.Count < pageCount)
		{
			GameObject page = new GameObject("page" + pages.Count);
			page.transform.SetParent(transform, false);
			page.transform.localPosition = new Vector3(pages.Count * pageSpacing, 0f, 0f);
			pages.Add(page.AddComponent<PackagePage>());
		}
		pageIndex = Mathf.Clamp(pageIndex, 0, pageCount - 1);
		for (int i = 0; i < pageCount; i++)
			UpdatePage(i);
		Vector3 position = transform.localPosition;
		position.x = -pageIndex * pageSpacing;
		transform.localPosition = position;
		if (pageIndex != currentPage && listener is IScrollPage)
			((IScrollPage)listener).OnChangedPage(this, pages[pageIndex].gameObject, pageIndex);
		currentPage = pageIndex;
	}

	void UpdatePage(int pageIndex)
	{
		PackagePage page = pages[pageIndex];
		page.Reset(this);
		IScrollPage target = listener as IScrollPage;
		if (target == null)
			return;
		target.OnUpdatePage(this, page.gameObject, pageIndex);
		IScrollLevel levels = target as IScrollLevel;
		for (int i = 0; levels != null && i < packageWidth * packageHeight; i++)
		{
			bool enable;
			levels.OnUpdateLevel(this, page[i], pageIndex, i, out enable);
			page[i].SetActive(enable);
		}
	}
}
