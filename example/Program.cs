// Plays the engine's part: builds a scene, walks an enemy along the path and delivers the trigger at its end.
using System;
using System.Globalization;
using UnityEngine;

// Needs at least the start point, the step and one waypoint; otherwise it prints the usage and
// exits with code 1.
if (args.Length < 3)
{
    Console.WriteLine("usage: dotnet run --project example -- X,Y STEP X1,Y1 X2,Y2 ...");
    return 1;
}

// The invariant culture makes "1.5" parse the same whatever the machine's locale; text that is not
// a number throws FormatException.
float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
// Expects "x,y"; text without a comma throws IndexOutOfRangeException.
Vector2 Point(string s) => new Vector2(Number(s.Split(',')[0]), Number(s.Split(',')[1]));

Pathway pathway = new GameObject("Pathway").AddComponent<Pathway>();
// Waypoints become children in argument order, so each one's sibling index is its place on the
// path.
for (int i = 2; i < args.Length; i++)
{
    Waypoint waypoint = new GameObject("Waypoint").AddComponent<Waypoint>();
    waypoint.transform.position = Point(args[i]);
    waypoint.transform.SetParent(pathway.transform);
}

GameObject capturePoint = new GameObject("CapturePoint");
capturePoint.AddComponent<CapturePoint>();
GameObject enemies = new GameObject("Enemies");
GameObject enemy = new GameObject("Enemy");
Collider2D collider = enemy.AddComponent<Collider2D>();
enemy.transform.position = Point(args[0]);
enemy.transform.SetParent(enemies.transform);
EventManager.StartListening("Captured", (obj, param) => Console.WriteLine("Captured " + obj.name));

Vector2 position = enemy.transform.position;
Waypoint next = pathway.GetNearestWaypoint(position);
while (true)
{
    Vector2 moved = pathway.GetOffsetPosition(ref next, position, Number(args[1]));
    // The walk ends on the first step that leaves the position exactly unchanged, compared field
    // by field.
    if (moved.Equals(position))
    {
        break;
    }

    enemy.transform.position = position = moved;
    // Path left is the straight distance to next, plus what GetPathDistance reports from next
    // onward.
    float left = ((Vector2)next.transform.position - position).magnitude + pathway.GetPathDistance(next);
    Console.WriteLine(FormattableString.Invariant($"({position.x:0.##}, {position.y:0.##}) heads for waypoint {next.transform.GetSiblingIndex()}, path left {left:0.##}"));
}

// The trigger is delivered only when the walk stopped exactly on the last waypoint's position.
if (position.Equals((Vector2)pathway.transform.GetChild(pathway.transform.childCount - 1).position))
{
    capturePoint.SendMessage("OnTriggerEnter2D", collider);
}

Console.WriteLine("Enemies left: " + enemies.transform.childCount);
return 0;
