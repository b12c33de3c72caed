/*
 * Runs one bubble-shooter play session: it sizes the hex board to the screen, loads the current
 * level into puzzleCtrl, and answers that controller's events by updating the HUD, saving level
 * records, logging analytics and opening popups. OnEnterScene subscribes the handlers and calls
 * Init, whose LoadLevel makes puzzleCtrl raise onPuzzleReady, which leads through the ready popup
 * to GameStart. A clear goes OnClearHandler, OnClear, OnCloseClearRibbonPopup, ClearPopup and then
 * MoveLevel, which either reloads through Init or leaves the scene. A fail goes OnFail,
 * ShowContinuePopup, then Continue or NoContinue and FailPopup. Endless mode skips most popups,
 * records and tutorials, and OnLeaveScene removes each subscription that OnEnterScene added.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using PriveLio;

public class PlaySceneHandler : MonoBehaviour, IGameScene, IHandlerBase {

	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject curtain;
	
	/// <summary>
	/// Static, so it keeps its value across instances of this handler; it lets DwattEnd send the
	/// stage-end event at most once for each DwattStart.
	/// </summary>
	private static bool isProgressLevel;

	/// <summary>
	/// Source of every gameplay event this handler reacts to, through the delegates subscribed in
	/// OnEnterScene; it also holds the unlock flags, shooter state and board bounds this class
	/// writes.
	/// </summary>
	public PuzzleCtrl puzzleCtrl;

	/// <summary>
	/// AnimateUI fades every entry of both arrays together whenever HideUI or ShowUI changes the
	/// HUD state.
	/// </summary>
	public tk2dBaseSprite[] uiSprites;
	public TMPro.TextMeshPro[] uiTexts;
	
	/// <summary>
	/// The edge lines frame the play field: LoadLevel derives puzzleCtrl's min and max X and Y from
	/// their world positions, and GameStart sizes the touch area between topLine and bottomLine.
	/// </summary>
	public GameObject leftLine;
	public GameObject rightLine;
	public GameObject topLine;
	public GameObject bottomLine;
	public GameObject boardLine;

	/// <summary>
	/// Move counter label; OnMoveLeft turns it red and starts aniRemainCount's pulse at five moves
	/// or fewer.
	/// </summary>
	public TMPro.TextMeshPro remainCount;
	public AnimateRemain aniRemainCount;
	
	/// <summary>
	/// Item buttons redrawn by SetItemActive; the bomb's parent transform is also scaled as the
	/// whole item bar in DoDataExchange.
	/// </summary>
	public Item bomb;
	public Item lightning;
	public Item rainbow;
	public Item rocket;

	public GameObject bottom;
	public GameObject button;
	public GameObject buttonBG;
	public TMPro.TextMeshPro tapToSkip;
	public tk2dSprite moveLeft;

	/// <summary>
	/// LoadLevel hides all three animators; CoWaitAnimation hides the bubble-drop and rocket ones
	/// again once their clip has run once.
	/// </summary>
	public Animator bubbleDropAnimator;
	public Animator rocketAnimator;
	public Animator clearAnimator;
	public GameObject firework;

	public GameObject board;
	public GameObject top;
	/// <summary>
	/// Its local y decides puzzleCtrl.invisiableAreaY and the top panel's position in LoadLevel.
	/// </summary>
	public AnchorPosition emptyArea;
	public GameObject boxTutorialPosition;

	/// <summary>
	/// Resized in GameStart to cover the board from topLine down to bottomLine.
	/// </summary>
	public BoxCollider playTouchArea;

	public tk2dSprite bg;
	public tk2dBaseSprite leftLineBg;
	public tk2dBaseSprite rightLineBg;

	/// <summary>
	/// Level being played; Init sets it from DataContainer, and MoveLevel replaces it by changing
	/// DataContainer and calling Init again.
	/// </summary>
	Data.Level currentlevel;
	bool isEdit;

	/// <summary>
	/// Starts true and LoadLevel sets it true again without recoloring, so the first ShowUI after
	/// each load always runs the fade to white.
	/// </summary>
	bool isHideUI = true;
    /// <summary>
    /// Set true by LoadLevel and false once the clear ribbon path or the no-continue path begins.
    /// </summary>
    bool isVaildOpenExitPopup = true;

	/// <summary>
	/// playTime grows by each frame's delta only while isPlay is true.
	/// </summary>
	bool isPlay = false;
	float playTime = 0;

	/// <summary>
	/// Number of ball swaps in the current load; LoadLevel zeroes it and DwattEnd logs it.
	/// </summary>
	int ballChangeCount;

	/// <summary>
	/// One-shot guards for tutorial steps 1 to 4: GameStart sets all four true and CoShowTutorial
	/// clears each the first time its step runs.
	/// </summary>
	bool isShowTutorialStep1;
	bool isShowTutorialStep2;
	bool isShowTutorialStep3;
	bool isShowTutorialStep4;

	/// <summary>
	/// Time.time when DwattStart ran; the clear, fail and quit paths add Time.time minus this to
	/// the "level_play_time" preference.
	/// </summary>
	float startTime;

    /// <summary>
    /// In endless mode only, looks up the EndlessHandler on the scene object named "3.GameScene"
    /// once and keeps it in the endlessHandler field declared further down.
    /// </summary>
    void Awake() {
        if (GameManager._Instance.IsEndlessModel && endlessHandler == null) {
            endlessHandler = GameObject.Find("3.GameScene").GetComponent<EndlessHandler>();
        }
    }
	
	void Update() {
		if (isPlay) {
			playTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Derives the cell size from the screen and places the side lines, item bar and board line for
	/// the screen's aspect ratio; it must run before LoadLevel, which reads Coordinate.sizeX and
	/// sizeY.
	/// </summary>
	public void DoDataExchange() {
		Vector2 screenSize = BunnyBannerAnchor.GetScreenSize();
		
		// Cell width first comes from fitting Coordinate.width cells across the screen; rows of
		// packed hexagons sit 0.866 (√3/2) of a cell apart. If sixteen such rows would not fit in
		// the screen height less 4 units, the width is re-derived from the height, so the board is
		// bounded by whichever dimension is tighter.
		float width = screenSize.x / Coordinate.width;
		if (width * 0.866f * 16f > screenSize.y - 4f) {//height 高超过屏幕高
			width = (screenSize.y - 4f) / (0.866f * Coordinate.height);
		}
		Coordinate.sizeX = 1.0f * width;
		Coordinate.sizeY = 0.866f * width;

		// Each side line sits half the board width from the centre; for example sizeX 0.5 with
		// Coordinate.width 11 puts them at -2.75 and +2.75.
		leftLine.transform.localPosition = Vector3.left * Coordinate.sizeX * Coordinate.width / 2;
		rightLine.transform.localPosition = Vector3.right * Coordinate.sizeX * Coordinate.width / 2;

		// The layout tier follows the width-to-height ratio: a 3:4 screen (0.75) takes the first
		// branch with the item bar scaled to 0.8, a 10:16 screen (0.625) takes the middle branch,
		// and a 9:16 screen (0.5625) takes the last.
		float ratio = screenSize.x / screenSize.y;
		if (ratio >= 0.65f) {
			button.transform.localPosition = new Vector3(0, -0.4f, 0);
			bomb.transform.parent.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			buttonBG.transform.localPosition = new Vector3(0, 1.98f, 2);
		} else if (ratio >= 0.6f) {
			button.transform.localPosition = new Vector3(0, -0.3f, 0);
			bomb.transform.parent.localScale = Vector3.one;
			buttonBG.transform.localPosition = new Vector3(0, 2.28f, 2);
		} else {
			button.transform.localPosition = new Vector3(0, 0, 0);
			bomb.transform.parent.localScale = Vector3.one;
			buttonBG.transform.localPosition = new Vector3(0, 2.88f, 2);
		}
		boardLine.transform.localScale = new Vector3(Coordinate.sizeX / 1.024328f, 1, 0);
	}

//	---------- PlaySceneHandler 的初始化入口 ----------
    public void Init() {
		// Entry point for a level: stores level and package in PlayerModel, picks the background,
		// loads the board and sets the move label. MoveLevel calls it again for the next level
		// without re-subscribing any event.
		currentlevel = DataContainer<Data.Root>.Data.currentLevel;
		Singleton<PlayerModel>.Instance.curLevel = currentlevel;
        Singleton<PlayerModel>.Instance.curPackage = DataContainer<Data.Root>.Data.currentPackage;
		
		// Background changes every 40 levels with an offset of 10: levelNumber 29 gives 39 / 40 =
		// 0 and levelNumber 30 gives 1; the modulo wraps once the index passes the last sprite
		// name.
		int p = (currentlevel.levelNumber + 10) / 40;
		bg.spriteName = Director.spriteNames[p % Director.spriteNames.Length];

		LoadLevel(false);

		// In endless mode the move label is left to the controller's onRemainCount and
		// onClearRemainCount events.
		if (!GameManager._Instance.IsEndlessModel) {
			remainCount.text = currentlevel.boardCondition.moveCount + "";
		}
	}
	// ---------- PlaySceneHandler 的初始化入口 ----------

	void ShowEditor() {
		// Hides the "Edit" object when AppConst.Environment is "PRO" and shows it in any other
		// environment; if no such object exists, nothing changes.
		if (AppConst.Environment == "PRO") {
			if (GameObject.Find("Edit") != null) {
				GameObject.Find("Edit").gameObject.SetActive(false);
			}
		} else if (GameObject.Find("Edit") != null) {
			GameObject.Find("Edit").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// param must be a Dictionary&lt;string, object&gt; holding a bool under "isEdit"; otherwise
	/// the casts throw before any handler is subscribed.
	/// </summary>
	public void OnEnterScene(object param) {
		ShowEditor();
		if(Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.NormalMainPanel)) {
			Singleton<UIManager>.Instance.CloseUI(EnumUIType.NormalMainPanel);
		}
        if(GameSwitchMgr._instance.IsFunctionOpen((int)EnumSwitchType.Reticle)) {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.LinePanel);
        }
		
		var dict = (Dictionary<string, object>)param;
		isEdit = (bool)dict["isEdit"];
		// Edit mode unlocks all items here; LoadLevel runs CheckUnlockItem again later with the
		// same outcome.
		if (isEdit) {
			CheckUnlockItem();
		}

		// Handlers are attached before Init because Init's LoadLevel leads puzzleCtrl to raise
		// events such as onPuzzleReady.
		puzzleCtrl.onPuzzleClearStart += OnClearStart;
		puzzleCtrl.onPuzzleClear += OnClearHandler;
		puzzleCtrl.onPuzzleFail += OnFail;
		puzzleCtrl.onRemainCount += OnRemainCount;
		puzzleCtrl.onMoveLeft += OnMoveLeft;
		puzzleCtrl.onClearRemainCount += OnClearRemainCount;
		puzzleCtrl.onPuzzleReady += OnPuzzleReady;
		puzzleCtrl.onItemReset += SetItemActive;
		puzzleCtrl.onBombReset += SetBombActive;
		puzzleCtrl.onUseItem += OnUseItem;
		puzzleCtrl.onBoosterBomb += OnBoosterBomb;
		puzzleCtrl.onBoosterRocket += OnBoosterRocket;
		puzzleCtrl.onClearAnimation += OnClearAnimation;
		// The wallet callback is reached through the type name, so it stays attached after this
		// component goes unless OnLeaveScene removes it.
		Wallet.itemChangedCallback += OnChangedItem;

		Init();
	}

	/// <summary>
	/// Removes each handler added in OnEnterScene, so entering the scene again does not run every
	/// handler twice; also clears the level and package stored in PlayerModel and restores the
	/// background music.
	/// </summary>
	public void OnLeaveScene() {
		Singleton<PlayerModel>.Instance.curLevel = null;
		Singleton<PlayerModel>.Instance.curPackage = null;

		puzzleCtrl.onPuzzleClearStart -= OnClearStart;
		puzzleCtrl.onPuzzleClear -= OnClearHandler;
		puzzleCtrl.onPuzzleFail -= OnFail;
		puzzleCtrl.onRemainCount -= OnRemainCount;
		puzzleCtrl.onMoveLeft -= OnMoveLeft;
		puzzleCtrl.onClearRemainCount -= OnClearRemainCount;
		puzzleCtrl.onPuzzleReady -= OnPuzzleReady;
		puzzleCtrl.onItemReset -= SetItemActive;
		puzzleCtrl.onBombReset -= SetBombActive;
		puzzleCtrl.onUseItem -= OnUseItem;
		puzzleCtrl.onBoosterBomb -= OnBoosterBomb;
		puzzleCtrl.onBoosterRocket -= OnBoosterRocket;
		puzzleCtrl.onClearAnimation -= OnClearAnimation;
		Wallet.itemChangedCallback -= OnChangedItem;
		
		AppMain.Instance.BGMSetting();
	}
	
	/// <summary>
	/// Starts from a zero-size box at the object's pivot and grows it over every child Renderer, so
	/// the result always contains the pivot; with no renderers it is just that point.
	/// </summary>
	Bounds GetRenderBound(GameObject go) {
		Bounds bound = new Bounds(go.transform.position, Vector3.zero);
		foreach(Renderer r in go.GetComponentsInChildren<Renderer>()) {
			bound.Encapsulate(r.bounds);
		}
		return bound;
	}

	#region Button Click
	void OnClickItemCancel()	 {
		BMSoundHelper.Play("common_button");

		puzzleCtrl.ItemCancel();
	}

	/// <summary>
	/// Each swap is counted for the BallChangeCount event that DwattEnd logs.
	/// </summary>
	void OnClickBallChange () {
		ballChangeCount++;

		puzzleCtrl.BallChange();
	}
	
	/// <summary>
	/// Ignored unless the bomb is unlocked, the game is in PLAY and the shooter is in Stay; in
	/// endless mode a tip replaces the action when no shots remain. An earned bomb bubble is fired
	/// through BallBomb(false) and shows tutorial step 2; otherwise BallBomb(true) runs when the
	/// wallet holds a bomb, or after the store popup reports a purchase.
	/// </summary>
	void OnClickBomb() {
		if ((!puzzleCtrl.isUnlockBomb) || (puzzleCtrl.State != GAMESTATE.PLAY) || (puzzleCtrl.shooterState != ShooterState.Stay)) return;
		if (GameManager._Instance.IsEndlessModel && puzzleCtrl.remainCount <= 0) {
			Singleton<UIManager>.Instance.ShowTips("今日免费泡泡次数已全部消耗", EnumTipType.Endless_Ball);
			return;
		}

		BMSoundHelper.Play("item_bomb");
		if (puzzleCtrl.hasBombBubble) {
			puzzleCtrl.BallBomb(false);
			// The first-booster flag is cleared and saved only the first time, so later uses skip
			// the write.
			if (DataContainer<Data.Root>.Data.userdata.record.isFirstBombBooster) {
				DataContainer<Data.Root>.Data.userdata.record.isFirstBombBooster = false;
				DataContainer<Data.Root>.Data.userdata.SaveContext();
			}
			ShowTutorial(2);
		} else {
			if (Wallet.GetItemCount("bomb") > 0) {
				puzzleCtrl.BallBomb(true);
			} else {
				// The callback receives the store's result as a bool; declining leaves the shooter
				// unchanged.
				Scene.QueuePopup("ItemStorePopup", BubbleItems.Bomb, delegate(object isBuy) {
					if ((bool)isBuy) {
						puzzleCtrl.BallBomb(true);
					}
				});
			}
		}
	}

	/// <summary>
	/// Same gates as the bomb, but the endless check runs first and a press is ignored while
	/// lightning is already the armed item. On level number 18 lightning arms without checking the
	/// wallet or opening the store.
	/// </summary>
	void OnClickLightning() {
		if (GameManager._Instance.IsEndlessModel && puzzleCtrl.remainCount <= 0) {
			Singleton<UIManager>.Instance.ShowTips("今日免费泡泡次数已全部消耗", EnumTipType.Endless_Ball);
			return;
		}
        if ((puzzleCtrl.isUnlockLightning) && (puzzleCtrl.State == GAMESTATE.PLAY) && (puzzleCtrl.shooterState == ShooterState.Stay) && (!IsActive(BubbleType.Lightning))) {
			BMSoundHelper.Play("item_lightning");
			if (currentlevel.levelNumber == 18 || Wallet.GetItemCount("lightning") > 0) {
				puzzleCtrl.BallLightning(true);
			} else {
				Scene.QueuePopup("ItemStorePopup", BubbleItems.Lightning, delegate(object isBuy) {
					if ((bool)isBuy) {
						puzzleCtrl.BallLightning(true);
					}
				});
			}
        }
	}

	void OnClickRainbow() {
		if(GameManager._Instance.IsEndlessModel && puzzleCtrl.remainCount <= 0) {
			Singleton<UIManager>.Instance.ShowTips("今日免费泡泡次数已全部消耗",EnumTipType.Endless_Ball);
			return;
		}
        if ((puzzleCtrl.isUnlockRainbow) && (puzzleCtrl.State == GAMESTATE.PLAY) && (puzzleCtrl.shooterState == ShooterState.Stay) && (!IsActive(BubbleType.Rainbow))) {
			BMSoundHelper.Play("item_rainbow");
			// The level whose levelNumber is one below Director.unlockRainbowItem arms rainbow
			// without a wallet check; elsewhere levelNumber + 1 is the value compared with unlock
			// thresholds.
			if (currentlevel.levelNumber == Director.unlockRainbowItem - 1 || Wallet.GetItemCount("rainbow") > 0) {
				puzzleCtrl.BallRainbow(true);
			} else {
				Scene.QueuePopup("ItemStorePopup", BubbleItems.Rainbow, delegate(object isBuy) {
					if ((bool)isBuy) {
						puzzleCtrl.BallRainbow(true);
					}
				});
			}
        }
	}

	/// <summary>
	/// Follows the bomb's flow with the rocket's flag, wallet key and tutorial step 4.
	/// </summary>
	void OnClickRocket() {
		if ((!puzzleCtrl.isUnlockRocket) || (puzzleCtrl.State != GAMESTATE.PLAY) || (puzzleCtrl.shooterState != ShooterState.Stay)) return;
		if(GameManager._Instance.IsEndlessModel && puzzleCtrl.remainCount <= 0) {
			Singleton<UIManager>.Instance.ShowTips("今日免费泡泡次数已全部消耗",EnumTipType.Endless_Ball);
			return;
		}

		BMSoundHelper.Play("item_rocket");
		if (puzzleCtrl.hasRocketBubble) {
			puzzleCtrl.BallRocket(false);
			if (DataContainer<Data.Root>.Data.userdata.record.isFirstRocketBooster) {
				DataContainer<Data.Root>.Data.userdata.record.isFirstRocketBooster = false;
				DataContainer<Data.Root>.Data.userdata.SaveContext();
			}
			ShowTutorial(4);
		} else {
			if (Wallet.GetItemCount("rocket") > 0) {
				puzzleCtrl.BallRocket(true);
			} else {
				Scene.QueuePopup("ItemStorePopup", BubbleItems.Rocket, delegate(object isBuy) {
					if ((bool)isBuy) {
						puzzleCtrl.BallRocket(true);
					}
				});
			}
		}
	}

	/// <summary>
	/// In endless mode this hides the lower-centre panel, cancels a bomb still waiting in Stay,
	/// sends the item change through GamePlayModule and opens no pause popup. Otherwise the pause
	/// popup opens only with the shooter in Stay, the game in PLAY and the pump idle, so a shot in
	/// flight cannot be paused.
	/// </summary>
	public void OnClickPause() {
		if(GameManager._Instance.IsEndlessModel) {
			GameObject lowerCenter = transform.Find("Form/PuzzleCtrl/LowerCenter").gameObject;
			lowerCenter.SetActive(false);

			if(puzzleCtrl.itemShooter != null)
			{
				if (puzzleCtrl.IsUseBomb(puzzleCtrl.itemShooter.bubbleInfo.t) && puzzleCtrl.shooterState == ShooterState.Stay)
				{
					puzzleCtrl.ItemCancel();
				}
				else if(puzzleCtrl.IsUseBomb(puzzleCtrl.itemShooter.bubbleInfo.t))
				{		
					puzzleCtrl.IsUseBomb(puzzleCtrl.moveShooter.bubbleInfo.t);
				}
			}

			ModuleManager.Instance.Get<GamePlayModule>().SendChangeItem();

			return;
		}
		if ((puzzleCtrl.shooterState == ShooterState.Stay) && (puzzleCtrl.State == GAMESTATE.PLAY) && (puzzleCtrl.Pump == puzzleCtrl.idlePump)) {
			BMSoundHelper.Play("common_button");
			
			ShowPausePopup();
		}
	}
	#endregion

	/// <summary>
	/// Returns true only for the four item types, and only when that type's integer value equals
	/// puzzleCtrl.CurrentItemType(); any other type gives false.
	/// </summary>
	bool IsActive(BubbleType type) {
		if (type == BubbleType.Bomb || type == BubbleType.Lightning || type == BubbleType.Rainbow || type == BubbleType.Rocket) {
			if (((int)type) == puzzleCtrl.CurrentItemType()) {
				return true;	
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Each item unlocks once levelNumber + 1 reaches its Director threshold: with a threshold of
	/// 10, levelNumber 8 (9 &lt; 10) stays locked and levelNumber 9 unlocks. Lightning is also
	/// locked on every spinner level, and edit mode unlocks all four items without checks.
	/// </summary>
	void CheckUnlockItem() {
		if (isEdit) {
			puzzleCtrl.isUnlockBomb = true;
			puzzleCtrl.isUnlockLightning = true;
			puzzleCtrl.isUnlockRainbow = true;
			puzzleCtrl.isUnlockRocket = true;
			return;
		}

		if (currentlevel.levelNumber + 1 < Director.unlockBombItem) puzzleCtrl.isUnlockBomb = false;
		else puzzleCtrl.isUnlockBomb = true;

        if (currentlevel.isSpinner == true) puzzleCtrl.isUnlockLightning = false;
        else if (currentlevel.levelNumber + 1 < Director.unlockLightningItem) puzzleCtrl.isUnlockLightning = false;
		else puzzleCtrl.isUnlockLightning = true;

		if (currentlevel.levelNumber + 1 < Director.unlockRainbowItem) puzzleCtrl.isUnlockRainbow = false;
		else puzzleCtrl.isUnlockRainbow = true;

		if (currentlevel.levelNumber + 1 < Director.unlockRocketItem) puzzleCtrl.isUnlockRocket = false;
		else puzzleCtrl.isUnlockRocket = true;
	}

	/// <summary>
	/// Redraws only the bomb button, taking the active flag from puzzleCtrl's onBombReset.
	/// </summary>
	void SetBombActive(bool isActive) {
		bomb.SetItemActive(isActive, puzzleCtrl.isUnlockBomb, false, Wallet.GetItemCount("bomb"));
	}

	/// <summary>
	/// Redraws all four item buttons from unlock state, the armed item and wallet counts. The armed
	/// item gets false as its first argument, and bomb and rocket switch to the booster look while
	/// the controller holds an earned bubble of that kind. Runs on load, on onItemReset and on
	/// every wallet change.
	/// </summary>
	void SetItemActive() {
		if (puzzleCtrl.isUnlockBomb) {
			if (IsActive(BubbleType.Bomb)) {
				bomb.SetItemActive(false, true, false, Wallet.GetItemCount("bomb"));	
			} else {
				if (puzzleCtrl.hasBombBubble) {
					bomb.SetBooster();
				} else {
					bomb.SetItemActive(true, true, false, Wallet.GetItemCount("bomb"));	
				}
			}
		} else {
			bomb.SetItemActive(false, false, false, Wallet.GetItemCount("bomb"));
		}
        // Spinner levels hide lightning and move rainbow into its slot; the else branch restores
        // both because the same objects are reused from level to level.
        if (puzzleCtrl.isSpinner == true)
        {
            rainbow.transform.localPosition = new Vector3(0.685f, 0.04f, 0.0f);
            lightning.gameObject.SetActive(false);
        }
        else
        {
            lightning.gameObject.SetActive(true);
            rainbow.transform.localPosition = new Vector3(-0.37f, 0.04f, 0.0f);
            if (puzzleCtrl.isUnlockLightning)
            {
                if (IsActive(BubbleType.Lightning))
                {
                    // The third argument is true only on the level whose levelNumber is one below
                    // the lightning unlock threshold.
                    lightning.SetItemActive(false, true,
                        (currentlevel.levelNumber == Director.unlockLightningItem - 1), Wallet.GetItemCount("lightning"));
                }
                else
                {
                    lightning.SetItemActive(true, true,
                        (currentlevel.levelNumber == Director.unlockLightningItem - 1), Wallet.GetItemCount("lightning"));
                }
            }
            else
            {
                lightning.SetItemActive(false, false,
                        (currentlevel.levelNumber == Director.unlockLightningItem - 1), Wallet.GetItemCount("lightning"));
            }
        }

        if (puzzleCtrl.isUnlockRainbow) {
            if (IsActive(BubbleType.Rainbow)) {
				rainbow.SetItemActive(false, true, 
                    (currentlevel.levelNumber == Director.unlockRainbowItem - 1), Wallet.GetItemCount("rainbow"));
			} else {
				rainbow.SetItemActive(true, true, 
                    (currentlevel.levelNumber == Director.unlockRainbowItem - 1), Wallet.GetItemCount("rainbow"));
			}
		} else {
			rainbow.SetItemActive(false, false, 
				(currentlevel.levelNumber == Director.unlockRainbowItem - 1), Wallet.GetItemCount("rainbow"));
		}
		if (puzzleCtrl.isUnlockRocket) {
			if (IsActive(BubbleType.Rocket)) {
				rocket.SetItemActive(false, true, false, Wallet.GetItemCount("rocket"));
			} else {
				if (puzzleCtrl.hasRocketBubble) {
					rocket.SetBooster();
				} else {
					rocket.SetItemActive(true, true, false, Wallet.GetItemCount("rocket"));
				}
			}
		} else {
			rocket.SetItemActive(false, false, false, Wallet.GetItemCount("rocket"));
		}
	}

	/// <summary>
	/// Starts the clear intro; the callback runs only after the intro has finished.
	/// </summary>
	void OnClearStart (Action callback) {
		StartCoroutine (CoClearStart (callback));
	}

	/// <summary>
	/// In normal mode it plays the clear animation and sound, waits 0.4 s, enables the fireworks
	/// and waits another 0.4 s, so the callback comes about 0.8 s after the clear; endless mode
	/// waits one frame. A null callback is skipped.
	/// </summary>
	IEnumerator CoClearStart(Action callback) {
		if (!GameManager._Instance.IsEndlessModel) {
			clearAnimator.gameObject.SetActive (true);
			clearAnimator.Play ("play");
			BMSoundHelper.Play ("clear_bonustime", false);
			yield return new WaitForSeconds (0.4f);
			firework.SetActive(true);
			yield return new WaitForSeconds (0.4f);
		} else {
			yield return null;
		}

		if(callback != null) {
			callback();
		}
	}

    /// <summary>
    /// Set in Awake, and only in endless mode.
    /// </summary>
    EndlessHandler endlessHandler = null;
    /// <summary>
    /// Endless mode advances AppConst.level_index and asks Director for the next endless level
    /// without touching any level record; other modes go through OnClear.
    /// </summary>
    private void OnClearHandler(ScoreInfo scoreInfo) {
        if(GameManager._Instance.IsEndlessModel) {
            AppConst.level_index++;
            SingletonMonoBehaviour<Director>.Instance.EndlessNextLevel();
        } else {
            OnClear (scoreInfo);
        }
    }

	/// <summary>
	/// Finishes a normal clear: saves records, streak, stars and unlocks (outside edit mode),
	/// reports the result, queues the ribbon and clear popups through OnCloseClearRibbonPopup and
	/// logs analytics.
	/// </summary>
	void OnClear (ScoreInfo scoreInfo) {
		// If the skip hint is showing, it fades to transparent white over 0.5 s.
		if (tapToSkip.gameObject.activeSelf) {				
			Color white = new Color(1, 1, 1, 0);
			HOTween.To (tapToSkip, 0.5f, "color", white);
		}

		BMSoundHelper.StopBGM(0, true, 0.5f);

		// Read before record.isClear is set below, so it is true only on the first clear of this
		// level.
		bool isFirstClear = !currentlevel.record.isClear;

		int addedStarCount = 0;

		if(!isEdit) {
			string postfix = DataContainer<Data.Root>.GetPostfix();
            int levelAdjust;
            int maxUnlockAdjustIndex;
            // The data postfix picks the level where streak tracking starts and the streak cap,
            // which is half the length of the matching OUTLINE_SHOOTER_PERCENT array.
            if (postfix == "whlimA")
            {
                levelAdjust = Common.OUTLINE_ADJUST_LEVEL_A;
                maxUnlockAdjustIndex = Common.OUTLINE_SHOOTER_PERCENT_A.Length / 2;
            }
            else if (postfix == "whlimB")
            {
                levelAdjust = Common.OUTLINE_ADJUST_LEVEL_BC;
                maxUnlockAdjustIndex = Common.OUTLINE_SHOOTER_PERCENT_B.Length / 2;
            }
            else 
            {
                levelAdjust = Common.OUTLINE_ADJUST_LEVEL_BC;
                maxUnlockAdjustIndex = Common.OUTLINE_SHOOTER_PERCENT_C.Length / 2;
            }
            // VICTORY_COUNT is a signed streak, updated only from levelAdjust onward and only on
            // levels not yet cleared. A clear raises a non-negative streak up to the cap and
            // resets a negative one: with a cap of 3, 2 becomes 3, 3 stays 3 and -2 becomes 0.
            // NoContinue applies the mirror rule.
            if (currentlevel.levelNumber >= levelAdjust && !currentlevel.record.isClear)
            {
                int victoryCount = PlayerPrefs.GetInt("VICTORY_COUNT", 0);
                if (victoryCount >= 0)
                {
                    victoryCount = Mathf.Min(victoryCount + 1, maxUnlockAdjustIndex);
                }
                else
                {
                    victoryCount = 0;
                }
                Debug.Log(string.Format("연승 count : {0}", victoryCount));
                PlayerPrefs.SetInt("VICTORY_COUNT", victoryCount);
                PlayerPrefs.Save();
            }

		    currentlevel.record.tryCount++;
		    currentlevel.record.isClear = true;
		    // Only an improvement counts: a stored 1 star and a 3-star clear give addedStarCount 2
		    // and store 3; the best score is likewise kept as the larger value.
		    if (scoreInfo.star > currentlevel.record.starCount) {
			    addedStarCount = scoreInfo.star - currentlevel.record.starCount;
		    }
		    currentlevel.record.starCount = (currentlevel.record.starCount < scoreInfo.star) ? scoreInfo.star : currentlevel.record.starCount;
		    currentlevel.record.bestScore = (currentlevel.record.bestScore < scoreInfo.score) ? scoreInfo.score : currentlevel.record.bestScore;

		    currentlevel.SaveContext();

		    // Null when this is the package's last level; then only the package-clear check below
		    // applies.
		    Data.Level nextLevel = LevelInfo.NextLevel(DataContainer<Data.Root>.Data.currentPackage, currentlevel);

		    if (currentlevel.record.isFirstAttempt) {
			    currentlevel.record.isFirstAttempt = false;
			    currentlevel.SaveContext();
		    }

            if (nextLevel != null) {
			    nextLevel.record.locked = false;
			    nextLevel.SaveContext();
		    }

            // The last level is reached when num + 1 meets the level count, for example num 19 in
            // a 20-level package; the package is marked cleared only once.
            if (DataContainer<Data.Root>.Data.currentLevel.num + 1 >= DataContainer<Data.Root>.Data.currentPackage.levels.Length && !DataContainer<Data.Root>.Data.currentPackage.record.isClear) {
                DataContainer<Data.Root>.Data.currentPackage.record.isClear = true;
                DataContainer<Data.Root>.Data.currentPackage.SaveContext();
            }
		}
        // 同步服务器关卡数据
        Debug.Log(currentlevel.levelNumber + "    " + currentlevel.record.starCount);
        // Not in edit mode, which writes no record.
        if (!isEdit)
            Singleton<PlayerModel>.Instance.req_pass_user_info(currentlevel.levelNumber, currentlevel.record.starCount);
		BMSoundHelper.Play ("play_clear");

		// isFirstClear is passed as isMove, which gates the first-clear events and reaches
		// MoveLevel and LevelScene.
		OnCloseClearRibbonPopup (isFirstClear, scoreInfo, addedStarCount);

		int packNumber = Director.GetPackNumber(currentlevel.levelNumber + 1);
		if (isFirstClear) {			
			string goodPercent = "";
			// goodPercent is tryCount divided by goodTryCount as text, left empty when no good try
			// has been recorded.
			if (currentlevel.record.goodTryCount > 0) {
				goodPercent = ((currentlevel.record.tryCount * 1f) / (currentlevel.record.goodTryCount * 1f)).ToString ();
			}
			DWATTHelper.logEvent ("ClearState", string.Format ("{0}_{1}", packNumber, currentlevel.levelNumber + 1), goodPercent, puzzleCtrl.RemainCount.ToString (), puzzleCtrl.MoveCount.ToString (), scoreInfo.score.ToString ());

			// ContinueRate is continue clicks over continue popups shown, logged only when the
			// popup appeared at least once.
			if (currentlevel.record.continueImpCount > 0) {
				float continuePercent = (currentlevel.record.continueClickCount * 1f) / (currentlevel.record.continueImpCount * 1f);
				DWATTHelper.logEvent ("ContinueRate", string.Format ("{0}_{1}", packNumber, currentlevel.levelNumber + 1), continuePercent);
			}
		}

		// Logged only when no continue was taken. moveRemainPercent is 101 minus the percentage of
		// moves used: 20 used of 25 gives 101 - 80 = 21.
		if (puzzleCtrl.tryCount == 0) {
			float moveRemainPercent = 100 + 1 - (((puzzleCtrl.MoveCount * 1f) / (currentlevel.boardCondition.moveCount * 1f)) * 100);
			DWATTHelper.logEvent ("LevelQuality", string.Format ("{0}_{1}", packNumber, currentlevel.levelNumber + 1), 1, moveRemainPercent);
		}

		DwattEnd (true, scoreInfo.star);
	}

	/// <summary>
	/// Records and analytics run only while puzzleCtrl.tryCount is 0, which each accepted continue
	/// raises; the continue popup opens on every fail.
	/// </summary>
	void OnFail() {
		BMSoundHelper.StopBGM(0, true, 0.5f);

		if (puzzleCtrl.tryCount == 0) {
			currentlevel.record.tryCount++;
			// A try counts as good when under 25% of the level's bubbles remain: with 100 bubbles,
			// 20 left is 20% and counts, 30 left does not.
			if (((puzzleCtrl.grid.GetRemainBubbles(false).Count * 1f) / (currentlevel.bubbles.Length * 1f) * 100) < 25f) {
				currentlevel.record.goodTryCount++;
			}

			currentlevel.SaveContext();

			int totalBubbleCount = currentlevel.bubbles.Length;
			// Clamped so the report never shows more bubbles remaining than the level started
			// with.
			int remainBubbleCount = Mathf.Min(puzzleCtrl.grid.GetRemainBubbles(false).Count, totalBubbleCount);

			string remainInfo = string.Format("{0}_{1}", totalBubbleCount, remainBubbleCount);
			string remainMissionText = "";

			// Spinner levels and levels with rubber ducks report mission progress; the others
			// report the total_remaining string.
			if (currentlevel.isSpinner) {
				remainMissionText = puzzleCtrl.missionCtrl.RemainMissionInfo ();
			}else if (currentlevel.rubberDuckCount <= 0) {
				remainMissionText = remainInfo;
			} else {
				remainMissionText = puzzleCtrl.missionCtrl.RemainMissionInfo ();
			}

			// 101 minus the percentage cleared, negated: 100 bubbles with 20 left means 80
			// cleared, 101 - 80 = 21, logged as -21. LevelQuality carries 0 and this value on a
			// fail, and 1 and a positive value on a clear.
			float percent = 100 + 1 - (((totalBubbleCount - remainBubbleCount) * 1f) / (totalBubbleCount * 1f)) * 100;
			percent = percent * -1;

			int packNumber = Director.GetPackNumber(currentlevel.levelNumber + 1);
			DWATTHelper.logEvent ("FailState", string.Format("{0}_{1}", packNumber, currentlevel.levelNumber + 1), remainInfo, remainMissionText, "MOVE");
			DWATTHelper.logEvent ("LevelQuality", string.Format("{0}_{1}", packNumber, currentlevel.levelNumber + 1), 0, percent);
		}

		ShowContinuePopup();
	}

	/// <summary>
	/// The impression is counted and saved at once, before the player answers; the counters changed
	/// inside the callback are not saved in this method.
	/// </summary>
	void ShowContinuePopup() {
		currentlevel.record.continueImpCount++;
		Scene.QueuePopup ("ContinuePopup", puzzleCtrl.tryCount, delegate(object result) {
			// GOOD adds 5 moves and any result other than GOOD or STOP adds 3. Each accepted
			// continue raises puzzleCtrl.tryCount, which turns off the first-fail bookkeeping in
			// OnFail.
			if ((ContinuePopupHandler.CONTINUEPOPUP_RESULT)result == ContinuePopupHandler.CONTINUEPOPUP_RESULT.GOOD) {
				currentlevel.record.continueClickCount++;
				puzzleCtrl.tryCount++;
				Continue(5, false);
			} else if ((ContinuePopupHandler.CONTINUEPOPUP_RESULT)result == ContinuePopupHandler.CONTINUEPOPUP_RESULT.STOP) {
				// A second chance is offered only when a counted daily challenge would be lost and
				// the level was never cleared; there GOOD adds 5 moves, QUIT ends the level and
				// any other result adds 3.
				if (Director.IsDailyChallengeTime() && Director.IsCountingDailyChallenge() && this.LoseDailyChallengeAchivement() && !currentlevel.record.isClear) {
					Scene.QueuePopup ("OutOfBubblesPopup", puzzleCtrl.tryCount + 1, delegate(object res) {
						if ((OutOfBubblesPopupHandler.OUT_RESULT)res == OutOfBubblesPopupHandler.OUT_RESULT.GOOD) {
							currentlevel.record.continueClickCount++;
							puzzleCtrl.tryCount++;
							Continue (5, false);
						} else if ((OutOfBubblesPopupHandler.OUT_RESULT)res == OutOfBubblesPopupHandler.OUT_RESULT.QUIT) {
							NoContinue ();
						} else {
							currentlevel.record.continueClickCount++;
							puzzleCtrl.tryCount++;
							Continue (3, false);
						}
					});
				} else {
					NoContinue ();
				}
			} else {
				currentlevel.record.continueClickCount++;
				puzzleCtrl.tryCount++;
				Continue(3, false);
			}
		});

		currentlevel.SaveContext();
	}

	/// <summary>
	/// A count of 10 is logged as MoreBubbles; any other count is logged as Continue or
	/// Continue_RewardAds according to isBuy. The game resumes before the moves are added.
	/// </summary>
	void Continue(int addMoveCount, bool isBuy) {
		AppMain.Instance.BGMSetting();

		int packNumber = Director.GetPackNumber(currentlevel.levelNumber + 1);
		if (addMoveCount == 10) {
			DWATTHelper.logEvent ("Use_Item", "MoreBubbles", string.Format("{0}_{1}", packNumber, currentlevel.levelNumber+1));
		} else {
			if (isBuy) {
				DWATTHelper.logEvent ("Use_Item", "Continue", string.Format("{0}_{1}", packNumber, currentlevel.levelNumber+1));
			} else {
				DWATTHelper.logEvent ("Use_Item", "Continue_RewardAds", string.Format("{0}_{1}", packNumber, currentlevel.levelNumber+1));
			}
		}

		puzzleCtrl.ContinueGame();
		puzzleCtrl.AddMove(addMoveCount);
	}

	/// <summary>
	/// Ends the level after a refused continue: updates the streak, then queues FailPopup, whose
	/// answer decides between replaying and leaving.
	/// </summary>
	void NoContinue() {
		BMSoundHelper.Play("play_fail");

        isVaildOpenExitPopup = false;

        string postfix = DataContainer<Data.Root>.GetPostfix();
        int levelAdjust;
        int maxUnlockAdjustIndex;
        if (postfix == "whlimA")
        {
            levelAdjust = Common.OUTLINE_ADJUST_LEVEL_A;
            maxUnlockAdjustIndex = Common.OUTLINE_SHOOTER_PERCENT_A.Length / 2;
        }
        else if (postfix == "whlimB")
        {
            levelAdjust = Common.OUTLINE_ADJUST_LEVEL_BC;
            maxUnlockAdjustIndex = Common.OUTLINE_SHOOTER_PERCENT_B.Length / 2;
        }
        else 
        {
            levelAdjust = Common.OUTLINE_ADJUST_LEVEL_BC;
            maxUnlockAdjustIndex = Common.OUTLINE_SHOOTER_PERCENT_C.Length / 2;
        }
        // Mirror of the clear rule: a zero or negative streak drops by one down to minus the cap,
        // and a positive one resets; with a cap of 3, 0 becomes -1, -3 stays -3 and 2 becomes 0.
        if (currentlevel.levelNumber >= levelAdjust && !currentlevel.record.isClear)
        {
            int victoryCount = PlayerPrefs.GetInt("VICTORY_COUNT", 0);
            if (victoryCount <= 0)
            {
                victoryCount = Mathf.Max(victoryCount - 1, -maxUnlockAdjustIndex);
            }
            else
            {
                victoryCount = 0;
            }
            Debug.Log(string.Format("연승 count : {0}", victoryCount));
            PlayerPrefs.SetInt("VICTORY_COUNT", victoryCount);
            PlayerPrefs.Save();
        }

        // All of this runs after FailPopup closes: play time is added, the first attempt is marked
        // used, challenge counters reset and the stage ends; then ADDROCKET replays with a rocket,
        // RETRY replays plainly and any other result leaves the scene.
        Scene.QueuePopup("FailPopup", currentlevel, delegate(object result) {
            float playTime = Time.time - startTime;
            float levelPlayTime = PlayerPrefs.GetFloat("level_play_time", 0);
            levelPlayTime = levelPlayTime + playTime;
            PlayerPrefs.SetFloat("level_play_time", levelPlayTime);
            PlayerPrefs.Save();

			if (currentlevel.record.isFirstAttempt) {
				currentlevel.record.isFirstAttempt = false;
				currentlevel.SaveContext();
			}

			Director.challengeCount = 0;
			Director.totalChallengeCount = 0;

			DwattEnd(false, -1);

			switch((FAILPOPUP_RESULT)result) {
				case FAILPOPUP_RESULT.ADDROCKET:
					RePlay(true);
					break;
				case FAILPOPUP_RESULT.RETRY:					
					RePlay(false);
					break;
				default:
					if (isEdit) {
						Scene.ChangeTo("EditScene");
					} else {
                        object[] param = { false, false };
						Scene.ChangeTo("LevelScene", param);
					}
					break;
			}
		});
	}

	/// <summary>
	/// Reloads the same level and resets the move label to the full count, as Init does.
	/// </summary>
	void RePlay(bool isAddRocket) {
		LoadLevel(isAddRocket);
		remainCount.text = currentlevel.boardCondition.moveCount+"";
	}

	/// <summary>
	/// Lays out the board for the current cell size, sets puzzleCtrl's bounds, moves the panels off
	/// screen for the slide-in in OnPuzzleReady, loads the level into the controller, resets the
	/// HUD and item buttons, and starts the analytics stage.
	/// </summary>
	void LoadLevel(bool isAddRocket) {
		AppMain.Instance.BGMSetting();

		ballChangeCount = 0;
        isVaildOpenExitPopup = true;

		isHideUI = true;
		tapToSkip.gameObject.SetActive(false);

		emptyArea.gameObject.SetActive(true);
		// The hidden strip above the board is capped at 0.8: an emptyArea y of -1.2 gives 0.8 with
		// top placed 0.8 above emptyArea, while y -0.5 gives 0.5 with top at the origin.
		if (Mathf.Abs(emptyArea.transform.localPosition.y) - 0.8f > 0) {
			puzzleCtrl.invisiableAreaY = 0.8f;
			top.transform.localPosition = emptyArea.transform.localPosition + Vector3.up * 0.8f;
		} else {
			puzzleCtrl.invisiableAreaY = 0 - emptyArea.transform.localPosition.y;
			top.transform.localPosition = Vector3.zero;
		}

		// The first row's centre sits half a row below topLine.
		Vector3 boardPos = topLine.transform.position;
		boardPos.y = boardPos.y - Coordinate.sizeY * 0.5f;
		board.transform.position = boardPos;
		
		// bottom returns to its local origin first, so the 4-unit push further down does not stack
		// across reloads.
		bottom.transform.localPosition = Vector3.zero;
		// The floor line sits 14.7 rows below the top, lowered further by the hidden strip's
		// height.
		Vector3 bottomPos = new Vector3(0, (0 - Coordinate.sizeY * 14.7f) - puzzleCtrl.invisiableAreaY, 0);
		bottomLine.transform.localPosition = bottomPos;
		boardLine.SetActive(false);

		// Bounds are inset by half a cell so bubble centres stay inside the lines, and they are
		// read before the 4-unit offsets below move the panels.
		puzzleCtrl.minX = leftLine.transform.position.x + Coordinate.sizeX * 0.5f;
		puzzleCtrl.maxX = rightLine.transform.position.x - Coordinate.sizeX * 0.5f;
		puzzleCtrl.maxY = topLine.transform.position.y - Coordinate.sizeY * 0.5f;
		puzzleCtrl.minY = bottomLine.transform.position.y;

		// Panels are pushed 4 units out of view; OnPuzzleReady tweens each back by the same 4
		// units.
		bottom.transform.position = bottom.transform.position + Vector3.down * 4;
		top.transform.position = top.transform.position + Vector3.up * 4;
		emptyArea.transform.position = emptyArea.transform.position + Vector3.up * 4;

        puzzleCtrl.LoadLevel(currentlevel, isAddRocket);

		aniRemainCount.StopAnimation();
		remainCount.color = Color.white;
		remainCount.transform.localScale = Vector3.one;

		moveLeft.gameObject.SetActive(false);

		bubbleDropAnimator.gameObject.SetActive(false);
		rocketAnimator.gameObject.SetActive(false);
		clearAnimator.gameObject.SetActive(false);
		firework.SetActive(false);

		// Unlock flags must be set before SetItemActive reads them.
		CheckUnlockItem();
		SetItemActive();

		DwattStart();
	}

	/// <summary>
	/// Starts play, re-arms the one-shot tutorial steps, requests step 0 and fits the touch
	/// collider to the current board.
	/// </summary>
	public void GameStart() {
		puzzleCtrl.GameStart();

		isShowTutorialStep1 = true;
		isShowTutorialStep2 = true;
		isShowTutorialStep3 = true;
		isShowTutorialStep4 = true;
		ShowTutorial(0);

		// The box runs from topLine down to bottomLine and is 20 units wide; its centre sits half
		// the height below the top so its top edge meets topLine.
		float height = topLine.transform.position.y - bottomLine.transform.position.y;
		Vector3 pos = topLine.transform.position;
		pos.z = 0;
		playTouchArea.transform.position = pos;
		playTouchArea.size = new Vector3(20, height, 1);
		playTouchArea.center = new Vector3(0, -height * 0.5f, 0);
	}

	/// <summary>
	/// In endless mode play starts at once. Otherwise the ready ribbon shows first, and during
	/// daily challenge time, if the challenge is not yet counting, it is started and its popup
	/// shown before GameStart.
	/// </summary>
	void OnPuzzleReady() {
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("level", currentlevel);
		param.Add("target", puzzleCtrl.missionCtrl.targetCount);

		if(GameManager._Instance.IsEndlessModel) {
			GameStart();
		} else {
			Scene.ShowPopup("ReadyRibbonPopup", param, delegate(object a) {
				if (Director.IsDailyChallengeTime() && !Director.IsCountingDailyChallenge()) {
					Director.SetDailyChallenge ();

					Dictionary<string, object> param2 = new Dictionary<string, object>();
					param2.Add("onlyClose", true);
					param2.Add("ok", false);
					Scene.ShowPopup ("DailyChallengePopup", param2, delegate(object b) {
						GameStart();
					});
				} else {
					GameStart();
				}
			});
		}

		// The slide-ins start at once, alongside the ready popup, and each undoes the 4-unit
		// offset from LoadLevel.
		HOTween.To(emptyArea.transform, 0.5f, new TweenParms().Prop("position", emptyArea.transform.position + Vector3.down * 4));
		HOTween.To(top.transform, 0.5f, new TweenParms().Prop("position", top.transform.position + Vector3.down * 4));
		HOTween.To(bottom.transform, 0.5f, new TweenParms().Prop("position", bottom.transform.position + Vector3.up * 4));

		// The board line stays hidden on spinner levels.
		if (!currentlevel.isSpinner) {
			boardLine.SetActive(true);
		}
	}



	/// <summary>
	/// Endless mode skips tutorials and puts the shooter back in Stay; a request made while a
	/// tutorial popup is open is dropped.
	/// </summary>
	public void ShowTutorial(int step) {
		if(GameManager._Instance.IsEndlessModel){
			puzzleCtrl.shooterState = ShooterState.Stay;
			return;
		}
		if (!Scene.IsPopupOpen ("TutorialPopup")) {			
			StartCoroutine (CoShowTutorial(step));
		}
	}

	/// <summary>
	/// Steps 1 to 4 run once per GameStart; a repeat request puts the shooter back in Stay and
	/// exits. A first request sets the shooter to None until the popup closes, which blocks
	/// shooting, while other steps such as 0 or 5 keep its current state.
	/// </summary>
	IEnumerator CoShowTutorial (int step) {
		ShooterState tempShooterState = puzzleCtrl.shooterState;

		switch (step) {
			case 1:
				if (isShowTutorialStep1 == true) {
					isShowTutorialStep1 = false;
					puzzleCtrl.shooterState = ShooterState.None;
				} else {
					puzzleCtrl.shooterState = ShooterState.Stay;
					yield break;
				}
				break;
			case 2:
				if (isShowTutorialStep2 == true) {
					isShowTutorialStep2 = false;
					puzzleCtrl.shooterState = ShooterState.None;
				} else {
					puzzleCtrl.shooterState = ShooterState.Stay;
					yield break;
				}
				break;
			case 3:
				if (isShowTutorialStep3 == true) {
					isShowTutorialStep3 = false;
					puzzleCtrl.shooterState = ShooterState.None;
				} else {
					puzzleCtrl.shooterState = ShooterState.Stay;
					yield break;
				}
				break;
			case 4:
				if (isShowTutorialStep4 == true) {
					isShowTutorialStep4 = false;
					puzzleCtrl.shooterState = ShooterState.None;
				} else {
					puzzleCtrl.shooterState = ShooterState.Stay;
					yield break;
				}
				break;
		}

		// Tutorials are looked up by levelNumber + 1 and step; a missing tutorial, or edit mode,
		// puts the shooter back in Stay without any popup.
		TutorialInfo.Tutorial tutorial = TutorialInfo.GetTutorial(currentlevel.levelNumber + 1, step);
		if (tutorial != null && !isEdit) {
			if (step == 1) {
				// Step 1 waits 3 s before its popup.
				yield return new WaitForSeconds(3.0f);
			}

			GameObject[] holeArea = null;
			// arrowType picks the objects the popup highlights; an unlisted type leaves the array
			// null.
			if (tutorial.arrowType.Equals("guide")) {
				holeArea = new GameObject[] {puzzleCtrl.currentPosition};
			} else if (tutorial.arrowType.Equals("guide2")) {
				holeArea = new GameObject[] {leftLine.gameObject};
			} else if (tutorial.arrowType.Equals("shooter")) {
				holeArea = new GameObject[] {puzzleCtrl.currentPosition};
			} else if (tutorial.arrowType.Equals("point")) {
				holeArea = puzzleCtrl.GetGridPointsGameObject(tutorial.points).ToArray();
			} else if (tutorial.arrowType.Equals("switch")) {
				holeArea = new GameObject[] {boxTutorialPosition};
			} else if (tutorial.arrowType.Equals("bomb")) {
				holeArea = new GameObject[] {bomb.gameObject};
			} else if (tutorial.arrowType.Equals("lightning")) {
				holeArea = new GameObject[] {lightning.gameObject};
			} else if (tutorial.arrowType.Equals("rainbow")) {
				holeArea = new GameObject[] {rainbow.gameObject};
			} else if (tutorial.arrowType.Equals("rocket")) {
				holeArea = new GameObject[] {rocket.gameObject};
			}
			
			Scene.QueuePopup("TutorialPopup", new object[] {tutorial, cam, holeArea}, delegate(object a) {
				// The saved state is restored when it was Stay; None becomes Stay, and any other
				// state is logged as an error and forced to Stay, so the shooter always ends in
				// Stay.
				puzzleCtrl.shooterState = tempShooterState;

				if (tempShooterState != ShooterState.None && tempShooterState != ShooterState.Stay) {
					Debug.LogError("error " + tempShooterState);
					puzzleCtrl.shooterState = ShooterState.Stay;
				}

				if (tempShooterState == ShooterState.None) {
					puzzleCtrl.shooterState = ShooterState.Stay;
				}

				// The switch tutorial performs the swap it demonstrates, which also counts toward
				// ballChangeCount.
				if (tutorial.arrowType.Equals("switch")) {
					OnClickBallChange();
				} else {
					// On step 0 of the rainbow or lightning unlock level, two of that item are
					// granted once per user and the flag saved; the item is then armed with false,
					// as the booster paths do, and step 5 is requested.
					if (tutorial.num == Director.unlockRainbowItem && tutorial.step == 0) {
						if (DataContainer<Data.Root>.Data.userdata.record.isUnlockRainbowItem == false) {
							Wallet.Gain("rainbow", 2, "clear");	
							DataContainer<Data.Root>.Data.userdata.record.isUnlockRainbowItem = true;
							DataContainer<Data.Root>.Data.userdata.SaveContext();
						}
						puzzleCtrl.BallRainbow(false);
						ShowTutorial(5);
					}  else if (tutorial.num == Director.unlockLightningItem && tutorial.step == 0) {
						if (DataContainer<Data.Root>.Data.userdata.record.isUnlockLightningItem == false) {
							Wallet.Gain("lightning", 2, "clear");	
							DataContainer<Data.Root>.Data.userdata.record.isUnlockLightningItem = true;
							DataContainer<Data.Root>.Data.userdata.SaveContext();
						}
						puzzleCtrl.BallLightning(false);
						ShowTutorial(5);
					}
				}
			});
		} else {
			puzzleCtrl.shooterState = ShooterState.Stay;
		}
	}

	void OnRemainCount(int count) {
		remainCount.text = count+"";
	}

	/// <summary>
	/// Count 6 shows white; count 5 plays the sound and banner and turns the label red; count 3
	/// only keeps it red and pulsing.
	/// </summary>
	void OnMoveLeft(int count) {
		if (count == 5) {
			BMSoundHelper.Play("play_10move");
			StartCoroutine(CoMoveLeftAnimator());
		}

		if (count <= 5) {
			aniRemainCount.StartAnimation();
			remainCount.color = new Color(1, 0, 0, 1);
		} else {
			aniRemainCount.StopAnimation();
			remainCount.color = Color.white;
			remainCount.transform.localScale = Vector3.one;
		}
	}

	void OnClearRemainCount(int count) {
		remainCount.text = count+"";
	}

	/// <summary>
	/// Adds this run's time to the stored play time and, on first clears, sends install-tracking
	/// events and daily challenge progress before queuing ClearPopup.
	/// </summary>
	void OnCloseClearRibbonPopup(bool isMove, ScoreInfo scoreInfo, int addedStarCount) {
        object[] param = { currentlevel, scoreInfo, isMove, isEdit, addedStarCount };
		isVaildOpenExitPopup = false;

		float playTime = Time.time - startTime;
		float levelPlayTime = PlayerPrefs.GetFloat("level_play_time", 0);
		levelPlayTime = levelPlayTime + playTime;
		PlayerPrefs.SetFloat("level_play_time", levelPlayTime);
		PlayerPrefs.Save();

		int afLevelKey = currentlevel.levelNumber + 1;
		if (isMove) {
			// Sent for the first clears of display levels 1 and 21 only.
			if (afLevelKey == 1 || afLevelKey == 21) {
				string afTutorialEventName = string.Format("af_level{0}", afLevelKey);
                Dictionary<string, string> eventValues = new Dictionary<string, string>();
                eventValues.Add(afTutorialEventName, "1");
 				AppsFlyer.trackRichEvent(afTutorialEventName, eventValues);
            }
		}

		if (isMove && afLevelKey==20) {
			Dictionary<string, string> playTimeValues = new Dictionary<string, string>();
			playTimeValues.Add("af_playtime_21lv", levelPlayTime.ToString());
			AppsFlyer.trackRichEvent("af_playtime_21lv", playTimeValues);
		}

		// Ten minutes means 600 s of accumulated play; the preference starts at 1 and is set to 0
		// after sending, so this event goes out once for the stored preferences.
		bool isTime10M = levelPlayTime / 60 >= 10;
		int af_playtime_10m = PlayerPrefs.GetInt("af_playtime_10m", 1);
		if (isMove && isTime10M && af_playtime_10m == 1) {
			Dictionary<string, string> levelValues = new Dictionary<string, string>();
			levelValues.Add("af_playtime_10m", afLevelKey.ToString());
			AppsFlyer.trackRichEvent("af_playtime_10m", levelValues);
			PlayerPrefs.SetInt("af_playtime_10m", 0);
			PlayerPrefs.Save();
		}

		// Progress is counted only on a first clear during challenge time, while the challenge is
		// counting and its reward has not been claimed.
		if (Director.IsDailyChallengeTime() && Director.IsCountingDailyChallenge() && !Director.GetDailyChallengeReward() && isMove) {
			// The day of the week, cast to an int (Sunday is 0), selects the challenge.
			Common.CHALLENGE_NAME challengeName = (Common.CHALLENGE_NAME)(int)DateTime.Today.DayOfWeek;
            // On the Star3 day, a 3-star clear adds one when nothing has been counted yet for this
            // level.
            if(challengeName == Common.CHALLENGE_NAME.Star3 && 
			scoreInfo.star == 3 && 
			Director.totalChallengeCount == 0) {
				Director.totalChallengeCount ++;
			}
			int value = PlayerPrefs.GetInt("CHALLENGE_REACH_COUNT", 0);
			value = value + Director.totalChallengeCount;
			PlayerPrefs.SetInt("CHALLENGE_REACH_COUNT", value);
			PlayerPrefs.Save();
			Director.challengeTryLevel ++;
			Director.totalChallengeCount = 0;
			// Passing means the running total has reached that day's entry in CHALLENGE_TARGET.
			bool isPass = (value >= Common.CHALLENGE_TARGET[(int)challengeName]);
			DWATTHelper.logEvent ("DailyQuest", challengeName.ToString(), isPass, string.Format ("{0}/{1}", value, Common.CHALLENGE_TARGET[(int)challengeName]), Director.challengeTryLevel);
		}

		Scene.QueuePopup("ClearPopup", param, delegate(object type) {
			OnCloseClearPopup ((ClearType)type, isMove);
		});
	}

	/// <summary>
	/// Edit mode always returns to EditScene.
	/// </summary>
	void OnCloseClearPopup(ClearType type, bool isMove) {
		if (!isEdit) {
			MoveLevel (type, isMove);
		} else {
			Scene.ChangeTo("EditScene");
		}
	}

	/// <summary>
	/// Finds the next level, or the first level of the next package when this package is done; with
	/// no next package it returns to LevelScene.
	/// </summary>
	void MoveLevel(ClearType type, bool isMove) {
        Data.Package currentPackage = DataContainer<Data.Root>.Data.currentPackage;
        Data.Level currentLevel = LevelInfo.NextLevel(DataContainer<Data.Root>.Data.currentPackage, currentlevel);
        if (currentLevel == null) {
            currentPackage = PackageInfo.NextPackage(DataContainer<Data.Root>.Data.currentPackage);
            if (currentPackage == null) {
                object[] param = { isMove, false };
                Scene.ChangeTo("LevelScene", param);
                return;
            }
            currentLevel = currentPackage.levels[0];
        }

        // Only a locked package triggers unlocking, and then its target level is unlocked with it.
        if (currentPackage.record.locked) {
            currentPackage.record.locked = false;
            currentPackage.SaveContext();
            currentLevel.record.locked = false;
            currentLevel.SaveContext();
        }

        // Next reloads the next level here through Init; Close returns to LevelScene; any other
        // ClearType does nothing.
        switch(type) {
            case ClearType.Next:
				DataContainer<Data.Root>.Data.currentPackage = currentPackage;
				DataContainer<Data.Root>.Data.currentLevel = currentLevel;
				Init();
                break;
            case ClearType.Close:
				object[] param = { isMove, false };
				Scene.ChangeTo("LevelScene", param);
                break;
        }

    }

	/// <summary>
	/// Any wallet change redraws all item buttons, whatever the item.
	/// </summary>
	void OnChangedItem(InventoryItem item, int count) {
		SetItemActive();
	}

	/// <summary>
	/// Combo uses are logged under Combo_Item and single uses under Use_Item, both keyed by package
	/// and display level.
	/// </summary>
	void OnUseItem(string item, bool isCombo) {
		int packageNumber = Director.GetPackNumber(currentlevel.levelNumber + 1);
		if (!isCombo) {
			DWATTHelper.logEvent ("Use_Item", item, string.Format("{0}_{1}", packageNumber, currentlevel.levelNumber+1));
		} else {
			DWATTHelper.logEvent ("Combo_Item", item, string.Format("{0}_{1}", packageNumber, currentlevel.levelNumber+1));
		}
	}

	/// <summary>
	/// The overlay stays on until CoWaitAnimation sees its clip finish.
	/// </summary>
	void OnBoosterBomb() {
		bubbleDropAnimator.gameObject.SetActive(true);
		bubbleDropAnimator.Play("play");
		StartCoroutine(CoWaitAnimation(bubbleDropAnimator));
	}

	void OnBoosterRocket() {
		rocketAnimator.gameObject.SetActive (true);
		rocketAnimator.Play ("play");
		StartCoroutine(CoWaitAnimation(rocketAnimator));
	}

	/// <summary>
	/// Only levels with levelNumber above 5 show the skip hint, fading it in from transparent while
	/// the bottom panel slides 4 units down.
	/// </summary>
	void OnClearAnimation() {
		if (currentlevel.levelNumber > 5) {
			tapToSkip.gameObject.SetActive (true);
			Color color = new Color(1, 1, 1, 0);
			tapToSkip.color = color;
			HOTween.To (tapToSkip, 0.5f, "color", Color.white);
			HOTween.To(bottom.transform, 0.5f, new TweenParms().Prop("position", bottom.transform.position + Vector3.down * 4));
		}
	}

	void OnClickTapToSkip() {
		puzzleCtrl.Skip ();
	}

	/// <summary>
	/// The banner slides in from x 15 to 0 with an overshoot while growing from flat and fading in
	/// over 0.5 s, holds until 1.3 s, then leaves toward x -15 while stretching and fading out over
	/// 0.3 s, and is hidden.
	/// </summary>
	IEnumerator CoMoveLeftAnimator() {
		moveLeft.gameObject.SetActive (true);
		moveLeft.transform.localScale = new Vector3 (2, 0, 2);
		moveLeft.color = new Color (1, 1, 1, 0.5f);
		moveLeft.transform.localPosition = new Vector3 (15, 3, -20);
		HOTween.To (moveLeft.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 3, -20)).Ease(EaseType.EaseOutBack, 1f));
		HOTween.To (moveLeft.transform, 0.5f, new TweenParms ().Prop ("localScale", new Vector3 (2, 2, 2)));
		HOTween.To (moveLeft, 0.5f, new TweenParms ().Prop ("color", Color.white));
		yield return new WaitForSeconds (1.3f);
		HOTween.To (moveLeft.transform, 0.3f, new TweenParms ().Prop ("localPosition", new Vector3 (-15, 3, -20)));
		HOTween.To (moveLeft.transform, 0.3f, new TweenParms ().Prop ("localScale", new Vector3 (2, 3, 2)));
		HOTween.To (moveLeft, 0.3f, new TweenParms ().Prop ("color", new Color (1, 1, 1, 0)));
		yield return new WaitForSeconds (0.3f);
		moveLeft.gameObject.SetActive (false);
	}

	/// <summary>
	/// The do-while yields one frame before the first check, so the measured state is the one
	/// started by Play.
	/// </summary>
	IEnumerator CoWaitAnimation(Animator animator) {
		do {
			yield return null;
		} while (AnimatorIsPlaying (animator));

		animator.gameObject.SetActive (false);
	}

	/// <summary>
	/// Used by CoWaitAnimation to decide when an overlay can be hidden.
	/// </summary>
	bool AnimatorIsPlaying(Animator animator) {
		// Counts as playing while the layer-0 state's normalizedTime is below 1, the end of the
		// first loop.
		return 1f > animator.GetCurrentAnimatorStateInfo (0).normalizedTime;
	}

	/// <summary>
	/// Starts the analytics stage keyed by package and display level, and arms isProgressLevel so
	/// one end event follows.
	/// </summary>
	void DwattStart() {
		startTime = Time.time;

		int packageNumber = Director.GetPackNumber(currentlevel.levelNumber + 1);
		DWATTHelper.startStageEvent (string.Format ("{0}_{1}", packageNumber, currentlevel.levelNumber + 1));
		isProgressLevel = true;
	}

	/// <summary>
	/// The stage-end event fires only while a stage is open, so repeated calls end it once;
	/// BallChangeCount is logged on every call.
	/// </summary>
	void DwattEnd(bool isSuccess, int starCount = -1) {
		if (isProgressLevel) {
			if (isSuccess) {
				DWATTHelper.endStageEvent (true, starCount);
			} else {
				DWATTHelper.endStageEvent (false);
			}
			isProgressLevel = false;
		}

		int packageNumber = Director.GetPackNumber(currentlevel.levelNumber + 1);
		DWATTHelper.logEvent ("BallChangeCount", string.Format ("{0}_{1}", packageNumber, currentlevel.levelNumber + 1), ballChangeCount);
	}


	/// <summary>
	/// Escape pauses only while the shooter is in Stay, turning the aim off first.
	/// </summary>
	void OnEscape() {
		if (puzzleCtrl.shooterState == ShooterState.Stay) {
			puzzleCtrl.SetAimDisable();
			ShowPausePopup();
		}
	}

	/// <summary>
	/// RETRY ends the stage and replays the level. QUIT logs the fail and play time, then leaves
	/// for EditScene or LevelScene; when quitting would lose a counted daily challenge on an
	/// uncleared level, a confirmation popup comes first and only its QUIT result leaves.
	/// </summary>
	void ShowPausePopup() {
		Scene.QueuePopup("SettingPopup", "Pause", delegate(object result) {
			if ((SettingPopupHandler.PAUSE_RESULT)result == SettingPopupHandler.PAUSE_RESULT.RETRY) {
				if (currentlevel.record.isFirstAttempt) {
					currentlevel.record.isFirstAttempt = false;
					currentlevel.SaveContext();
				}

				Director.challengeCount = 0;
				Director.totalChallengeCount = 0;

				DwattEnd (false);

				RePlay(false);
			} else if ((SettingPopupHandler.PAUSE_RESULT)result == SettingPopupHandler.PAUSE_RESULT.QUIT) {				
				if (Director.IsDailyChallengeTime () && Director.IsCountingDailyChallenge () && this.LoseDailyChallengeAchivement () && !currentlevel.record.isClear) {
					Scene.QueuePopup ("QuitLevelPopup", null, delegate (object res) {
						if ((QuitLevelPopupHandler.QUIT_RESULT)res == QuitLevelPopupHandler.QUIT_RESULT.QUIT) {
							string remainInfo = string.Format ("{0}_{1}", currentlevel.bubbles.Length, puzzleCtrl.grid.GetRemainBubbles (false).Count);
							string remainMissionText = "";
							if (currentlevel.isSpinner) {
								remainMissionText = puzzleCtrl.missionCtrl.RemainMissionInfo ();
							} else if (currentlevel.rubberDuckCount <= 0) {
								remainMissionText = remainInfo;
							} else {
								remainMissionText = puzzleCtrl.missionCtrl.RemainMissionInfo ();
							}

							int packageNumber = Director.GetPackNumber (currentlevel.levelNumber + 1);
							DWATTHelper.logEvent ("FailState", string.Format ("{0}_{1}", packageNumber, currentlevel.levelNumber + 1), remainInfo, remainMissionText, "QUIT");

							float playTime = Time.time - startTime;
							float levelPlayTime = PlayerPrefs.GetFloat ("level_play_time", 0);
							levelPlayTime = levelPlayTime + playTime;
							PlayerPrefs.SetFloat ("level_play_time", levelPlayTime);
							PlayerPrefs.Save ();

							DwattEnd (false);

							if (currentlevel.record.isFirstAttempt) {
								currentlevel.record.isFirstAttempt = false;
								currentlevel.SaveContext ();
							}

							Director.challengeCount = 0;
							Director.totalChallengeCount = 0;

							if (isEdit) {
								Scene.ChangeTo ("EditScene");
							} else {
								object[] param = { false, false };
								Scene.ChangeTo ("LevelScene", param);
							}
						}
					});
				} else {
					// Same exit as the confirmed path above, taken without a confirmation.
					string remainInfo = string.Format ("{0}_{1}", currentlevel.bubbles.Length, puzzleCtrl.grid.GetRemainBubbles (false).Count);
					string remainMissionText = "";
					if (currentlevel.isSpinner) {
						remainMissionText = puzzleCtrl.missionCtrl.RemainMissionInfo ();
					} else if (currentlevel.rubberDuckCount <= 0) {
						remainMissionText = remainInfo;
					} else {
						remainMissionText = puzzleCtrl.missionCtrl.RemainMissionInfo ();
					}

					int packageNumber = Director.GetPackNumber (currentlevel.levelNumber + 1);
					DWATTHelper.logEvent ("FailState", string.Format ("{0}_{1}", packageNumber, currentlevel.levelNumber + 1), remainInfo, remainMissionText, "QUIT");

					float playTime = Time.time - startTime;
					float levelPlayTime = PlayerPrefs.GetFloat ("level_play_time", 0);
					levelPlayTime = levelPlayTime + playTime;
					PlayerPrefs.SetFloat ("level_play_time", levelPlayTime);
					PlayerPrefs.Save ();

					DwattEnd (false);

					if (currentlevel.record.isFirstAttempt) {
						currentlevel.record.isFirstAttempt = false;
						currentlevel.SaveContext ();
					}

					Director.challengeCount = 0;
					Director.totalChallengeCount = 0;

					if (isEdit) {
						Scene.ChangeTo ("EditScene");
					} else {
						object[] param = { false, false };
						Scene.ChangeTo ("LevelScene", param);
					}
				}
			}
		});
	}

    /// <summary>
    /// Dims the HUD to 20% alpha; the flag makes repeated calls do nothing.
    /// </summary>
    public void HideUI() {
        if (!isHideUI) {
			isHideUI = true;
			AnimateUI (new Color(1, 1, 1, 0.2f));
        }
    }

    public void ShowUI() {
        if (isHideUI) {
			isHideUI = false;
			AnimateUI (Color.white);
        }
    }

	Sequence seq;
	/// <summary>
	/// Any running sequence is killed first so two fades never fight over the same colors; every
	/// tween is inserted at time 0, so all fade together over 0.5 s.
	/// </summary>
	void AnimateUI(Color color) {
		if (seq != null) {
			HOTween.Kill (seq);
		}

		seq = new Sequence ();

		for (int i = 0; i < uiSprites.Length; i++) {
			seq.Insert (0.0f, HOTween.To (uiSprites [i], 0.5f, "color", color));
		}

		for (int i = 0; i < uiTexts.Length; i++) {
			seq.Insert (0.0f, HOTween.To (uiTexts [i], 0.5f, "color", color));
		}

		seq.Play ();
	}

    /// <summary>
    /// Whether leaving now would lose today's challenge: Blocker never does, Star3 does when the
    /// level is uncleared and already at 3 or more stars, Scoop does on a first attempt, and the
    /// other named days do once totalChallengeCount is non-zero. A day matching no case returns
    /// false.
    /// </summary>
    public bool LoseDailyChallengeAchivement() {
        int challengeName = (int)DateTime.Today.DayOfWeek;
        bool lose = false;
        switch (challengeName) {
            case (int)Common.CHALLENGE_NAME.Target:
                {
                    if (Director.totalChallengeCount != 0) lose = true;
                }
                break;
            case (int)Common.CHALLENGE_NAME.Blocker:
                {
                    lose = false;
                }
                break;
            case (int)Common.CHALLENGE_NAME.Star3:
                {
                    if ((!currentlevel.record.isClear)
                        && (puzzleCtrl.scoreProgress.GetStar() >= 3)) lose = true;
                }
                break;
            case (int)Common.CHALLENGE_NAME.Spinner:
                {
                    if (Director.totalChallengeCount != 0) lose = true;
                }
                break;
            case (int)Common.CHALLENGE_NAME.Block3:
                {
                    if (Director.totalChallengeCount != 0) lose = true;
                }
                break;
            case (int)Common.CHALLENGE_NAME.Bunny:
                {
                    if (Director.totalChallengeCount != 0) lose = true;
                }
                break;
            case (int)Common.CHALLENGE_NAME.Scoop:
                {
                    if (currentlevel.record.isFirstAttempt == true) lose = true;
                }
                break;
        }

        return lose;
    }
}
