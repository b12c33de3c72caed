/*
 * Runs a bubble-shooter puzzle board. LoadLevel builds the grid and the queue of shooter bubbles.
 * Update then works through shooterState each frame to aim, fly or park the current shot. In
 * endless mode the moves and score come from server messages registered in Awake, and item use is
 * a round trip: a request, then an acknowledgement that launches a missile tween whose completion
 * calls Park(true) to clear rows. Park ends every shot and hands control to matchPump. CoPump
 * advances Pump one step per frame while State is PLAY. remainCount, scoreInfo, shooterState and
 * ballChangeState are shared across all these paths.
 */
using Data;
using Holoville.HOTween.Plugins;
using S2CSprotoType;
using System;
using System.Collections;
using System.Collections.Generic;
using Net.ConnectServer;
using PriveLio.Diagnostics;
using UnityEngine;

public partial class PuzzleCtrl : MonoBehaviour {
	// Event
	public Action<int> onRemainCount;
	/// <summary>
	/// Raised by Park right after onRemainCount, with the same value, after a normal shot.
	/// </summary>
	public Action<int> onMoveLeft;
	public Action<int> onClearRemainCount;
	/// <summary>
	/// The listener receives a continuation that starts CoClearAnimation, and must call it or the
	/// clear animation never runs.
	/// </summary>
	public Action<System.Action> onPuzzleClearStart;
	public Action<ScoreInfo> onPuzzleClear;
	public Action<string, bool> onUseItem;
	public Action onPuzzleFail;
	public Action onPuzzleReady;
	public Action onItemReset;
	public Action<bool> onBombReset;
	public Action onBoosterBomb;
	public Action onBoosterRocket;
	public Action onClearAnimation;

	public Camera viewCamera;

	public GameObject playCurtain;
	public BubbleGrid grid;
	public GameObject center;
	public GameObject spinnerCenter;
	public GameObject shooterBoard;
	public GameObject dropPosition;
	public List<GameObject> directions;

	public TMPro.TextMeshPro scoreText;
	public BubbleProgress scoreProgress;
	public ComboProgress bombComboProgress;
	public ComboProgress rocketComboProgress;
	public Mission missionCtrl;
	public ChangeShine changeShine;
	public GameObject currentPosition, nextPosition, thirdPosition, fourthPosition;
	public GameObject btnCancel;
	public GameObject itemForm;

	public GameObject goodjob1;
	public GameObject goodjob2;

	public BallChangeState ballChangeState;
	public ShooterState shooterState;

	[HideInInspector]
	public BubbleHandler shooter;
	[HideInInspector]
	public BubbleHandler moveShooter;

	[HideInInspector]
	public int tryCount;
	[HideInInspector]
	public bool isTryBoardPosition;

	[HideInInspector]
	public bool hasBombBubble;
	[HideInInspector]
	public bool hasRocketBubble;
	[HideInInspector]
	public bool IsStart = false;

	[HideInInspector]
	public float invisiableAreaY;

	// 判断是棱镜
	public bool isSpinner;
	private int reflectCount;
	/// <summary>
	/// Park compares this with 5 on the two tutorial levels, then sets it to -1 so the equality
	/// test stops matching; InitInfo resets it to zero.
	/// </summary>
	private int commonShootCount;
	// 提示相关
	float touchTime;

	/// <summary>
	/// 当前使用的道具
	/// </summary>
	public BubbleHandler itemShooter;

	/// <summary>
	/// 射击炮台解耦后增加后续射击泡泡
	/// </summary>
	BubbleHandler nextShooter;
	BubbleHandler thirdShooter;
	BubbleHandler fourthShooter;
	Bubble shooterBubble = null, nextShooterBubble = null, thirdShooterBubble = null, fourthShooterBubble = null;

	BubbleHandler leadTheDove;

	/// <summary>
	/// 当前范围
	/// </summary>
	public Data.Level currentLevel;

	public bool isUnlockBomb, isUnlockLightning, isUnlockRainbow, isUnlockRocket;

	//消除气泡次数信息
	public int MoveCount {
		get { return moveCount; }
	}

	/// <summary>
	/// 剩余气泡
	/// </summary>
	public int RemainCount {
		// Returns clearRemainCount, the bonus-time snapshot taken in ExecuteBonusTime, not the
		// move field remainCount.
		get { return clearRemainCount; }
	}

	/// <summary>
	/// 日常挑战
	/// </summary>
	public GameObject dailyChallenge;

	public tk2dSprite dailyChallengeIcon;
	public TMPro.TextMeshPro dailyChallengeCount;

