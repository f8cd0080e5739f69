/*
 * Treats the direct child Waypoints, in sibling order, as one ordered path. Lookups use sibling
 * indices to step forward or back, with optional wrap-around, and sum 2D segment lengths to the
 * end of the path. GetNearestWaypoint combines these to pick which waypoint a position should head
 * toward. GetOffsetPosition slides a point along the path by a signed distance and updates the
 * caller's target waypoint.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Pathway : MonoBehaviour
{
    public Waypoint GetNearestWaypoint(Vector3 position)
    {
        // Starts at MaxValue so the first waypoint examined always replaces it.
        float nearestDistance = float.MaxValue;
        Waypoint nearestWaypoint = null;
        foreach (Waypoint w in this.GetComponentsInChildren<Waypoint>())
        {
            float distance = (position - w.transform.position).magnitude;
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearestWaypoint = w;
            }
        }

        // check if enemy is back on his feet or forward
        while (true)
        {
            float distanceFeetWaypoint = this.GetPathDistance(nearestWaypoint);
            // No wrap, so the last waypoint yields null and ends the loop.
            Waypoint neighbourWaypoint = this.GetNextWaypoint(nearestWaypoint, false);

            if (neighbourWaypoint != null)
            {
                float distanceFeetNeighbour = (neighbourWaypoint.transform.position - position).magnitude + this.GetPathDistance(neighbourWaypoint);

                if (distanceFeetWaypoint > distanceFeetNeighbour)
                {
                    nearestWaypoint = neighbourWaypoint;
                    continue;
                }
            }

            break;
        }

        return nearestWaypoint;
    }

    public Waypoint GetNextWaypoint(Waypoint currentWaypoint, bool loop)
    {
        Waypoint nextWaypoint = null;
        // The sibling index serves as the path index, so waypoints must be direct children.
        int siblingIndex = currentWaypoint.transform.GetSiblingIndex();
        if (siblingIndex < transform.childCount - 1)
        {
            siblingIndex++;
        }
        else
        {
            siblingIndex = 0;
        }

        // Without loop, index 0 here can only come from wrapping past the last child, so null is
        // returned. A single child always gives null.
        if (loop || siblingIndex != 0)
        {
            nextWaypoint = transform.GetChild(siblingIndex).GetComponent<Waypoint>();
        }

        return nextWaypoint;
    }

    public Waypoint GetPreviousWaypoint(Waypoint currentWaypoint, bool loop)
    {
        Waypoint previousWaypoint = null;
        int siblingIndex = currentWaypoint.transform.GetSiblingIndex();
        if (siblingIndex > 0)
        {
            siblingIndex--;
        }
        else
        {
            siblingIndex = transform.childCount - 1;
        }

        // Mirrors GetNextWaypoint: without loop, landing on the last index means the walk wrapped
        // from the first child.
        if (loop || siblingIndex != transform.childCount - 1)
        {
            previousWaypoint = transform.GetChild(siblingIndex).GetComponent<Waypoint>();
        }

        return previousWaypoint;
    }

    public float GetPathDistance(Waypoint fromWaypoint)
    {
        Waypoint[] waypoints = this.GetComponentsInChildren<Waypoint>();
        bool counting = false;
        float distance = 0f;

        for (int i = 0; i < waypoints.Length; i++)
        {
            if (counting)
            {
                // Counting starts only after fromWaypoint is seen, so i-1 is always valid and the
                // first segment starts at fromWaypoint. Example: waypoints at x=0,5,9 from the
                // second gives 4. The cast drops z. An unmatched or last waypoint gives 0.
                distance += ((Vector2)(waypoints[i].transform.position - waypoints[i - 1].transform.position)).magnitude;
            }

            if (waypoints[i] == fromWaypoint)
            {
                counting = true;
            }
        }

        return distance;
    }

    /// <summary>
    /// nextWaypoint is the waypoint ahead of currentPosition on entry, and the one ahead of the
    /// returned position on exit.
    /// </summary>
    public Vector2 GetOffsetPosition(ref Waypoint nextWaypoint, Vector2 currentPosition, float offsetDistance)
    {
        Vector2 finalPosition = currentPosition;

        if (offsetDistance >= 0)
        {
            // going forward
            float currentDistance = offsetDistance;
            Vector2 lastPosition = currentPosition;
            Waypoint currentNextWaypoint = nextWaypoint;
            Vector2 remainingDirection = Vector2.zero;

            while (true)
            {
                remainingDirection = (Vector2)currentNextWaypoint.transform.position - lastPosition;
                float distanceNextWaypoint = remainingDirection.magnitude;

                // Offsets longer than the current leg use it up and move on. Example: from (0,0),
                // next (3,0), then (3,4), offset 5: 3 is used, then 2 along (0,4) gives (3,2) with
                // the third waypoint as the target.
                if (currentDistance > distanceNextWaypoint)
                {
                    currentDistance -= distanceNextWaypoint;
                    lastPosition = currentNextWaypoint.transform.position;

                    currentNextWaypoint = this.GetNextWaypoint(currentNextWaypoint, false);

                    if (currentNextWaypoint == null)
                    {
                        // At the path end the distance is zeroed, so the result is the last
                        // waypoint itself.
                        currentDistance = 0;
                        break;
                    }

                    nextWaypoint = currentNextWaypoint;
                }
                else
                {
                    break;
                }
            }

            finalPosition = lastPosition + (remainingDirection.normalized * currentDistance);
        }
        else
        {
            // going backward
            float currentDistance = -offsetDistance;
            Vector2 lastPosition = currentPosition;
            // If nextWaypoint is the first waypoint, there is nothing behind it and the position
            // is returned unchanged.
            Waypoint currentPreviousWaypoint = this.GetPreviousWaypoint(nextWaypoint, false);

            if (currentPreviousWaypoint == null)
            {
                return finalPosition;
            }

            Vector2 remainingDirection = Vector2.zero;

            while (true)
            {
                remainingDirection = (Vector2)currentPreviousWaypoint.transform.position - lastPosition;
                float distancePreviousWaypoint = remainingDirection.magnitude;

                if (currentDistance > distancePreviousWaypoint)
                {
                    // Passing this waypoint puts the point on the segment behind it, so this
                    // waypoint becomes the one ahead.
                    nextWaypoint = currentPreviousWaypoint;

                    currentDistance -= distancePreviousWaypoint;
                    lastPosition = currentPreviousWaypoint.transform.position;

                    currentPreviousWaypoint = this.GetPreviousWaypoint(currentPreviousWaypoint, false);
                    if (currentPreviousWaypoint == null)
                    {
                        // At the path start the result is the first waypoint itself.
                        currentDistance = 0;
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            finalPosition = lastPosition + (remainingDirection.normalized * currentDistance);
        }

        return finalPosition;
    }
}
