/*
 * On enable, drops the object in from 8.5 units above its Awake position with a back-eased
 * overshoot and starts an endless wobble on the baby child. After the drop it bobs the object up
 * 0.2 units and back in a loop. Disabling kills both sequences and stops the coroutine; enabling
 * again kills old sequences and resets position and rotation first.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class BabyUpAndDown : MonoBehaviour
{
    public GameObject baby;
    public float duration = 1f;
    private Sequence seq;
    private Sequence seq2;

    private Vector3 orgPos;

    void Awake()
    {
        orgPos = transform.localPosition;
    }

    void OnEnable()
    {
        if (null != seq)
            seq.Kill();

        if (null != seq2)
            seq2.Kill();

        transform.localPosition = orgPos + Vector3.up * 8.5f;
        baby.transform.localRotation = new Quaternion(0, 0, 0, 0);

        StartCoroutine("CoAnimateUpAndDown");
    }

    void OnDisable()
    {
        if (null != seq)
            seq.Kill();

        if (null != seq2)
            seq2.Kill();

        StopCoroutine("CoAnimateUpAndDown");
    }

    IEnumerator CoAnimateUpAndDown()
    {
        yield return new WaitForSeconds(0.5f);

        // Relative turns of +3, -6 and +3 degrees over 1, 2 and 1 seconds return to the start
        // angle each 4-second loop, so the wobble does not drift.
        seq2 = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
        seq2.Append(HOTween.To(baby.transform, 1, new TweenParms().Prop("localRotation", new PlugQuaternion(new Vector3(0f, 0f, 3), EaseType.Linear, true).Beyond360())));
        seq2.Append(HOTween.To(baby.transform, 2, new TweenParms().Prop("localRotation", new PlugQuaternion(new Vector3(0, 0, -6),EaseType.Linear, true).Beyond360())));
        seq2.Append(HOTween.To(baby.transform, 1, new TweenParms().Prop("localRotation", new PlugQuaternion(new Vector3(0, 0, 3), EaseType.Linear, true).Beyond360())));
        seq2.Play();

        TweenParms parms = new TweenParms().Prop("localPosition", orgPos).Ease(EaseType.EaseOutBack, 0.5f);
        HOTween.To(transform, 1, parms);

        // The one-second wait matches the drop tween's length, so bobbing starts once the object
        // has landed at orgPos.
        yield return new WaitForSeconds(1f);
        
        seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
        seq.Insert(0, HOTween.To(transform, duration, new TweenParms().Prop("localPosition", new Vector3(orgPos.x, orgPos.y + 0.2f, orgPos.z)).Ease(EaseType.Linear)));
        seq.Insert(duration, HOTween.To(transform, duration, new TweenParms().Prop("localPosition", new Vector3(orgPos.x, orgPos.y, orgPos.z)).Ease(EaseType.Linear)));
        // Each bob loop lasts twice duration plus a 0.1 s pause, 2.1 s by default.
        seq.AppendInterval(0.1f);
        seq.Play();
    }
}