	/// <summary>
	/// 剩余移动数
	/// </summary>
	public int remainCount;
	/// <summary>
	/// Bonus time消除的剩余气泡数
	/// </summary>
	int clearRemainCount;
	/// <summary>
	/// 消除气泡次数
	/// </summary>
	int moveCount;

	/// <summary>
	/// 射击泡泡生成计数
	/// </summary>
	int shooterBubbleCreateCount;
	/// <summary>
	/// 拯救长老移动计数
	/// </summary>
	int directionCount;

	Vector3 prevShooterDirection = Vector3.zero;
	Vector3 prev2ShooterDirection = Vector3.zero;

	IEnumerator rotateCoroutine;

	/// <summary>
	/// Guard that keeps a second CoPump loop from starting while one is still running.
	/// </summary>
	bool enabledPump;
	float testTime;
	GAMESTATE state;
	public GAMESTATE State {
		get { return state; }
		// Logs and assigns only on a real change, so setting the same state again is silent.
		set {
			if (state != value) {
				Debug.Log(string.Format("STATE CHANGED : {0} => {1}", state, value));
				state = value;
			}
		}
	}

	GamePump pump;
	public GamePump Pump {
		get { return pump; }
		set {
			pump = value;
		}
	}

	int prevMatchBubbleCount;

	GamePlayModule gamePlayModule;
	/// <summary>
	/// 用于正在使用道具的bool
	/// </summary>
	public bool isUsingItem = false;
	/// <summary>
	/// Set from the item acknowledgement; BombCallBack reads it to decide how many rows to clear.
	/// </summary>
	private int bomb_id = 0;
	private int energy_endless;

	private bool isRocket;

	public int bubbleScore;
	public int DropBubbleScore;

	/// <summary>
	/// The listeners are registered before any level loads, so endless responses can reach
	/// InitEndlessInfo, which then calls InitInfo.
	/// </summary>
	void Awake() {
		MessageCenter.Instance.AddListener("GAME_USE_ITEM", EndlessUseItem);
		MessageCenter.Instance.AddListener("GAME_USE_ITEM_ACK", EndlessUseItemACK);
		MessageCenter.Instance.AddListener("GAME_BUBBLE_FIRE", EndlessFire);
		MessageCenter.Instance.AddListener("GAME_EVE_MODE_INFO", InitEndlessInfo);
		MessageCenter.Instance.AddListener("GAME_EVER_MODE_REFRESH", EverModeRefresh);
		gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();
		if (GameManager._Instance.IsEndlessModel) {
			transform.Find("UpperCenter").gameObject.SetActive(false);
		}
	}

	void Start() {
	}

	/// <summary>
	/// Answer to the SendEveModeInfoReq sent by LoadLevel. Any error_code other than 100000 shows
	/// the mapped error tip and leaves the board uninitialised.
	/// </summary>
	private void InitEndlessInfo(Message msg) {
		if (msg != null) {
			C2SSprotoType.req_ever_mode_info.response res = msg["msg"] as C2SSprotoType.req_ever_mode_info.response;
			if (res.error_code == 100000) {
				scoreInfo.score = (int)res.score;
				// For example 50 daily bubbles with 12 used gives remainCount 38.
				remainCount = (int)(res.daily_bubble_count - res.use_bubble_count);
				// isRocket was stored by LoadLevel because initialisation waits for this response.
				InitInfo(isRocket);
			} else 
				UIManager.Instance.OpenUI(EnumUIType.TipPanel, new Tip(ErrorCodeModel.Instance.ErrorMessage(res.error_code)));
		}
	}

	/// <summary>
	/// Server push that refills the move count; it creates shooters only when none is loaded.
	/// </summary>
	private void EverModeRefresh(Message msg) {
		if (msg != null) {
			send_ever_mode_refresh.request res = msg["msg"] as send_ever_mode_refresh.request;
			remainCount = (int)(res.daily_bubble_count - res.use_bubble_count);
			if (shooterBubble == null) GenerateShooter(true, true);
			if (onRemainCount != null) {
				onRemainCount(remainCount);
			}
		}
	}

	public void EndlessUseItem(Message msg) {
		// An item is accepted only while the shooter waits, the game is in PLAY, bubbles remain
		// and no other item is in flight.
		if (shooterState != ShooterState.Stay || State != GAMESTATE.PLAY || grid.GetRemainCount() == 0 ||  isUsingItem) {
			Debug.Log("当前状态不能使用道具,游戏的状态State = " + State + "***shooterState ==" + shooterState + "***isUsingItem ==" + isUsingItem + "*** height == " + grid.GetHighY());
			return;  // shooter -- Stay 道具不能上弹到枪口使用
		}
		if (msg != null) {
			int itemId = int.Parse(msg["item_id"].ToString());
			// isCD true means ready. It is cleared here and restored two seconds later by CDTime
			// through Invoke by name, so renaming CDTime silently breaks the cooldown.
			if (!isCD) {
				UIManager.Instance.ShowTips("2秒CD冷却中", EnumTipType.Endless_CD);
				return;
			}
			isCD = false;
			Invoke("CDTime", 2.0f);
			gamePlayModule.UseItem(itemId);
			// Blocks further item requests until the flag is reset after the acknowledged bomb
			// resolves.
			isUsingItem = true;
		}
	}
	
