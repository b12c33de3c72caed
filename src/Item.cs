/*
 * Shows one item slot in one of four looks: locked, unlimited, counted, or empty with a plus sign,
 * toggling its child objects to match. SetBooster is a separate path that forces opaque white
 * tints and hides the lock, the plus and the count badge.
 */
using UnityEngine;
using TMPro;

public class Item : MonoBehaviour
{
    public tk2dSprite item;
    public tk2dSprite itemBg;
    public tk2dSprite itemPlus;
    public tk2dSprite itemUnlimit;
    public TextMeshPro itemCount;
    public GameObject itemLock;
    public GameObject itemCountBg;

    public void SetItemActive(bool isActive, bool isUnlock, bool isUnlimit, int _itemCount)
    {
        // A locked slot shows only the lock and returns before the other flags or the count are
        // read.
        if (isUnlock == false)
        {
            itemLock.SetActive(true);
            item.gameObject.SetActive(false);
            itemBg.gameObject.SetActive(false);
            itemUnlimit.gameObject.SetActive(false);
            itemPlus.gameObject.SetActive(false);
            itemCountBg.SetActive(false);
            return;
        }

        if (isUnlimit == true)
        {
            itemLock.SetActive(false);
            item.gameObject.SetActive(true);
            itemBg.gameObject.SetActive(true);
            itemUnlimit.gameObject.SetActive(true);
            itemPlus.gameObject.SetActive(false);
            itemCountBg.SetActive(false);
        }
        else
        {
            // A zero or negative count shows the plus sign instead of a number. The count text is
            // only rewritten when the count is positive, so the old text stays under the hidden
            // badge.
            if (_itemCount > 0)
            {
                itemLock.SetActive(false);
                item.gameObject.SetActive(true);
                itemBg.gameObject.SetActive(true);
                itemUnlimit.gameObject.SetActive(false);
                itemCount.text = _itemCount + "";
                itemCountBg.SetActive(true);
                itemPlus.gameObject.SetActive(false);
            }
            else
            {
                itemLock.SetActive(false);
                item.gameObject.SetActive(true);
                itemBg.gameObject.SetActive(true);
                itemUnlimit.gameObject.SetActive(false);
                itemCountBg.SetActive(false);
                itemPlus.gameObject.SetActive(true);
            }
        }
        
    }

    public void SetBooster()
    {
        // Leaves the visibility of the item, its background and the unlimited marker as they were.
        item.color = new Color(1f, 1f, 1f, 1f) ;
        itemBg.color = new Color(1f, 1f, 1f, 1f);

        itemLock.SetActive(false);
        itemPlus.gameObject.SetActive(false);
        itemCountBg.SetActive(false);
    }
}
