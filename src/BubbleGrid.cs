/*
 * Keeps the board of a bubble-shooting puzzle as three parallel layers of BubbleHandler cells
 * indexed [x, y]: the main grid, a cover layer and a creator layer. Alongside them, lists track
 * cloud, ghost, spike and frog bubbles by type. Create and Set place bubbles and raise lastCols;
 * Destroy and its cover and creator versions clear cells and drop them from the lists; the Get
 * methods scan the main grid row by row. Most scans stop at the first fully empty row at or past
 * lastCols, so gaps in lower rows do not end them early. Init must run before any other call,
 * since it allocates the arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

public class BubbleGrid : MonoBehaviour
{
	public BubbleHandler[,] Grid { get { return grid; } }

	/// <summary>
	/// Main layer read by matching, linking and collision checks; Create puts a bubble here unless
	/// z is -1 or -2.
	/// </summary>
	private BubbleHandler[,] grid;
	/// <summary>
	/// Cover layer filled by Create with z -1 and by SetCover; Create turns its colliders off.
	/// </summary>
	private BubbleHandler[,] gridCover;
	/// <summary>
	/// Creator layer filled by Create with z -2, also with colliders off.
	/// </summary>
	private BubbleHandler[,] gridCreator;
	/// <summary>
	/// Holds both main-grid bubbles of type 9 and cover bubbles of type 16, so Destroy and
	/// DestroyCover each remove from it.
	/// </summary>
	private List<BubbleHandler> cloudBubbles = new List<BubbleHandler>();
	private List<BubbleHandler> ghostBubbles = new List<BubbleHandler>();
	private List<BubbleHandler> frogBubbles = new List<BubbleHandler>();
	private List<BubbleHandler> spikeBubbles = new List<BubbleHandler>();
	/// <summary>
	/// Set stores a type 21 bubble here when another bubble is written over its cell;
	/// SetRemainGhost later restores or releases it.
	/// </summary>
	private BubbleHandler remainGhostBubble;
	/// <summary>
	/// Fraction of Coordinate.sizeX used as the hit radius in IsCollidingBubble.
	/// </summary>
	private float collisionRate = 0.59f;
	private int width;
	private int height;
	/// <summary>
	/// One past the highest row that Create or Set has filled; row scans do not stop on an empty
	/// row below it.
	/// </summary>
	private int lastCols;
	private Point dovePoint;

	/// <summary>
	/// On the first call width and height are still zero, so the release loops do nothing and the
	/// arrays are simply created. On later calls every bubble in all three layers goes back to
	/// BMPool before the arrays are replaced at 19 by 100 and all lists are emptied.
	/// </summary>
	public void Init()
	{
		//기존 그리드에 있던 버블들을 다 어뱃몬 시킨다
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height; j++)
			{
				if(grid[i,j] != null) BMPool.Abandon(grid[i,j].gameObject);
				if(gridCover[i,j] != null) BMPool.Abandon(gridCover[i,j].gameObject);
				if(gridCreator[i,j] != null) BMPool.Abandon(gridCreator[i,j].gameObject);
			}
		}

		width = 19;
		height = 100;
		lastCols = 0;
		grid = new BubbleHandler[width, height];
		gridCover = new BubbleHandler[width, height];
		gridCreator = new BubbleHandler[width, height];
		cloudBubbles.Clear();
		ghostBubbles.Clear();
		frogBubbles.Clear();
		spikeBubbles.Clear();
		remainGhostBubble = null;
	}

	/// <summary>
	/// Grows all three layers by 50 rows and keeps every existing cell at the same index; width
	/// does not change. Each layer is copied into a temporary array and then into a new array of
	/// the new height.
	/// </summary>
	public void ExtendGrid()
	{
		//겔방식으로 늘려준다
		BubbleHandler[,] tempGrid = new BubbleHandler[width, height + 50];
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height; j++)
			{
				tempGrid[i,j] = grid[i,j];
			}
		}
		// height is raised here, so the later loops use height - 50 to mean the old row count.
		height += 50;
		grid = new BubbleHandler[width, height];
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height; j++)
			{
				grid[i,j] = tempGrid[i,j];
			}
		}
		tempGrid = new BubbleHandler[width, height];
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height - 50; j++)
			{
				tempGrid[i,j] = gridCover[i,j];
			}
		}
		gridCover = new BubbleHandler[width, height];
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height; j++)
			{
				gridCover[i,j] = tempGrid[i,j];
			}
		}

		tempGrid = new BubbleHandler[width, height];
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height - 50; j++)
			{
				tempGrid[i,j] = gridCreator[i,j];
			}
		}
		gridCreator = new BubbleHandler[width, height];
		for(int i = 0 ; i < width; i++)
		{
			for(int j = 0 ; j < height; j++)
			{
				gridCreator[i,j] = tempGrid[i,j];
			}
		}
	}

	/// <summary>
	/// Counts every non-null main-grid cell whatever its type or state. Example: with lastCols 5
	/// and rows 0 to 4 holding 3, 0, 2, 0, 1 bubbles, the empty rows 1 and 3 lie below lastCols and
	/// do not end the scan; the empty row 5 stops it, giving 6.
	/// </summary>
	public int GetRemainCount()
	{
		int count = 0;
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
				}
				else
				{
					count++;
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return count;
	}

	/// <summary>
	/// Counts only bubbles whose type passes Coordinate.PC.IsColorType and whose state is Stay or
	/// Fly. Other bubbles still make their row non-empty for the stop test.
	/// </summary>
	public int GetRemainColorBubbleCount()
	{
		int count = 0;
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
				}
				else if(Coordinate.PC.IsColorType(grid[i,j].bubbleInfo.t))
				{
					if(grid[i,j].state == BubbleState.Stay || grid[i,j].state == BubbleState.Fly)
					{
						count++;
					}
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return count;
	}

	public int GetLastCols()
	{
		return lastCols;
	}

	/// <summary>
	/// Collects distinct single-digit color values. A color value above 9 holds two colors, read as
	/// c % 10 and c / 10, so c = 53 adds 3 and 5. The scan starts calculateColorLineCount rows
	/// below GetHighY, clamped at 0, and runs upward to the usual empty-row stop. If that yields
	/// nothing, rows 0 up to the start are scanned with no stop, and their result is returned even
	/// when it is empty.
	/// </summary>
	public List<int> GetRemainColor(int calculateColorLineCount)
	{
		List<int> result = new List<int>();

		int highY = GetHighY() - calculateColorLineCount;
		highY = highY > 0 ? highY : 0;
		for(int j = highY ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
				}
				else
				{
					if(Coordinate.PC.IsColorType(grid[i,j].bubbleInfo.t))
					{
						if(grid[i,j].state == BubbleState.Stay || grid[i,j].state == BubbleState.Fly)
						{
							if(!result.Contains(grid[i,j].bubbleInfo.c % 10))
								result.Add(grid[i,j].bubbleInfo.c % 10);
							if(grid[i,j].bubbleInfo.c > 9 && !result.Contains(grid[i,j].bubbleInfo.c / 10))
								result.Add(grid[i,j].bubbleInfo.c / 10);
						}
					}
					// A cover of type 23 makes the color-type bubble under it count whatever its
					// state, so its colors can be added even when it is neither Stay nor Fly.
					if(gridCover[i,j] != null)
					{
						if(gridCover[i,j].bubbleInfo.t == 23 && Coordinate.PC.IsColorType(grid[i,j].bubbleInfo.t))
						{
							if(!result.Contains(grid[i,j].bubbleInfo.c % 10))
								result.Add(grid[i,j].bubbleInfo.c % 10);
							if(grid[i,j].bubbleInfo.c > 9 && !result.Contains(grid[i,j].bubbleInfo.c / 10))
								result.Add(grid[i,j].bubbleInfo.c / 10);
						}
					}
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}

		if(result.Count > 0) return result;

		//실패하면 전체 반환
		for(int j = 0 ; j < highY; j++)
		{
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
				}
				else
				{
					if(Coordinate.PC.IsColorType(grid[i,j].bubbleInfo.t))
					{
						if(grid[i,j].state == BubbleState.Stay || grid[i,j].state == BubbleState.Fly)
						{
							if(!result.Contains(grid[i,j].bubbleInfo.c % 10))
								result.Add(grid[i,j].bubbleInfo.c % 10);
							if(grid[i,j].bubbleInfo.c > 9 && !result.Contains(grid[i,j].bubbleInfo.c / 10))
								result.Add(grid[i,j].bubbleInfo.c / 10);
						}
					}
					if(gridCover[i,j] != null)
					{
						if(gridCover[i,j].bubbleInfo.t == 23 && Coordinate.PC.IsColorType(grid[i,j].bubbleInfo.t))
						{
							if(!result.Contains(grid[i,j].bubbleInfo.c % 10))
								result.Add(grid[i,j].bubbleInfo.c % 10);
							if(grid[i,j].bubbleInfo.c > 9 && !result.Contains(grid[i,j].bubbleInfo.c / 10))
								result.Add(grid[i,j].bubbleInfo.c / 10);
						}
					}			
				}
			}
		}

		return result;
	}

	/// <summary>
	/// With isInScreen, scanning starts at GetHighY() - 11, not below 0; otherwise it starts at row
	/// 0. Example: a highest filled row of 30 gives startY 19.
	/// </summary>
	public List<BubbleHandler> GetRemainBubbles(bool isInScreen = false)
	{	//경계선 위 10줄만 추출하는 함수
		List<BubbleHandler> result = new List<BubbleHandler>();

		int startY = 0;
		if(isInScreen)
		{
			startY = Mathf.Max(GetHighY() - 11, 0);
		}
		for(int j = startY; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}
				result.Add(grid[i,j]);
			}
			if(j >= lastCols && nullCount == width) break;
		}

		return result;	
	}

	/// <summary>
	/// Returns cells where a bubble could be placed. A cell qualifies if it is empty or holds a
	/// bubble that is neither Stay nor Fly, and it is in row 0 or has a Stay or Fly neighbor. Rows
	/// run downward from GetHighY() + 1 through GetHighY() - 10 and stop at row 0, so at most 12
	/// rows are examined.
	/// </summary>
	public List<Point> GetEdgeBubblePointsInScreen(bool ignoreDistance)
	{
		List<Point> result = new List<Point>();
		int highY = GetHighY();
		int colLimit = highY;
		// Outside spinner mode only columns 0 to 10 are tried (19 minus 8), and the loop below
		// drops one more column on odd rows. Spinner mode uses all 19 columns.
		int edgeX = Coordinate.PC.isSpinner ? width : width - 8; 

		Point targetPoint = new Point();
		for(int j = colLimit+1 ; j >= 0 && j > highY - 11; j--) //배치 가능한 가장 높은 점으로부터 11줄
		{
			int x = j % 2 == 0 ? edgeX : edgeX - 1;
			for(int i = 0 ; i < x; i++)
			{
				targetPoint.x = i;
				targetPoint.y = j;

				// In spinner mode, cells more than 5 world units from Coordinate.spinnerPoint are
				// skipped unless ignoreDistance is set.
				if(!ignoreDistance && Coordinate.PC.isSpinner && Vector3.Distance(Coordinate.PuzzleToWorld(targetPoint), Coordinate.PuzzleToWorld(Coordinate.spinnerPoint)) > 5f) continue;

				//타겟 포인트에 버블이 없거나(널이거나) 존재하는데 버블이 스테이, 플라이가 아니면
				if(grid[i,j] == null || (grid[i,j] != null && grid[i,j].state != BubbleState.Stay && grid[i,j].state != BubbleState.Fly))
				{
					//최초 레벨에서 배치 할 수 있는지
					if(j == 0 || GetNeighborBubblesByState(i,j,BubbleState.Stay).Count > 0 || GetNeighborBubblesByState(i,j,BubbleState.Fly).Count > 0)
					{
						result.Add(targetPoint);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns main-grid bubbles that have at least one empty neighbor cell, in row order. The
	/// neighbor loop breaks at the first empty cell, so each bubble is added once.
	/// </summary>
	public List<BubbleHandler> GetEdgeBubbles()
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				List<Point> points = Coordinate.GetNeighborPoints(new Point(i, j));
				for(int k = 0 ; k < points.Count; k++)
				{
					if(grid[points[k].x, points[k].y] == null)
					{
						result.Add(grid[i,j]);
						break;
					}
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return result;
	}

	/// <summary>
	/// Compares points by x and y with a linear search, so each lookup costs more as the list
	/// grows; GetEdgeColors calls it for every candidate neighbor.
	/// </summary>
	bool ContainPoint(List<Point> points, Point point)
	{
		for(int i = 0, count = points.Count; i < count; i++)
		{
			if(points[i].x == point.x && points[i].y == point.y)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A random gate may first return an empty list. Otherwise a flood fill finds the bubbles that
	/// border the open area around the top of the stack. The method returns the colors that already
	/// touch a same-colored neighbor there, or every color seen if none do. calculateColorLineCount
	/// sets how far below the highest filled row the fill may reach; isShooter only controls
	/// logging.
	/// </summary>
	public List<int> GetEdgeColors(int calculateColorLineCount, bool isShooter)
	{	//경계선 10줄 안에서의 매치 가능한 색상을 찾아내는 함수
		//타입이 숫자가 아니면 사용 불가

		string postfix = DataContainer<Data.Root>.GetPostfix();
		// The postfix "whlimA" uses threshold A and table A. Any other postfix uses threshold BC,
		// with table B for "whlimB" and table C otherwise. The gate applies only once levelNumber
		// + 1 reaches the threshold.
		if(postfix == "whlimA")	//리미티드 A와 리미티드 B&C의 조건분기
		{
			if(DataContainer<Data.Root>.Data.currentLevel.levelNumber + 1 >= Common.OUTLINE_ADJUST_LEVEL_A)
			{
				int victoryCount = 0;
				if(!DataContainer<Data.Root>.Data.currentLevel.record.isClear)
				{
					// The stored VICTORY_COUNT picks the table entry and is clamped to plus or
					// minus half the table length; a level already cleared uses 0, the middle
					// entry. Example: a table of length 5 has half 2, so a count of 7 clamps to 2
					// and reads index 4, and a count of -3 clamps to -2 and reads index 0.
					victoryCount = PlayerPrefs.GetInt("VICTORY_COUNT", 0);
					victoryCount = Mathf.Clamp(victoryCount, -Common.OUTLINE_SHOOTER_PERCENT_A.Length / 2, Common.OUTLINE_SHOOTER_PERCENT_A.Length / 2);
				}
				int percent = Common.OUTLINE_SHOOTER_PERCENT_A[victoryCount+(Common.OUTLINE_SHOOTER_PERCENT_A.Length/2)];
				// Random.Range with integer bounds returns 0 to 99, and colors are suppressed when
				// the roll exceeds percent. With percent 70 the result is empty 29 times in 100;
				// with percent 99 or more it never is.
				if(Random.Range(0, 100) > percent)
				{
					if(isShooter) Debug.Log($"현재 연승은 {victoryCount} 확률은 {percent} 적용 X");
					return new List<int>();
				}
				else
				{
					if(isShooter) Debug.Log($"현재 연승은 {victoryCount} 확률은 {percent} 적용 O");
				}		
			}
		}
		else
		{
			if(DataContainer<Data.Root>.Data.currentLevel.levelNumber + 1 >= Common.OUTLINE_ADJUST_LEVEL_BC)
			{
				int halfLength = postfix == "whlimB" ? Common.OUTLINE_SHOOTER_PERCENT_B.Length / 2 : Common.OUTLINE_SHOOTER_PERCENT_C.Length / 2;
				int victoryCount = 0;
				if(!DataContainer<Data.Root>.Data.currentLevel.record.isClear)
				{
					victoryCount = PlayerPrefs.GetInt("VICTORY_COUNT", 0);
					victoryCount = Mathf.Clamp(victoryCount, -halfLength, halfLength);
				}
				int percent = postfix == "whlimB"
				? Common.OUTLINE_SHOOTER_PERCENT_B[victoryCount+halfLength]	//리밋드 B
				: Common.OUTLINE_SHOOTER_PERCENT_C[victoryCount+halfLength];	//리밋드 C

				if(Random.Range(0, 100) > percent)
				{
					if(isShooter) Debug.Log($"현재 연승은 {victoryCount} 확률은 {percent} 적용 X");
					return new List<int>();
				}
				else
				{
					if(isShooter) Debug.Log($"현재 연승은 {victoryCount} 확률은 {percent} 적용 O");
				}		
			}
		}

		List<int> result = new List<int>();

		int highY = GetHighY(); // 모든 버블 중 가장 높은 버블 y좌표
		// scanF is the lowest row the fill may enter: calculateColorLineCount rows below highY, or
		// 0 when highY is smaller.
		int scanF = highY >= calculateColorLineCount ? highY - calculateColorLineCount : 0;

		List<int> legalColors = new List<int>(); // 연결되도록 해야 하는 색상이 1개인 모든 버블의 타입 저장
		List<int> allColors = new List<int>(); //모든 색상을 저장
		List<Point> seenPoints = new List<Point>();
		List<BubbleHandler> scanBubbles = new List<BubbleHandler>();
		List<BubbleHandler> scanNeighborBubbles = new List<BubbleHandler>();

		// The fill is seeded at column 5, row highY + 1, and the seed itself is not checked for
		// emptiness. seenPoints doubles as the queue, so the loop ends when no new point has been
		// added.
		seenPoints.Add(new Point(5, highY + 1));

		for(int i = 0; seenPoints.Count > i; i++)
		{
			List<Point> neighbors = Coordinate.GetNeighborPoints(seenPoints[i]);

			for(int j = 0; neighbors.Count > j; j++)
			{//스캔해야하는 곳을 순차적으로 넣고, 스캔한 곳에는 이웃 지점 추가 반복
				// A neighbor joins the fill only if it lies in rows scanF to highY + 1, is empty
				// in the main grid and has not been seen. Each such cell then adds its neighboring
				// bubbles within those rows to scanBubbles, once each.
				if(neighbors[j].y >= scanF && neighbors[j].y <= highY + 1 && grid[neighbors[j].x, neighbors[j].y] == null && !ContainPoint(seenPoints, neighbors[j]))
				{
					seenPoints.Add(neighbors[j]);
					scanNeighborBubbles = GetNeighborBubbles(neighbors[j].x, neighbors[j].y);
					for(int k = 0; k < scanNeighborBubbles.Count; k++)
					{
						//내가 추가하면서 판단한 스캔범위와 다른점이 없는 버블 추가(중복 방지, 스캔 범위도 구함)
						//내가 가능한 스캔범위를 확인해서 추가한게 아니라서 스캔하는 리스트와 가능한 범위에 모두 있는 버블을 골라내야 함
						if(scanNeighborBubbles[k].bubbleInfo.y >= scanF && scanNeighborBubbles[k].bubbleInfo.y <= highY + 1 && !scanBubbles.Contains(scanNeighborBubbles[k]))
						{
							scanBubbles.Add(scanNeighborBubbles[k]);
						}
					}
				}
			}
		}

		// Second pass: for each color-type bubble the fill reached, its color-type neighbors
		// decide which of its colors are legal. Colors of a bubble with no color-type neighbor
		// reach neither list.
		for(int i = 0; scanBubbles.Count > i; i++)
		{
			if(Coordinate.PC.IsColorType(scanBubbles[i].bubbleInfo.t) == false) continue;

			scanNeighborBubbles = GetNeighborBubbles(scanBubbles[i].bubbleInfo.x, scanBubbles[i].bubbleInfo.y);
			for(int j = 0; j < scanNeighborBubbles.Count; j++)
			{
				if(Coordinate.PC.IsColorType(scanNeighborBubbles[j].bubbleInfo.t) == false) continue;

				int color = scanBubbles[i].bubbleInfo.c;

				// For a two-color bubble the tens digit is checked first. If it matches either
				// digit of the neighbor, or the neighbor's single color, and is newly added, the
				// break leaves this bubble's neighbor loop and its ones digit is not tested.
				// Example: 52 next to 25 makes 5 legal and stops.
				if(color > 9)
				{
					if(!allColors.Contains(color / 10)) //다색 버블이면 ex) ( 반반컬러 ), 10자리 컬러 없으면 넣기
						allColors.Add(color / 10);

					//현재 버블이 반 반 버블이면서 그 버블을 내가 매치 할 수 있는 경우가 2개면 하나만 넣어줌
					if(scanNeighborBubbles[j].bubbleInfo.c > 9) //서로 반 반 컬러
					{
						if((color / 10 == scanNeighborBubbles[j].bubbleInfo.c / 10 || color / 10 == scanNeighborBubbles[j].bubbleInfo.c % 10) && !legalColors.Contains(color / 10))
						{
							legalColors.Add(color / 10);
							break;
						}
					}
					else
					{
						if(color / 10 == scanNeighborBubbles[j].bubbleInfo.c && !legalColors.Contains(color / 10))
						{
							legalColors.Add(color / 10);
							break;
						}
					}
				}

				// Ones digit example: a bubble 3 beside a plain 3, or beside a two-color 31, makes
				// 3 legal.
				color = color % 10;

				if(!allColors.Contains(color)) // 1+ 자리 컬러 없으면 넣기
					allColors.Add(color);

				//대상 버블이면서 그 버블을 내가 매치 할 수 있는 경우가 2개면 하나만 넣어줌
				if(scanNeighborBubbles[j].bubbleInfo.c > 9) //서로 반 반 컬러
				{
					if((color == scanNeighborBubbles[j].bubbleInfo.c / 10 || color == scanNeighborBubbles[j].bubbleInfo.c % 10) && !legalColors.Contains(color))
					{
						legalColors.Add(color);
						break;
					}
				}
				else
				{
					if(color == scanNeighborBubbles[j].bubbleInfo.c && !legalColors.Contains(color))
					{
						legalColors.Add(color);
						break;
					}
				}
			}
		}

		// When no scanned bubble touches a matching color, every color seen in the scan is
		// returned instead; either list may be empty.
		if(legalColors.Count == 0)
		{
			legalColors = allColors;
		}

		return legalColors;
	}

	/// <summary>
	/// Returns true as soon as any main-grid bubble has the given type, scanning in row order with
	/// the usual empty-row stop; covers and creators are not checked.
	/// </summary>
	public bool IsRemainBubble(int typeIndex)
	{
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				if(grid[i,j].bubbleInfo.t == typeIndex) return true;
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return false;
	}

	/// <summary>
	/// Enables the collider only on bubbles with at least one empty neighbor cell and disables it
	/// on fully surrounded ones, so only bubbles on the open edge keep active colliders.
	/// </summary>
	public void SetCollider()
	{
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				List<Point> points = Coordinate.GetNeighborPoints(new Point(i, j));
				bool result = false;
				for(int k = 0 ; k < points.Count; k++)
				{
					if(grid[points[k].x, points[k].y] == null)
					{
						result = true;
						break;
					}
				}

				if(result == true) grid[i,j].collider.enabled = true;
				else grid[i,j].collider.enabled = false;
			}
			if(j >= lastCols && nullCount == width) break;
		}
	}

	/// <summary>
	/// Handles the ghost that Set saved. If its recorded cell is empty again, the ghost is written
	/// back there; otherwise its object goes to BMPool. In both cases the saved reference is
	/// cleared, and nothing happens when none was saved.
	/// </summary>
	public void SetRemainGhost()
	{
		if(remainGhostBubble != null)
		{
			if(grid[remainGhostBubble.bubbleInfo.x, remainGhostBubble.bubbleInfo.y] == null)
			{
				grid[remainGhostBubble.bubbleInfo.x, remainGhostBubble.bubbleInfo.y] = remainGhostBubble;
				remainGhostBubble = null;
			}
			else
			{
				BMPool.Abandon(remainGhostBubble.gameObject);
				remainGhostBubble = null;
			}
		}
	}

	/// <summary>
	/// Marks every bubble from GetRemainBubbles(false) as Drop and returns them; the grid cells are
	/// not cleared.
	/// </summary>
	public List<BubbleHandler> GetAllDropBubbles()
	{
		List<BubbleHandler> result = GetRemainBubbles(false);
		for(int i = 0 ; i < result.Count; i++)
		{
			result[i].state = BubbleState.Drop;
		}
		return result;
	}

	/// <summary>
	/// Returns the largest row index that holds any main-grid bubble. An empty grid and a grid with
	/// bubbles only in row 0 both give 0. Example: bubbles in rows 0 to 12 with lastCols 13 give
	/// 12, and the empty row 13 ends the scan.
	/// </summary>
	public int GetHighY()
	{	//그리드의 가장 높이 있는 유효 버블의 Point.y 반환
		int num = 0;
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
				}
				else
				{
					if(j >= num) num = j;
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}

		return num;
	}

	/// <summary>
	/// Collects every main-grid bubble in rows deadline through highY, both included, with no
	/// empty-row stop; both rows must lie within the grid height.
	/// </summary>
	public List<BubbleHandler> GetBubbleOverDeadline(int deadline, int highY)
	{	//deadline ~ 가상 라인 까지	
		List<BubbleHandler> result = new List<BubbleHandler>();

		for(int j = deadline; j <= highY; j++)
		{
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] != null)	
				{
					result.Add(grid[i,j]);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Collects bubbles from each row listed in deadline, in list order; a row listed twice
	/// contributes its bubbles twice.
	/// </summary>
	public List<BubbleHandler> GetBubbleOverDeadline(List<int> deadline, int highY)
	{	//deadline 리스트에 있는 값에 해당하는 줄에 버블 있으면 리스트에 추가

		List<BubbleHandler> result = new List<BubbleHandler>();

		for(int j = 0 ; j < deadline.Count; j++)
		{
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,deadline[j]] != null)	
				{
					result.Add(grid[i,deadline[j]]);
				}
			}
		}

		return result;	
	}

	public List<BubbleHandler> GetBubbleByLine(int line)
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int i = 0 ; i < width; i++)
		{
			if(grid[i,line] != null)	
			{
				result.Add(grid[i,line]);
			}
		}
		return result;	
	}

	/// <summary>
	/// Finds bubbles no longer connected to an anchor. Anchors are Stay or Fly bubbles in row 0
	/// outside spinner mode, bubbles under a type 16 cover, and bubbles of type 9 or 1300; these
	/// are marked Link. Every other bubble not in Match is marked Unlink. Scans stop at the first
	/// empty row at or past closeY, the larger of lastCols and parkingY.
	/// </summary>
	public List<BubbleHandler> GetUnLinkBubble(int parkingY)
	{
		bool isSpinner = Coordinate.PC.isSpinner;
		List<BubbleHandler> result = new List<BubbleHandler>();
		int closeY = lastCols > parkingY ? lastCols : parkingY;
		for(int j = 0 ; j <= height; j++)
		{
			int nullCount = 0;

			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				// In spinner mode row 0 is not an anchor, so connection is traced only from the
				// type-based anchors.
				if(j == 0 && !isSpinner)
				{
					if(grid[i,0].state == BubbleState.Stay || grid[i,0].state == BubbleState.Fly)
					{
						result.Add(grid[i,0]);
						grid[i,0].state = BubbleState.Link;
						continue;
					}
				}

				if(gridCover[i,j] != null && gridCover[i,j].bubbleInfo.t == 16)
				{
					result.Add(grid[i,j]);
					grid[i,j].state = BubbleState.Link;
				}
				else if(grid[i,j].bubbleInfo.t == 9) 
				{
					result.Add(grid[i,j]);
					grid[i,j].state = BubbleState.Link;
				}
				else if(grid[i,j].bubbleInfo.t == 1300) 
				{
					result.Add(grid[i,j]);
					grid[i,j].state = BubbleState.Link;
				}
				else if (grid[i,j].state != BubbleState.Match)
				{
					grid[i,j].state = BubbleState.Unlink;
				}
			}
			if(j >= closeY && nullCount == width) break;
		}

		// result grows while it is walked, so this loop is a breadth-first flood: each Unlink
		// neighbor of a linked bubble becomes Link and is queued. Match bubbles are neither linked
		// nor walked through, so a bubble reached only through one stays Unlink. Example: a chain
		// from row 0 to A to B links A, then B.
		for(int i = 0 ; i < result.Count; i++)
		{
			List<Point> neighbors = Coordinate.GetNeighborPoints(new Point(result[i].bubbleInfo.x, result[i].bubbleInfo.y));
			for(int k = 0 ; k < neighbors.Count; k++)
			{
				BubbleHandler handler = Get(neighbors[k]);
				if(handler != null && handler.state == BubbleState.Unlink)
				{
					handler.state = BubbleState.Link;
					result.Add(handler);
				}
			}
		}

		// Whatever is still Unlink after the flood is disconnected and becomes the return value.
		List<BubbleHandler> destroyResult = new List<BubbleHandler>();
		for(int j = 0 ; j <= height; j++)
		{
			int nullCount = 0;

			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				if(grid[i,j].state == BubbleState.Unlink)						//최종적으로 언링크 완료된 버블 리턴 리스트에 보관
				{
					destroyResult.Add(grid[i,j]);
				}
			}
			if(j >= closeY && nullCount == width) break;	//closeY 아래에 언링크 버블이 없다면 루프 종료
		}

		// Link and Unlink are only working marks, and both are reset to Stay. Any bubble that came
		// in with another non-Match state, Fly included, leaves in Stay; Match bubbles that were
		// not anchors keep Match.
		for(int j = 0 ; j <= height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				if(grid[i,j].state == BubbleState.Link || grid[i,j].state == BubbleState.Unlink)
				{
					grid[i,j].state = BubbleState.Stay;
				}
			}
			if(j >= closeY && nullCount == width) break;
		}

		return destroyResult;
	}

	/// <summary>
	/// Returns each tracked cloud that has no Stay or Fly neighbor. isUnlink becomes true once such
	/// a neighbor is found, which keeps that cloud out of the result; a cloud with no neighbors at
	/// all is returned.
	/// </summary>
	public List<BubbleHandler> GetUnLinkCloud()
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int i = 0, count = cloudBubbles.Count; i < count; i++)
		{//리스트에 있는 구름 각각에 대해
			if(cloudBubbles[i] != null)
			{
				List<BubbleHandler> neighbors = GetNeighborBubbles(cloudBubbles[i]);//구름 이웃에 있는 버블들을 순회하다가

				bool isUnlink = false;
				for(int j = 0 ; j < neighbors.Count; j++)
				{
					if(neighbors[j].state == BubbleState.Stay || neighbors[j].state == BubbleState.Fly)
					{//이웃이 언링크가 아닌게 하나라도 있을 때 구름의 언링크 체크를 종료
						isUnlink = true;
						break;
					}
				}
				if(isUnlink == false) result.Add(cloudBubbles[i]);//구름의 언링크 체크 종료까지 isUnlink == false 이면 그 구름을 언링크 리스트에 추가
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a bubble from level data and places it by z: -2 in the creator layer, -1 in the cover
	/// layer, anything else in the main grid. In spinner mode x and y are shifted by 4. The values
	/// are adjusted on a new Bubble, so the input bubble is not changed.
	/// </summary>
	public void Create(Bubble bubble, int[] color, bool isEvent, float z)
	{
		Bubble b = new Bubble();
		b.x = Coordinate.PC.isSpinner ? bubble.x + 4 : bubble.x;
		b.y = Coordinate.PC.isSpinner ? bubble.y + 4 : bubble.y;
		b.c = bubble.c;

		if(b.y + 1 > lastCols) lastCols = b.y + 1;

		// isEvent sets type 50 before the checks below, so an event bubble skips the type 11 and
		// type 4 branches; a color value of 99 still draws a random color.
		if(isEvent) b.t = 50;
		else b.t = bubble.t;

		// Type 11 becomes a two-color bubble of type 0. Two entries are drawn from color, the
		// first removed before the second draw, and the larger becomes the tens digit. Example:
		// from {1, 3, 4}, drawing 3 then 1 gives c = 31. color needs at least two entries, and a
		// repeated value lets both draws be equal.
		if(b.t == 11)
		{
			List<int> temp = new List<int>(color);

			int rand = temp[Random.Range(0, temp.Count)];

			temp.Remove(rand);

			int rand2 = temp[Random.Range(0, temp.Count)];

			if(rand > rand2) 
				b.c = rand*10+rand2;
			else
				b.c = rand2*10+rand;

			b.t = 0;
		}
		else if(b.t == 4 || b.c == 99)
		{
			// Type 4, or a color value of 99, draws one color from color at random.
			b.c = color[Random.Range(0, color.Length)];
		}

		BubbleHandler newBubble = BMPool.GetItem<BubbleHandler>("Bubble", base.transform);
		Vector3 position = Coordinate.PuzzleToWorld(b.x, b.y);
		position.z = z;
		newBubble.transform.localPosition = position;
		// Type lists are filled here by type. Destroy and DestroyCover remove from the same lists,
		// so both sets of type numbers must stay in step.
		if(b.t == 9)
		{
			cloudBubbles.Add(newBubble);
		}
		else if(b.t == 16)
		{
			cloudBubbles.Add(newBubble);
		}
		else if(b.t == 20 || b.t == 21)
		{
			ghostBubbles.Add(newBubble);
		}
		else if(b.t == 30 || b.t == 31)
		{
			spikeBubbles.Add(newBubble);
		}
		else if(b.t == 17 || b.t == 18)
		{
			frogBubbles.Add(newBubble);
		}
		newBubble.gameObject.name = "bubble[" + b.x + "," + b.y + "]";
		newBubble.objname = "bubble";
		newBubble.SetData(b, BubbleState.Stay);
		newBubble.transform.localScale = (Vector3.one * Coordinate.sizeX);
		if(z == -2f)
		{
			gridCreator[b.x,b.y] = newBubble;
			newBubble.collider.enabled = false;
		}
		else if(z == -1f)
		{
			gridCover[b.x,b.y] = newBubble;
			newBubble.collider.enabled = false;
		}
		else
		{
			grid[b.x,b.y] = newBubble;
		}
	}

	/// <summary>
	/// Returns null both for coordinates that fail IsValidPoint and for empty cells, so callers can
	/// pass raw neighbor points.
	/// </summary>
	public BubbleHandler Get(int x, int y)
	{	//x, y 좌표에 해당하는 위치에 버블(게임오브젝트)이 있을 경우 반환
		if(!IsValidPoint(x, y)) return null;

		return grid[x,y];
	}

	public BubbleHandler Get(Point point)
	{	//x, y 좌표에 해당하는 위치에 버블(게임오브젝트)이 있을 경우 반환
		if(!IsValidPoint(point.x, point.y)) return null;

		return grid[point.x,point.y];
	}

	public BubbleHandler GetCover(int x, int y)
	{	//x, y 좌표에 해당하는 위치에 버블(게임오브젝트)이 있을 경우 반환
		if(!IsValidPoint(x, y)) return null;

		return gridCover[x,y];
	}

	public BubbleHandler GetCover(Point point)
	{	//x, y 좌표에 해당하는 위치에 버블(게임오브젝트)이 있을 경우 반환
		if(!IsValidPoint(point.x, point.y)) return null;

		return gridCover[point.x,point.y];
	}

	public BubbleHandler GetCreator(int x, int y)
	{	//x, y 좌표에 해당하는 위치에 버블(게임오브젝트)이 있을 경우 반환
		if(!IsValidPoint(x, y)) return null;

		return gridCreator[x,y];
	}

	public BubbleHandler GetCreator(Point point)
	{	//x, y 좌표에 해당하는 위치에 버블(게임오브젝트)이 있을 경우 반환
		if(!IsValidPoint(point.x, point.y)) return null;

		return gridCreator[point.x,point.y];
	}

	/// <summary>
	/// Row width depends on the mode: spinner mode uses the array width and other modes use
	/// Coordinate.width. Odd rows are one cell narrower. Example in spinner mode: x 18 is valid on
	/// row 4 but not on row 5, whose last column is 17.
	/// </summary>
	public bool IsValidPoint(int x, int y)
	{
		int w = width;
		if(Coordinate.PC.isSpinner == false) w = Coordinate.width; // 헥사곤 모드에서는 퍼즐 배치의 y, 가로 길이가 다름

		if(y % 2 == 1) w--; // 퍼즐 배치가 한칸 좁은 줄

		if(x < 0 || y < 0 || x >= w || y >= height) return false;

		return true;
	}

	/// <summary>
	/// Returns an empty list for an invalid center; otherwise returns every occupied neighbor cell
	/// of the main grid, ignoring covers and creators.
	/// </summary>
	public List<BubbleHandler> GetNeighborBubbles(int x, int y)
	{
		List<BubbleHandler> list = new List<BubbleHandler>();

		if(!IsValidPoint(x, y)) 
			return list;

		List<Point> points = Coordinate.GetNeighborPoints(new Point(x, y));

		for(int i = 0 ; i < points.Count; i++)
		{
			if(Get(points[i]) != null)
			{
				list.Add(Get(points[i]));
			}
		}

		return list;
	}

	/// <summary>
	/// Unlike GetNeighborBubbles, the center is not validated; each neighbor point still goes
	/// through Get, which filters out-of-range cells.
	/// </summary>
	public List<BubbleHandler> GetNeighborBubblesByState(int x, int y, BubbleState state)
	{
		List<BubbleHandler> list = new List<BubbleHandler>();

		List<Point> points = Coordinate.GetNeighborPoints(new Point(x, y));

		for(int i = 0 ; i < points.Count; i++)
		{
			BubbleHandler bubble = Get(points[i]);

			if(bubble == null) continue;

			if(bubble.state == state)
			{
				list.Add(bubble);
			}
		}

		return list;
	}

	public List<BubbleHandler> GetNeighborBubbles(BubbleHandler bubble)
	{
		return GetNeighborBubbles(bubble.bubbleInfo.x, bubble.bubbleInfo.y);
	}

	/// <summary>
	/// Places a bubble in the main grid and sets it to Stay. A row at or past height triggers one
	/// ExtendGrid call, adding 50 rows. A type 21 ghost already in the cell is kept in
	/// remainGhostBubble for SetRemainGhost; only one is kept, so a second overwrite before that
	/// call replaces the first.
	/// </summary>
	public void Set(Point point, BubbleHandler bubble)
	{
		if(point.y >= height) ExtendGrid();

		if(grid[point.x, point.y] != null && grid[point.x, point.y].bubbleInfo.t == 21) 
			remainGhostBubble = grid[point.x, point.y];

		bubble.transform.parent = this.transform;
		Vector3 position = Coordinate.PuzzleToWorld(point);
		bubble.transform.localPosition = position;
		
		bubble.bubbleInfo.x = point.x;
		bubble.bubbleInfo.y = point.y;
		bubble.gameObject.name = "bubble[" + point.x + "," + point.y + "]";
		bubble.objname = "bubble";
		bubble.state = BubbleState.Stay;
		grid[point.x, point.y] = bubble;
		if(point.y + 1 > lastCols) lastCols = point.y + 1;
	}

	/// <summary>
	/// Places a bubble in the cover layer at z -1; unlike Set, it neither extends the grid nor
	/// raises lastCols.
	/// </summary>
	public void SetCover(Point point, BubbleHandler bubble)
	{
		bubble.transform.parent = this.transform;
		Vector3 position = Coordinate.PuzzleToWorld(point);
		position.z = -1f;
		bubble.transform.localPosition = position;
		
		bubble.bubbleInfo.x = point.x;
		bubble.bubbleInfo.y = point.y;
		bubble.gameObject.name = "bubble[" + point.x + "," + point.y + "]";
		bubble.objname = "bubble";
		bubble.state = BubbleState.Stay;
		gridCover[point.x, point.y] = bubble;
	}

	/// <summary>
	/// Clears one main-grid cell and ignores invalid or empty cells. Unless isDrop is set or the
	/// type is in IsMatchableWithoutColor, the bubble is first passed to
	/// PuzzleCtrl.CountBubbleChallenge. Types 9, 30 or 31, and 20 or 21 also leave cloudBubbles,
	/// spikeBubbles and ghostBubbles respectively.
	/// </summary>
	public void Destroy(int x, int y, bool isDrop = false)
	{
		if(!IsValidPoint(x, y) || grid[x,y] == null) return;

		if(!IsMatchableWithoutColor(grid[x,y].bubbleInfo.t) && !isDrop)
		{
			PuzzleCtrl.CountBubbleChallenge(grid[x,y]);
		}

		if(grid[x,y].bubbleInfo.t == 9)
		{
			RemoveCloud(grid[x,y]);
		}
		else if(grid[x,y].bubbleInfo.t == 30 || grid[x,y].bubbleInfo.t == 31)
		{
			RemoveSpike(grid[x,y]);
		}
		else if(grid[x,y].bubbleInfo.t == 20 || grid[x,y].bubbleInfo.t == 21)
		{
			RemoveGhost(grid[x,y]);
		}
		grid[x,y] = null;
	}

	/// <summary>
	/// Returns true only for the listed type numbers; every other type gives false.
	/// </summary>
	public bool IsMatchableWithoutColor(int type)
	{//일단 단일 컬러만 고려한 코드입니다
		bool isMatchableWithoutColor = false;
		switch(type)
		{
			case 5:
			case 7:
			case 8:
			case 9:
			case 10:
			case 12:
			case 14:
			case 15:
			case 22:
			case 24:
			case 25:
			case 32:
				isMatchableWithoutColor = true;
				break;
			default: break;
		}
		return isMatchableWithoutColor;
	}

	/// <summary>
	/// Clears one cover cell. Type 16 also leaves cloudBubbles, and types 17 and 18 leave
	/// frogBubbles. Coordinates are not validated here, so they must lie inside the arrays.
	/// </summary>
	public void DestroyCover(int x, int y)
	{
		if(gridCover[x,y] == null) return;

		if(gridCover[x,y].bubbleInfo.t == 16)
		{
			RemoveCloud(gridCover[x,y]);
		}
		else if(gridCover[x,y].bubbleInfo.t == 17 || gridCover[x,y].bubbleInfo.t == 18)
		{
			RemoveFrog(gridCover[x,y]);
		}

		gridCover[x,y] = null;
	}

	public void DestroyCreator(int x, int y)
	{
		if(gridCreator[x,y] == null) return;

		gridCreator[x,y] = null;
	}

	void RemoveCloud(BubbleHandler bubble)
	{
		if(cloudBubbles.Contains(bubble))
		{
			cloudBubbles.Remove(bubble);
		}
	}

	/// <summary>
	/// Returns a new list of tracked clouds whose state is Cloud, skipping null entries.
	/// </summary>
	public List<BubbleHandler> GetCloudBubbles()
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int i = 0, count = cloudBubbles.Count; i < count; i++)
		{
			if(cloudBubbles[i] != null && cloudBubbles[i].state == BubbleState.Cloud)
			{
				result.Add(cloudBubbles[i]);
			}
		}
		return result;
	}

	/// <summary>
	/// Selects by state, not by type: Lightning, Bomb or Rocket.
	/// </summary>
	public List<BubbleHandler> GetSpecialBubbles()
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}

				if(grid[i,j].state == BubbleState.Lightning || grid[i,j].state == BubbleState.Bomb || grid[i,j].state == BubbleState.Rocket)
				{
					result.Add(grid[i,j]);
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return result;

	}

	/// <summary>
	/// Uses the same closeY stop as GetUnLinkBubble, so rows up to parkingY are scanned even past
	/// lastCols.
	/// </summary>
	public List<BubbleHandler> GetDropBubbles(int parkingY)
	{
		int closeY = lastCols > parkingY ? lastCols : parkingY;
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int j = 0 ; j <= height; j++)
		{
			int nullCount = 0;

			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}
				if(grid[i,j].state == BubbleState.Drop)
				{
					result.Add(grid[i,j]);
				}
			}
			if(j >= closeY && nullCount == width) break;
		}

		return result;
	}

	public List<BubbleHandler> GetBubbles(BubbleState state)
	{
		List<BubbleHandler> result = new List<BubbleHandler>();

		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}
				if(grid[i,j].state == state)
				{
					result.Add(grid[i,j]);
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return result;
	}

	/// <summary>
	/// isInScreen narrows the scan to rows from GetHighY() - 11 upward, as in GetRemainBubbles.
	/// </summary>
	public List<BubbleHandler> GetBubbles(int typeIndex, bool isInScreen = false)
	{	//타입 번호로 경계선 10줄 안에 있는 버블 가져오는 함수
		List<BubbleHandler> result = new List<BubbleHandler>();

		int startY = 0;
		if(isInScreen)
		{
			startY = Mathf.Max(GetHighY() - 11, 0);
		}

		for(int j = startY ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					continue;
				}
				if(grid[i,j].bubbleInfo.t == typeIndex)
				{
					result.Add(grid[i,j]);
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return result;
	}

	/// <summary>
	/// The stop test counts empty cover cells, so at or past lastCols a row with no covers ends the
	/// scan even if it holds bubbles.
	/// </summary>
	public List<BubbleHandler> GetCovers(int typeIndex)
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(gridCover[i,j] == null)
				{
					nullCount++;
					continue;
				}
				if(gridCover[i,j].bubbleInfo.t == typeIndex)
				{
					result.Add(gridCover[i,j]);
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return result;	
	}

	public List<BubbleHandler> GetCreators(int typeIndex)
	{
		List<BubbleHandler> result = new List<BubbleHandler>();
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(gridCreator[i,j] == null)
				{
					nullCount++;
					continue;
				}
				if(gridCreator[i,j].bubbleInfo.t == typeIndex)
				{
					result.Add(gridCreator[i,j]);
				}
			}
			if(j >= lastCols && nullCount == width) break;
		}
		return result;
	}

	public void RemoveSpike(BubbleHandler bubble)
	{
		if(spikeBubbles.Contains(bubble))
		{
			spikeBubbles.Remove(bubble);
		}
	}

	public void RemoveGhost(BubbleHandler bubble)
	{
		if(ghostBubbles.Contains(bubble))
		{
			ghostBubbles.Remove(bubble);
		}
	}

	public void RemoveFrog(BubbleHandler bubble)
	{
		if(frogBubbles.Contains(bubble))
		{
			frogBubbles.Remove(bubble);
		}
	}

	/// <summary>
	/// Returns the tracking list itself, not a copy, so changes the caller makes alter what this
	/// grid tracks; the ghost and frog getters do the same.
	/// </summary>
	public List<BubbleHandler> GetChangeSpikeBubbles()
	{
		return spikeBubbles;
	}

	public List<BubbleHandler> GetGhostBubbles()
	{
		return ghostBubbles;
	}

	public List<BubbleHandler> GetFrogBubbles()
	{
		return frogBubbles;
	}

	/// <summary>
	/// Tests whether the segment from startPos to endPos passes within Coordinate.sizeX *
	/// collisionRate of any Stay or Fly bubble. Only the cell under the segment's midpoint and its
	/// neighbors are checked, and type 21 bubbles are passed over. Example: with sizeX 1 the radius
	/// is 0.59, so a center 0.5 from the segment is a hit and one 0.6 away is not.
	/// </summary>
	public bool IsCollidingBubble(Vector3 startPos, Vector3 endPos)
	{
		Vector3 target = (startPos + endPos) * 0.5f;	//기존 방식
		Point point = Coordinate.WorldToPuzzle(this.transform.InverseTransformPoint(target));

		float minDistance = Coordinate.sizeX * collisionRate;

		List<Point> points = Coordinate.GetNeighborPoints(point);
		points.Add(point);

		for(int i = 0, count = points.Count; i < count; i++)
		{
			BubbleHandler bubble = Get(points[i]);
			if(bubble != null)
			{
				if(bubble.state == BubbleState.Stay || bubble.state == BubbleState.Fly)
				{
					if(bubble.bubbleInfo.t == 21) continue;
					if(Coordinate.GetDistancePointToLine(transform.position + Coordinate.PuzzleToWorld(points[i]), startPos, endPos) <= minDistance)
						return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Calls SetCopyShine on every type 2 bubble in the ten rows from colNumber - 9 (not below 0)
	/// through colNumber.
	/// </summary>
	public void SetCopyShine(int colNumber)
	{
		for(int j = Mathf.Max(colNumber - 9, 0) ; j <= colNumber; j++)
		{
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] != null && grid[i,j].bubbleInfo.t == 2)
				{
					grid[i,j].SetCopyShine();
				}
			}
		}
	}

	/// <summary>
	/// Builds a text map with one line per row and one entry per column: 0 for an empty cell, 2 for
	/// a bubble with a cover, 1 for a bubble without. A cover over an empty main cell shows as 0.
	/// </summary>
	public string GetGridInfo()
	{
		string result = "";
		for(int j = 0 ; j < height; j++)
		{
			int nullCount = 0;
			for(int i = 0 ; i < width; i++)
			{
				if(grid[i,j] == null)
				{
					nullCount++;
					result += "0,";
					continue;
				}
				else if(gridCover[i,j] != null)
				{
					result += "2,";
				}
				else
				{
					result += "1,";
				}
			}
			result += "\n";
			if(j >= lastCols && nullCount == width) break;
		}

		return result;
	}
}