	private void CDTime() {
		isCD = true;
	}

	public void EndlessUseItemACK(Message msg) {
		if (msg != null) {
			// The acknowledgement carries the item id and the energy refund; both are kept in
			// fields for BombCallBack.
			int itemId = int.Parse(msg["item_id"].ToString()); //道具id
			int energy = int.Parse(msg["energy"].ToString());
			print(string.Format("使用道具{0}",itemId));
			print(string.Format("使用道具返还{0}点能量",energy));
			bomb_id = itemId;
			energy_endless = energy;
			// The missile aims at the first bubble of the highest occupied line.
			LaunchBomb(itemId, grid.GetBubbleByLine(grid.GetHighY())[0],energy);

		}
	}

	/// <summary>
	/// 发射炸弹
	/// </summary>
	/// <param name="id"> 炸弹id</param>
	/// <param name="bubble"> 矩阵集合</param>
	/// <param name="energy"> 返还的点数</param>
	void LaunchBomb(int id, BubbleHandler bubble,int energy) {
		// Prefab names are one-based: item id 2 loads daodan_3_effrct.
		int bombIndex = id + 1;
		//添加飞弹动画并销毁server消息
		GameObject prefab = ResManager.Instance.LoadPrefab(string.Format("prefab/daodan_effect/daodan_{0}_effrct", bombIndex)); //飞弹特效
		GameObject bombDaodanEffect = GameObject.Instantiate(prefab);

		bombDaodanEffect.SetActive(true);
		bombDaodanEffect.transform.SetParent(shooterBoard.transform);
		bombDaodanEffect.transform.localScale = Vector3.one*0.03f;
		bombDaodanEffect.transform.localPosition = Vector3.zero;  //locationcanshu
		print("泡泡的位置Y == " + bubble.transform.position.y);
		// The flight time scales with the target height: a bubble at world y 8 takes 0.8 seconds.
		float perSecond = 0.1f;
		Holoville.HOTween.HOTween.To(
			bombDaodanEffect.transform,
			perSecond * bubble.transform.position.y,    
			new Holoville.HOTween.TweenParms().Prop("position", new Vector3(0, bubble.transform.position.y, 0))
				.OnComplete(()=> {
					GameObject.Destroy(bombDaodanEffect);
					// Passing true skips the move decrement and makes Park run the row clearing.
					Park(true);
				}));
	}
	/// <summary>
	///  爆炸后的回调方法
	/// </summary>
	/// <param name="usebomb_endless"></param>
	void BombCallBack(bool usebomb_endless) {
		// Only item-driven parks clear rows here; normal shots return at once.
		if (!usebomb_endless) return;
		// 销毁和播动画必须一起进行
		int bombIndex = bomb_id + 1;
		int bombCount = 0;
		// Item ids map to line counts 1→2, 2→3, 3→5 and 4→9; any other id leaves bombCount at 0.
		switch (bomb_id) {
			case 1:
			bombCount = 2; break;
			case 2:
			bombCount = 3; break;
			case 3:
			bombCount = 5; break;
			case 4:
			bombCount = 9; break;
		}
		List<BubbleHandler> matchbubble = null;
		List<int> powerExplodeLineDescend = new List<int>();
		// A nine-line bomb plays one effect at local height 5 and skips the per-line scan.
		if (bombCount == 9) {
			Vector3 vector3=new Vector3(0,5f,0);
			BombEffect(vector3, string.Format("baozha_{0}", bombIndex));
		} else {
			int linecount = 0;
			for (int i = 0; i < 9; i++) {
				if (i > grid.GetHighY()) {
					break;
				}
				if (grid.GetBubbleByLine(grid.GetHighY() - i).Count > 0) {
					linecount++;
					powerExplodeLineDescend.Add(grid.GetHighY() - i);
					BombEffect(grid.GetBubbleByLine(grid.GetHighY() - i)[0].transform.position, string.Format("baozha_{0}", bombIndex));
					if (linecount >= bombCount) {
						break;  //如果消除的是一行或者双行，消除完以后break
					}
				}
			}
		}
		
		// Item id 4, or a bomb covering more lines than the board has, takes every remaining
		// bubble instead of selected lines.
		if (bombIndex == 5 || bombCount > (grid.GetHighY() + 1)) {  // 道具消除最后一行时也会将最后一行考虑在内,时逆向道具和消除行数大于最大行数
			matchbubble = grid.GetRemainBubbles(true);  // 不判断云朵
		} else {
			// When no line was collected the loop body never runs, matchbubble stays null, and the
			// branch below only logs zero.
			foreach (int i in powerExplodeLineDescend) {
				matchbubble = grid.GetBubbleOverDeadline(powerExplodeLineDescend, grid.GetHighY());
			}
		}
		// Bubbles already in scoreInfo.matchBubbles are skipped, so none is scored twice.
		for (int i = 0; matchbubble != null && i < matchbubble.Count; i++) {
			if (!scoreInfo.matchBubbles.Contains(matchbubble[i])) {
				scoreInfo.matchBubbles.Add(matchbubble[i]);
				scoreInfo.popScore += matchbubble[i].GetPopScore();
				scoreInfo.popComboPositions.Add(matchbubble[i].transform.position);
			}
		}
		if (matchbubble != null) {
			// Unlinking runs before CoMatch so bubbles left hanging fall with the cleared rows.
			SetUnlinkBubbles();  //矩阵消除泡泡后大面板物理掉落
			matchPump.matchCount = matchbubble.Count;
			StartCoroutine(CoMatch(matchbubble, 0, 0, new List<BubbleHandler>(),true));
		} else {
			Debug.Log(string.Format("可消除的泡泡数量{0}", 0));
		}
		
		// The energy award panel opens even when nothing was cleared.
		UIManager.Instance.OpenUI(EnumUIType.ShowEnergyAwardPanel,energy_endless);
		if (AppConst.isGuid) {
			AppConst.GuidStep = 4;
			StartCoroutine(NextGuidStep());
		}
	}

