/*
 * Unity component that starts the game through GameManager when the scene starts, then sends
 * per-clip counts to BMSoundHelper and starts or stops background music according to
 * BMSoundHelper.EnableBGM. A static Instance exposes the first AppMain to run Awake.
 */
using UnityEngine;

public class AppMain : MonoBehaviour
{
    string bgmName = "bg_maintheme";

    private static AppMain _instance;
    public static AppMain Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Only the first AppMain to wake is stored. Any later copy stays alive but is never
        // registered, so Instance keeps pointing at the first one.
        if(_instance == null)
        {
            _instance = this;
        }
    }

    private void Start()
    {
        GameManager._Instance.StartGame();

        SetMaxChannelForClip();
        BGMSetting();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BGMSetting()
    {
        if(BMSoundHelper.EnableBGM)
        {
            // Skips PlayBGM while bgmName already reports playing, so calling BGMSetting again
            // does not issue a second play request.
            if (!BMSoundHelper.IsPlaying(bgmName))
            {
                BMSoundHelper.PlayBGM(bgmName, 0, true, true);
            }
        }
        else
        {
            BMSoundHelper.StopBGM(0, true, 0.5f);
        }
    }


    private void SetMaxChannelForClip()
    {
        // warnOnSkip is cleared on the BMSound instance before any clip counts are set.
        BMSound.Instance.warnOnSkip = false;

        BMSoundHelper.SetMaxChannelForClip("bubble_pop1", 5);
        BMSoundHelper.SetMaxChannelForClip("bubble_fall", 3);
        BMSoundHelper.SetMaxChannelForClip("54_common fill", 3);
        BMSoundHelper.SetMaxChannelForClip("clear_bubbles1", 2);
        BMSoundHelper.SetMaxChannelForClip("clear_bubbles2", 2);
        BMSoundHelper.SetMaxChannelForClip("clear_bubbles3", 2);
        BMSoundHelper.SetMaxChannelForClip("clear_bubbles4", 2);
        BMSoundHelper.SetMaxChannelForClip("clear_bubbles5", 2);
        BMSoundHelper.SetMaxChannelForClip("clear_bubbles6", 2);
        BMSoundHelper.SetMaxChannelForClip("common_getcoin", 5);
        BMSoundHelper.SetMaxChannelForClip("reward_get", 1);
        BMSoundHelper.SetMaxChannelForClip("bubble_waterbomb", 8); 


     }
}
