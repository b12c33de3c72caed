/*
 * Shows a reward amount as "+N" on a box and, four seconds after the amount is set, lets the
 * button hide the whole object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AwardBox : MonoBehaviour
{
    Text count;
    Button btn;
    void Awake()
    {
        count = transform.Find("kaixiang/lihe/G/Text").GetComponent<Text>();
        btn = transform.Find("btn").GetComponent<Button>();
    }
    void Update()
    {

    }
    public void InitCount(long score)
    {
        count.text = string.Format("+{0}", score);
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(4f);
        // The listener removes itself before hiding, so the next InitCount must wait the full
        // delay again before the button responds.
        btn.onClick.AddListener(() =>
        {
            btn.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        });
    }
}