	/// <summary>
	/// Waits two seconds, then reopens the guide panel so it shows the next step.
	/// </summary>
	IEnumerator NextGuidStep()
	{
		yield return new WaitForSeconds(2f);
		UIManager.Instance.CloseUI(EnumUIType.GuideActivityPanel);
		UIManager.Instance.OpenUI(EnumUIType.GuideActivityPanel, false, 0.5f);
	}
	/// <summary>
	/// 清行道具特效
	/// </summary>
	/// <param name="bubbleHandler"></param>
	/// <param name="effectname"></param>
	void BombEffect(Vector3 bubbleHandler,string effectname) {
		BMSoundHelper.Play("bubble_lightning");
		GameObject prefabGo = GameObject.Instantiate(Resources.Load("prefab/baozha_5ge/"+effectname)) as GameObject;   //pos  位置
		prefabGo.SetActive(true);
		prefabGo.transform.SetParent(grid.transform);
		LightningFullHandler lightning = prefabGo.GetComponent<LightningFullHandler>();
		Vector3 pos =bubbleHandler;
		pos.z = -20;
		lightning.transform.position = pos;
		lightning.transform.localPosition = new Vector3(0, lightning.transform.localPosition.y, lightning.transform.localPosition.z);
		lightning.Play();
	}
	void Update() {
		testTime += Time.deltaTime;

		if (!GameManager._Instance.IsEndlessModel) {
			// Outside endless mode, input stops once moves run out; endless mode ignores the move
			// count here. IsClear(false) is called every frame, and on ordinary levels it
			// refreshes the all-burst mission counter as a side effect.
			if (remainCount == 0 || playCurtain.activeSelf || ballChangeState != BallChangeState.None || IsClear(false))
				return;
		} else {
			if (playCurtain.activeSelf || ballChangeState != BallChangeState.None || IsClear(false))
				return;
		}

		if (shooterState == ShooterState.Stay) {
			if (shooter == null) return;
			if (shooterDirection == prevShooterDirection) {
				touchTime += Time.deltaTime;
			}
			MouseTouch();
			SetShine();
		}
		else if (shooterState == ShooterState.Move) {
			if (shooter == null) return;
			Shoot();
		}
		else if (shooterState == ShooterState.Park) {
			// Parks once: Match (or the drop tutorial it asks for) sets Stay again.
			shooterState = ShooterState.None;
			Park();
		}
	}

