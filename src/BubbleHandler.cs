/*
 * Renders one pooled bubble from a Data.Bubble record and runs its pop, drop and state-change
 * animations. SetData caches the parent, sets the state to Stay and calls DoDataExchange. That
 * method resets the bubble through InitBubble, builds sprites, a pooled decoration or an Animator
 * child from the type field t and color field c, and then reads the scores. The public coroutines
 * mostly follow one pattern: wait an offset, spawn an effect, show a score popup, then pass the
 * earned score to a callback at the end of the frame. The etc, animator, spriteAnimator, copyShine
 * and tailParticle fields each hold at most one child, and every reset destroys them, including
 * the reset OnDisable runs before the instance is reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Almost every field below is rewritten whenever SetData or DoDataExchange runs. A reference to a
/// child effect therefore holds only until the next reset.
/// </summary>
public class BubbleHandler : BMRecycler {

    /// <summary>
    /// Sprite names for types drawn with a single sprite. DoDataExchange's fallback and several
    /// Set* builders index this by t, so a type with no entry throws KeyNotFoundException when it
    /// reaches those lookups.
    /// </summary>
    private Dictionary<BubbleType, string> _bubbleName = new Dictionary<BubbleType, string>()
    {
        {BubbleType.Carrot, "bbl_carrot"},
        {BubbleType.Lego, "bbl_lego"},
        {BubbleType.Copy, "bbl_copy"},
        {BubbleType.Spike, "bbl_spike_pink"},
        {BubbleType.Morph, "bbl_morph"},
        {BubbleType.Lightning, "icon_lightning"},
        {BubbleType.Bomb, "booster_bomb"},
        {BubbleType.Rainbow, "icon_rainbow"},
        {BubbleType.Rocket, "icon_rocket"},
        {BubbleType.Honey, "bbl_honey"},
        {BubbleType.Cloud, "bbl_cloud"},
        {BubbleType.SpikeEnable, "bbl_sleepyspike"},
        {BubbleType.SpikeDisable, "bbl_sleepingspike"},
        {BubbleType.Plus, "bbl_plus"},
        {BubbleType.Minus, "bbl_minus"},
        {BubbleType.Paint, "bbl_paint"},
        {BubbleType.WaterBomb, "bbl_waterbomb"},
        {BubbleType.Waterballoon, "bbl_waterballoon"},
        {BubbleType.Beachball, "bbl_beachball"},
        {BubbleType.Rope, "bbl_rope"},
        {BubbleType.FrogOpen, "bbl_frog_open"},
        {BubbleType.FrogClose, "bbl_frog_close"},
        {BubbleType.Leaves, "bbl_leaves"},
        {BubbleType.Wing, "img_wing"},
        {BubbleType.PlusTurn, "bbl_plus_turn"},
        {BubbleType.MinusTurn, "bbl_minus_turn"},
        {BubbleType.Bee, "creator_bee"},
        {BubbleType.Ladybird, "creator_ladybird"},
    };

    private Dictionary<BubbleType, Vector3> _animatorPosition = new Dictionary<BubbleType, Vector3>()
    {
        {BubbleType.Lightning, new Vector3(-0.008f, -0.03f, -0.1f)},
        {BubbleType.Rocket, new Vector3(-0.003f, -0.036f, -0.1f)},
        {BubbleType.Rainbow, new Vector3(0, 0, -0.1f)},
        {BubbleType.Bomb, new Vector3(-0.003f, -0.036f, -0.1f)},
    };

    private Dictionary<BubbleType, Vector3> _animatorScale = new Dictionary<BubbleType, Vector3>()
    {
        {BubbleType.Lightning, new Vector3(1, 1, 1)},
        {BubbleType.Rocket, new Vector3(1, 1, 1)},
        {BubbleType.Rainbow, new Vector3(1, 1, 1)},
        {BubbleType.Bomb, new Vector3(1, 1, 1)},
    };

    /// <summary>
    /// Base-color sprites, indexed by a color digit from 0 to 5. For a fused code such as 23, the
    /// ones digit 3 selects "bbl_yellow" here.
    /// </summary>
    private string[] bubbleName = new string[] { "bbl_red", "bbl_green", "bbl_blue", "bbl_yellow", "bbl_purple", "bbl_orange" };
    private string[] bubbleName2 = new string[] { "bbl_red_2", "bbl_green_2", "bbl_blue_2", "bbl_yellow_2", "bbl_purple_2", "bbl_orange_2" };
    /// <summary>
    /// Overlay sprites, indexed by the tens digit of a fused color code. For 23, index 2 selects
    /// "bbl_fusion_blue".
    /// </summary>
    private string[] bubbleFusionName = new string[] { "bbl_fusion_red", "bbl_fusion_green", "bbl_fusion_blue", "bbl_fusion_yellow", "bbl_fusion_purple", "bbl_fusion_orange" };
    /// <summary>
    /// Indexed directly by c. SetGhost uses the "ghost" sprite instead when c is 99.
    /// </summary>
    private string[] bubbleGhostName = new string[] { "bbl_ghost_red", "bbl_ghost_green", "bbl_ghost_blue", "bbl_ghost_orange", "bbl_ghost_pink", "bbl_ghost_sky" };
    /// <summary>
    /// Indexed directly by c, so a wood bubble needs c from 0 to 2. For example, c = 0 gives
    /// "bbl_wood03".
    /// </summary>
    private string[] bubbleWoodName = new string[] { "bbl_wood03", "bbl_wood02", "bbl_wood01" };
    /// <summary>
    /// Indexed directly by c, so a piñata bubble needs c of 0 or 1.
    /// </summary>
    private string[] bubblePinataName = new string[] { "bbl_pinata2", "bbl_pinata1" };
    /// <summary>
    /// Indexed by c from 0 to 4. When c is 99, SetRubberDuck uses a translucent yellow duck
    /// instead.
    /// </summary>
    private string[] bubbleRubberDuckName = new string[] { "duck_red", "duck_green", "duck_blue", "duck_yellow", "duck_purple" };

    /// <summary>
    /// The record this bubble draws. Several coroutines change its t and c in place, so every
    /// holder of the same record sees the new values.
    /// </summary>
    public Data.Bubble     bubbleInfo;
    /// <summary>
    /// SetData and CoFly set this to Stay. CoAnimationMatch checks it for BombMatch, and
    /// OnCollisionEnter2D requires Stay.
    /// </summary>
    public BubbleState     state;
    [HideInInspector]
    public tk2dSpriteAnimator spriteAnimator;
    /// <summary>
    /// At most one pooled animated child (rocket, wing, frog, bee, ladybird, sleepy spike or
    /// spinner center). InitAnimatorObj destroys it on reset unless GetAnimator has already taken
    /// it.
    /// </summary>
    public Animator        animator;
    public tk2dSprite      sprite;
    /// <summary>
    /// Second layer, placed 0.1 toward -z of the main sprite. It shows the overlay color of a fused
    /// bubble.
    /// </summary>
    public tk2dSprite      sprite2;
    /// <summary>
    /// Inner layer, placed 0.2 toward +z. It shows the color inside morph, plus, minus and paint
    /// bubbles.
    /// </summary>
    public tk2dSprite      bubbleIn;
    /// <summary>
    /// Enabled, with radius 0.5, only in spinner mode, so OnCollisionEnter2D can fire only then.
    /// </summary>
    public CircleCollider2D collider;
    public CopyShineHandler copyShine;
    public ParticleSystem  smokeParticle;
    public ParticleSystem  cloudDeathParticle;

    /// <summary>
    /// A single pooled decoration child (bomb, lightning, rainbow, spike, water bomb or rubber
    /// duck). InitEtcObj destroys it on reset.
    /// </summary>
    public GameObject       etc;

    public bool            isComboBubble;
    public int             dropScore;
    public int             matchScore;
    /// <summary>
    /// Color used when matching. It is c for codes 0 to 9 and -1 for anything above 9.
    /// </summary>
    public int             matchedColor;
    public string          objname;
    public BubbleHandler hitBubble;
    public float effectTime;

    /// <summary>
    /// The parent at the time of SetData. Crack and crash effects are parented here rather than to
    /// this bubble.
    /// </summary>
    private Transform parent;
    private TailParticleHandler tailParticle;

    /// <summary>
    /// Copied from Coordinate.PC.isSpinner in SetData and cleared in OnEnable. It controls the
    /// collider, Lego rotation, the counter-rotation in Update and whether CoAnimationDrop waits
    /// its offset.
    /// </summary>
    private bool isSpinner;
    /// <summary>
    /// Set for the Spinner type. Such a bubble is neither counter-rotated in Update nor removed by
    /// wall collisions.
    /// </summary>
    private bool isCenterBubble;
    /// <summary>
    /// The last rotation.z read from the spinner center. DoDataExchange seeds it with -1000, which
    /// a quaternion component in [-1, 1] can never equal, so the first Update after a rebuild
    /// always writes the rotation.
    /// </summary>
    private float prevAngle;

    /// <summary>
    /// Cleared on every activation; SetData reads the current value again.
    /// </summary>
    void OnEnable() {
        isSpinner = false;
    }

    /// <summary>
    /// Completing tweens first applies their end values, so the InitBubble that follows leaves the
    /// reset values in place rather than having tweens overwrite them. The cloud sequence loops
    /// forever, so it is also killed. GetInstanceID() + "Cloud" produces the same string id that
    /// CoCloudAnimation assigned.
    /// </summary>
    void OnDisable() {
        HOTween.Complete(GetInstanceID() + "Cloud");
        HOTween.Kill(GetInstanceID() + "Cloud");
        HOTween.Complete(sprite);
        HOTween.Complete(sprite2);
        HOTween.Complete(bubbleIn);
        HOTween.Complete(this.transform);
		InitBubble();
		StopTail();
    }

	/// <summary>
	/// Keeps a spinner-mode bubble counter-rotated against the spinner center, and writes the
	/// rotation only when the observed value has changed. It returns early when there is no
	/// Coordinate.PC, for the center bubble, outside spinner mode, for type value 1 and for the
	/// object named "shooter".
	/// </summary>
	private void Update() {
        if (Coordinate.PC == null) {
			return;
		}

		if (isCenterBubble == true) {
			return;
		}

		if (isSpinner == false) {
			return;
		}

		if (bubbleInfo.t == 1) {
			return;
		}

        if (objname == "shooter") {
            return;
        }

		if (prevAngle == Coordinate.PC.spinnerCenter.transform.rotation.z) {
			return;
		}

		prevAngle = Coordinate.PC.spinnerCenter.transform.rotation.z;

		transform.rotation = Quaternion.Euler(0, 0, -prevAngle);
	}

	/// <summary>
	/// Called when a bubble is placed or redrawn. It needs the collider, sprite, sprite2 and
	/// bubbleIn references assigned.
	/// </summary>
	public void SetData(Data.Bubble _bubbleInfo, BubbleState _state)
	{
		PriveLio.Diagnostics.Debugger.Assert(_bubbleInfo != null, "BubbleHandler _bubbleInfo != null");
		PriveLio.Diagnostics.Debugger.Assert(gameObject != null, string.Format("bubble is null", "(SetData)"));

        if (Coordinate.PC != null) {
            isSpinner = Coordinate.PC.isSpinner;
        }

		if (gameObject == null) {
			return;
		}

        // Cached before any effect is spawned, because AnimationCopy, AnimationWood and
        // AnimationPinata parent their effects to it.
        parent = this.transform.parent;
        bubbleInfo = _bubbleInfo;
        // The state always becomes Stay. _state only selects a one-off effect played after the
        // visuals are rebuilt; for example, Copy runs AnimationCopy.
        state = BubbleState.Stay;

        DoDataExchange();

        switch (_state) {
            case BubbleState.Copy:
                AnimationCopy();
                break;
            case BubbleState.Wood:
                AnimationWood();
                break;
            case BubbleState.Pinata:
                AnimationPinata();
                break;
        }
	}

	/// <summary>
	/// Rebuilds the look from bubbleInfo in order: reset, collider setup, one builder chosen by t,
	/// an optional depth offset, then the score and color fields. It is public so callers can
	/// redraw after editing bubbleInfo directly.
	/// </summary>
	public void DoDataExchange() 
	{
        // Removes every child built for the previous type and any trail, so the builders below
        // start from hidden layers with default transforms.
        InitBubble();
		StopTail();

		if (isSpinner) {
			// isCenterBubble is cleared only on this spinner path. The Spinner branch below sets
			// it again for the center bubble.
			isCenterBubble = false;
			collider.radius = 0.5f;
			collider.enabled = true;
		} else {
			collider.enabled = false;
		}

		prevAngle = -1000;

        // Each type maps to one builder. SpikeEnable and SpikeDisable share SetSleepySpike, Ghost
        // and GhostBreak share SetGhost, and both frog states share SetFrog.
        if (bubbleInfo.t == (int)BubbleType.Normal) {
            SetNormal();
        } else if (bubbleInfo.t == (int)BubbleType.Fusion) {
            SetFusion();
        } else if (bubbleInfo.t == (int)BubbleType.Ghost || bubbleInfo.t == (int)BubbleType.GhostBreak) {
            SetGhost();
        } else if (bubbleInfo.t == (int)BubbleType.Morph) {
			SetMorph();
		} else if (bubbleInfo.t == (int)BubbleType.Plus) {
			SetPlus();
		}  else if (bubbleInfo.t == (int)BubbleType.Minus) {
			SetMinus();
		} else if (bubbleInfo.t == (int)BubbleType.Paint) {
			SetPaint();
		} else if (bubbleInfo.t == (int)BubbleType.Bomb) {
			SetBomb();
		} else if (bubbleInfo.t == (int)BubbleType.Rocket) {
			SetRocket();
		} else if (bubbleInfo.t == (int)BubbleType.Lightning) {
			SetLightning();
		} else if (bubbleInfo.t == (int)BubbleType.Rainbow) {
			SetRainbow();
		} else if (bubbleInfo.t == (int)BubbleType.Wood) {
			SetWood();
		} else if (bubbleInfo.t == (int)BubbleType.Beachball) {
			SetBeachball();
		} else if (bubbleInfo.t == (int)BubbleType.Pinata) {
			SetPinata();
		} else if (bubbleInfo.t == (int)BubbleType.Cloud) {
			SetCloud();
		} else if (bubbleInfo.t == (int)BubbleType.Honey) {
			SetHoney();
        } else if (bubbleInfo.t == (int)BubbleType.Spike) {
            SetSpike();
        } else if (bubbleInfo.t == (int)BubbleType.SpikeEnable) {
            SetSleepySpike();
        } else if (bubbleInfo.t == (int)BubbleType.SpikeDisable) {
            SetSleepySpike();
        } else if (bubbleInfo.t == (int)BubbleType.WaterBomb) {
            SetWaterBomb();
        } else if (bubbleInfo.t == (int)BubbleType.Spinner) {
			isCenterBubble = true;
			SetSpinner();
		} else if (bubbleInfo.t == (int)BubbleType.Rope) {
			SetRope();
		} else if (bubbleInfo.t == (int)BubbleType.Wing) {
			SetWing();
		} else if (bubbleInfo.t == (int)BubbleType.Bee) {
			SetCreateBee();
		} else if (bubbleInfo.t == (int)BubbleType.Ladybird) {
			SetCreateLadybird();
		} else if (bubbleInfo.t == (int)BubbleType.RubberDuck) {
			SetRubberDuck();
		} else if (bubbleInfo.t == (int)BubbleType.Lego) {
			SetLego();
		} else if (bubbleInfo.t == (int)BubbleType.FrogOpen || bubbleInfo.t == (int)BubbleType.FrogClose) {
            SetFrog();
        } else {
            // Any other type is drawn from _bubbleName alone; a type with no entry there throws.
            this.sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
            this.sprite.gameObject.SetActive(true);
        }

        // These types get a small z offset chosen by grid parity, so neighbouring ones sit at
        // different depths.
        if (bubbleInfo.t == (int)BubbleType.Leaves || bubbleInfo.t == (int)BubbleType.PlusTurn || bubbleInfo.t == (int)BubbleType.MinusTurn || 
            bubbleInfo.t == (int)BubbleType.FrogOpen || bubbleInfo.t == (int)BubbleType.FrogClose || bubbleInfo.t == (int)BubbleType.Wing) {
            SetArrangePosition();
        }

        // Both scores are looked up by type. For a fused Normal bubble, CoAnimationDrop later
        // replaces the drop score with the Fusion value.
        matchScore = BubbleScore.matchScore[(BubbleType)bubbleInfo.t];
        dropScore = BubbleScore.dropScore[(BubbleType)bubbleInfo.t];
        effectTime = 0f;
		// A fused code such as 23 has no single color, so matchedColor becomes -1. The code 99 is
		// also above 9 and gets -1.
		if (bubbleInfo.c > 9) {
			matchedColor = -1;
		} else {
			matchedColor = bubbleInfo.c;
		}
	}

    /// <summary>
    /// Creates the shine child only once, 5 units toward -z; later calls do nothing until
    /// InitCopyShineObj destroys it.
    /// </summary>
    public void SetCopyShine() {
        if (copyShine == null) {
            copyShine = BMPool.GetItem<CopyShineHandler>("CopyShine", transform);
            copyShine.transform.position = transform.position + Vector3.back * 5f;
        }
    }

	/// <summary>
	/// Puts the bubble back to a blank state: zero rotation, hidden and repositioned layers, and no
	/// bomb, shine, decoration or animator child.
	/// </summary>
	void InitBubble()
	{
		transform.localRotation = Quaternion.Euler(0, 0, 0);
		InitBubbleInObj();
		InitSpriteObj();
		InitBombObj();
        InitCopyShineObj();
        InitEtcObj();
        InitAnimatorObj();
	}

    /// <summary>
    /// Destroys the decoration so the next builder can assign etc without the previous one staying
    /// attached.
    /// </summary>
    void InitEtcObj() {
        if (etc != null) {
            Destroy(etc);
            etc = null;
        }
    }

    /// <summary>
    /// Destroys only an animator still held here. One handed out by GetAnimator is left alone.
    /// </summary>
    void InitAnimatorObj() {
        if (animator != null) {
            Destroy(animator.gameObject);
            animator = null;
        }
    }

	void InitBubbleInObj()
	{
		PriveLio.Diagnostics.Debugger.Assert(gameObject != null, string.Format("{0} bubble is null", "(InitBubbleInObj)"));

		this.bubbleIn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restores opaque white, zero rotation, unit scale and the fixed layer depths (sprite at 0,
	/// sprite2 at -0.1 z, bubbleIn at +0.2 z). This undoes fades, shrink tweens and
	/// SetArrangePosition offsets, and all three layers end hidden.
	/// </summary>
	void InitSpriteObj() {
		PriveLio.Diagnostics.Debugger.Assert(gameObject != null, string.Format("{0} bubble is null", "(InitSpriteObj)"));

		this.sprite.color = new Color(1, 1, 1, 1);
		this.sprite2.color = new Color(1, 1, 1, 1);
		this.bubbleIn.color = new Color(1, 1, 1, 1);

		this.sprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
		this.sprite.transform.localScale = Vector3.one;
		this.sprite.transform.localPosition = Vector3.zero;

		this.sprite2.transform.localRotation = Quaternion.Euler(0, 0, 0);
		this.sprite2.transform.localScale = Vector3.one;
		this.sprite2.transform.localPosition = Vector3.back * 0.1f;

		this.bubbleIn.transform.localRotation = Quaternion.Euler(0, 0, 0);
		this.bubbleIn.transform.localScale = Vector3.one;
		this.bubbleIn.transform.localPosition = Vector3.forward * 0.2f;

		this.sprite.gameObject.SetActive(false);
		this.sprite2.gameObject.SetActive(false);
		this.bubbleIn.gameObject.SetActive(false);
	}

	void InitBombObj()
	{
		PriveLio.Diagnostics.Debugger.Assert(gameObject != null, string.Format("{0} bubble is null", "(InitBombObj)"));

		if (spriteAnimator != null) {
			Destroy(spriteAnimator.gameObject);
			spriteAnimator = null;
		}
	}

	void InitCopyShineObj() {
		PriveLio.Diagnostics.Debugger.Assert(gameObject != null, string.Format("{0} bubble is null", "(InitCopyShineObj)"));

		if (copyShine != null) {
			Destroy(copyShine.gameObject);
			copyShine = null;
		}
	}

	/// <summary>
	/// Draws a plain or fused color from c. 99 uses "bubble_6", 10 to 98 is fused, and 0 to 9 is a
	/// single color. Each digit must be 0 to 5 to index the arrays. Example: c = 41 gives base
	/// "bbl_green" (ones digit 1) with overlay "bbl_fusion_purple" (tens digit 4). A value above 99
	/// only raises an assertion.
	/// </summary>
	void SetNormal() {
		if (bubbleInfo.c > 99) {
			PriveLio.Diagnostics.Debugger.Assert(false, "bubble color is not match - " + bubbleInfo.c);
        } else if (bubbleInfo.c == 99) {
            sprite.spriteName = "bubble_6";
        } else if (bubbleInfo.c > 9) {
			sprite.spriteName = bubbleName[bubbleInfo.c % 10];
			sprite2.spriteName = bubbleFusionName[bubbleInfo.c / 10];
			sprite2.gameObject.SetActive(true);
		} else {
			sprite.spriteName = bubbleName[bubbleInfo.c];
        }
		sprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// Only c of 99 is drawn: a red base with an orange overlay, both tinted to 55% grey. Any other
	/// value raises an assertion and leaves the layers hidden.
	/// </summary>
	void SetFusion() {
		if (bubbleInfo.c == 99) {
            sprite.spriteName = "bbl_red";
			sprite.gameObject.SetActive(true);
			sprite.color = new Color(0.55f, 0.55f, 0.55f, 1f);

			sprite2.spriteName = "bbl_fusion_orange";
			sprite2.gameObject.SetActive(true);
			sprite2.color = new Color(0.55f, 0.55f, 0.55f, 1f);
		} else {
			PriveLio.Diagnostics.Debugger.Assert(false, "SetFusion color is error- " + bubbleInfo.c);
		}
	}

    /// <summary>
    /// Needs an animator child, which only the animator-based builders create.
    /// </summary>
    public void PlayAnimator(string animatorName) {
		animator.Play(animatorName);
	}

    /// <summary>
    /// Hands the animator child to the caller and clears the field, so the next reset does not
    /// destroy it. A second call returns null.
    /// </summary>
    public Animator GetAnimator() {
		Animator tempAnimator = animator;
		animator = null;
		return tempAnimator;
	}

	/// <summary>
	/// The lightning icon, with a "ReadyShock" decoration one unit toward -z.
	/// </summary>
	void SetLightning()
	{
		this.sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		this.sprite.gameObject.SetActive(true);
		etc = BMPool.GetItem("ReadyShock", this.transform);
		etc.transform.eulerAngles = new Vector3(0, 0, 0);
		etc.transform.localScale = Vector3.one;
		etc.transform.localPosition = Vector3.back;
	}

	/// <summary>
	/// Drawn entirely by the pooled "Rocket" animator starting in "idle"; the main sprite stays
	/// hidden.
	/// </summary>
	void SetRocket()
	{
		animator = BMPool.GetItem("Rocket", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
		animator.transform.localPosition = Vector3.back * 0.1f;
		animator.Play("idle");
	}

	/// <summary>
	/// The icon moves 0.1 toward -z and the "ReadyRainbow" decoration one unit toward -z, so the
	/// decoration is nearer -z than the icon.
	/// </summary>
	void SetRainbow()
	{
		this.sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		this.sprite.transform.localPosition = Vector3.back * 0.1f;
		this.sprite.gameObject.SetActive(true);
		etc = BMPool.GetItem("ReadyRainbow", this.transform);
		etc.transform.eulerAngles = new Vector3(0, 0, 0);
		etc.transform.localScale = Vector3.one;
		etc.transform.localPosition = Vector3.back;
	}

	/// <summary>
	/// Only the decoration is shown; no sprite layer is activated for a bomb.
	/// </summary>
	void SetBomb()
	{
		etc = BMPool.GetItem("ReadyBomb", this.transform);
		etc.transform.eulerAngles = new Vector3(0, 0, 0);
		etc.transform.localScale = Vector3.one;
		etc.transform.localPosition = Vector3.back;
	}

	/// <summary>
	/// The color comes from c, or "ghost" for 99. GhostBreak is drawn at alpha 0.47058824
	/// (120/255); Ghost is fully opaque.
	/// </summary>
	void SetGhost()
	{
        if (bubbleInfo.c == 99) {
            sprite.spriteName = "ghost";
        } else {
            sprite.spriteName = bubbleGhostName[bubbleInfo.c];
        }
		if (bubbleInfo.t == (int)BubbleType.Ghost) {
			sprite.color = new Color(1, 1, 1, 1);
		} else {
			sprite.color = new Color(1, 1, 1, 0.47058824f);
		}
		sprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// The inner layer shows the carried color ("bubble_6" for 99) and the outer sprite comes from
	/// _bubbleName. SetPlus, SetMinus and SetPaint build the same two layers.
	/// </summary>
	void SetMorph()
	{
		bubbleIn.gameObject.SetActive(true);
        if (bubbleInfo.c == 99) {
            bubbleIn.spriteName = "bubble_6";
        } else {
            bubbleIn.spriteName = bubbleName[bubbleInfo.c];
        }
		sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		sprite.gameObject.SetActive(true);
	}

	void SetPlus()
	{
		bubbleIn.gameObject.SetActive(true);
        if (bubbleInfo.c == 99) {
            bubbleIn.spriteName = "bubble_6";
        } else {
            bubbleIn.spriteName = bubbleName[bubbleInfo.c];
        }
        sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		sprite.gameObject.SetActive(true);
	}

	void SetMinus()
	{
		bubbleIn.gameObject.SetActive(true);
        if (bubbleInfo.c == 99) {
            bubbleIn.spriteName = "bubble_6";
        } else {
            bubbleIn.spriteName = bubbleName[bubbleInfo.c];
        }
        sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		sprite.gameObject.SetActive(true);
	}

	void SetPaint()
	{
		bubbleIn.gameObject.SetActive(true);
        if (bubbleInfo.c == 99) {
            bubbleIn.spriteName = "bubble_6";
        } else {
            bubbleIn.spriteName = bubbleName[bubbleInfo.c];
        }
		sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		sprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// c selects the wood sprite directly.
	/// </summary>
	void SetWood()
	{
		sprite.gameObject.SetActive(true);
		sprite.spriteName = bubbleWoodName[bubbleInfo.c];
	}

	void SetBeachball()
	{
		sprite.gameObject.SetActive(true);
		sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
	}

	/// <summary>
	/// c selects the piñata sprite directly.
	/// </summary>
	void SetPinata()
	{
		sprite.gameObject.SetActive(true);
		sprite.spriteName = bubblePinataName[bubbleInfo.c];
	}

    /// <summary>
    /// Moves the sprite 0.1 toward -z and starts the endless sway loop, which OnDisable kills by
    /// its id.
    /// </summary>
    void SetCloud()
	{
		sprite.gameObject.SetActive(true);
		sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
        sprite.transform.localPosition = Vector3.back * 0.1f;
        StartCoroutine(CoCloudAnimation());
	}

    void SetHoney()
	{
		sprite.gameObject.SetActive(true);
		sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
	}

	/// <summary>
	/// Only the "PinkSpike" decoration is shown; the sprite layer stays hidden.
	/// </summary>
	void SetSpike()
	{
        etc = BMPool.GetItem("PinkSpike", this.transform);
        etc.transform.eulerAngles = new Vector3(0, 0, 0);
        etc.transform.localScale = Vector3.one;
        etc.transform.localPosition = Vector3.back;
    }

    /// <summary>
    /// The sprite plus a "WaterBombIdle" decoration one unit toward -z.
    /// </summary>
    void SetWaterBomb() {
        sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		sprite.gameObject.SetActive(true);
        etc = BMPool.GetItem("WaterBombIdle", this.transform);
        etc.transform.eulerAngles = new Vector3(0, 0, 0);
        etc.transform.localScale = Vector3.one;
        etc.transform.localPosition = Vector3.back;
    }

	/// <summary>
	/// The spinner center is drawn by the "LoverDuck" animator, placed at the bubble's own origin
	/// rather than offset in z.
	/// </summary>
	void SetSpinner() {
		animator = BMPool.GetItem("LoverDuck", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
        animator.transform.localPosition = Vector3.zero;
        animator.Play("idle");
	}

	/// <summary>
	/// Needs an animator child, as created for the spinner center.
	/// </summary>
	public void AnimationShake() {
		animator.Play("shake");
	}

	/// <summary>
	/// The rope sprite sits 0.1 toward -z.
	/// </summary>
	void SetRope() {
		sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
		sprite.gameObject.SetActive(true);
		sprite.transform.localPosition = Vector3.back * 0.1f;
	}

	/// <summary>
	/// The wing animator starts in "idle"; CoFly and CoAnimationMoveCreator later toggle its "fly"
	/// flag.
	/// </summary>
	void SetWing() {
		animator = BMPool.GetItem("WingBubble", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
		animator.transform.localPosition = Vector3.back * 0.1f;
		animator.Play("idle");
	}

	/// <summary>
	/// Waits 0.4 s, flies the bubble along path over 0.6 s, then snaps localPosition to the grid
	/// position of (x, y) and sets state back to Stay. Wing bubbles switch the animator's "fly"
	/// flag on for the flight and are moved 1 unit toward -z. Because arrays are references, that z
	/// change is also written into the caller's path array.
	/// </summary>
	public IEnumerator CoFly(Vector3[] path) {
		// Stops any earlier tween on the transform so two flights do not fight over the position.
		HOTween.Kill(this.transform);
        if (bubbleInfo.t == (int)BubbleType.Wing) {
            animator.SetBool("fly", true);
        }

		Vector3 dest = Coordinate.PuzzleToWorld(bubbleInfo.x, bubbleInfo.y);

        if (bubbleInfo.t == (int)BubbleType.Wing) {
            dest.z -= 1;
            for (int i = 0, imax = path.Length; i < imax; i++) {
                path[i].z -= 1;
            }
        }

		TweenParms parms = new TweenParms()
			.Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(path, PathType.Linear))
			.OnComplete(delegate() {
				this.transform.localPosition = dest;
			});
		yield return new WaitForSeconds(0.4f);
		HOTween.To(this.transform, 0.6f, parms);
		yield return new WaitForSeconds(0.6f);
		state = BubbleState.Stay;

        // Skips the animator once the bubble has been disabled mid-flight, because OnDisable's
        // reset destroys the animator child.
        if (this.gameObject.activeSelf && bubbleInfo.t == (int)BubbleType.Wing) {
            animator.SetBool("fly", false);
        }
	}

	/// <summary>
	/// The bee creator uses the pooled "Bee" animator starting in "idle".
	/// </summary>
	void SetCreateBee() {
		animator = BMPool.GetItem("Bee", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
        animator.transform.localPosition = Vector3.back * 0.1f;
		animator.Play("idle");
	}

	/// <summary>
	/// The ladybird creator uses the pooled "Ladybug" animator starting in "idle".
	/// </summary>
	void SetCreateLadybird() {
		animator = BMPool.GetItem("Ladybug", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
		animator.transform.localPosition = Vector3.back * 0.1f;
		animator.Play("idle");
	}

    /// <summary>
    /// One "Frog" animator serves both states; only the idle clip differs.
    /// </summary>
    void SetFrog() {
		animator = BMPool.GetItem("Frog", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
		animator.transform.localPosition = Vector3.back * 0.1f;
        if (bubbleInfo.t == (int)BubbleType.FrogOpen) {
		    animator.Play("idleOpen");
        } else {
		    animator.Play("idleClose");
        }
    }

    /// <summary>
    /// One "SleepySpike" animator serves both spike states; SpikeEnable idles awake and
    /// SpikeDisable idles asleep.
    /// </summary>
    void SetSleepySpike() {
        animator = BMPool.GetItem("SleepySpike", this.transform).GetComponent<Animator>();
		animator.transform.eulerAngles = new Vector3(0, 0, 0);
		animator.transform.localScale = Vector3.one;
		animator.transform.localPosition = Vector3.back * 0.1f;
        if (bubbleInfo.t == (int)BubbleType.SpikeEnable) {
		    animator.Play("awakeIdle");
        } else {
		    animator.Play("sleepIdle");
        }
    }

    /// <summary>
    /// The duck handler receives a sprite name and tint: for 99 a yellow duck at alpha 120/255,
    /// otherwise the c-th duck in white.
    /// </summary>
    void SetRubberDuck() {
        BabyLoverDuckHandler handler = BMPool.GetItem<BabyLoverDuckHandler>("BabyLoverDuck", this.transform);
        if (bubbleInfo.c == 99) {
            handler.SetSprite("duck_yellow", new Color(1, 1, 1, 0.47058824f));
        } else {
            handler.SetSprite(bubbleRubberDuckName[bubbleInfo.c], Color.white);
        }
        etc = handler.gameObject;
        etc.transform.eulerAngles = new Vector3(0, 0, 0);
        etc.transform.localScale = Vector3.one;
        etc.transform.localPosition = Vector3.back;
    }

    /// <summary>
    /// Hard-coded rotations for specific levels. On levels 39 and 49 the listed cells turn -60 or
    /// +60 degrees, and every other cell or level gets 0. For example, cell (10, 11) on level 49
    /// gets +60.
    /// </summary>
    void SetLegoRotate() {
        if (DataContainer<Data.Root>.Data.currentLevel.levelNumber == 39) {
            if ((bubbleInfo.x == 5 && bubbleInfo.y == 10) || (bubbleInfo.x == 5 && bubbleInfo.y == 11) || (bubbleInfo.x == 6 && bubbleInfo.y == 12) || 
                (bubbleInfo.x == 6 && bubbleInfo.y == 13) || (bubbleInfo.x == 7 && bubbleInfo.y == 14)) {
                transform.rotation = Quaternion.Euler(0f, 0f, -60);
            } else if ((bubbleInfo.x == 13 && bubbleInfo.y == 10) || (bubbleInfo.x == 12 && bubbleInfo.y == 11) || (bubbleInfo.x == 12 && bubbleInfo.y == 12) 
                || (bubbleInfo.x == 11 && bubbleInfo.y == 13) || (bubbleInfo.x == 11 && bubbleInfo.y == 14)) {
                transform.rotation = Quaternion.Euler(0f, 0f, 60);
            } else {
                transform.rotation = Quaternion.Euler(0f, 0f, 0);
            }
        } else if (DataContainer<Data.Root>.Data.currentLevel.levelNumber == 49) {
            if (bubbleInfo.x == 7 && bubbleInfo.y == 11 || bubbleInfo.x == 6 && bubbleInfo.y == 12) {
                transform.rotation = Quaternion.Euler(0f, 0f, -60);
            } else if (bubbleInfo.x == 10 && bubbleInfo.y == 11 || bubbleInfo.x == 12 && bubbleInfo.y == 12) {
                transform.rotation = Quaternion.Euler(0f, 0f, 60);
            } else {
                transform.rotation = Quaternion.Euler(0f, 0f, 0);
            }
        } else {
            transform.rotation = Quaternion.Euler(0f, 0f, 0);
        }
    }

    /// <summary>
    /// The level-based rotation applies only in spinner mode; otherwise the bubble is set upright.
    /// </summary>
    void SetLego() {
        sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];
        sprite.gameObject.SetActive(true);
        if (isSpinner) {
            SetLegoRotate();
        } else {
            transform.rotation = Quaternion.Euler(0f, 0f, 0);
        }
        sprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// Chooses the sprite's z from the parity of x and y: even/even -0.03, even/odd -0.01, odd/even
    /// -0.02, odd/odd 0. For (4, 7) it is -0.01. A negative coordinate gives remainder -1 in C#,
    /// matches no branch and keeps 0.
    /// </summary>
    void SetArrangePosition() {
        float divison = 0f;

        if (bubbleInfo.x % 2 == 0 && bubbleInfo.y % 2 == 0) {
            divison = -0.03f;
        } else if (bubbleInfo.x % 2 == 0 && bubbleInfo.y % 2 == 1) {
            divison = -0.01f;
        } else if (bubbleInfo.x % 2 == 1 && bubbleInfo.y % 2 == 0) {
            divison = -0.02f;
        } else if (bubbleInfo.x % 2 == 1 && bubbleInfo.y % 2 == 1) {
            divison = 0f;
        }

        sprite.transform.localPosition = new Vector3(0f, 0f, divison);
    }

	/// <summary>
	/// Needs SetData to have cached parent. The cracker is placed 5 units toward -z of this bubble
	/// and the copy sound plays.
	/// </summary>
	public void AnimationCopy()
	{
		CopyCrackerHandler handler = BMPool.GetItem<CopyCrackerHandler>("CopyCracker", parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.Play();
		BMSoundHelper.Play("bubble_copy");
	}

	/// <summary>
	/// Pops a bubble for a color match, which may only strip one color from a fused bubble. The
	/// split happens before the wait, so bubbleInfo already holds the remaining color while the
	/// effect is pending. After offsetTime it plays a sound, picks an effect by type and state,
	/// redraws a split bubble, shows the score and calls returnPoint.
	/// </summary>
	public IEnumerator CoAnimationMatch(BubbleType hitType, float offsetTime, int soundIndex, bool isScore, int matchColor, System.Action<BubbleHandler, int> returnPoint) {
		bool isFusionMatch = false;
		// Only Normal and Rainbow hits split a fused bubble. Example: with c = 23 and matchColor
		// 2, the tens digit matches, so c becomes 3; with matchColor 3, c becomes 2.
		if (bubbleInfo.c > 9) {
			if (hitType == BubbleType.Normal || hitType == BubbleType.Rainbow) {
				if (bubbleInfo.c / 10 == matchColor) {
					bubbleInfo.c %= 10;
				} else {
					bubbleInfo.c /= 10;
				}
				isFusionMatch = true;
			}
		}

		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		if (soundIndex > 0) {
			BMSoundHelper.Play("bubble_pop1");
		}

		// Shifts the bubble 5 units toward -z while the effect plays; the fusion branch below
		// moves it back.
		transform.position = transform.position + Vector3.back * 5f;

		// Paint bubbles spawn no pop effect here.
		if (bubbleInfo.t != (int)BubbleType.Paint) {
			if (bubbleInfo.t == (int)BubbleType.Minus || bubbleInfo.t == (int)BubbleType.Plus ||
                bubbleInfo.t == (int)BubbleType.MinusTurn || bubbleInfo.t == (int)BubbleType.PlusTurn) {
				// The plus or minus effect is parented to the grandparent and placed 50 units
				// toward -z and 0.5 up.
				PlusMinusHandler handler = BMPool.GetItem<PlusMinusHandler>("PlusMinus", parent.transform.parent);
				handler.transform.position = transform.position + Vector3.back * 50f + Vector3.up * 0.5f;
				handler.SetData((BubbleType)bubbleInfo.t);
			} else if (state == BubbleState.BombMatch) {
				BurningSmallHandler handler = BMPool.GetItem<BurningSmallHandler>("BurningSmall", transform.parent);
				handler.transform.position = transform.position + Vector3.back * 20f;
				handler.transform.localScale = Vector3.one * 0.3f;
				handler.Play();
			} else if (bubbleInfo.t == (int)BubbleType.Copy) {
				AnimationCopy();
			} else {
				MatchAnimationHandler handler = BMPool.GetItem<MatchAnimationHandler>("MatchAnimation", transform.parent);
				handler.transform.position = transform.position + Vector3.back * 1f;
				switch (hitType) {
					case BubbleType.Rainbow:
						handler.StartRainbowAnimation();
						break;
					case BubbleType.WaterBomb:
						// For water bomb, lightning and rocket hits, a color-type bubble shows its
						// own base color (c % 10) instead of matchColor; for example, c = 23 shows
						// 3. Other types show 0.
						if (Coordinate.PC.IsColorType(bubbleInfo.t)) {
							matchColor = bubbleInfo.c % 10;
							handler.StartAnimation(matchColor);
						} else {
							handler.StartAnimation(0);
						}
						break;
					case BubbleType.Lightning:
						if (Coordinate.PC.IsColorType(bubbleInfo.t)) {
							matchColor = bubbleInfo.c % 10;
							handler.StartAnimation(matchColor);
						} else {
							handler.StartAnimation(0);
						}
						break;
					case BubbleType.Rocket:
						if (Coordinate.PC.IsColorType(bubbleInfo.t)) {
							matchColor = bubbleInfo.c % 10;
							handler.StartAnimation(matchColor);
						} else {
							handler.StartAnimation(0);
						}
						break;
					default :
						if (Coordinate.PC.IsColorType(bubbleInfo.t)) {
							handler.StartAnimation(matchColor);
						} else {
							handler.StartAnimation(0);
						}
						break;
				}
			}
		}

		// A split bubble survives: SetData redraws it in its remaining color and resets state, and
		// the +5 z move undoes the earlier shift.
		if (isFusionMatch) {
			this.SetData(bubbleInfo, BubbleState.Stay);
			transform.position = transform.position + Vector3.back * -5f;
		}

		// The score is matchScore only when isScore is set and matchScore is positive, otherwise
		// 0; the same value is reported through returnPoint.
		int score = matchScore;
		if (isScore && matchScore > 0) {
			// Unity's overloaded equality treats a destroyed component as null, so the popup is
			// skipped if this bubble was destroyed during the waits.
			if (this != null) {
				BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
				handler.transform.SetParent(Coordinate.PC.center.transform);
				handler.transform.position = transform.position + Vector3.back * 50f;
				handler.SetData(score + "");
			}
		} else {
			score = 0;
		}

		// The callback runs at the end of the frame, after the popup has been set up.
		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// After offsetTime, hides the cloud and plays a sound when soundIndex is above 0. It then
	/// waits 0.5 s and reports the score; no crash effect is spawned.
	/// </summary>
	public IEnumerator CoAnimationCloud(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);
		
		sprite.gameObject.SetActive(false);

		if (soundIndex > 0) {
			BMSoundHelper.Play("bubble_pop1");
		}

		yield return new WaitForSeconds(0.5f);
		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

    /// <summary>
    /// Same timing as the cloud pop, plus a "LadybugBubbleCrash" effect on the cached parent, 5
    /// units toward -z.
    /// </summary>
    public IEnumerator CoAnimationLeaves(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint) {
        HOTween.Complete(gameObject.GetInstanceID().ToString());

        yield return new WaitForSeconds(offsetTime);

        sprite.gameObject.SetActive(false);

        LadybugBubbleCrashHandler handler = BMPool.GetItem<LadybugBubbleCrashHandler>("LadybugBubbleCrash", parent.transform);
        handler.transform.position = transform.position + Vector3.back * 5f;
        handler.Play();

        if (soundIndex > 0) {
            BMSoundHelper.Play("bubble_pop1");
        }

        yield return new WaitForSeconds(0.5f);
        int score = matchScore;
        if (isScore && matchScore > 0) {
            BubbleScoreHandler scoreHandler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
            scoreHandler.transform.SetParent(Coordinate.PC.center.transform);
            scoreHandler.transform.position = transform.position + Vector3.back * 50f;
            scoreHandler.SetData(score + "");
        } else {
            score = 0;
        }

        yield return new WaitForEndOfFrame();

        if (returnPoint != null) {
            returnPoint(this, score);
        }
    }

	/// <summary>
	/// Has no isScore flag, so the score shows whenever matchScore is positive. The inner and
	/// overlay layers and the crash effect appear after a fixed 0.5 s, and the score follows
	/// another 0.5 s later.
	/// </summary>
	public IEnumerator CoAnimationClearSpinnerBubble(System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID ().ToString ());

		yield return new WaitForSeconds(0.5f);

		this.bubbleIn.gameObject.SetActive(false);
		this.sprite2.gameObject.SetActive(false);

		LoverDuckCrashHandler handler = BMPool.GetItem<LoverDuckCrashHandler>("LoverDuckCrash", parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.transform.localRotation = Quaternion.Euler(0, 0, 0);
		handler.Play();

		yield return new WaitForSeconds(0.5f);

		int score = matchScore;
		if (matchScore > 0) {
			BubbleScoreHandler scoreHandler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			scoreHandler.transform.SetParent(Coordinate.PC.center.transform);
            scoreHandler.transform.position = transform.position + Vector3.back * 50f;
			scoreHandler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame ();

		if (returnPoint != null) {
			returnPoint (this, score);
		}
	}

	/// <summary>
	/// The wood crash is parented to the cached parent, 5 units toward -z of this bubble.
	/// </summary>
	public void AnimationWood()
	{
		WoodCrashHandler handler = BMPool.GetItem<WoodCrashHandler>("WoodCrash", parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.Play(true);
	}

	/// <summary>
	/// Unlike the cloud pop there is no extra wait after the effect, so the score is reported at
	/// the end of the frame after offsetTime.
	/// </summary>
	public IEnumerator CoAnimationWood(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint)
	{
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);
		
		sprite.gameObject.SetActive(false);
		AnimationWood();

		if (soundIndex > 0) {
			BMSoundHelper.Play("bubble_pop1");
		}

		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// The effect is fetched without a parent and then reparented to the cached parent before it is
	/// positioned.
	/// </summary>
	public void AnimationPinata()
	{
		PinataBubbleCrashHandler handler = BMPool.GetItem<PinataBubbleCrashHandler>("PinataBubbleCrash", null);
		handler.transform.SetParent(parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.Play();
	}

	/// <summary>
	/// The piñata sound plays regardless of soundIndex.
	/// </summary>
	public IEnumerator CoAnimationPinata(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint)
	{
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);
		
		sprite.gameObject.SetActive(false);
		AnimationPinata();

		BMSoundHelper.Play("bubble_pinata");

		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// The ball sound plays regardless of soundIndex; the crash effect goes on the cached parent.
	/// </summary>
	public IEnumerator CoAnimationBeachBall(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		sprite.gameObject.SetActive(false);

		BallCrashHandler handler = BMPool.GetItem<BallCrashHandler>("BallCrash", null);
		handler.transform.SetParent(parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.Play();

		BMSoundHelper.Play("bubble_ball");

		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler scoreHandler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			scoreHandler.transform.SetParent(Coordinate.PC.center.transform);
			scoreHandler.transform.position = transform.position + Vector3.back * 50f;
			scoreHandler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// The iron crash is parented to the cached parent, 5 units toward -z of this bubble.
	/// </summary>
	public void AnimationIron()
	{
		IronCrashHandler handler = BMPool.GetItem<IronCrashHandler>("IronCrash", parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.Play();
	}

	/// <summary>
	/// Plays no sound; it only hides the sprite, shows the iron crash and scores.
	/// </summary>
	public IEnumerator CoAnimationIron(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint)
	{
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		sprite.gameObject.SetActive(false);
		AnimationIron();

		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// The score popup is parented to the parent's parent rather than Coordinate.PC.center, after a
	/// 0.5 s wait following the crash effect.
	/// </summary>
	public IEnumerator CoAnimationHoney(float offsetTime, Point point, int soundIndex, bool isScore, System.Action<BubbleHandler, int> returnPoint)
	{
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		sprite.gameObject.SetActive(false);

		HoneyCrashHandler handler = BMPool.GetItem<HoneyCrashHandler>("HoneyCrash", parent.transform);
		handler.transform.position = transform.position + Vector3.back * 5f;
		handler.Play();

		yield return new WaitForSeconds(0.5f);

		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler scoreHandler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			scoreHandler.transform.SetParent(parent.transform.parent);
			scoreHandler.transform.position = transform.position + Vector3.back * 50f;
			scoreHandler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}	

	public int GetPopScore() {
		return matchScore;
	}

	/// <summary>
	/// Plays this bubble's own blast (lightning, bomb or water bomb) at world z -20, then scores.
	/// Only lightning adds a 0.3 s wait; other types just move and score.
	/// </summary>
	public IEnumerator CoAnimationSpecialMatch(float offsetTime, Point point, bool isScore, System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		if (bubbleInfo.t == (int)BubbleType.Lightning) {
			BMSoundHelper.Play("bubble_lightning");

			LightningFullHandler handler = BMPool.GetItem<LightningFullHandler>("LightningFull", transform.parent);
			Vector3 pos = transform.position;
			pos.z = -20f;
			handler.transform.position = pos;
            // Sets the lightning effect's local x to 0, centring it horizontally in the parent
            // while keeping its y and z.
            handler.transform.localPosition = new Vector3(0, handler.transform.localPosition.y, handler.transform.localPosition.z);
			handler.Play();
			yield return new WaitForSeconds(0.3f);
		} else if (bubbleInfo.t == (int)BubbleType.Bomb) {
			BMSoundHelper.Play("bubble_bomb");

			BurningBigHandler handler = BMPool.GetItem<BurningBigHandler>("BurningBig", transform.parent);
			Vector3 pos = transform.position;
			pos.z = -20f;
			handler.transform.position = pos;
			handler.Play();
		} else if (bubbleInfo.t == (int)BubbleType.WaterBomb) {
            BMSoundHelper.Play("bubble_waterbomb");

            WaterBombPangHandler handler = BMPool.GetItem<WaterBombPangHandler>("WaterBombPang", transform.parent);
            Vector3 pos = transform.position;
			pos.z = -20f;
            handler.transform.position = pos;
            handler.Play();
        }

		transform.position = transform.position + Vector3.back * 5f;

		int score = matchScore;
		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// Only a rope hides its sprite. Every type then waits a fixed 0.11 s before scoring.
	/// </summary>
	public IEnumerator CoAnimationCoverMatch(float offsetTime, Point point, bool isScore, System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		if (bubbleInfo.t == (int)BubbleType.Rope) {
			sprite.gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.11f);

		int score = matchScore;

		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// Shows only the score popup and reports it; no effect and no sound.
	/// </summary>
	public IEnumerator CoAnimationEtc(float offsetTime, bool isScore, System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		yield return new WaitForSeconds(offsetTime);

		int score = matchScore;

		if (isScore && matchScore > 0) {
			BubbleScoreHandler handler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			handler.transform.SetParent(Coordinate.PC.center.transform);
			handler.transform.position = transform.position + Vector3.back * 50f;
			handler.SetData(score + "");
		} else {
			score = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, score);
		}
	}

	/// <summary>
	/// Drops the bubble along a three-point path, fades it, then reports dropScore. In spinner mode
	/// the offset wait is skipped, so every drop starts at once.
	/// </summary>
	public IEnumerator CoAnimationDrop(float offsetTime, float animationTime, Vector3 position1, Vector3 position2, Point point, System.Action<BubbleHandler, int> returnPoint)
	{
		// Kill, unlike Complete, discards pending tweens with this id without applying their end
		// values.
		HOTween.Kill(gameObject.GetInstanceID().ToString());
        if (isSpinner == false) {
		    yield return new WaitForSeconds(offsetTime);
        }

		DropAnimationHandler handler = BMPool.GetItem<DropAnimationHandler>("DropAnimation", Coordinate.PC.center.transform);
		handler.transform.position = transform.position;
		handler.StartAnimation();

		// The middle point lies halfway in x and 0.5 below the start. Example: from (0, 2, 0) to
		// (2, -4, 0) the path passes (1, 1.5, 0), so the bubble dips before falling.
		Vector3[] path = new Vector3[] { position1, new Vector3((position1.x + position2.x) / 2f, position1.y - 0.5f, position1.z), position2 };
		TweenParms parms = new TweenParms()
			.Prop("position", new Holoville.HOTween.Plugins.PlugVector3Path(path, PathType.Linear))
			.Ease(EaseType.EaseInSine)
			.OnComplete(delegate () {

			});
		HOTween.To(transform, animationTime, parms);

		yield return new WaitForSeconds(animationTime);

		BMSoundHelper.Play("bubble_fall");

		// The animator child is destroyed outright because FadeOut handles only the three sprite
		// layers.
		InitAnimatorObj();
		FadeOut(sprite, 0.3f);
		FadeOut(bubbleIn, 0.3f);
		FadeOut(sprite2, 0.3f);

		// 0.41 s lets the 0.3 s fades finish before the popup appears.
		yield return new WaitForSeconds(0.41f);

        // No drop score is awarded in the CLEAR state. A fused Normal bubble (c above 9) uses the
        // Fusion drop score. dropScore itself is overwritten, so GetDropScore afterwards returns
        // what was reported.
        if (dropScore > 0 && Coordinate.PC.State != GAMESTATE.CLEAR) {
			BubbleScoreHandler scoreHandler = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
			scoreHandler.transform.SetParent(Coordinate.PC.center.transform);
			scoreHandler.transform.position = transform.position + Vector3.back * 50f;
			if (bubbleInfo.t == (int)BubbleType.Normal && bubbleInfo.c > 9) {
				dropScore = BubbleScore.dropScore[BubbleType.Fusion];
			}
			scoreHandler.SetData(dropScore + "");
		} else {
			dropScore = 0;
		}

		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			returnPoint(this, dropScore);
		}
	}

	/// <summary>
	/// Tweens the color to transparent white, so any tint is also lost.
	/// </summary>
	void FadeOut(tk2dSprite _sprite, float duration) {
		HOTween.To(_sprite, duration, "color", new Color(1, 1, 1, 0));
	}

	/// <summary>
	/// Recolors a bubble hit by paint to random colors from _colors, avoiding its current colors
	/// when enough choices remain. It works on a copy, so the caller's list is unchanged.
	/// </summary>
	public IEnumerator CoChangePaintBubble(float offsetTime, System.Collections.Generic.List<int> _colors) 
	{
		List<int> colors = new List<int>(_colors);

		yield return new WaitForSeconds(offsetTime);

		int tmpIndex = bubbleInfo.c / 10;
		int aColor = bubbleInfo.c % 10;

		if (bubbleInfo.c > 9)
		{
			// Fused case: the old tens color is removed only if more than two choices remain. A
			// new tens color is then picked and removed, so the two new colors differ.
			if (colors.Count > 2) colors.Remove(tmpIndex);
			tmpIndex = colors[UnityEngine.Random.Range(0, colors.Count)];
			colors.Remove(tmpIndex);
		}

		// The old base color is removed only if another choice would remain, so a one-color list
		// can repeat the same color.
		if (colors.Count > 1) colors.Remove(aColor);

		aColor = colors[UnityEngine.Random.Range(0, colors.Count)];

		// A fused result puts the larger digit in the tens place. Example: colors {0,1,2,3} and c
		// = 31. Tens 3 is removed, suppose 0 is picked and removed, then 1 is removed, leaving 2,
		// so c becomes 20.
		if (bubbleInfo.c < 10)
		{
			bubbleInfo.c = aColor;
		}
		else if (aColor > tmpIndex)
		{
			bubbleInfo.c = aColor * 10 + tmpIndex;
		}
		else
		{
			bubbleInfo.c = tmpIndex * 10 + aColor;
		}

		// The paint effect is a child 1 unit toward -z; SetNormal then redraws from the new c.
		PaintChangeHandler handler = BMPool.GetItem<PaintChangeHandler>("PaintChange", transform);
		handler.transform.localPosition = Vector3.zero + Vector3.back * 1f;
		handler.StartAnimation();

		SetNormal();
	}

	/// <summary>
	/// c changes before the wait, so the data is already updated while the visual lags. The inner
	/// layer shrinks for 0.2 s, swaps to bubbleName[c] (so the color must be 0 to 5) and grows back
	/// in 0.1 s.
	/// </summary>
	public IEnumerator CoChangeMorphBubble(float offsetTime, int color) 
	{
		bubbleInfo.c = color;

		yield return new WaitForSeconds(offsetTime);

		HOTween.To(bubbleIn.transform, 0.2f, new TweenParms()
			.Prop("localScale", Vector3.zero));

		yield return new WaitForSeconds(0.2f);

		bubbleIn.spriteName = bubbleName[bubbleInfo.c];

		HOTween.To(bubbleIn.transform, 0.1f, new TweenParms()
			.Prop("localScale", Vector3.one));
	}

    /// <summary>
    /// Toggles between SpikeEnable and SpikeDisable, plays the transition clip, then switches to
    /// the matching idle clip after 0.33 s. Needs the sleepy-spike animator child.
    /// </summary>
    public IEnumerator CoChangeSpikeBubble(float offsetTime) {
        yield return new WaitForSeconds(offsetTime);

        if (bubbleInfo.t == (int)BubbleType.SpikeEnable) {
            bubbleInfo.t = (int)BubbleType.SpikeDisable;
        } else if (bubbleInfo.t == (int)BubbleType.SpikeDisable) {
            bubbleInfo.t = (int)BubbleType.SpikeEnable;
        }

        if (bubbleInfo.t == (int)BubbleType.SpikeEnable) {
            animator.Play("awake");
        } else {
            animator.Play("sleep");
        }

        yield return new WaitForSeconds(0.33f);

        if (bubbleInfo.t == (int)BubbleType.SpikeEnable) {
		    animator.Play("awakeIdle");
        } else {
		    animator.Play("sleepIdle");
        }
    }

	/// <summary>
	/// Flips t at once, then after offsetTime fades the sprite's alpha over 0.3 s between 1 and
	/// 120/255. Other types are left untouched.
	/// </summary>
	public IEnumerator CoChangeGhostBubble(float offsetTime) 
	{
		if (bubbleInfo.t == (int)BubbleType.Ghost)
		{
			bubbleInfo.t = (int)BubbleType.GhostBreak;
		
			yield return new WaitForSeconds(offsetTime);

			this.sprite.color = new Color(1, 1, 1, 1f);

			HOTween.To(this.sprite, 0.3f, new TweenParms()
				.Prop("color", new Color(1, 1, 1, 0.47058824f)));
		}
		else if (bubbleInfo.t == (int)BubbleType.GhostBreak)
		{
			bubbleInfo.t = (int)BubbleType.Ghost;
		
			yield return new WaitForSeconds(offsetTime);

			this.sprite.color = new Color(1, 1, 1, 0.47058824f);

			HOTween.To(this.sprite, 0.3f, new TweenParms()
				.Prop("color", new Color(1, 1, 1, 1f)));
		}
	}

    /// <summary>
    /// Any type other than FrogOpen becomes FrogOpen; the open or close clip then gives way to its
    /// idle clip after 0.33 s.
    /// </summary>
    public IEnumerator CoChangeFrogBubble(float offsetTime) {
        yield return new WaitForSeconds(offsetTime);

        if (bubbleInfo.t == (int)BubbleType.FrogOpen) {
            bubbleInfo.t = (int)BubbleType.FrogClose;
        } else {
            bubbleInfo.t = (int)BubbleType.FrogOpen;
        }

        if (bubbleInfo.t == (int)BubbleType.FrogOpen) {
            animator.Play("open");
        } else {
            animator.Play("close");
        }

        yield return new WaitForSeconds(0.33f);

        if (bubbleInfo.t == (int)BubbleType.FrogOpen) {
		    animator.Play("idleOpen");
        } else {
		    animator.Play("idleClose");
        }
    }

	/// <summary>
	/// Any type other than PlusTurn becomes PlusTurn. The sprite shrinks for 0.2 s, swaps to the
	/// new _bubbleName entry and grows back in 0.1 s.
	/// </summary>
	public IEnumerator CoChangePlusMinusBubble(float offsetTime) 
	{
		yield return new WaitForSeconds(offsetTime);

		if (bubbleInfo.t == (int)BubbleType.PlusTurn)
		{
			bubbleInfo.t = (int)BubbleType.MinusTurn;
		}
		else
		{
			bubbleInfo.t = (int)BubbleType.PlusTurn;
		}

		HOTween.To(this.sprite.transform, 0.2f, new TweenParms()
			.Prop("localScale", Vector3.zero));

		yield return new WaitForSeconds(0.2f);

		this.sprite.spriteName = _bubbleName[(BubbleType)bubbleInfo.t];

		HOTween.To(this.sprite.transform, 0.1f, new TweenParms()
			.Prop("localScale", Vector3.one));
	}

	/// <summary>
	/// Stores the new color, then rebuilds fully through SetData, which also resets state to Stay
	/// and recreates children.
	/// </summary>
	public IEnumerator CoChangeWaterballoonBubble(float offsetTime, int color) 
	{
		bubbleInfo.c = color;

		yield return new WaitForSeconds(offsetTime);

		PaintChangeHandler handler = BMPool.GetItem<PaintChangeHandler>("PaintChange", transform);
		handler.transform.localPosition = Vector3.zero + Vector3.back * 1f;
		handler.StartAnimation();
		
		SetData(bubbleInfo, BubbleState.Stay);
	}

	/// <summary>
	/// Honey plays the honey crash on the cached parent and never calls OnComplete. Any other type
	/// gets a leaf effect as a child, and that effect receives OnComplete.
	/// </summary>
	public void AnimationCreateCover(BubbleType type, System.Action OnComplete = null) {
		if (type == BubbleType.Honey) {
			HoneyCrashHandler handler = BMPool.GetItem<HoneyCrashHandler>("HoneyCrash", parent.transform);
			handler.transform.position = transform.position + Vector3.back * 5f;
			handler.Play();
			BMSoundHelper.Play("layer_honey");
		} else {
            LadybugBubbleHandler handler = BMPool.GetItem<LadybugBubbleHandler>("LadybugBubble", transform);
            handler.transform.localPosition = Vector3.zero + Vector3.back * 1f;
            handler.Play(OnComplete);
            BMSoundHelper.Play("layer_leaf");
        }
	}

	/// <summary>
	/// Needs an animator; "fly" stays on for delay seconds.
	/// </summary>
	public IEnumerator CoAnimationMoveCreator(float delay) {
		animator.SetBool("fly", true);
		yield return new WaitForSeconds(delay);
		animator.SetBool("fly", false);
	}

	public int GetDropScore() {
		return dropScore;
	}

	/// <summary>
	/// Moves the bubble to a random local point (x from -5 to 5, y from 4 to 7, z -7) over 0.7 s,
	/// then fades it and pops it. Random.Range with integer bounds excludes the upper bound, so the
	/// sound is clear_bubbles1 to clear_bubbles6. The popup and reported score are 2500 for
	/// charging bubbles and 500 otherwise, ignoring matchScore.
	/// </summary>
	public IEnumerator CoClearAnimation(int soundIndex, int clearIndex, System.Action<BubbleHandler, int> returnPoint) {
		HOTween.Complete(gameObject.GetInstanceID().ToString());

		float duration = 0.7f;
		Vector3 vecDestination;

		vecDestination = new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(4f, 7f), -7f);

		HOTween.To(this.gameObject.transform, duration, new TweenParms().Prop("localPosition", vecDestination));

		yield return new WaitForSeconds(duration);

		FadeOut(sprite, 0.1f);
		FadeOut(sprite2, 0.1f);

		BMSoundHelper.Play("clear_bubbles" + UnityEngine.Random.Range(1, 7));

		MatchAnimationHandler handler = BMPool.GetItem<MatchAnimationHandler>("MatchAnimation", transform.parent);
		handler.transform.position = transform.position + Vector3.back * 1f;
		// The raw c is passed, so a fused code reaches StartAnimation unchanged.
		handler.StartAnimation(bubbleInfo.c);

		yield return new WaitForSeconds(0.15f);

		BubbleScoreHandler score = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", null);
		score.transform.SetParent(Coordinate.PC.center.transform);
		score.transform.position = transform.position + Vector3.back * 50f;
		if (Coordinate.PC.IsChargingBubble(bubbleInfo.t)) {
			score.SetData(2500 + "");
		} else {
			score.SetData(500 + "");
		}

		yield return new WaitForSeconds(0.35f);
		yield return new WaitForEndOfFrame();

		if (returnPoint != null) {
			if (Coordinate.PC.IsChargingBubble(bubbleInfo.t)) {
				returnPoint(this, 2500);
			} else {
				returnPoint(this, 500);
			}
		}
	}	

	/// <summary>
	/// Starts at 0.1 scale and grows over 0.3 s to Coordinate.sizeX * scale with EaseOutBack
	/// overshoot. The callback runs after the tween time.
	/// </summary>
	public IEnumerator CoAppearBubble(System.Action callback, float scale = 1f) {
		transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

		TweenParms parms = new TweenParms()
			.Prop("localScale", Vector3.one * Coordinate.sizeX * scale)
			.Ease(EaseType.EaseOutBack);
		HOTween.To(this.transform, 0.3f, parms);

		yield return new WaitForSeconds(0.3f);

		if (callback != null) {
			callback();
		}
	}

	/// <summary>
	/// Shrinks to 0.1 scale over 0.3 s, then calls callback, which must be non-null.
	/// </summary>
	public IEnumerator CoDisappearBubble(System.Action callback) {
		TweenParms parms = new TweenParms()
			.Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f));
		HOTween.To(this.transform, 0.3f, parms);

		yield return new WaitForSeconds(0.3f);

		callback();
	}

    /// <summary>
    /// Each call creates a new copy of smokeParticle as a child, 5 units toward -z; it is not taken
    /// from the pool.
    /// </summary>
    public void PlaySmoke() {
        var go = ParticleSystem.Instantiate<ParticleSystem>(smokeParticle);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero + Vector3.back * 5f;
        go.Play();
    }

    /// <summary>
    /// A random 0.1 to 1.2 s start delay staggers each cloud's loop. The sequence then repeats
    /// forever: rotation goes from +5 to -5 over 1.2 s and back over the next 1.2 s, while scale y
    /// dips to 0.9 and returns twice in each 2.4 s cycle.
    /// </summary>
    IEnumerator CoCloudAnimation() {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 1.2f));

        sprite.transform.localRotation = Quaternion.Euler(0, 0, 5);

        Sequence skillSeq = new Sequence(new SequenceParms()
            .Id(this.GetInstanceID().ToString() + "Cloud")
            .Loops(-1, LoopType.Restart));

        skillSeq.Insert(0f, HOTween.To(sprite.transform, 1.2f, new TweenParms()
            .Prop("localRotation", Quaternion.Euler(0, 0, -5))
            .Ease(EaseType.EaseInOutQuad)));

        skillSeq.Insert(1.2f, HOTween.To(sprite.transform, 1.2f, new TweenParms()
            .Prop("localRotation", Quaternion.Euler(0, 0, 5))
            .Ease(EaseType.EaseInOutQuad)));

        skillSeq.Insert(0f, HOTween.To(sprite.transform, 0.6f, new TweenParms()
            .Prop("localScale", new Vector3(1f, 0.9f, 1f))));

        skillSeq.Insert(0.6f, HOTween.To(sprite.transform, 0.6f, new TweenParms()
            .Prop("localScale", new Vector3(1f, 1f, 1f))));

        skillSeq.Insert(1.2f, HOTween.To(sprite.transform, 0.6f, new TweenParms()
            .Prop("localScale", new Vector3(1f, 0.9f, 1f))));

        skillSeq.Insert(1.8f, HOTween.To(sprite.transform, 0.6f, new TweenParms()
            .Prop("localScale", new Vector3(1f, 1f, 1f))));

        skillSeq.Play();
    }

	/// <summary>
	/// Creates the trail once; each later call only clears the existing trail.
	/// </summary>
	public void StartTail() {
		if (tailParticle == null) {
			tailParticle = BMPool.GetItem<TailParticleHandler>("Tail", transform);
			tailParticle.transform.localPosition = new Vector3(0, 0, 0.1f);
			tailParticle.transform.localScale = new Vector3(1, 1, 1);
		}
		tailParticle.Clear();
	}

	public bool HasTail() {
		return tailParticle != null;
	}

	/// <summary>
	/// Destroys the trail so the next StartTail or StartShooterComboTail creates a fresh one.
	/// </summary>
	public void StopTail() {
		if (tailParticle != null) {
            Destroy(tailParticle.gameObject);
            tailParticle = null;
		}
	}

    /// <summary>
    /// Acts only when no trail exists: it creates one and grows it to 2x scale over 0.5 s. An
    /// existing trail is left as it is.
    /// </summary>
    public void StartShooterComboTail() {
        if (tailParticle == null) {
            tailParticle = BMPool.GetItem<TailParticleHandler>("Tail", transform);
			tailParticle.transform.localPosition = new Vector3(0, 0, 0.1f);
			tailParticle.transform.localScale = new Vector3(1, 1, 1);
            HOTween.To(tailParticle.transform, 0.5f, "localScale", new Vector3(2f, 2f, 2f));
        }
    }

	/// <summary>
	/// Acts only for a resting object named "bubble" that is not the center, while the state is
	/// PLAY and the other object is named "mask". It calls DestroyByWall with this bubble's
	/// coordinates, then Drop2, in that order.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col) {
        if (objname == "bubble" && !isCenterBubble && Coordinate.PC.State == GAMESTATE.PLAY && col.gameObject.name.Equals("mask") && state == BubbleState.Stay) {
            Coordinate.PC.DestroyByWall(bubbleInfo.x, bubbleInfo.y);
            Coordinate.PC.Drop2();
        }
	}
}
