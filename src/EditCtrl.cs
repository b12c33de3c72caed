using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The level editor's board. It keeps the level's three layers as in play (bubbles; covers at z -1;
// creators at z -2), shows each cell with a pooled "Bubble", and a click paints currentBubble into the
// cell under the pointer (the same bubble again erases it). Spinner boards use the data coordinates of
// play (the grid is offset by 4 there), so they reach 4 cells further left and up, around the anchor.
public class EditCtrl : MonoBehaviour
{
	public Camera cam;
	public Data.Bubble currentBubble = new Data.Bubble();

	const int rows = 96;
	readonly Dictionary<(int, int), Data.Bubble>[] cells = { new Dictionary<(int, int), Data.Bubble>(), new Dictionary<(int, int), Data.Bubble>(), new Dictionary<(int, int), Data.Bubble>() };
	readonly Dictionary<(int, int), BubbleHandler>[] views = { new Dictionary<(int, int), BubbleHandler>(), new Dictionary<(int, int), BubbleHandler>(), new Dictionary<(int, int), BubbleHandler>() };
	bool isSpinner;

	int AnchorX { get { return Coordinate.spinnerPoint.x - 4; } }
	int AnchorY { get { return Coordinate.spinnerPoint.y - 4; } }

	// Empties the board (a spinner board keeps its anchor) and resets the brush to a red bubble.
	public void Init()
	{
		Clear();
		currentBubble = new Data.Bubble();
		if (isSpinner)
			PutAnchor();
	}

	public void Delete()
	{
		Clear();
	}

	public void LevelLoad(Data.Level level)
	{
		Clear();
		isSpinner = level.isSpinner;
		Load(0, level.bubbles);
		Load(1, level.covers);
		Load(2, level.creators);
	}

	public Data.Bubble[] GetBubbles() { return Sorted(0); }
	public Data.Bubble[] GetCovers() { return Sorted(1); }
	public Data.Bubble[] GetCreators() { return Sorted(2); }

	// Cells outside the new board go; a spinner board gets its anchor (BubbleType.Spinner) at the centre.
	public void SetSpinnerBoard(bool spinner)
	{
		isSpinner = spinner;
		for (int layer = 0; layer < 3; layer++)
			foreach (Data.Bubble b in cells[layer].Values.ToList())
				if (!InBoard(b.x, b.y) || b.t == (int)BubbleType.Spinner)
					Remove(layer, b.x, b.y);
		if (spinner)
			PutAnchor();
	}

	// Shapes of size n, filled with the brush bubble. dx is in cells from the centre column, dy in rows
	// (rows are sqrt(3)/2 of a cell apart); a shape hangs from row 0, or centres on a spinner's anchor.
	public void MakeHexagon(int n) { Fill(n, (dx, dy) => Math.Abs(dy) <= n && Math.Abs(dx) <= n - Math.Abs(dy) * 0.5f); }
	public void MakeTriangle(int n) { Fill(n, (dx, dy) => Math.Abs(dy) <= n && Math.Abs(dx) <= (dy + n) * 0.5f); }
	public void MakeStar(int n) { Fill(n, (dx, dy) => (dy >= -n && dy <= n * 0.5f && Math.Abs(dx) <= (dy + n) * 0.5f) || (dy <= n && dy >= -n * 0.5f && Math.Abs(dx) <= (n - dy) * 0.5f)); }
	public void MakeCircle(int n) { Fill(n, (dx, dy) => dx * dx + dy * dy * 0.75f <= n * n + 0.01f); }
	public void MakeDiamond(int n) { Fill(n, (dx, dy) => Math.Abs(dx) + Math.Abs(dy) * 0.866f <= n + 0.01f); }
	public void MakeParallelogram(int n) { Fill(n, (dx, dy) => Math.Abs(dy) <= n && Math.Abs(dx - dy * 0.5f) <= n * 0.5f); }
	public void MakeRectangle(int n) { Fill(n, (dx, dy) => Math.Abs(dx) <= n && Math.Abs(dy) <= n); }

	void Update()
	{
		if (cam == null || !Input.GetMouseButtonDown(0))
			return;
		var p = Coordinate.WorldToPuzzle(transform.InverseTransformPoint(cam.ScreenToWorldPoint(Input.mousePosition)));
		if (InBoard(p.x, p.y) && !(isSpinner && p.x == AnchorX && p.y == AnchorY))
			Paint(p.x, p.y);
	}

	void Paint(int x, int y)
	{
		int layer = LayerOf(currentBubble.t);
		Data.Bubble old;
		if (cells[layer].TryGetValue((x, y), out old) && old.t == currentBubble.t && old.c == currentBubble.c)
			Remove(layer, x, y);
		else
			Put(layer, new Data.Bubble { x = x, y = y, c = currentBubble.c, t = currentBubble.t });
	}

	static int LayerOf(int t)
	{
		switch ((BubbleType)t)
		{
			case BubbleType.Honey:
			case BubbleType.Rope:
			case BubbleType.FrogOpen:
			case BubbleType.FrogClose:
			case BubbleType.Leaves:
			case BubbleType.Wing:
				return 1;
			case BubbleType.Bee:
			case BubbleType.Ladybird:
				return 2;
		}
		return 0;
	}

	bool InBoard(int x, int y)
	{
		int min = isSpinner ? -4 : 0;
		int end = (isSpinner ? 15 : 11) - (y & 1);
		return x >= min && x < end && y >= min && y < rows;
	}

	void Fill(int size, Func<float, float, bool> inside)
	{
		int min = isSpinner ? -4 : 0;
		float centreY = isSpinner ? AnchorY : size;
		for (int y = min; y < rows; y++)
			for (int x = min; InBoard(x, y); x++)
				if (!cells[0].ContainsKey((x, y)) && inside(x + (y & 1) * 0.5f - 5f, y - centreY))
					Put(0, new Data.Bubble { x = x, y = y, c = currentBubble.c, t = currentBubble.t });
	}

	void Load(int layer, Data.Bubble[] bubbles)
	{
		if (bubbles != null)
			foreach (Data.Bubble b in bubbles)
				Put(layer, new Data.Bubble { x = b.x, y = b.y, c = b.c, t = b.t });
	}

	void PutAnchor()
	{
		Put(0, new Data.Bubble { x = AnchorX, y = AnchorY, t = (int)BubbleType.Spinner });
	}

	void Put(int layer, Data.Bubble bubble)
	{
		Remove(layer, bubble.x, bubble.y);
		BubbleHandler view = BMPool.GetItem<BubbleHandler>("Bubble", transform);
		Vector3 position = Coordinate.PuzzleToWorld(bubble.x, bubble.y);
		position.z = -layer;
		view.transform.localPosition = position;
		view.transform.localScale = Vector3.one * Coordinate.sizeX;
		view.SetData(bubble, BubbleState.Stay);
		cells[layer][(bubble.x, bubble.y)] = bubble;
		views[layer][(bubble.x, bubble.y)] = view;
	}

	void Remove(int layer, int x, int y)
	{
		BubbleHandler view;
		if (views[layer].TryGetValue((x, y), out view))
			BMPool.Abandon(view.gameObject);
		views[layer].Remove((x, y));
		cells[layer].Remove((x, y));
	}

	void Clear()
	{
		for (int layer = 0; layer < 3; layer++)
		{
			foreach (BubbleHandler view in views[layer].Values)
				BMPool.Abandon(view.gameObject);
			views[layer].Clear();
			cells[layer].Clear();
		}
	}

	Data.Bubble[] Sorted(int layer)
	{
		return cells[layer].Values.OrderBy(b => b.y).ThenBy(b => b.x).ToArray();
	}
}