	/// <summary>
	/// The single end-of-shot step, called from Update for normal shots and from the missile tween
	/// with true for items.
	/// </summary>
	public void Park(bool isUsingItem = false) {
		if (!isUsingItem) {
			remainCount--;
			moveCount++;
			// The count is clamped, so a shot made at 0 moves stays at 0 instead of going
			// negative.
			if (remainCount < 0) {
				remainCount = 0;
			}
			if (onRemainCount != null) {
				onRemainCount(remainCount);
			}
			if (onMoveLeft != null) {
				onMoveLeft(remainCount);
			}
		}
		// The order matters: combo and pump are reset before BombCallBack adds item matches, and
		// Pump is switched to matchPump afterwards so the next CoPump step processes those
		// matches.
		InitComboScore();
		BounceBubbles();
		matchPump.ResetPump();
		//是否使用道具
		BombCallBack(isUsingItem);

		Pump = matchPump;

		// On the level just before the rainbow or lightning item unlocks, tutorial 6 appears after
		// the fifth common shot.
		if (currentLevel.levelNumber == (Director.unlockRainbowItem - 1)) {
			if (commonShootCount == 5) {
				Scene.SendMessage<PlaySceneHandler>("ShowTutorial", 6);
				commonShootCount = -1;
			}
		} else if (currentLevel.levelNumber == (Director.unlockLightningItem - 1)) {
			if (commonShootCount == 5) {
				Scene.SendMessage<PlaySceneHandler>("ShowTutorial", 6);
				commonShootCount = -1;
			}
		}

		prevShooterDirection = Vector3.zero;
		prev2ShooterDirection = Vector3.zero;
	}

	/// <summary>
	/// Yields a frame before each step and advances the pump only in PLAY. Setting State to OVER
	/// ends the loop and frees enabledPump.
	/// </summary>
	IEnumerator CoPump() {
		if (enabledPump) yield break;
		enabledPump = true;
		while (State != GAMESTATE.OVER) {
			yield return null;
			if (State == GAMESTATE.PLAY) {
				Pump = Pump.Next();
			}
		}
		enabledPump = false;
	}

	/// <summary>
	/// With false this is a pure clear test. With true it also arms clearPump or runs the spinner
	/// clear animation. Duck levels are checked first, then spinner levels, then ordinary colour
	/// clearing.
	/// </summary>
	public bool IsClear(bool isClearPump) {
		if(currentLevel.rubberDuckCount > 0){
			if(!grid.IsRemainBubble(1000)) {
				if(isClearPump)
					clearPump.SetWaitTime(true, 0.8f);
				return true;
			}
		} else if(currentLevel.isSpinner){
			if(grid.GetRemainColorBubbleCount() <= 0){
				// Endless mode still reports the clear but skips the spinner bubble's animation
				// and scoring.
				if(isClearPump && !GameManager._Instance.IsEndlessModel) {
					clearPump.SetWaitTime(true, 2.2f);

					BubbleHandler spinnerBubble = grid.Get(Coordinate.spinnerPoint);
					StartCoroutine(spinnerBubble.CoAnimationClearSpinnerBubble(
						(BubbleHandler handler, int _score) => {
							missionCtrl.SetMission(handler, null);

							scoreInfo.score += _score;
							scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
							scoreProgress.SetProgress(scoreInfo);

							if(handler != null) {
								// The spinner bubble goes back to the pool only when the callback
								// passes a handler.
								BMPool.Abandon(spinnerBubble.gameObject);
							}
						})
					);
				}
				return true;
			}
		}
		else{
			// This local shadows the move field; it holds the count of coloured bubbles.
			int remainCount = grid.GetRemainColorBubbleCount();
			missionCtrl.SetAllBurstMission(remainCount);
			if(remainCount <= 0){
				if(isClearPump) {
					missionCtrl.MissionClear();
					clearPump.ResetPump();
				}
				return true;
			}
		}

		return false;
	}

	public bool IsFailLevel() {
		if (IsOverMove())
			return true;

		return false;
	}

	bool IsOverMove() {
		// Endless mode can never fail on moves.
		return remainCount <= 0 && !GameManager._Instance.IsEndlessModel;
	}

	public void ExecuteBonusTime() {
		DirectionActive(false);
		GuideAreaActive(false);

		// Endless mode has no bonus shots, so the bonus count is forced to zero.
		if(GameManager._Instance.IsEndlessModel)
			remainCount = 0;
		clearRemainCount = remainCount;
		ShowDailyChallengeMove(remainCount);
		if (currentLevel.record.isFirstAttempt) {
			ShowDailyChallengeClear();
		}

		if (onPuzzleClearStart != null) {
			onPuzzleClearStart(() => {
				// Started by name, so it can also be stopped by name.
				StartCoroutine("CoClearAnimation");
			});
		}
	}

