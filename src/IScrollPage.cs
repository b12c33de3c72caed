/*
 * Receives page changes and page updates from a tk2d scroll page.
 */
using UnityEngine;

public interface IScrollPage
{
	void OnChangedPage(tk2dUIScrollPage scrollPage, GameObject page, int pageIndex);

	void OnUpdatePage(tk2dUIScrollPage scrollPage, GameObject page, int pageIndex);
}
