/*
 * Shows a tutorial popup described by a TutorialInfo.Tutorial and animates an arrow or finger over
 * a target in the scene. OnEnterPopup unpacks an object array (record, scene camera, target
 * objects) and resets the indicators. It then fills the small or full panel, converts target
 * positions into camera-local space and starts the arrow, finger or guide tween. Closing is
 * allowed only after OnDidEnterPopup, and while a guide tween runs, Update feeds the finger's
 * position to Coordinate.PC each frame. OnLeavePopup kills the tweens by their ids and turns the
 * task UI back on.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class TutorialPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    [SerializeField]
    private tk2dCamera cam;
    [SerializeField]
    private GameObject curtain;
    public GameObject small;
    public GameObject smallBg;
    public BoxCollider smallBtnBoxCollider;
    public UnityEngine.UI.Text smallMessage;
    public GameObject full;
    public UnityEngine.UI.Text fullTitle;
    public UnityEngine.UI.Text fullMessage;
    public tk2dSprite fullSprite;
    public GameObject maskRoot;
    public GameObject[] masks;
    public GameObject arrow;
    public GameObject arrowImg;
    public GameObject finger;
    public GameObject fingerImg;
    public GameObject curtainBg;
    public GameObject smallBtnDown;
    public GameObject smallBtnClick;

    /// <summary>
    /// Record shown by the current popup; assigned only in OnEnterPopup.
    /// </summary>
    private TutorialInfo.Tutorial tutorial;
    /// <summary>
    /// Position of the first target in the scene camera's local space, shared by StartArrow,
    /// StartFinger and both guide animations. It is updated only when a target array is passed;
    /// otherwise it keeps its earlier value.
    /// </summary>
    private Vector3 tutorialPosition;
    private Camera sceneCamera;
    /// <summary>
    /// True while a guide path tween runs. Update reads it to drive Coordinate.PC, and every close
    /// path clears it before closing.
    /// </summary>
    private bool isGuide;
    /// <summary>
    /// False from OnEnterPopup until OnDidEnterPopup, so close requests made while the popup is
    /// still entering are ignored.
    /// </summary>
    private bool isCloseable;

    public void DoDataExchange()
    {
    }

    /// <summary>
    /// param must be an object[] holding the Tutorial at index 0, a Camera at index 1 and a
    /// GameObject[] or null at index 2; other types fail at the casts.
    /// </summary>
    public void OnEnterPopup(object param)
    {
		GameManager._Instance.SetTaskUIState(false);
        object[] array = (object[])param;
        tutorial = (TutorialInfo.Tutorial)array[0];

		
        arrow.gameObject.SetActive(false);
        finger.gameObject.SetActive(false);
        maskRoot.gameObject.SetActive(false);
        // Every mask gets the record's size, even when the masks stay hidden.
        for (int i = 0; i < masks.Length; i++)
        {
            masks[i].transform.localScale = Vector3.one * tutorial.maskSize;
        }
        isGuide = false;
        isCloseable = false;
        Coordinate.PC.DirectionActive(false, null);
		
        if (tutorial.popupType.Equals("small"))
        {
            full.SetActive(false);
            small.SetActive(true);
            smallMessage.text = tutorial.message;
            // Each small popup resets the button collider to the panel origin with a 30 by 30
            // area, so its hit area does not depend on an earlier popup.
            smallBtnBoxCollider.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            smallBtnBoxCollider.size = new Vector3(30, 30, 1);
            smallBg.transform.localPosition = new Vector3(0, tutorial.posY, -1);
			// guide2 always shows the click button; other small records choose between the two
			// buttons by isShowBg.
			if (tutorial.arrowType == "guide2")
            {
                smallBtnDown.SetActive(false);
                smallBtnClick.SetActive(true);
            }
            else
            {
                smallBtnDown.SetActive(!tutorial.isShowBg);
                smallBtnClick.SetActive(tutorial.isShowBg);
            }
        }
        else if (tutorial.popupType.Equals("full"))
        {
            full.SetActive(true);
            small.SetActive(false);
            fullTitle.text = tutorial.title;
            fullMessage.text = tutorial.message;
            fullSprite.spriteName = tutorial.spriteName;
        }

        sceneCamera = (Camera)array[1];
        GameObject[] array2 = (GameObject[])array[2];
        if (array2 != null)
        {
            // Only the first target decides where the arrow and finger go. InverseTransformPoint
            // expresses it relative to the scene camera, so it can be used directly as a local
            // position here.
            tutorialPosition = sceneCamera.transform.InverseTransformPoint(array2[0].transform.position);
        }

        if (tutorial.isMask)
        {
            maskRoot.SetActive(true);
        }

        if (tutorial.isMask)
        {
            maskRoot.SetActive(true);
            // Masks take x and y from their targets and sit one z unit past the curtain
            // background.
            float num = curtainBg.transform.localPosition.z + 1f;
            for (int j = 0; j < masks.Length; j++)
            {
                // Targets and masks are paired by index; e.g. with two targets, masks 0 and 1 are
                // placed over them and any further masks are hidden.
                if (j < array2.Length)
                {
					Vector3 vector = sceneCamera.transform.InverseTransformPoint(array2[j].transform.position);
                    masks[j].gameObject.SetActive(true);
                    masks[j].gameObject.transform.localPosition = new Vector3(vector.x, vector.y, num);
                }
                else
                {
                    masks[j].gameObject.SetActive(false);
                }
            }
        }
        curtainBg.SetActive(tutorial.isShowBg);
        // Only "none" stops the arrow. Any other arrow type calls StartArrow, which hides the
        // arrow itself when the direction is None.
        if (!tutorial.arrowType.Equals("none"))
        {
            StartArrow(tutorial.arrowDirection);
        }
        else
        {
            StopArrow();
        }
        // The guide branches return early, so StopFinger runs only when isFinger is false.
        if (tutorial.isFinger)
        {
            if (tutorial.arrowType.Equals("guide"))
            {
                AnimateGuide();
                return;
            }
            if (tutorial.arrowType.Equals("guide2"))
            {
                AnimateGuide2();
                return;
            }
            StartFinger();
            return;
        }
        StopFinger();
    }

    public void OnDidEnterPopup()
    {
        isCloseable = true;
    }

    /// <summary>
    /// Kills both looping tweens by id and turns the task UI back on.
    /// </summary>
    public void OnLeavePopup()
    {
        StopArrow();
        StopFinger();
		GameManager._Instance.SetTaskUIState(true);
    }

    /// <summary>
    /// Places the arrow at the target, rotates it about z and starts an endless yoyo tween. None
    /// hides the arrow and returns before any tween starts; a direction without a case keeps the
    /// previous rotation.
    /// </summary>
    void StartArrow(ArrowDirection direction = ArrowDirection.Up)
    {
        arrow.gameObject.SetActive(true);
        arrow.transform.localPosition = new Vector3(tutorialPosition.x, tutorialPosition.y, -10f);
        switch (direction)
        {
            case ArrowDirection.None:
                arrow.gameObject.SetActive(false);
                return;
            case ArrowDirection.Up:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            case ArrowDirection.Down:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                break;
            case ArrowDirection.RightUp:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 315f);
                break;
            case ArrowDirection.RightDown:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 215f);
                break;
            case ArrowDirection.Left:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                break;
            case ArrowDirection.LeftUp:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 45f);
                break;
            case ArrowDirection.LeftDown:
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 135f);
                break;
        }

        // The image starts at local y -2.5 and moves to -1.5 and back, 0.5 seconds each way; the
        // id lets StopArrow kill the tween.
        arrowImg.transform.localPosition = new Vector3(0f, -2.5f, 0f);
        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new SequenceParms().Loops(-1).Id("StartArrowAnimation").Loops(-1, LoopType.Yoyo));
        sequence.Insert(0f, Holoville.HOTween.HOTween.To(arrowImg.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, arrowImg.transform.localPosition.y + 1f, arrowImg.transform.localPosition.z)).Ease(EaseType.Linear)));
        sequence.Play();
    }

    void StopArrow()
    {
        arrow.gameObject.SetActive(false);
        HOTween.Kill("StartArrowAnimation");
    }

    /// <summary>
    /// Pulses the finger image at the target from scale 1 to 0.8 and back, 0.5 seconds each way.
    /// </summary>
    void StartFinger()
    {
        finger.gameObject.SetActive(true);
        finger.transform.localPosition = new Vector3(tutorialPosition.x, tutorialPosition.y, -10f);
        fingerImg.transform.localScale = Vector3.one;
        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new SequenceParms().Loops(-1).Id("StartFingerAnimation").Loops(-1, LoopType.Yoyo));
        sequence.Insert(0f, Holoville.HOTween.HOTween.To(fingerImg.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one * 0.8f).Ease(EaseType.Linear)));
        sequence.Play();
    }

	/// <summary>
	/// Moves the finger along a curved arc over the target, from (-3, 3) through (0, 4) to (3, 3)
	/// and back, relative to tutorialPosition, taking 6 seconds per loop. The path ends where it
	/// began, so the endless restart has no jump. It shares the finger tween id, so StopFinger ends
	/// it too.
	/// </summary>
	void AnimateGuide()
    {
        isGuide = true;
        Vector3 vector = tutorialPosition + new Vector3(-3f, 3f, -10f);
        Vector3 vector2 = tutorialPosition + new Vector3(0f, 4f, -10f);
        Vector3 vector3 = tutorialPosition + new Vector3(3f, 3f, -10f);
        finger.SetActive(true);
        finger.transform.localPosition = vector;
        fingerImg.transform.localScale = Vector3.one;
        Vector3[] path = new Vector3[]
        {
            vector,
            vector2,
            vector3,
            vector2,
            vector
        };
        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new SequenceParms().Loops(-1).Id("StartFingerAnimation"));
        sequence.Insert(0f, Holoville.HOTween.HOTween.To(finger.transform, 6f, new TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(path, PathType.Curved)).Ease(EaseType.Linear)));
        sequence.Play();
    }

    /// <summary>
    /// Uses the same looping scheme as AnimateGuide on a vertical stroke one unit right of the
    /// target. The finger goes from y+2 down to y-2 and back, taking 4 seconds per loop.
    /// </summary>
    void AnimateGuide2()
    {
        isGuide = true;
        Vector3 vector = tutorialPosition + new Vector3(1f, 2f, -10f);
        Vector3 vector2 = tutorialPosition + new Vector3(1f, 0f, -10f);
        Vector3 vector3 = tutorialPosition + new Vector3(1f, -2f, -10f);
        finger.SetActive(true);
        finger.transform.localPosition = vector;
        fingerImg.transform.localScale = Vector3.one;
        Vector3[] path = new Vector3[]
        {
            vector,
            vector2,
            vector3,
            vector2,
            vector
        };
        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new SequenceParms().Loops(-1).Id("StartFingerAnimation"));
        sequence.Insert(0f, Holoville.HOTween.HOTween.To(finger.transform, 4f, new TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(path, PathType.Curved)).Ease(EaseType.Linear)));
        sequence.Play();
    }

    /// <summary>
    /// On each frame while a guide tween runs, the finger's current local position is passed to
    /// Coordinate.PC.TutorialGuide.
    /// </summary>
    void Update()
    {
        if (isGuide)
        {
			Coordinate.PC.TutorialGuide(finger.transform.localPosition);
        }
    }

    void StopFinger()
    {
        finger.gameObject.SetActive(false);
        HOTween.Kill("StartFingerAnimation");
    }

    /// <summary>
    /// Ignored until isCloseable is set. It clears isGuide so Update stops driving the guide,
    /// switches direction off, then closes the popup by name.
    /// </summary>
    void Close()
    {
        if (isCloseable)
        {
            if (isGuide)
            {
                isGuide = false;
                Coordinate.PC.DirectionActive(false, null);
            }
            Scene.ClosePopup("TutorialPopup", null);
        }
    }

    /// <summary>
    /// Same rules as Close, but plays the button sound first.
    /// </summary>
    void Close2()
    {
        if (isCloseable)
        {
            BMSoundHelper.Play("common_button", false, 1f);
            if (isGuide)
            {
                isGuide = false;
                Coordinate.PC.DirectionActive(false, null);
            }
            Scene.ClosePopup("TutorialPopup", null);
        }
    }

    /// <summary>
    /// Same close rules as Close, without a sound.
    /// </summary>
    void OnEscape()
    {
        if (isCloseable)
        {
            if (isGuide)
            {
                isGuide = false;
                Coordinate.PC.DirectionActive(false, null);
            }
            Scene.ClosePopup("TutorialPopup", null);
        }
    }
}