	public void ExecuteFail() {
		DirectionActive(false);
		GuideAreaActive(false);

		// Nothing happens beyond hiding the guides unless the moves are spent. Setting OVER ends
		// CoPump, and onPuzzleFail fires half a second later.
		if (IsOverMove()) {
			Debug.Log("Game Over !!!");
			State = GAMESTATE.OVER;
			StartCoroutine(CoExecuteFail());
		}
	}

	IEnumerator CoExecuteFail() {
		yield return new WaitForSeconds(0.5f);
		if (onPuzzleFail != null) {
			onPuzzleFail();
		}
	}

	public bool IsAllBubbleStable() {
		// The board is stable once no matched bubbles are pending in scoreInfo.
		return scoreInfo.matchBubbles.Count == 0;
	}

	public void LoadLevel(Data.Level _level,bool isAddRocket) {
		Debugger.Assert(_level != null, "PuzzleCtrl _level != null");
		// Coordinate.PC is set before any grid work so coordinate helpers can reach this
		// controller.
		Coordinate.PC = this;

		currentLevel = _level;
		isSpinner = currentLevel.isSpinner;

		// Endless mode defers InitInfo until the server response reaches InitEndlessInfo.
		if (GameManager._Instance.IsEndlessModel) {
			isRocket = isAddRocket;
			gamePlayModule.SendEveModeInfoReq();
		}else
			InitInfo(isAddRocket);
	}
	
	void InitInfo(bool isAddRocket) {
		// Keys are copied into a list first; each pending coroutine is stopped and its bubble
		// pooled before both dictionaries are cleared.
		List<IEnumerator> list = new List<IEnumerator>(dropCoroutines.Keys);
		for (int i = 0; i < list.Count; i++) {
			StopCoroutine(list[i]);
			if (dropCoroutines[list[i]] != null) {
				BMPool.Abandon(dropCoroutines[list[i]].gameObject);
			}
		}

		list = new List<IEnumerator>(clearCoroutines.Keys);
		for (int i = 0; i < list.Count; i++) {
			StopCoroutine(list[i]);
			if (clearCoroutines[list[i]] != null) {
				BMPool.Abandon(clearCoroutines[list[i]].gameObject);
			}
		}

		dropCoroutines.Clear();
		clearCoroutines.Clear();

		// Normal mode resets score and moves from the level; endless mode keeps the server values
		// set just before.
		if(!GameManager._Instance.IsEndlessModel) {
			scoreInfo = new ScoreInfo();
			remainCount = currentLevel.boardCondition.moveCount;
			scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
		} else {
				if (onRemainCount != null) {
					onRemainCount(remainCount);
				}
		}

		reflectCount = 0;
		moveCount = 0;
		tryCount = 0;
		commonShootCount = 0;
		shooterBubbleCreateCount = 0;

		IsStart = true;

		hasRocketBubble = false;
		hasBombBubble = false;
		goodjob1.SetActive(false);
		goodjob2.SetActive(false);
		StopCoroutine("CoDailyChallengeAnimation");
		dailyChallenge.transform.localPosition = new Vector3(13.88f, -2.5f, -2f);

		Director.challengeCount = 0;		//日常挑战的个数
		// DayOfWeek runs from 0 for Sunday to 6, so CHALLENGE_ICON_SPRITE needs seven entries.
		int dayOfWeek = (int)System.DateTime.Today.DayOfWeek;
		dailyChallengeIcon.spriteName = Common.CHALLENGE_ICON_SPRITE[dayOfWeek];
		dailyChallengeCount.text = string.Format("+{0}",Director.challengeCount);
		// Assigned only when empty, so repeated loads don't replace another handler.
		if(scoreProgress.OnThreeStar == null)
			scoreProgress.OnThreeStar = ShowDailyChallengeStar;

		enabledPump = false;
		State = GAMESTATE.PENDING;
		ballChangeState = BallChangeState.None;

		bombComboProgress.InitGauge();
		rocketComboProgress.InitGauge();
		scoreProgress.Init(currentLevel.boardCondition.starScore);

		colorList.Clear();

		// Initial aim is straight up.
		SetShooterDirection(new Vector3(0f, 1f, 0f), new Vector3(0, 0, 0));
		InitShooter();
		InitBoard();  //初始化位置

		StartCoroutine(CoGenerateBoard(delegate() {
			// 캐릭터가 있는 레벨이면 매치 뛰우면 됨.
			// mission 캐릭터
			if (currentLevel.rubberDuckCount == 0 || !currentLevel.isSpinner) {
				missionCtrl.Init(currentLevel, grid.GetRemainColorBubbleCount());
			} else {
				missionCtrl.Init(currentLevel, -1);
			}
			btnCancel.SetActive(false);
			itemForm.SetActive(true);
			GenerateShooter(true, true);
			if (isAddRocket) {
				BallRocket(false);
			}
			StartCoroutine(CoBoardPosition(IsStart, null));

			DirectionActive(false);
			GuideAreaActive(false);

			// Every pump is reset and play starts with idlePump; CoPump is restarted by name so
			// only one loop runs.
			idlePump.ResetPump();
			matchPump.InitPump();
			failPump.ResetPump();
			Pump = idlePump;

			StopCoroutine("CoPump");
			StartCoroutine("CoPump");
		}));
	}

