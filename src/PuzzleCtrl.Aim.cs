/*
 * Turns the player's touch into a clamped shot direction and draws the dotted aim line from it. It
 * also simulates the shot to find the landing cell, highlights the cells the shot will affect, and
 * in spinner mode eases the spinner centre round by a computed angle. The aim and simulation
 * methods share shooterDirection, prevShooterDirection, directionCount, movePaths, bounceSound and
 * parkingStateInfo. SetShooterDirection runs first; DirectionMove or SpinnerDirectionMove then
 * lays out the dots, and only when the direction has changed do they recount the visible dots,
 * recompute the destination and refresh the guide area and dot sprites. The remaining methods
 * adjust the move count and game state and raise the related callbacks.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class PuzzleCtrl : MonoBehaviour
{
    /// <summary>
    /// Shows or hides the first directionCount aim dots and swaps the HUD. When isActive is true a
    /// shooter must be passed, because its bubble type picks the dot sprite. Dots at index
    /// directionCount and above are hidden in both cases, so directionCount must be set before this
    /// call.
    /// </summary>
    public void DirectionActive(bool isActive, BubbleHandler _shooter = null)
    {
        if (isActive)
        {
            if (!isSpinner)
            {
                Scene.CurrentScene().SendMessage("HideUI");
            }

            // Type 12 turns the shooter to face the aim. Subtracting 90 makes an aim straight up
            // (atan2 gives 90) map to zero rotation.
            if (_shooter.bubbleInfo.t == 12)
            {
                float rotate = Mathf.Rad2Deg * (Mathf.Atan2(shooterDirection.y, shooterDirection.x)) - 90f;
                _shooter.transform.localRotation = Quaternion.Euler(0f, 0f, rotate);
            }
        }

        else
        {
            Scene.CurrentScene().SendMessage("ShowUI");
        }

        // The sprite is reassigned on every activation because the shooter type can differ from
        // the previous shot.
        for (int i = 0; i < directionCount; i++)
        {
            if (isActive)
            {
                if (_shooter.bubbleInfo.t == 5)
                {
                    directions[i].GetComponent<tk2dSprite>().spriteName = "obj_guideline_lightning";
                }

                else if (_shooter.bubbleInfo.t == 7)
                {
                    directions[i].GetComponent<tk2dSprite>().spriteName = "obj_guideline_bomb";
                }

                else if (_shooter.bubbleInfo.t == 12)
                {
                    directions[i].GetComponent<tk2dSprite>().spriteName = "obj_guideball_rocket";
                }

                else if (_shooter.bubbleInfo.t == 8)
                {
                    // Type 8 cycles through the colour sprites, counting from the far end of the
                    // line. With directionCount 5 and four names, dots 0, 1, 2, 3 and 4 get
                    // indices 1, 0, 3, 2 and 1.
                    directions[i].GetComponent<tk2dSprite>().spriteName = normalSpriteNames[(Mathf.Abs(i + -directionCount)) % normalSpriteNames.Length];
                }

                else
                {
                    // A plain type 0 bubble uses the sprite at its colour index c, which must lie
                    // inside normalSpriteNames; every other type falls back to the generic
                    // guideline.
                    directions[i].GetComponent<tk2dSprite>().spriteName = _shooter.bubbleInfo.t == 0 ? normalSpriteNames[_shooter.bubbleInfo.c] : "obj_guideline";
                }
            }

            directions[i].gameObject.SetActive(isActive);
        }

        // Hides dots left over from a longer previous line.
        for (int i = directionCount; i < directions.Count; i++)
        {
            directions[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Converts the touch offset from startPos into a unit aim vector whose angle stays between 10
    /// and 170 degrees from the positive x axis.
    /// </summary>
    void SetShooterDirection(Vector3 touchPos, Vector3 startPos)
    {
        float rotate = Mathf.Rad2Deg * (Mathf.Atan2(touchPos.y - startPos.y, touchPos.x - startPos.x));

        // Atan2 returns degrees in (-180, 180]. Small magnitudes become +10 and large ones +170,
        // so a touch at 3 or -3 degrees aims at 10, and one at -175 aims at 170.
        if (Mathf.Abs(rotate) < 10f)
        {
            rotate = 10f;
        }
        if (Mathf.Abs(rotate) > 170f)
        {
            rotate = 170f;
        }

        // Angles that are still negative (between -170 and -10, a touch below the start point)
        // leave the previous shooterDirection in place.
        if (rotate >= 0)
        {
            shooterDirection = new Vector3(Mathf.Cos(Mathf.Deg2Rad * rotate), Mathf.Sin(Mathf.Deg2Rad * rotate), 0f);
        }
    }

    /// <summary>
    /// Walks the shot in half-row steps from the shooter, bouncing off the side walls, until it
    /// reaches the grid top, hits a bubble or passes 20 reflections. It then chooses the last
    /// reachable free cell as parkingStateInfo.destPoint and trims movePaths to end there.
    /// </summary>
    void SetDestPosition(BubbleHandler _shooter)
    {
       
        reflectCount = 0;
        movePaths.Clear();
        bounceSound.Clear();
        Vector3 currentPos = _shooter.transform.position;
        Vector3 _direction = shooterDirection;
        List<Point> checkPoint = new List<Point>();

        while (true)
        {
            // Each step is half a row long when shooterDirection is a unit vector.
            Vector3 point2 = currentPos + _direction * Coordinate.sizeY * 0.5f;
            bool isStop = false;
            // Once the current position is within half a row of the grid origin's height, no
            // further step is taken.
            if (grid.gameObject.transform.position.y - Coordinate.sizeY * 0.5f <= currentPos.y)
            {
                isStop = true;
            }
            else
            {
                Vector3 left = Coordinate.GetIntersectPoint(currentPos, point2, new Vector3(minX, -10f, 0f), new Vector3(minX, 200f, 0f));
                Vector3 right = Coordinate.GetIntersectPoint(currentPos, point2, new Vector3(maxX, -10f, 0f), new Vector3(maxX, 200f, 0f));
                // A zero result from GetIntersectPoint is treated as no crossing. Comparing with
                // currentPos skips the wall the shot is already on after a bounce.
                if (currentPos != left && left != Vector3.zero)
                {
                    if (IsCollidingBubble(currentPos, point2))
                    {
                        isStop = true;
                    }
                    point2 = left;
                    // Reflecting about the x axis normal flips only the x component, for example
                    // (0.6, 0.8) becomes (-0.6, 0.8).
                    _direction = Vector3.Reflect(_direction, new Vector3(1f, 0f, 0f).normalized);
                    reflectCount++;
                    // Records the movePaths index that the wall point is about to take, so the
                    // bounce sound can be played when the moving bubble reaches it.
                    bounceSound.Add(movePaths.Count);
                }
                else if (currentPos != right && right != Vector3.zero)
                {
                    if (IsCollidingBubble(currentPos, point2))
                    {
                        isStop = true;
                    }
                    point2 = right;
                    _direction = Vector3.Reflect(_direction, new Vector3(1f, 0f, 0f).normalized);
                    bounceSound.Add(movePaths.Count);
                    reflectCount++;
                }

                if (IsCollidingBubble(currentPos, point2))
                {
                    isStop = true;
                }
            }

            // The step that collided is not appended, so the last path point is the position just
            // before contact.
            if (isStop || reflectCount > 20)
            {
                break;
            }
            currentPos = point2;
            movePaths.Add(currentPos);
            // Converts the world point to a grid cell. Column is clamped to at least 0, at most
            // gridWidth-1 on even rows and gridWidth-2 on odd rows. checkPoint and movePaths grow
            // together, so index i refers to the same step in both.
            Point point3 = Coordinate.WorldToPuzzle(grid.transform.InverseTransformPoint(currentPos));
            if (point3.x < 0)
            {
                point3.x = 0;
            }
            if (point3.y % 2 == 0 && point3.x > Coordinate.gridWidth - 1)
            {
                point3.x = Coordinate.gridWidth - 1;
            }
            if (point3.y % 2 != 0 && point3.x > Coordinate.gridWidth - 2)
            {
                point3.x = Coordinate.gridWidth - 2;
            }
            checkPoint.Add(point3);
        }

        // Searches backwards from the contact point for the first valid cell that is empty or
        // holds a type 21 bubble. Rejected steps are removed from movePaths, so the path ends at
        // the landing cell. If no step qualifies, movePaths ends empty and destPoint keeps its
        // earlier value.
        for (int i = checkPoint.Count - 1; i >= 0; i--)
        {
            if (grid.IsValidPoint(checkPoint[i].x, checkPoint[i].y))
            {
                if (grid.Get(checkPoint[i]) == null || grid.Get(checkPoint[i]).bubbleInfo.t == 21)  // 버블이있어도 21타입(상자)는 착지 가능하도록
                {
                    parkingStateInfo.destPoint = checkPoint[i];
                    break;
                }
            }
            movePaths.RemoveAt(i);
        }

        // The world landing spot is the cell centre pushed half a row further along the final
        // travel direction.
        parkingStateInfo.destPosition = grid.transform.position + Coordinate.PuzzleToWorld(parkingStateInfo.destPoint) + _direction * Coordinate.sizeY * 0.5f;
    }

    /// <summary>
    /// Positions the aim dots two-thirds of a unit apart along shooterDirection, bouncing off the
    /// side walls, and stops at a bubble, the grid top or a rocket's range limit. The loop index i
    /// becomes the dot count used by DirectionActive.
    /// </summary>
    void DirectionMove(BubbleHandler _shooter)
    {
        Vector3 direction = Vector3.Normalize(shooterDirection);
        // Scales the unit direction so consecutive dots are two-thirds of a world unit apart.
        direction *= 0.6666667f;

        Vector3 vector = _shooter.gameObject.transform.position + Vector3.back;
        bool flag = false;

        // Number of rows between the grid and its parent, used below to shorten the rocket's line.
        float remainRow = (grid.gameObject.transform.position.y - grid.transform.parent.position.y) / Coordinate.sizeY;

        int i = 0;
        while (i < directions.Count)
        {
            Vector3 destPos = vector + direction;
            bool flag2 = false;
            // flag marks that the next dot would pass one row above the grid origin; non-rocket
            // lines stop on it below.
            if (grid.gameObject.transform.position.y + Coordinate.sizeY < destPos.y)
            {
                flag = true;
            }
            else
            {
                Vector3 left = Coordinate.GetIntersectPoint(vector, destPos, new Vector3(minX, -100f, 0f), new Vector3(minX, 200f, 0f));
                Vector3 right = Coordinate.GetIntersectPoint(vector, destPos, new Vector3(maxX, -100f, 0f), new Vector3(maxX, 200f, 0f));
                // A wall crossing puts a dot exactly on the wall and restarts from there with the
                // reflected direction. Type 12 never bounces: the line stops at the first wall.
                if (vector != left && left != Vector3.zero)
                {
                    if (IsCollidingBubble(vector, destPos) || _shooter.bubbleInfo.t == 12)
                    {
                        break;
                    }
                    vector = left;
                    direction = Vector3.Reflect(direction, new Vector3(1f, 0f, 0f).normalized);
                    flag2 = true;
                    directions[i].transform.position = left;
                    i++;
                }
                else if (vector != right && right != Vector3.zero)
                {
                    if (IsCollidingBubble(vector, destPos) || _shooter.bubbleInfo.t == 12)
                    {
                        break;
                    }
                    vector = right;
                    direction = Vector3.Reflect(direction, new Vector3(1f, 0f, 0f).normalized);
                    flag2 = true;
                    directions[i].transform.position = right;
                    i++;
                }
            }

            // Rocket lines ignore bubbles and stop either two rows above the grid's lower edge
            // (when more than 2.5 rows remain) or above the grid top.
            if (IsRocketBubble(_shooter.bubbleInfo.t))
            {
                if (remainRow > 2.5f && grid.gameObject.transform.position.y - Coordinate.sizeY * (remainRow - 2f) < destPos.y)
                {
                    break;
                }

                if (grid.gameObject.transform.position.y + Coordinate.sizeY < destPos.y)
                {
                    break;
                }
            }
            else
            {
                if (IsCollidingBubble(vector, destPos) || flag)
                {
                    break;
                }
            }

            // After a bounce the wall dot has already used index i and advanced it, so the
            // decrement cancels the increment below and the unclipped step is not drawn.
            if (flag2)
            {
                i--;
            }
            else
            {
                directions[i].transform.position = destPos;
                vector = destPos;
            }
            i++;
        }

        // Work after the loop runs only when the aim has changed, which avoids recomputing the
        // destination and guide area every frame. The order matters: the dot count, destination
        // and guide area must be set before DirectionActive reads them.
        if (shooterDirection != prevShooterDirection)
        {
            prev2ShooterDirection = prevShooterDirection;
            prevShooterDirection = shooterDirection;
            // Drops the last counted dot; a count of zero or one gives zero visible dots.
            directionCount = Mathf.Max(i - 1, 0);
            SetDestPosition(_shooter);
            ShowGuideArea(parkingStateInfo.destPoint, _shooter);
            GuideAreaActive(true);
            DirectionActive(true, _shooter);
        }
    }

    /// <summary>
    /// Spinner version of the shot simulation. The playfield is a box bounded by minX, maxX, minY
    /// and maxY, steps are one third of a row, and all four walls are tracked. The last wall
    /// touched and the touch point are stored in parkingStateInfo for Rotate.
    /// </summary>
    void SetDestPositionForSpinner(BubbleHandler _shooter)
    {
        reflectCount = 0;
        movePaths.Clear();
        bounceSound.Clear();
        Vector3 currentPos = _shooter.transform.position;
        Vector3 _direction = Vector3.Normalize(shooterDirection);
        _direction *= 0.6666667f;
        List<Point> checkPoint = new List<Point>();
        List<int> pathIndex = new List<int>();

        // With no wall touched, the wall stays BOTTOM and the hit position is the shooter's own
        // position.
        parkingStateInfo.wall = ParkingStateInfo.WALL.BOTTOM;
        parkingStateInfo.hitWallPos = currentPos;

        while (true)
        {
            Vector3 endPoint = currentPos + _direction * (Coordinate.sizeY / 2f);
            bool isStop = false;

            if (endPoint.x <= minX || endPoint.x >= maxX)
            {
                if (endPoint.x <= minX)
                {
                    // Linear interpolation gives the y where the step crosses x = minX. For
                    // example, from (1, 0) to (-1, 2) with minX 0, y is (2 / -2) * (0 - 1) + 0 =
                    // 1.
                    float y = ((endPoint.y - currentPos.y) / (endPoint.x - currentPos.x)) * (minX - currentPos.x) + currentPos.y;
                    endPoint = new Vector3(minX, y, currentPos.z);
                    parkingStateInfo.wall = ParkingStateInfo.WALL.LEFT;
                }
                else
                {
                    float y2 = ((endPoint.y - currentPos.y) / (endPoint.x - currentPos.x)) * (maxX - currentPos.x) + currentPos.y;
                    endPoint = new Vector3(maxX, y2, currentPos.z);
                    parkingStateInfo.wall = ParkingStateInfo.WALL.RIGHT;
                }

                parkingStateInfo.hitWallPos = endPoint;
                _direction = Vector3.Reflect(_direction, new Vector3(1f, 0f, 0f).normalized);
                reflectCount++;
                // Starts the next step one scaled direction length beyond the wall so the next
                // step does not cross the same wall again.
                currentPos = endPoint + _direction;
                bounceSound.Add(movePaths.Count);
                movePaths.Add(endPoint);
            }
            else if (endPoint.y <= minY || endPoint.y >= maxY)
            {
                if (endPoint.y <= minY)
                {
                    float x = ((minY - currentPos.y) * (endPoint.x - currentPos.x) / (endPoint.y - currentPos.y)) + currentPos.x;
                    endPoint = new Vector3(x, minY, currentPos.z);
                    parkingStateInfo.wall = ParkingStateInfo.WALL.BOTTOM;
                    // Reaching the bottom edge sets the count to 20; the increment below makes it
                    // 21, so the simulation returns early.
                    reflectCount = 20;
                }
                else
                {
                    float x2 = ((maxY - currentPos.y) * (endPoint.x - currentPos.x) / (endPoint.y - currentPos.y)) + currentPos.x;
                    endPoint = new Vector3(x2, maxY, currentPos.z);
                    parkingStateInfo.wall = ParkingStateInfo.WALL.TOP;
                }

                parkingStateInfo.hitWallPos = endPoint;
                _direction = Vector3.Reflect(_direction, new Vector3(0f, 1f, 0f).normalized);
                reflectCount++;
                currentPos = endPoint + _direction;
                bounceSound.Add(movePaths.Count);
                movePaths.Add(endPoint);
            }

            // After a bounce this tests the segment between the wall point and the nudged start;
            // otherwise it tests the step just taken.
            if (IsCollidingBubble(currentPos, endPoint))
            {
                isStop = true;
            }
            // Returning here leaves destPoint, destPosition and direction from the previous call,
            // and movePaths holding the unfinished path.
            if (reflectCount > 20)
            {
                return;
            }

            if (isStop)
            {
                break;
            }

            // After a bounce this overwrites the nudged position with the wall point, so the wall
            // point is added to movePaths a second time.
            currentPos = endPoint;
            movePaths.Add(currentPos);
            Point destPoint = Coordinate.WorldToPuzzle(grid.transform.InverseTransformPoint(currentPos));
            if (destPoint.x < 0)
            {
                destPoint.x = 0;
            }
            if (destPoint.y % 2 == 0 && destPoint.x > Coordinate.gridWidth - 1)
            {
                destPoint.x = Coordinate.gridWidth - 1;
            }
            if (destPoint.y % 2 != 0 && destPoint.x > Coordinate.gridWidth - 2)
            {
                destPoint.x = Coordinate.gridWidth - 2;
            }
            checkPoint.Add(destPoint);
            // Wall points make movePaths longer than checkPoint, so each cell keeps the index of
            // its own path point.
            pathIndex.Add(movePaths.Count - 1);
        }


        parkingStateInfo.direction = _direction;
        // Backward search for the landing cell, trimming by path index. For example, with
        // movePaths [a, w, w] and pathIndex [0, 2], rejecting the second cell removes from index
        // 2, and accepting the first removes from index 1, leaving [a].
        for (int i = checkPoint.Count - 1; i >= 0; i--)
        {
            if (grid.IsValidPoint(checkPoint[i].x, checkPoint[i].y))
            {
                if (grid.Get(checkPoint[i]) == null || grid.Get(checkPoint[i]).bubbleInfo.t == 21)
                {
                    parkingStateInfo.destPoint = checkPoint[i];
                    movePaths.RemoveRange(pathIndex[i] + 1, movePaths.Count - pathIndex[i] - 1);
                    break;
                }
            }
            movePaths.RemoveRange(pathIndex[i], movePaths.Count - pathIndex[i]);
        }

        // Landing spot is the cell centre plus half a row along the direction stored above.
        parkingStateInfo.destPosition = grid.transform.position + Coordinate.PuzzleToWorld(parkingStateInfo.destPoint) + _direction * Coordinate.sizeY * 0.5f;
    }

    /// <summary>
    /// Draws the spinner aim line inside the playfield box. It marks the shot unavailable when a
    /// plain bubble would need two or more bounces or would reach the bottom edge, and in that case
    /// hides the guide area.
    /// </summary>
    void SpinnerDirectionMove(BubbleHandler _shooter)
    {
        Vector3 directionVector = Vector3.Normalize(shooterDirection);
        directionVector *= 0.6666667f;

        Vector3 point = _shooter.gameObject.transform.position + Vector3.back;
        int reflectCount = 0;
        // Every type other than 0 counts as special and may bounce any number of times.
        bool isSpecial = _shooter.bubbleInfo.t != 0;
        bool isAvailable = true;

        int i = 0;
        int linesCount = directions.Count;
        while (i < linesCount)
        {
            Vector3 destPos = point + directionVector;
            if (destPos.x <= minX || destPos.x >= maxX)
            {
                if (destPos.x <= minX)
                {
                    float y = ((destPos.y - point.y) / (destPos.x - point.x)) * (minX - point.x) + point.y;
                    destPos = new Vector3(minX, y, point.z);
                }
                else
                {
                    float y2 = ((destPos.y - point.y) / (destPos.x - point.x)) * (maxX - point.x) + point.y;
                    destPos = new Vector3(maxX, y2, point.z);
                }
                directionVector = Vector3.Reflect(directionVector, new Vector3(1f, 0f, 0f).normalized);
                reflectCount++;
                // A wall hit puts a dot on the wall point. Because the shared placement below also
                // uses the clipped position, the next dot lands on the same point.
                directions[i++].transform.position = destPos;
                point = destPos + directionVector;
                // Rocket lines end at the first side wall.
                if (IsRocketBubble(_shooter.bubbleInfo.t))
                {
                    break;
                }
            }
            else if (destPos.y <= minY || destPos.y >= maxY)
            {
                if (destPos.y <= minY)
                {
                    float x = ((minY - point.y) * (destPos.x - point.x) / (destPos.y - point.y)) + point.x;
                    destPos = new Vector3(x, minY, point.z);
                    // Forces the count past 20 so a plain or special bubble aimed at the bottom
                    // edge is rejected below.
                    reflectCount = 20;
                }
                else
                {
                    float x2 = ((maxY - point.y) * (destPos.x - point.x) / (destPos.y - point.y)) + point.x;
                    destPos = new Vector3(x2, maxY, point.z);
                }
                directionVector = Vector3.Reflect(directionVector, new Vector3(0f, 1f, 0f).normalized);
                reflectCount++;
                directions[i++].transform.position = destPos;
                point = destPos + directionVector;
            }

            // Rockets ignore bubbles, and any bounce, including off the top or bottom edge, ends
            // their line.
            if (IsRocketBubble(_shooter.bubbleInfo.t))
            {
                if (reflectCount > 0)
                {
                    break;
                }
            }
            else
            {
                if (IsCollidingBubble(point, destPos))
                {
                    break;
                }
                // Example: a normal bubble that bounces left then right reaches 2 here and is
                // rejected, while a special one keeps going.
                if (!isSpecial && reflectCount >= 2)
                {
                    isAvailable = false;
                    break;
                }
                if (reflectCount > 20)
                {
                    isAvailable = false;
                    break;
                }
            }

            // The bounce branch can already have advanced i to the end, so the index is checked
            // before use.
            if (i < linesCount)
            {
                directions[i].transform.position = destPos;
            }
            point = destPos;
            i++;
        }

        // touchTime is reset only when the aim actually moves. Unlike DirectionMove, dots are
        // activated before the guide area is decided, because the guide area may be hidden.
        if (shooterDirection != prevShooterDirection)
        {
            touchTime = 0f;
            prev2ShooterDirection = prevShooterDirection;
            prevShooterDirection = shooterDirection;
            directionCount = Mathf.Max(i - 1, 0);

            SetDestPositionForSpinner(_shooter);

            DirectionActive(true, _shooter);

            // An unavailable shot still shows the dots but no landing markers.
            if (isAvailable)
            {
                ShowGuideArea(parkingStateInfo.destPoint, _shooter);
                GuideAreaActive(true);
            }
            else
            {
                GuideAreaActive(false);
            }
        }
    }

    /// <summary>
    /// Angle in degrees between two directions, from 0 to 180. The dot product equals the cosine
    /// only for unit vectors, so inputs are expected to be normalized.
    /// </summary>
    float GetAngle(Vector3 direction1, Vector3 direction2)
    {
        float result = Mathf.Acos(Vector3.Dot(direction1, direction2)) * Mathf.Rad2Deg;
        return result;
    }

    /// <summary>
    /// Computes the signed angle between the shot direction and the line from the wall hit point to
    /// the spinner centre, starts the spinner rotating by it and returns it. Relies on
    /// parkingStateInfo.wall from SetDestPositionForSpinner.
    /// </summary>
    float Rotate(Vector3 hitWallPos, Vector3 normalize)
    {
        float angle = 0;

        normalize.Normalize();
        // The parameter is reused to hold the unit vector from the hit point towards the spinner
        // centre, ignoring z.
        hitWallPos = new Vector3(spinnerCenter.transform.position.x - hitWallPos.x, spinnerCenter.transform.position.y - hitWallPos.y, 0f);
        hitWallPos.Normalize();

        angle = Mathf.Acos(Vector3.Dot(normalize, hitWallPos)) * Mathf.Rad2Deg;
        Vector3 clockWise = normalize - hitWallPos;

        // Acos gives only a magnitude, so the sign comes from the difference vector's component
        // along each wall, x on the top and bottom walls and y on the side walls, with opposite
        // conventions on opposite walls.
        switch (parkingStateInfo.wall)
        {
            case ParkingStateInfo.WALL.BOTTOM:
                if (clockWise.x < 0)
                {
                    angle = angle * -1;
                }
                break;

            case ParkingStateInfo.WALL.TOP:
                if (clockWise.x > 0)
                {
                    angle = angle * -1;
                }
                break;

            case ParkingStateInfo.WALL.LEFT:
                if (clockWise.y > 0)
                {
                    angle = angle * -1;
                }
                break;

            case ParkingStateInfo.WALL.RIGHT:
                if (clockWise.y < 0)
                {
                    angle = angle * -1;
                }
                break;
        }

        // Very small turns are doubled, for example 1.5 degrees becomes 3.
        if (Mathf.Abs(angle) <= 2)
        {
            angle *= 2f;
        }

        // Stopping the previous rotation first keeps a single coroutine writing the spinner's
        // rotation; the new one starts from the current angle.
        if (this.rotateCoroutine != null)
        {
            StopCoroutine(rotateCoroutine);
        }

        this.rotateCoroutine = CoRotate(angle);
        StartCoroutine(rotateCoroutine);
        return angle;
    }

    /// <summary>
    /// Sets the spinner angle for the current frame of a two-second eased turn and returns true
    /// once the turn is complete. speedUpTime moves the start of the easing curve, and a value of 2
    /// or more makes the result NaN or infinite.
    /// </summary>
    bool UpdateRotation(float initialAngle, float totalRotation, float initialTime, float speedUpTime)
    {
        float progress = Mathf.Clamp01((Time.time - initialTime) / 2f);
        float durationBasedSpeedUpProgress = speedUpTime / 2f;
        float durationBasedSlowDownProgress = 1f - durationBasedSpeedUpProgress;
        // Maps the clamped time fraction into the part of the turn that follows speedUpTime/2;
        // with speedUpTime 0 this leaves it unchanged.
        float durationBasedProgress = (progress - durationBasedSpeedUpProgress) / durationBasedSlowDownProgress;
        // Cubic ease-out: at one second of two, 0.5 becomes 1 - 0.5^3 = 0.875 of the turn.
        progress = 1 - Mathf.Pow(1 - durationBasedProgress, 3);
        progress = progress * durationBasedSlowDownProgress + durationBasedSpeedUpProgress;
        float newRotation = initialAngle + progress * totalRotation;

        // Snaps to the exact end angle when within 0.005 degrees and reports completion.
        if (Mathf.Abs(newRotation - (initialAngle + totalRotation)) < 0.005f)           // 제대로 각도로 뱅글뱅글 돌아감
        {
            newRotation = initialAngle + totalRotation;
            progress = 1;
        }

        // Non-finite angles are skipped so the transform keeps its last valid rotation.
        if (!Single.IsNaN(newRotation) && !Single.IsInfinity(newRotation))
        {
            spinnerCenter.transform.rotation = Quaternion.Euler(0f, 0f, newRotation);
        }
        return progress >= 1;
    }

    /// <summary>
    /// Spins the spinner centre by an angle scaled up as bubbles run out, one UpdateRotation per
    /// frame, then runs the optional callback.
    /// </summary>
    IEnumerator CoRotate(float rotation, Action callback = null)
    {
        int bubbleCount = grid.GetRemainBubbles(false).Count;
        // The factor is 54 over the remaining bubble count, kept between 1 and 11. For example, 27
        // bubbles give 2, 100 give 1, and 3 give 11. With none left, float division gives
        // infinity, which is capped at 11.
        var speedUpTime = Mathf.Max(1f, 54f / bubbleCount);

        speedUpTime = Mathf.Min(11f, speedUpTime);
        // The factor multiplies the angle, not the duration, which stays two seconds.
        rotation *= speedUpTime;
        float InitialAngle = spinnerCenter.transform.eulerAngles.z;
        var initialTime = Time.time;
        // Passing 0 as speedUpTime makes UpdateRotation use the plain cubic ease over the whole
        // turn.
        float centerTime = 0;
        while (!UpdateRotation(InitialAngle, rotation, initialTime, centerTime))
        {
            yield return null;
        }

        callback?.Invoke();
    }

    /// <summary>
    /// Outside spinner mode the grid answers directly. In spinner mode it checks only a circle of
    /// the given radius around the segment's midpoint for an idle bubble other than the current
    /// shooter.
    /// </summary>
    bool IsCollidingBubble(Vector3 startPos, Vector3 endPos, float radius = 0.1f)
    {
        if (!isSpinner)
        {
            return grid.IsCollidingBubble(startPos, endPos);
        }

        BubbleHandler collideBubble = null;
        // Only the midpoint is sampled, so a segment must be short compared with a bubble for the
        // test to follow the path.
        var hits = Physics2D.OverlapCircleAll((startPos + endPos) * 0.5f, radius);

        if (hits.Length != 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                // Candidates need "bubble" in their object name, a BubbleHandler, the BS_IDLE
                // state and a type other than 21; the first match ends the search.
                if ((shooter == null || hits[i].gameObject != shooter.gameObject) && hits[i].gameObject.name.Contains("bubble"))
                {
                    collideBubble = hits[i].gameObject.GetComponent<BubbleHandler>();
                    if (collideBubble != null && (collideBubble.state == Define.BS_IDLE) && collideBubble.bubbleInfo.t != 21            // 상자타입은 충돌 판정에서 제외
                        )
                    {
                        break;
                    }

                    collideBubble = null;
                }
            }
        }

        if (collideBubble != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the cells a special shot will affect around point, then syncs the pooled markers to
    /// that list, reusing existing ones, adding new ones and returning extras to the pool. Types
    /// with no case give an empty list, which clears all markers.
    /// </summary>
    void ShowGuideArea(Point point, BubbleHandler _shooter)
    {
        Data.Bubble _bubbleInfo = _shooter.bubbleInfo;
        List<Point> guidePoints = new List<Point>();

        if (_bubbleInfo.t == 5)
        {
            // Lightning marks the whole landing row, starting from column -1.
            for (int i = -1; i < Coordinate.gridWidth; i++)
            {
                guidePoints.Add(new Point(i, point.y));
            }
        }

        else if (_bubbleInfo.t == 7)
        {
            guidePoints = Coordinate.GetNeighbor2Points(point, 2);
        }

        else if (_bubbleInfo.t == 12)
        {
            guidePoints = GetRocketArea();
        }

        else if (_bubbleInfo.t == 8)
        {
            // Type 8 marks neighbouring type 2 bubbles and those accepted by IsAroundMatchBubble,
            // and expands colour types into their step-match groups. Cells are not de-duplicated,
            // so a cell can get more than one marker.
            List<Point> points = Coordinate.GetNeighborPoints(point);
            List<List<BubbleHandler>> colorTypeBubbles = new List<List<BubbleHandler>>();

            for (int i = 0; i < points.Count; i++)
            {
                BubbleHandler point_Bubble = grid.Get(points[i]);
                if (point_Bubble == null)
                {
                    continue;
                }

                if (point_Bubble.bubbleInfo.t == 2)
                {
                    guidePoints.Add(points[i]);
                }

                else if (IsAroundMatchBubble(point_Bubble.bubbleInfo.t))
                {
                    guidePoints.Add(points[i]);
                }
                else if (IsColorType(point_Bubble.bubbleInfo.t))
                {
                    colorTypeBubbles.AddRange(GetColorTypeStepMatchBubbles(false, point_Bubble, 0f));
                }
            }

            for (int i = 0; i < colorTypeBubbles.Count; i++)
            {
                for (int j = 0; j < colorTypeBubbles[i].Count; j++)
                {
                    guidePoints.Add(new Point(colorTypeBubbles[i][j].bubbleInfo.x, colorTypeBubbles[i][j].bubbleInfo.y));
                }
            }
        }

        // Surplus markers are removed from the front of the list, so markers that stay keep their
        // order.
        for (int i = guidePoints.Count, n = guideAreas.Count; i < n; i++)        // 생성된 장판 갯수보다 표시해야하는 장판이 적을 시 생성된 장판갯수만큼 없애준다. 
        {
            BMPool.Abandon(guideAreas[0].gameObject);
            guideAreas.RemoveAt(0);
        }

        // Marker i is reused for cell i when it exists; a new one is taken from the pool only when
        // the list is shorter.
        for (int i = 0; i < guidePoints.Count; i++)                                      // 표시해야하는 장판만큼 표시해준다. 
        {
            BubbleHandler findBubble = grid.Get(guidePoints[i]);
            Vector3 position = Coordinate.PuzzleToWorld(guidePoints[i]);
            GuideArea guideArea = null;
            if (guideAreas.Count <= i)
            {
                guideArea = BMPool.GetItem<GuideArea>("GuideArea", grid.transform);             // 생성되지 않은 장판이 있을때만 생성해준다. 
                guideAreas.Add(guideArea);
            }
            else
            {
                guideArea = guideAreas[i];
            }

            // Positions are in grid space and pulled three units towards -z; the marker style
            // depends on whether the cell is occupied.
            guideArea.transform.localPosition = position + Vector3.back * 3;

            if (findBubble != null)
            {
                guideArea.ShowGuideArea();
            }
            else
            {
                guideArea.ShowGuideAreaEmpty();
            }
            guideArea.transform.localScale = Vector3.one * Coordinate.sizeX;
        }
    }

    /// <summary>
    /// Collects the on-screen bubbles lying within 0.7 units of the rocket's aim line, which starts
    /// at currentPosition and follows shooterDirection.
    /// </summary>
    List<Point> GetRocketArea()
    {
        List<Point> guidePoints = new List<Point>();
        List<BubbleHandler> remainBubbles = grid.GetRemainBubbles(isInScreen: true);

        Vector3 startPos = currentPosition.transform.position;
        Vector3 endPos = currentPosition.transform.position + shooterDirection * 20f;

        for (int i = 0, count = remainBubbles.Count; i < count; i++)
        {
            Vector3 bubblePos = remainBubbles[i].transform.position;
            // CalcDistance measures to the infinite line through both points, so a bubble beyond
            // the 20-unit end or behind the start still counts if it is close to that line.
            if (CalcDistance(startPos, endPos, bubblePos) <= 0.7f)
            {
                guidePoints.Add(new Point(remainBubbles[i].bubbleInfo.x, remainBubbles[i].bubbleInfo.y));
            }
        }

        return guidePoints;
    }

    /// <summary>
    /// Distance from c to the line through a and b, found as triangle height from Heron's area
    /// formula. Example: a (0,0), b (4,0), c (0,3) give sides 4, 5, 3, half-perimeter 6, area 6 and
    /// height 2*6/4 = 3. a and b must differ or the division is by zero.
    /// </summary>
    public float CalcDistance(Vector3 a, Vector3 b, Vector3 c)
    {
        float dis1 = Vector3.Distance(a, b);
        float dis2 = Vector3.Distance(b, c);
        float dis3 = Vector3.Distance(c, a);
        float helen_p = (dis1 + dis2 + dis3) / 2;        // helen_p = (a+b+c) /2
        float triangle_area = Mathf.Sqrt(helen_p * (helen_p - dis1) * (helen_p - dis2) * (helen_p - dis3));   // 삼각형 넓이 공식 s = sprt(p(p-a)(p-b)(p-c))
        return 2f * triangle_area / dis1;                // s = (ah/2) 넓이 공식을 이용하여  삼각형의높의h = (s/a) *2
    }

    public BubbleHandler GetGridPointGameObject(Point point)
    {
        var bubble = grid.Get(point);

        return bubble;
    }

    /// <summary>
    /// Maps each point to a game object in order. The pair (-1, -1) stands for the current shooter,
    /// and every other point must hold a bubble in the grid.
    /// </summary>
    public List<GameObject> GetGridPointsGameObject(Point[] points)
    {
        List<GameObject> objects = new List<GameObject>();

        for (int i = 0, n = points.Length; i < n; i++)
        {
            if (points[i].x == -1 && points[i].y == -1)
            {
                objects.Add(shooter.gameObject);
            }
            else
            {
                objects.Add(grid.Get(points[i]).gameObject);
            }
        }

        return objects;
    }

    public void GameStart()
    {
        State = GAMESTATE.PLAY;
    }
    /// <summary>
    /// Sends the score to the clear listener if one is registered.
    /// </summary>
    void EndGame()
    {
        if (onPuzzleClear != null)
            onPuzzleClear(scoreInfo);
    }

    /// <summary>
    /// Adds moves and notifies both move listeners, without touching the shooter or its visibility.
    /// </summary>
    public void InitAddMove(int addMoveCount)
    {
        remainCount += addMoveCount;
        if (onRemainCount != null)
        {
            onRemainCount(remainCount);
        }

        if (onMoveLeft != null)
        {
            onMoveLeft(remainCount);
        }
    }

    /// <summary>
    /// Adds moves between shots, creating any shooter that a previous lack of moves left out, and
    /// updates shooter visibility to match the new count.
    /// </summary>
    public void AddMove(int addMoveCount)
    {
        if (shooterState != ShooterState.Stay)             // 발사한 후에 추가 불가능하지만. 해결책없어 여기서 막아줌
        {
            return;
        }

        var original = remainCount;
        remainCount += addMoveCount;
        if (onRemainCount != null)
        {
            onRemainCount(remainCount);
        }

        if (onMoveLeft != null)
        {
            onMoveLeft(remainCount);
        }

        // A count rising from 0 needs a current shooter, and one rising past 1 also needs a next
        // shooter. For example, 0 + 2 creates both, and 1 + 1 creates only the next one. Colours
        // come from the grid's remaining colours.
        if (original == 0 && remainCount > 0)
        {
            List<int> newColor = grid.GetRemainColor(calculateColorLineCount);

            CreateShooter(startGame: true, colors: newColor, true);
        }

        if (original < 2 && remainCount > 1)
        {
            List<int> newNextColor = grid.GetRemainColor(calculateColorLineCount);

            CreateNextShooter(true, newNextColor);
        }

        // With no moves left the current shooter is hidden; with one or none the next shooter is
        // hidden too.
        if(remainCount <= 0)
        {
            shooter.gameObject.SetActive(false);
        }
        else
        {
            shooter.gameObject.SetActive(true);
        }

        if (remainCount <= 1)
        {
            nextShooter.gameObject.SetActive(false);
        }
        else
        {
            nextShooter.gameObject.SetActive(true);
        }


        // Re-asserted after CreateShooter and CreateNextShooter have run.
        shooterState = ShooterState.Stay;
    }

    /// <summary>
    /// Resumes play after the game has stopped by restoring the idle pump and restarting the CoPump
    /// coroutine.
    /// </summary>
    public void ContinueGame()
    {
        enabledPump = false;
        Pump = idlePump;
        State = GAMESTATE.PLAY;

        // In Unity, stopping by name affects only coroutines started by name, so this pair leaves
        // at most one CoPump running.
        StopCoroutine("CoPump");
        StartCoroutine("CoPump");
    }
}
