/*
 * Switches between two guide visuals, showing the filled area, the empty area or neither, so at
 * most one is active.
 */
using UnityEngine;
using PriveLio;

public class GuideArea : BMRecycler
{
    public GameObject guideArea;
    public GameObject guideAreaEmpty;

    public void DoDataExchange()
    {
    }

    public void ShowGuideArea()
    {
        guideArea.SetActive(true);
        guideAreaEmpty.SetActive(false);
    }

    public void ShowGuideAreaEmpty()
    {
        guideArea.SetActive(false);
        guideAreaEmpty.SetActive(true);
    }

    public void TurnOff()
    {
        guideArea.SetActive(false);
        guideAreaEmpty.SetActive(false);
    }
}
