/*
 * Converts between cells of a hexagonal bubble board and world positions, and answers neighbour
 * and line-geometry questions for that board. Rows are sizeY apart, with row 0 at world y 0 and
 * higher rows further down. Odd rows are shifted right by half a cell. When the static PC
 * reference is set, neighbour lookups use either the normal board width or the wider spinner grid
 * width. GetNeighbor2Points builds wider rings on top of GetNeighborPoints, and the two line
 * helpers work only on 2D vectors.
 */
using System.Collections.Generic;
using UnityEngine;

public class Coordinate
{
    /// <summary>
    /// Optional board controller. GetNeighborPoints reads its isSpinner flag to choose the row
    /// width, and falls back to width when PC is null.
    /// </summary>
    public static PuzzleCtrl PC;

    public static int width = 11;
    public static int height = 16;
    public static int gridWidth = 19;
    public static float sizeX = 1f;
    public static float sizeY = 0.866f;

    public static Point spinnerPoint = new Point(9, 10);

    /// <summary>
    /// The inverse of PuzzleToWorld. The row is rounded first because its parity decides whether
    /// the half-cell shift is removed from x. For example, with width 11, world (0.5, -0.866) gives
    /// y 1, which is odd, so x = round(0 + 5.5 - 0.5) = 5.
    /// </summary>
    public static Point WorldToPuzzle(Vector3 position)
    {
        var result = default(Point);
        result.y = -(int) Mathf.Round(position.y / sizeY);
        if (result.y % 2 == 0)
            result.x = (int) Mathf.Round(position.x / sizeX + width / 2f - 0.5f);
        else
            result.x = (int) Mathf.Round((position.x - sizeX / 2f) / sizeX + width / 2f - 0.5f);
        return result;
    }

    public static Vector3 PuzzleToWorld(Point point)
    {
        return PuzzleToWorld(point.x, point.y);
    }

    /// <summary>
    /// Columns are centred on world x 0. With width 11, cell (0,0) lands at x -5 and (10,0) at x 5,
    /// and odd rows add half a cell to x.
    /// </summary>
    public static Vector3 PuzzleToWorld(int x, int y)
    {
        var result = Vector3.zero;
        result.y = 0f - y * sizeY;
        if (y % 2 == 0)
            result.x = (x - width / 2f + 0.5f) * sizeX;
        else
            result.x = (x - width / 2f + 0.5f) * sizeX + sizeX / 2f;
        result.z = 0f;
        return result;
    }

    public static List<Point> GetNeighborPoints(Point point)
    {
        return GetNeighborPoints(point.x, point.y);
    }

    /// <summary>
    /// Returns up to six adjacent cells. Even rows reach diagonally to columns x-1 and x, odd rows
    /// to x and x+1, matching the odd-row shift. Cells are clipped by column range and at row 0,
    /// but rows below are not bounded here.
    /// </summary>
    public static List<Point> GetNeighborPoints(int x, int y)
    {
        var list = new List<Point>();
        var num = width;
        if (PC != null) num = PC.isSpinner ? gridWidth : width;
        if (y % 2 == 0)
        {
            if (x - 1 >= 0) list.Add(new Point(x - 1, y));
            if (x + 1 < num) list.Add(new Point(x + 1, y));
            if (x - 1 >= 0) list.Add(new Point(x - 1, y + 1));
            if (x < num - 1) list.Add(new Point(x, y + 1));
            if (x - 1 >= 0 && y - 1 >= 0) list.Add(new Point(x - 1, y - 1));
            if (y - 1 >= 0 && x < num - 1) list.Add(new Point(x, y - 1));
        }
        else
        {
            if (x - 1 >= 0) list.Add(new Point(x - 1, y));
            if (x + 1 < num) list.Add(new Point(x + 1, y));
            list.Add(new Point(x, y + 1));
            if (x + 1 < num) list.Add(new Point(x + 1, y + 1));
            if (y - 1 >= 0) list.Add(new Point(x, y - 1));
            if (x + 1 < num && y - 1 >= 0) list.Add(new Point(x + 1, y - 1));
        }

        return list;
    }

    /// <summary>
    /// With count 1 this returns only the direct neighbours. Each extra count expands from every
    /// point gathered so far and appends unseen ones, so from the second ring on the starting point
    /// itself is included. The list size is read before each pass, so points added during a pass
    /// are expanded only on the next pass.
    /// </summary>
    public static List<Point> GetNeighbor2Points(Point point, int count = 1)
    {
        var neighborPoints = GetNeighborPoints(point);
        for (var i = 1; i < count; i++)
        {
            var count2 = neighborPoints.Count;
            for (var j = 0; j < count2; j++)
            {
                var neighborPoints2 = GetNeighborPoints(neighborPoints[j]);
                for (var k = 0; k < neighborPoints2.Count; k++)
                    if (neighborPoints.FindIndex(item => item == neighborPoints2[k]) < 0)
                        neighborPoints.Add(neighborPoints2[k]);
            }
        }

        return neighborPoints;
    }

    /// <summary>
    /// Projects the point onto the segment. A projection parameter outside 0..1 means the foot of
    /// the perpendicular lies beyond an endpoint, and 999 is returned as a far value in place of a
    /// distance.
    /// </summary>
    public static float GetDistancePointToLine(Vector2 vPoint, Vector2 vStart, Vector2 vEnd)
    {
        var magnitude = (vEnd - vStart).magnitude;
        var num = ((vPoint.x - vStart.x) * (vEnd.x - vStart.x) + (vPoint.y - vStart.y) * (vEnd.y - vStart.y)) /
                  (magnitude * magnitude);
        if (num < 0f || num > 1f) return 999f;
        var vector = new Vector2
        {
            x = vStart.x + num * (vEnd.x - vStart.x),
            y = vStart.y + num * (vEnd.y - vStart.y)
        };
        return (vector - vPoint).magnitude;
    }

    /// <summary>
    /// Intersects segments A and B. It returns Vector3.zero when they are parallel, when the
    /// crossing lies outside either segment, or when AP1 equals BP1, so a caller cannot tell these
    /// cases from a real crossing at the origin.
    /// </summary>
    public static Vector3 GetIntersectPoint(Vector2 AP1, Vector2 AP2, Vector2 BP1, Vector2 BP2)
    {
        var num = (BP2.y - BP1.y) * (AP2.x - AP1.x) - (BP2.x - BP1.x) * (AP2.y - AP1.y);
        if (num == 0f) return Vector3.zero;

        var num2 = (BP2.x - BP1.x) * (AP1.y - BP1.y) - (BP2.y - BP1.y) * (AP1.x - BP1.x);
        var num3 = (AP2.x - AP1.x) * (AP1.y - BP1.y) - (AP2.y - AP1.y) * (AP1.x - BP1.x);
        var num4 = num2 / num;
        var num5 = num3 / num;
        if (num4 < 0.0 || num4 > 1.0 || num5 < 0.0 || num5 > 1.0) return Vector3.zero;

        if (num2 == 0f && num3 == 0f) return Vector3.zero;

        return new Vector3(AP1.x + num4 * (AP2.x - AP1.x), AP1.y + num4 * (AP2.y - AP1.y), 0f);
    }
}