	void InitBoard() {
		if(rotateCoroutine != null)
			StopCoroutine(rotateCoroutine);

		// On spinner levels the grid is reparented under spinnerCenter and offset by the negative
		// spinner position, so rotating spinnerCenter pivots the board around the spinner point.
		if (isSpinner) {
			center.transform.localPosition = new Vector3((-Coordinate.sizeX) * 4, Coordinate.sizeY * 4, 0);

			Vector3 spinnerFirstPosition = Coordinate.PuzzleToWorld(Coordinate.spinnerPoint);

			spinnerCenter.transform.localPosition = spinnerFirstPosition;
			spinnerCenter.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			grid.transform.localPosition = -spinnerFirstPosition;
			grid.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			
			grid.transform.parent = spinnerCenter.transform;
		} else {
			center.transform.localPosition = new Vector3(0, 0, 0);
			grid.transform.parent = spinnerCenter.transform.parent;
			grid.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			grid.transform.localPosition = Vector3.zero;
		}

		Vector3 pos = shooterBoard.transform.position;

		// The shooter board starts 15 rows below minY.
		pos.y = minY - Coordinate.sizeY * 15;
		shooterBoard.transform.position = pos;
	}

	/// <summary>
	/// Grid.Init and the bubble creation are one frame apart, and the callback runs only after the
	/// board exists.
	/// </summary>
	IEnumerator CoGenerateBoard(Action callback) {
		InitClearBubbles();
		grid.Init();
		yield return null;
		GenerateBoard();
		callback();
	}

	void GenerateBoard() {
		for (int i = 0; i < currentLevel.bubbles.Length; i++) {
			// The last argument tells the grid apart layers: 0 for bubbles, -1 for covers and -2
			// for creators; covers and creators may be null.
			grid.Create(currentLevel.bubbles[i], currentLevel.boardCondition.color, false, 0);
		}
		if (currentLevel.covers != null) {
			for (int i = 0; i < currentLevel.covers.Length; i++) {
				grid.Create(currentLevel.covers[i], currentLevel.boardCondition.color, false, -1);
			}
		}
		if (currentLevel.creators != null) {
			for (int i = 0; i < currentLevel.creators.Length; i++) {
				grid.Create(currentLevel.creators[i], currentLevel.boardCondition.color, false, -2);
			}
		}
	}

    /// <summary>
    /// Same layering as GenerateBoard, but for any level passed in rather than currentLevel.
    /// </summary>
    void GenerateLevelBoard(Data.Level level) {
        for (int i = 0; i < level.bubbles.Length; i++) {
            grid.Create(level.bubbles[i], level.boardCondition.color, false, 0);
        }
        if (level.covers != null) {
            for (int i = 0; i < level.covers.Length; i++) {
                grid.Create(level.covers[i], level.boardCondition.color, false, -1);
            }
        }
        if (level.creators != null) {
            for (int i = 0; i < level.creators.Length; i++) {
                grid.Create(level.creators[i], level.boardCondition.color, false, -2);
            }
        }
    }
	void InitClearBubbles() {
		for (int i = 0; i < clearBubbles.Count; i++) {
			if (clearBubbles[i] != null) {
				BMPool.Abandon(clearBubbles[i].gameObject);
			}
		}
		clearBubbles.Clear();
	}

	/// <summary>
	/// Returns all six shooter slots to the pool and nulls them, so GenerateShooter creates fresh
	/// bubbles.
	/// </summary>
	void InitShooter() {
		if (shooter != null) {
			BMPool.Abandon(shooter.gameObject);
			shooter = null;
		}

		if (nextShooter != null) {
			BMPool.Abandon(nextShooter.gameObject);
			nextShooter = null;
		}
		if (thirdShooter != null) {
			BMPool.Abandon(thirdShooter.gameObject);
			thirdShooter = null;
		}
		if (fourthShooter != null) {
			BMPool.Abandon(fourthShooter.gameObject);
			fourthShooter = null;
		}

		if (moveShooter != null) {
			BMPool.Abandon(moveShooter.gameObject);
			moveShooter = null;
		}
		if (itemShooter != null) {
			BMPool.Abandon(itemShooter.gameObject);
			itemShooter = null;
		}
	}

