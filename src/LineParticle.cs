/*
 * Sends each listed sprite across the screen in a straight horizontal streak from x = 8 to x =
 * -22, over and over while the component is enabled. Each pass picks a new random sprite, width
 * and speed. Each looping sequence is tagged with its sprite's instance ID, so disabling can kill
 * it by that ID.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class LineParticle : MonoBehaviour
{
    public List<tk2dSprite> particleList = new List<tk2dSprite>();
    /// <summary>
    /// leftX is where each streak ends and rightX is where it starts, in local units.
    /// </summary>
    private float leftX = -22f;
    private float rightX = 8f;

    private void OnEnable() {
        StartAnimation();
    }

    private void OnDisable() {
        StopAnimation();
    }

    public void StartAnimation()
    {
        for (int i = 0; i < particleList.Count; i++)
        {
            InitPosition(particleList[i].gameObject);
            StartTween(particleList[i].gameObject, i);
        }
    }

    public void StopAnimation()
    {
        for (int i = 0; i < particleList.Count; i++)
        {
            StopTween(particleList[i].gameObject);
        }
    }

    private void InitPosition(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(0f, obj.transform.localPosition.y, -0.5f);
    }

    private void StopTween(GameObject obj)
    {
        // The ID string matches the Id given to the sequence in StartTween, so this kills that
        // particle's running loop.
        HOTween.Kill(obj.GetInstanceID().ToString());
    }

    private void StartTween(GameObject particle, int index)
    {
        particle.transform.localPosition = new Vector3(rightX, particle.transform.localPosition.y, -0.5f);
        // The integer Range excludes its upper bound, so this picks one of particle_line01 to
        // particle_line04.
        particle.GetComponent<tk2dSprite>().spriteName = string.Format("particle_line0{0}", UnityEngine.Random.Range(1, 5));
        float scaleX = UnityEngine.Random.Range(5f, 15f);
        particle.transform.localScale = new Vector3(scaleX, 1f, 1f);
        // The stagger is applied again on every pass because OnComplete reuses the same index. For
        // example, index 3 waits 0.3 s before each run.
        float delay = index * 0.1f;
        float time = UnityEngine.Random.Range(0.4f, 0.6f);
        Sequence sequence = new Sequence(new SequenceParms()
                .Id(particle.GetInstanceID().ToString())
                .OnComplete(() => 
                {
                    // The next pass starts as soon as this one finishes, so the loop only ends
                    // when StopTween kills it by ID.
                    StartTween(particle, index);
                })
        );
        sequence.Insert(delay, HOTween.To(particle.transform, time, new TweenParms()
        .Prop("localPosition", new Vector3(leftX, particle.transform.localPosition.y, particle.transform.localPosition.z))
        .Ease(EaseType.Linear)));
        sequence.Play();
    }
}
