/*
 * Lays out one page of level buttons as a grid centred on the page. Reset takes the grid size,
 * spacing and prefab from a tk2dUIScrollPage, creates any missing buttons and positions every one
 * of them.
 */
using System.Collections.Generic;
using UnityEngine;
using K9;

public class PackagePage : MonoBehaviour
{
  public GameObject this[int index]
  {
    // Indices past the end return null, but a negative index throws.
    get { return index < levels.Count ? levels[index] : null; }
  }

  List<GameObject> levels = new List<GameObject>();

  int packageWidth = 0;
  int packageHeight = 0;

  public void Reset(tk2dUIScrollPage scrollPage)
  {
    packageWidth = scrollPage.packageWidth;
    packageHeight = scrollPage.packageHeight;

    Vector2 levelSize = scrollPage.levelSize;
    Vector2 packageMargin = scrollPage.packageMargin;
    Vector2 packageOffset = scrollPage.packageOffset;

    int packageLevelCount = packageWidth * packageHeight;

    // The pool only grows. If the grid later shrinks, the surplus objects stay in the list and
    // keep their old positions.
    if (levels.Count < packageLevelCount)
    {
      int diffLevelCount = packageLevelCount - levels.Count;
      for (int i = 0; i < diffLevelCount; ++i)
      {
        GameObject newLevel = GameObject.Instantiate<GameObject>(scrollPage.levelPrefab);
        newLevel.transform.parent = transform;
        levels.Add(newLevel);
      }
    }

    // For 3 columns of width 100 with margin 10: 300 + 20 = 320 wide, pivot 160. Column 0 lands at
    // 0 - 160 + 50 = -110 and column 2 at 220 - 160 + 50 = 110, both before the offset.
    float packageWidthSize = (levelSize.x * packageWidth) + (packageMargin.x * (packageWidth - 1));
    float packageHeightSize = (levelSize.y * packageHeight) + (packageMargin.y * (packageHeight - 1));
    float piovtX = packageWidthSize * 0.5f;
    float piovtY = packageHeightSize * 0.5f;

    for (int y = 0; y < packageHeight; ++y)
    {
      for (int x = 0; x < packageWidth; ++x)
      {
        GameObject level = levels[(y * packageWidth + x)];

        float posX = ((x * (levelSize.x + packageMargin.x)) - (piovtX)) + (levelSize.x * 0.5f) + packageOffset.x;
        // Rows go downward from the top edge. z of -1 places levels in front of the page.
        float posY = (-(y * (levelSize.y + packageMargin.y)) + (piovtY)) - (levelSize.y * 0.5f) + packageOffset.y;
        Vector3 position = new Vector3(posX, posY, -1);

        level.transform.localPosition = position;
      }
    }
  }

}
