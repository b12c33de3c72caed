/*
 * Counts a TextMeshPro number up or down one unit at a time over a set duration, starting from the
 * digits currently shown. Coroutines run on the static instance assigned in Awake.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class TextMeshEx : MonoBehaviour
{
    private static readonly string  NUMBERS = "0123456789";

    public static TextMeshEx instance;

    IEnumerator routine;
    void Awake ()
    {
        instance = this;    
    }
    
    public void IncreaseNumberWithAnimation (TextMeshPro tm, int goal, float duration = 0.5f)
    {
        routine = CoIncreaseNumberWithAnimation(tm, goal, duration);
        instance.StartCoroutine(routine);
    }

    IEnumerator CoIncreaseNumberWithAnimation(TextMeshPro tm, int goal, float duration)
    {
        int targetNumber = TrimToNumber(tm);
        int interval = Mathf.Abs(goal - targetNumber);
        float time=0.0f;
        int step = 0;
        int addNumber = goal > targetNumber ? 1 : -1;
        while(targetNumber != goal)
        {
            // Step k waits until elapsed time reaches duration/interval*k; going from 10 to 14
            // over 0.5 s, the steps land at 0, 0.125, 0.25 and 0.375 s, and a long frame can apply
            // several steps at once.
            while (time < duration / interval * step)
            {
                time += Time.deltaTime;
                yield return null;
            }
            targetNumber += addNumber;
            tm.text = targetNumber.ToString("N0");
            step++;
        }
    }

    /// <summary>
    /// Keeps only digits, so "12,345" reads as 12345 and a minus sign is dropped; no digits or an
    /// int overflow logs an error and returns 0.
    /// </summary>
    public int TrimToNumber(TextMeshPro tm)
    {
        string strFilteredReverse = "";
        
        for(int i=0;i<tm.text.Length;i++)
        {
            if( NUMBERS.IndexOf(tm.text[i])>-1 )
                strFilteredReverse+=tm.text[i];
        }
 
        int intFiltered;
        if( int.TryParse(strFilteredReverse, out intFiltered) )
            return intFiltered;
        else
        {
            Debug.LogError("Error : TrimToNumber");
            return 0;
        }
            
            
    }

    
}