	void GenerateShooter(bool startGame, bool isChangeBallState) {
		// 预先判断一些初始化的泡泡颜色
	
		if(itemShooter != null) {
			ItemCancel();
			return;
		}

		// The colour pool falls back in order: edge colours, then remaining board colours, then
		// the level palette.
		List<int> colors = grid.GetEdgeColors(calculateColorLineCount, true);
		if (colors.Count <= 0) {
			colors = grid.GetRemainColor(calculateColorLineCount);
		}
		// 弹丸颜色 初始化 颜色全部是特殊颜色泡泡 ， 现在游戏场上的泡泡 的颜色全部消除了
		if (colors.Count <= 0) {
			for (int i = 0; i < currentLevel.boardCondition.color.Length; i++) {
				colors.Add(currentLevel.boardCondition.color[i]);
			}
		}

		// When the last two random colours match, that colour is removed while more than one entry
		// is left. For example, the pool [3,5,3] after two 3s becomes [5], while [3,3] only
		// shrinks to [3].
		if (!startGame && colorList.Count == 2 && colors.Count > 1 && colorList[0] == colorList[1]) {
			while (true) {
				int removeIndex = colors.FindIndex((int item) => item == colorList[0]);
				if (removeIndex < 0 || colors.Count <= 1) break;
				colors.RemoveAt(removeIndex);
			}	
		}

		CreateShooter(startGame, colors, isChangeBallState);
		CreateNextShooter(startGame, colors);
		CheckRemainShooter();
	}

	void CreateShooter(bool startGame, List<int> colors, bool isChangeBallState) {
		// Starting play reuses a loaded shooter's data or creates one: scripted start colours come
		// first, then random ones, which are recorded in colorList (only the last two are kept).
		if(startGame) {
			Bubble obj = new Bubble();
			if (shooter == null) {
				if (currentLevel.boardCondition.startColor != null && shooterBubbleCreateCount < currentLevel.boardCondition.startColor.Length) {
					obj.c = currentLevel.boardCondition.startColor[shooterBubbleCreateCount++];
				} else {
					obj.c = colors[UnityEngine.Random.Range(0, colors.Count)];

					colorList.Add(obj.c);
					if (colorList.Count > 2)		//只保留最近两项
						colorList.RemoveAt(0);
				}

				// 生成射击球工具函数
				shooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
				shooter.gameObject.name = "shooter";
				shooter.objname = "shooter";
			}
			else {
				obj = shooter.bubbleInfo;
			}

			shooter.transform.position = currentPosition.transform.position;
			shooter.transform.localScale = Vector3.one * Coordinate.sizeX;
			// 设置射击泡泡物理属性
			shooter.SetData(obj, BubbleState.Stay);
			Debug.Log(string.Format("initShooter = {0}", (BubbleColor)shooter.bubbleInfo.c));
		}
		else {
			// Mid-game the next bubble is promoted. ballChangeState stays Change, which blocks
			// Update, until the 0.3 second tween ends, and it returns to None only when
			// isChangeBallState is true.
			if(nextShooter != null) {
				shooter = nextShooter;
				ballChangeState = BallChangeState.Change;

				Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().OnComplete(() => {
					shooter.transform.position = currentPosition.transform.position;
					if(isChangeBallState) {
						ballChangeState = BallChangeState.None;
					}
				}));

				Vector3[] path = new Vector3[3];
				path[0] = nextPosition.transform.position;
				path[2] = currentPosition.transform.position;
				path[2].z = shooter.transform.position.z;

				// The curve's middle point is the midpoint nudged up-right: from (1,-5) to (0,-5)
				// it is (0.7,-4.8).
				path[1] = (path[0] + path[2]) * 0.5f + new Vector3(0.2f, 0.2f, 0);
				s.Insert( 0.0f,
					Holoville.HOTween.HOTween.To(shooter.gameObject.transform, 0.3f,
						new Holoville.HOTween.TweenParms().Prop("position", new PlugVector3Path(path))));

				s.Insert( 0.0f,
					Holoville.HOTween.HOTween.To(shooter.gameObject.transform, 0.3f,
						"localScale", Vector3.one * Coordinate.sizeX));

				s.Play();
				Debug.Log(string.Format("nextShooter = {0}", (BubbleColor)nextShooter.bubbleInfo.c));
			}
		}

		// With no moves left the shooter stays loaded but hidden.
		if(remainCount <= 0)
			shooter.gameObject.SetActive(false);
		else
			shooter.gameObject.SetActive(true);

		SetReadyEffect(shooter, true);
	}
}
