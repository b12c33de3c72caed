/*
 * Holds a moving object's target position and grid point, its direction, and which wall it hit and
 * where.
 */
using UnityEngine;

public class ParkingStateInfo
{
    public enum WALL
    {
        LEFT, RIGHT, BOTTOM, TOP
    }

    public Vector3 destPosition = Vector3.zero;
    public Point destPoint = new Point(0, 0);
    public Vector3 direction = Vector3.zero;
    public Vector3 hitWallPos = Vector3.zero;
    public WALL wall = WALL.BOTTOM;
}
