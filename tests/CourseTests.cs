/*
 * Drives level 1 through the test engine and checks the course: speed bonuses, borders, buoys,
 * ramps, spinning propellers and the level tools that lay buoys and trees. Each test starts from
 * the fresh game that GameTest gives it and clicks into a level with StartRace or Do. It then
 * places or drives the player's boat directly and advances time with Do("wait ...") or
 * Engine.Step. Finally it reads positions, velocities, played sounds and the children of scene
 * objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CourseTests : GameTest
{
    /// <summary>
    /// Returns the first component of type T across all registered objects, in registration order.
    /// The != null test uses Unity's Object equality, so components of destroyed objects are
    /// skipped. First throws InvalidOperationException when none is found.
    /// </summary>
    static T Find<T>() where T : Component
    {
        return Engine.objects.Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>
    /// Copies a transform's children into a new list, so later rebuilding or removal does not
    /// change a list already taken. Only the count is frozen; positions read through it stay live.
    /// </summary>
    static List<Transform> Children(Transform parent)
    {
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToList();
    }

    /// <summary>
    /// The boat is placed at x 10, z -20 and driven forward for a second. By then it must have
    /// taken the bonus: the bonus sound played, the arrow can no longer be found (Find sees only
    /// active objects) and speed is above max_speed + 1. Three more seconds bring the arrow back.
    /// </summary>
    [Fact]
    public void A_speed_bonus_pushes_the_boat_and_comes_back_after_three_seconds()
    {
        StartRace();
        Player.transform.position = new Vector3(10, 0, -20);

        Do("press UpArrow", "wait 1", "release UpArrow", "wait 0.5");

        Assert.Equal("bonus", Player.GetComponent<AudioSource>().played.name);
        Assert.Null(GameObject.Find("arrow"));
        Assert.True(Player.GetComponent<Rigidbody>().velocity.magnitude > Player.max_speed + 1);
        Do("wait 3");
        Assert.NotNull(GameObject.Find("arrow"));
    }

    /// <summary>
    /// After two seconds of driving, the boat is moved to x 10, z 0. A tenth of a second later it
    /// must stand at x 20, z -20 with zero velocity.
    /// </summary>
    [Fact]
    public void A_boat_over_a_border_is_put_back_on_the_course()
    {
        StartRace();
        Drive(2);

        Player.transform.position = new Vector3(10, 0, 0);
        Do("wait 0.1");

        Assert.Equal(new[] { 20f, -20f }, new[] { Player.transform.position.x, Player.transform.position.z });
        Assert.Equal(0, Player.GetComponent<Rigidbody>().velocity.magnitude);
    }

    [Fact]
    public void Buoys_slow_a_boat_with_a_sound_ramps_lift_it_and_water_is_ignored()
    {
        StartRace();
        // Checks the starting spot before the boat is moved, and that no sound has played yet.
        Assert.Equal(-5, Player.transform.position.x);
        AudioSource sounds = Player.GetComponent<AudioSource>();
        Assert.Null(sounds.played);

        Rigidbody body = Player.GetComponent<Rigidbody>();
        Player.transform.position = new Vector3(20, 0, -24);
        Player.transform.rotation = Quaternion.Euler(0, 160, 0);
        Do("press UpArrow");
        float speed = 0;
        // Up to 200 frames are stepped until a sound plays. speed holds the speed from before the
        // last step, so the comparison below checks that the frame with the hit lowered it.
        for (int i = 0; i < 200 && sounds.played == null; i++)
        {
            speed = body.velocity.magnitude;
            Engine.Step();
        }
        Assert.Equal("hit", sounds.played.name);
        Assert.True(body.velocity.magnitude < speed);

        // The ramp part starts from rest at x 0, z 23, turned 20 degrees about y. After a second
        // of throttle the boat must be above y 0.3.
        body.velocity = Vector3.zero;
        Player.transform.position = new Vector3(0, 0, 23);
        Player.transform.rotation = Quaternion.Euler(0, 20, 0);
        Do("wait 1");
        Assert.True(Player.transform.position.y > 0.3f);
    }

    [Fact]
    public void Propellers_spin()
    {
        Do("click Start", "click Level1");
        Transform propeller = Children(Player.transform).First(t => t.name == "propeller");
        // Between 40 and 60 degrees in 0.1 seconds means 400 to 600 degrees a second about the
        // propeller's local z axis.
        float z = propeller.localEulerAngles.z;

        Do("wait 0.1");

        Assert.InRange(propeller.localEulerAngles.z, z + 40, z + 60);
    }

    [Fact]
    public void Level_tools_lay_buoys_on_both_edges_and_plant_trees_10_apart()
    {
        Do("click Start", "click Level1");
        List<Transform> buoys = Children(GameObject.Find("lap").transform);
        // Level 1 has buoys on both edges of the course, at z -12 and z -28.
        Assert.Contains(buoys, b => b.position.z == -12);
        Assert.Contains(buoys, b => b.position.z == -28);

        // Rebuilding must replace the lap rather than add a second one, and it must lay the same
        // number of buoys.
        Find<WayBuilder>().BuildWay();
        Assert.Single(Engine.objects, go => go.name == "lap");
        Assert.Equal(buoys.Count, GameObject.Find("lap").transform.childCount);

        ForestSquare forest = Find<ForestSquare>();
        // Trees laid when the level loads lie within x 60 to 100 and z -20 to 20.
        Assert.All(Children(forest.transform).Where(t => t.name.StartsWith("tree")),
            t => Assert.True(t.position.x >= 60 && t.position.x <= 100 && t.position.z >= -20 && t.position.z <= 20));
        // These are the corners of a 40 by 20 rectangle. With trees 10 apart the test expects 8
        // trees, the largest x between 24 and 30 and the largest z between 8 and 10.
        float[,] corners = { { 0, 0 }, { 40, 0 }, { 40, 20 }, { 0, 20 } };
        for (int i = 0; i < 4; i++)
        {
            forest.points[i].position = new Vector3(corners[i, 0], 0, corners[i, 1]);
        }
        forest.BuildForest();
        List<Transform> trees = Children(forest.transform).Where(t => t.name.StartsWith("tree")).ToList();
        Assert.Equal(8, trees.Count);
        Assert.InRange(trees.Max(t => t.position.x), 24, 30.01f);
        Assert.InRange(trees.Max(t => t.position.z), 8, 10.01f);

        // Removal deletes the trees but keeps the four corner points p1 to p4, in that order.
        forest.RemoveForest();
        Assert.Equal(new[] { "p1", "p2", "p3", "p4" }, Children(forest.transform).Select(t => t.name));
    }
}
