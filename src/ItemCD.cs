/*
 * Tracks a three-second timer: isCD starts true, UseItem sets it false, and a coroutine sets it
 * back to true after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemCD : MonoBehaviour
{
    //是否在cd
    [HideInInspector]
    public bool isCD = true;
    void Start()
    {

    }
    void Update()
    {

    }
    //使用道具
    public void UseItem()
    {
        isCD = false;
        StartCoroutine(CDTime());
    }
    //cd 期间
    IEnumerator CDTime()
    {
        yield return new WaitForSeconds(3f);
        isCD = true;

    }
}
