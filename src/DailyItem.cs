/*
 * Switches which parts of one day cell in a reward list are visible. SetUI picks a layout from its
 * argument. Negative values show the item, the day, the check icon and the curtain. 0 shows the
 * today marker in place of the day label, and 1 shows the item and day with no check. 2 or more
 * hide the item and reward list and show the reward box.
 */
using UnityEngine;

public class DailyItem : MonoBehaviour
{
    public GameObject item;
    public GameObject day;
    public GameObject today;
    public GameObject checkIcon;
    public GameObject curtain;
    public GameObject rewardBox;
    public GameObject rewardList;

    public void SetUI(int i)
    {
        if (i < 0)
        {
            item.SetActive(true);
            day.SetActive(true);
            today.SetActive(false);
            checkIcon.SetActive(true);
            curtain.SetActive(true);
            rewardBox.SetActive(false);
            rewardList.SetActive(true);
            return;
        }

        switch (i)
        {
            case 0:
                item.SetActive(true);
                day.SetActive(false);
                today.SetActive(true);
                checkIcon.SetActive(false);
                curtain.SetActive(false);
                rewardBox.SetActive(false);
                rewardList.SetActive(true);
                break;
            case 1:
                item.SetActive(true);
                day.SetActive(true);
                today.SetActive(false);
                checkIcon.SetActive(false);
                curtain.SetActive(false);
                rewardBox.SetActive(false);
                rewardList.SetActive(true);
                break;
            default:
                item.SetActive(false);
                day.SetActive(true);
                today.SetActive(false);
                checkIcon.SetActive(false);
                curtain.SetActive(false);
                rewardBox.SetActive(true);
                rewardList.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Only turns on the curtain and the check icon, and leaves every other part as SetUI set it.
    /// </summary>
    public void GetReward()
    {
        curtain.SetActive(true);
        checkIcon.SetActive(true);
    }
}
