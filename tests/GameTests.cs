/*
 * Each test gets a fresh three-waypoint path (0,0) (10,0) (10,10), because xUnit creates a new
 * instance for every test. The tests check Pathway's waypoint lookup, distances and offset
 * walking, and the capture and event behaviour. The capture test delivers the trigger with
 * SendMessage, as the engine would. EventManager's listeners are static and outlive each test.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    // the path (0,0) (10,0) (10,10), as Waypoint children of a Pathway
    readonly Pathway pathway = new GameObject("Pathway").AddComponent<Pathway>();
    readonly Waypoint w0, w1, w2;

    public GameTests()
    {
        w0 = AddWaypoint(0, 0);
        w1 = AddWaypoint(10, 0);
        w2 = AddWaypoint(10, 10);
    }

    Waypoint AddWaypoint(float x, float y)
    {
        Waypoint waypoint = new GameObject("Waypoint").AddComponent<Waypoint>();
        waypoint.transform.position = new Vector2(x, y);
        waypoint.transform.SetParent(pathway.transform);
        return waypoint;
    }

    [Fact]
    public void NearestWaypointIsTheOneAheadEvenWhenTheOneBehindIsNearer()
    {
        // w0 is 4 away and w1 is 6 away, yet w1 is expected because (4,0) already lies past w0 on
        // the first segment.
        Assert.Same(w1, pathway.GetNearestWaypoint(new Vector2(4, 0)));
    }

    [Fact]
    public void NextAndPreviousStopAtTheEndsUnlessLooping()
    {
        Assert.Same(w1, pathway.GetNextWaypoint(w0, false));
        Assert.Null(pathway.GetNextWaypoint(w2, false));
        Assert.Same(w0, pathway.GetNextWaypoint(w2, true));
        Assert.Same(w0, pathway.GetPreviousWaypoint(w1, false));
        Assert.Null(pathway.GetPreviousWaypoint(w0, false));
        Assert.Same(w2, pathway.GetPreviousWaypoint(w0, true));
    }

    [Fact]
    public void PathDistanceIsTheLengthFromTheWaypointToTheEnd()
    {
        // From w0 the path is 10 to w1 plus 10 to w2, which gives 20.
        Assert.Equal(20f, pathway.GetPathDistance(w0));
        Assert.Equal(10f, pathway.GetPathDistance(w1));
        Assert.Equal(0f, pathway.GetPathDistance(w2));
    }

    [Fact]
    public void OffsetPositionWalksThePathBothWays()
    {
        Waypoint next = w1;
        // Walking 9 from (4,0) uses 6 to reach (10,0), and the 3 left go up to (10,3), with w2 now
        // ahead.
        Assert.Equal(new Vector2(10, 3), pathway.GetOffsetPosition(ref next, new Vector2(4, 0), 9));
        Assert.Same(w2, next);

        next = w1;
        // A step of 100 exceeds the 16 left, so the walk stops at the last waypoint.
        Assert.Equal(new Vector2(10, 10), pathway.GetOffsetPosition(ref next, new Vector2(4, 0), 100));
        Assert.Same(w2, next);

        next = w2;
        // A negative step walks back: 3 down to w1, then 6 back to (4,0).
        Assert.Equal(new Vector2(4, 0), pathway.GetOffsetPosition(ref next, new Vector2(10, 3), -9));
        Assert.Same(w1, next);

        next = w0;
        // Before the first waypoint, walking further back leaves the position and next unchanged.
        Assert.Equal(new Vector2(-5, 0), pathway.GetOffsetPosition(ref next, new Vector2(-5, 0), -3));
        Assert.Same(w0, next);
    }

    [Fact]
    public void EnemyEnteringCapturePointIsDestroyedAndCaptured()
    {
        GameObject enemies = new GameObject("Enemies");
        GameObject enemy = new GameObject("Enemy");
        Collider2D collider = enemy.AddComponent<Collider2D>();
        enemy.transform.SetParent(enemies.transform);
        GameObject captured = null;
        // Param starts non-null, so the Null check below proves the listener overwrote it with
        // null.
        string param = "";
        EventManager.StartListening("Captured", (obj, p) => { captured = obj; param = p; });

        GameObject capturePoint = new GameObject("CapturePoint");
        capturePoint.AddComponent<CapturePoint>();
        capturePoint.SendMessage("OnTriggerEnter2D", collider);

        // The enemy must be gone from its parent's children.
        Assert.Equal(0, enemies.transform.childCount);
        Assert.Same(enemy, captured);
        Assert.Null(param);
    }

    [Fact]
    public void EventReachesOnlyTheListenersOfItsName()
    {
        bool called = false;
        EventManager.StartListening("Spawned", (obj, p) => called = true);
        // No one listens to "Lost"; triggering it must not throw or reach the "Spawned" listener.
        EventManager.TriggerEvent("Lost", null, null);
        Assert.False(called);
    }
}
