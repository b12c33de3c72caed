/*
 * Holds the fixed tutorial script as two static tables of TutorialInfo.Tutorial records and picks
 * one record by number and step. GetTutorial chooses tutorialsB or tutorialsA from the postfix
 * reported by DataContainer<Data.Root>, then returns the record whose num and step both match, or
 * null. The popup handler reads each record's fields to choose a small or full popup, its texts,
 * arrow, finger animation, masks and background. Both tables hold 33 records, and each (num, step)
 * pair appears once per table, so a lookup never has to choose between duplicates.
 */
using UnityEngine;
public class TutorialInfo
{
    /// <summary>
    /// Default table, used whenever the postfix check in GetTutorial fails. Records are sorted by
    /// num, and some numbers have several steps, such as 1/0 and 1/10 or 14/0, 14/5 and 14/6.
    /// FindIndex returns the first match, but pairs are unique here, so order does not change the
    /// result. Arguments follow the constructor order: num, step, popup type, sprite, title,
    /// message, arrow type, arrow direction, finger flag, points, mask flag, mask size, background
    /// flag, posY.
    /// </summary>
    public static Tutorial[] tutorialsA = new Tutorial[]
    {
        new Tutorial(1, 0, "small", "", "", "控制发射方向来消除泡泡", "guide", ArrowDirection.None, true, null, false, 2, false,5.5f),
		new Tutorial(1, 10, "small", "", "", "点击开启快乐箱子", "starbox", ArrowDirection.LeftUp, false, null, true, 3, true, 3f),
		new Tutorial(2, 0, "small", "", "", "可以在墙上弹射泡泡", "guide2", ArrowDirection.None, true, null, false, 2, false, 5.5f),
		new Tutorial(3, 0, "small", "", "", "点击圆盘可以切换泡泡颜色", "switch", ArrowDirection.None, true,null, true, 4, true, 2F),
        new Tutorial(4, 0, "full", "img_tuto_waterbomb", "提示", "用任意颜色泡泡碰撞到水球泡泡时，水球泡泡周围会发生爆炸", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(5, 0, "small", "", "", "用橡皮鸭同样颜色的泡泡来消除橡皮鸭", "point", ArrowDirection.None, false, 
			new Point[]{
				new Point(5,6),
				new Point(1,11),
				new Point(8,11)},
			true, 2, true, -2F),
        new Tutorial(7, 0, "small", "", "", "每消除20个以上的泡泡，你就可以得到1个炸弹", "bomb", ArrowDirection.Down, false, null, true, 3, true, 2f),
		new Tutorial(7, 2, "small", "", "", "炸弹可以直接消除一个范围区域的泡泡", "shooter", ArrowDirection.None, false, null, true, 3, true, 2f),
		new Tutorial(10, 0, "small", "", "", "消除鸭妈妈周围所有的泡泡才可通关", "point", ArrowDirection.None, false,
			new Point[]{
				new Point(9,10)},
			true, 2, true, -2F),
        new Tutorial(11, 0, "small", "", "", "每消除7行，你就可以得到1个火箭", "rocket", ArrowDirection.Down, false, null, true, 3, true, 2f),
        new Tutorial(11, 4, "small", "", "", "火箭可以直接消除一条线上的泡泡", "shooter", ArrowDirection.None, false, null, true, 3, true, 2f),
        new Tutorial(12, 0, "full", "img_tuto_copybubble", "提示", "白色球泡泡会复制附近消除的泡泡颜色", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(14, 0, "small", "", "", "彩虹球道具已解锁，在此关可无限使用", "rainbow", ArrowDirection.Down, false, null, true, 2, true, 2f),
		new Tutorial(14, 5, "full", "img_tuto_rainbow", "新道具", "彩虹球可以消除任意颜色的泡泡", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
        new Tutorial(14, 6, "small", "", "", "不要忘记使用道具", "rainbow", ArrowDirection.Down, false, null, true, 2, true, 2f),
        new Tutorial(17, 0, "full", "img_tuto_ball", "提示", "皮球泡泡可以被任意颜色的泡泡碰撞消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(19, 0, "small", "", "", "闪电球道具已解锁，在此关可无限使用", "lightning", ArrowDirection.Down, false, null, true, 2, true, 2f),
		new Tutorial(19, 5, "full", "img_tuto_lightning", "新道具", "闪电球可以消除一行泡泡", "lightning", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(19, 6, "small", "", "", "不要忘记使用道具", "lightning", ArrowDirection.Down, false, null, true, 2, true, 2f),
        new Tutorial(22, 0, "full", "img_tuto_brick", "提示", "砖块泡泡不可以被直接消除，通过消除附近的泡泡会掉落", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(31, 0, "full", "img_tuto_rope", "提示", "渔网泡泡会托起周边的泡泡， 把渔网泡泡消除后周边泡泡会自动掉落", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(51, 0, "full", "img_tuto_spike", "提示", "粉刺泡泡会将发射的任意颜色泡泡刺破，不可以被直接消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(71, 0, "full", "img_tuto_fusionbubble", "提示", "混合泡泡需要消除对应的两种颜色，才可以消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(91, 0, "full", "img_tuto_honey", "提示", "蜂蜜泡泡需要消除重复2次相同颜色的泡泡，才可以消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(111, 0, "full", "img_tuto_sleepyspike", "提示", "瞌睡泡泡瞌睡状态下可以吸附泡泡，清醒状态下会将发射的任意颜色泡泡刺破", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(131, 0, "full", "img_tuto_morphbubble", "提示", "变色泡泡在每次发射泡泡后，会随机变成其他颜色", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(151, 0, "full", "img_tuto_toad", "提示", "蛤蟆泡泡每次发射泡泡后会切换状态，正常状态下可以被消除，伤心状态下不可以被消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(171, 0, "full", "img_tuto_leaves", "提示", "通过消除草丛泡泡附近的泡泡和碰撞草丛泡泡，会显示隐藏起来的泡泡", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(191, 0, "full", "img_tuto_wing", "提示", "天使泡泡上方的泡泡被消除时，不会掉落而是继续往上飞，但是可以被直接消除掉", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(211, 0, "full", "img_tuto_balloon", "提示", "正负泡泡被碰撞消除时会增加/减少剩余发射次数；每次发射泡泡后正负泡泡都会发生变化", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(231, 0, "full", "img_tuto_honeybee", "提示", "每次发射泡泡后，蜜蜂泡泡会向上移动并在原来的泡泡上制造一个蜂蜜泡泡，蜜蜂泡泡可以被直接消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(251, 0, "full", "img_tuto_pinatas", "提示", "饼干泡泡笑脸状态下被消除2次后才可以被消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(271, 0, "full", "img_tuto_ladybugs", "提示", "每次发射泡泡后，瓢虫泡泡会向上移动并在原来的泡泡上制造一个草丛泡泡，瓢虫泡泡可以被直接消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f)
    };

	/// <summary>
	/// Table returned when the postfix equals the literal in GetTutorial. It matches tutorialsA
	/// record for record except in two places: the num 1, step 10 record carries a different
	/// message, and the brick record is keyed to num 21 instead of 22. So GetTutorial(22, 0)
	/// returns null with this table, and GetTutorial(21, 0) returns null with tutorialsA.
	/// </summary>
	public static Tutorial[] tutorialsB = new Tutorial[]
    {
        new Tutorial(1, 0, "small", "", "", "控制发射方向来消除泡泡", "guide", ArrowDirection.None, true, null, false, 2, false,5.5f),
		new Tutorial(1, 10, "small", "", "", "点击圆盘可以切换泡泡颜色", "starbox", ArrowDirection.LeftUp, false, null, true, 3, true, 3f),
		new Tutorial(2, 0, "small", "", "", "可以在墙上弹射泡泡", "guide2", ArrowDirection.None, true, null, false, 2, false, 5.5f),
		new Tutorial(3, 0, "small", "", "", "点击圆盘可以切换泡泡颜色", "switch", ArrowDirection.None, true, null, true, 4, true, 2F),
        new Tutorial(4, 0, "full", "img_tuto_waterbomb", "提示", "用任意颜色泡泡碰撞到水球泡泡时，水球泡泡周围会发生爆炸", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(5, 0, "small", "", "", "用橡皮鸭同样颜色的泡泡来消除橡皮鸭", "point", ArrowDirection.None, false, 
			new Point[]{
				new Point(5,6),
				new Point(1,11),
				new Point(8,11)},
			true, 2, true, -2F),
        new Tutorial(7, 0, "small", "", "", "每消除20个以上的泡泡，你就可以得到1个炸弹", "bomb", ArrowDirection.Down, false, null, true, 3, true, 2f),
		new Tutorial(7, 2, "small", "", "", "炸弹可以直接消除一个范围区域的泡泡", "shooter", ArrowDirection.None, false, null, true, 3, true, 2f),
		new Tutorial(10, 0, "small", "", "", "消除鸭妈妈周围所有的泡泡才可通关", "point", ArrowDirection.None, false,
			new Point[]{
				new Point(9,10)},
			true, 2, true, -2F),
        new Tutorial(11, 0, "small", "", "", "每消除7行，你就可以得到1个火箭", "rocket", ArrowDirection.Down, false, null, true, 3, true, 2f),
        new Tutorial(11, 4, "small", "", "", "火箭可以直接消除一条线上的泡泡", "shooter", ArrowDirection.None, false, null, true, 3, true, 2f),
        new Tutorial(12, 0, "full", "img_tuto_copybubble", "提示", "白色球泡泡会复制附近消除的泡泡颜色", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(14, 0, "small", "", "", "彩虹球道具已解锁，在此关可无限使用", "rainbow", ArrowDirection.Down, false, null, true, 2, true, 2f),
		new Tutorial(14, 5, "full", "img_tuto_rainbow", "新道具", "彩虹球可以消除任意颜色的泡泡", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
        new Tutorial(14, 6, "small", "", "", "不要忘记使用道具", "rainbow", ArrowDirection.Down, false, null, true, 2, true, 2f),
        new Tutorial(17, 0, "full", "img_tuto_ball", "提示", "皮球泡泡可以被任意颜色的泡泡碰撞消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(19, 0, "small", "", "", "闪电球道具已解锁，在此关可无限使用", "lightning", ArrowDirection.Down, false, null, true, 2, true, 2f),
		new Tutorial(19, 5, "full", "img_tuto_lightning", "新道具", "闪电球可以消除一行泡泡", "lightning", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(19, 6, "small", "", "", "不要忘记使用道具", "lightning", ArrowDirection.Down, false, null, true, 2, true, 2f),
        new Tutorial(21, 0, "full", "img_tuto_brick", "提示", "砖块泡泡不可以被直接消除，通过消除附近的泡泡会掉落", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(31, 0, "full", "img_tuto_rope", "提示", "渔网泡泡会托起周边的泡泡， 把渔网泡泡消除后周边泡泡会自动掉落", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(51, 0, "full", "img_tuto_spike", "提示", "粉刺泡泡会将发射的任意颜色泡泡刺破，不可以被直接消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(71, 0, "full", "img_tuto_fusionbubble", "提示", "混合泡泡需要消除对应的两种颜色，才可以消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(91, 0, "full", "img_tuto_honey", "提示", "蜂蜜泡泡需要消除重复2次相同颜色的泡泡，才可以消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(111, 0, "full", "img_tuto_sleepyspike", "提示", "瞌睡泡泡瞌睡状态下可以吸附泡泡，清醒状态下会将发射的任意颜色泡泡刺破", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(131, 0, "full", "img_tuto_morphbubble", "提示", "变色泡泡在每次发射泡泡后，会随机变成其他颜色", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(151, 0, "full", "img_tuto_toad", "提示", "蛤蟆泡泡每次发射泡泡后会切换状态，正常状态下可以被消除，伤心状态下不可以被消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(171, 0, "full", "img_tuto_leaves", "提示", "通过消除草丛泡泡附近的泡泡和碰撞草丛泡泡，会显示隐藏起来的泡泡", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(191, 0, "full", "img_tuto_wing", "提示", "天使泡泡上方的泡泡被消除时，不会掉落而是继续往上飞，但是可以被直接消除掉", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(211, 0, "full", "img_tuto_balloon", "提示", "正负泡泡被碰撞消除时会增加/减少剩余发射次数；每次发射泡泡后正负泡泡都会发生变化", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(231, 0, "full", "img_tuto_honeybee", "提示", "每次发射泡泡后，蜜蜂泡泡会向上移动并在原来的泡泡上制造一个蜂蜜泡泡，蜜蜂泡泡可以被直接消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(251, 0, "full", "img_tuto_pinatas", "提示", "饼干泡泡笑脸状态下被消除2次后才可以被消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f),
		new Tutorial(271, 0, "full", "img_tuto_ladybugs", "提示", "每次发射泡泡后，瓢虫泡泡会向上移动并在原来的泡泡上制造一个草丛泡泡，瓢虫泡泡可以被直接消除", "null", ArrowDirection.None, false, null, false, 1, true, 0f)
    };

	/// <summary>
	/// One tutorial step held as plain data. GetTutorial returns the shared static instance from
	/// the table itself, so writing to a returned record changes it for every later lookup.
	/// </summary>
	public class Tutorial
    {
        /// <summary>
        /// Lookup key together with step; GetTutorial requires both to match exactly.
        /// </summary>
        public int num;
        public int step;
        /// <summary>
        /// The tables use "small" or "full"; the popup handler fills the matching panel, and for
        /// any other value it leaves both panels as they were.
        /// </summary>
        public string popupType = "full";
        /// <summary>
        /// Sprite name applied to the full panel's image; small records pass an empty string
        /// because the small branch never reads it.
        /// </summary>
        public string spriteName = "level_1";
        /// <summary>
        /// Read only for full popups; small records pass an empty string.
        /// </summary>
        public string title = "";
        public string message = "";
        /// <summary>
        /// The handler compares this to "none", "guide" and "guide2". Any value other than "none"
        /// starts the arrow with arrowDirection. The tables use "null" and other words rather than
        /// "none", so an arrow shows only where arrowDirection is not None, e.g. LeftUp for 1/10 or
        /// Down for the bomb and rocket records. "guide2" also forces the click button in small
        /// popups.
        /// </summary>
        public string arrowType = "none";
        public ArrowDirection arrowDirection = ArrowDirection.None;
        /// <summary>
        /// With arrowType "guide" or "guide2" it selects a looping drag path; otherwise it shows a
        /// pulsing finger at the target. Only the guide, guide2 and switch records set it.
        /// </summary>
        public bool isFinger;
        /// <summary>
        /// Point coordinates given only by the two "point" records and null everywhere else.
        /// </summary>
        public Point[] points;
        /// <summary>
        /// When true, the handler activates the mask root and places one mask over each target
        /// object it was passed.
        /// </summary>
        public bool isMask;
        /// <summary>
        /// Uniform scale applied to every mask; e.g. 4 makes each mask four times its base size.
        /// </summary>
        public int maskSize = 1;
        /// <summary>
        /// Toggles the curtain background. In small popups other than guide2, true shows the click
        /// button and false shows the down button.
        /// </summary>
        public bool isShowBg = true;
		/// <summary>
		/// Local y of the small panel's background. Records use 5.5 for the drag guides, 3 for
		/// 1/10, -2 for the point steps and 2 for the other small steps; full popups ignore it.
		/// </summary>
		public float posY = 5.5f;
        /// <summary>
        /// This constructor is the only one and sets every field, so none of the initializer values
        /// above survive into a table record.
        /// </summary>
        public Tutorial(int _num, int _step, string _popupType, string _spriteName, string _title, string _message, string _arrowType, ArrowDirection _arrowDirection, bool _isFinger, Point[] _points, bool _isMask, int _maskSize, bool _isShowBg, float _posY)
        {
            num = _num;
            step = _step;
            popupType = _popupType;
            spriteName = _spriteName;
            title = _title;
            message = _message;
            arrowType = _arrowType;
            arrowDirection = _arrowDirection;
            isFinger = _isFinger;
            points = _points;
            isMask = _isMask;
            maskSize = _maskSize;
            isShowBg = _isShowBg;
			posY = _posY;
        }
    }
	
	/// <summary>
	/// Returns the record for the given pair from the table chosen by postfix, or null when no
	/// record has that pair; e.g. GetTutorial(6, 0) finds nothing in either table.
	/// </summary>
	public static Tutorial GetTutorial(int _num, int _step)
    {
		Tutorial[] temp;
		int n;
		// The postfix is read on every call, so changing it changes which table later lookups use.
		// Any value other than this exact literal falls back to tutorialsA.
		if(DataContainer<Data.Root>.GetPostfix()=="whlimB")temp = tutorialsB;
		else temp = tutorialsA;
		// FindIndex scans from the start and returns the first index whose num and step both equal
		// the arguments, or -1 if none does; e.g. (14, 5) yields index 13 in both tables.
		n = System.Array.FindIndex(temp, item => item.num == _num && item.step == _step);
		if (n >= 0)
		{
			return temp[n];
		}
		else
		{
			return null;
		}
		
	}
	
}
