/*
 * Plays enemy troopers and the spawning director through the combat scene by feeding input lines
 * to the player loop, then checks targeting, turning, closing in, firing, move orders and spawn
 * counts. Each test starts with Play.Scene, which resets the loop, save folder, log and random
 * seed, and Play.Trooper drops active copies of the director's first spawn prefab at chosen world
 * points.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void EnemyAITargetsTurnsClosesInAndFires()
    {
        Play.Scene("CombatScene");
        GameObject trooper = Play.Trooper(0, -14);
        // An empty line still runs one pass of PlayerLoop.Frame, giving the AI a chance to pick
        // its focus before the check.
        Play.Lines("");
        Assert.Same(Play.Hero, trooper.GetComponent<AI>().mainObjective.hostileFocus);
        // An up vector with y near 1 shows the trooper has turned so its up axis points along +y.
        Play.Near(1, trooper.transform.up.y);
        Play.Lines("150");
        Play.Near(7.5f, Vector3.Distance(trooper.transform.position, Play.Hero.transform.position), 0.1f);
        // Fewer than 30 rounds left in the magazine shows the trooper fired at least once during
        // the run.
        Assert.True(trooper.Control().actor.primaryWeapon.magazineRounds < 30);
    }

    [Fact]
    public void EnemyAIIgnoresThePlayerPastAcquireRangeAndDropsThemPastLoseRange()
    {
        Play.Scene("CombatScene");
        AI far = Play.Trooper(0, -16).GetComponent<AI>();
        AI near = Play.Trooper(0, -14).GetComponent<AI>();
        Play.Lines("");
        // The trooper spawned two units farther out must stay without a focus while one at (0,-14)
        // takes the hero, so the acquire range lies between their distances.
        Assert.Null(far.mainObjective.hostileFocus);
        // The first move must keep the focus that the second move clears, showing the lose range
        // reaches farther than the acquire range.
        Play.Hero.transform.position = new Vector3(0, 6, 0);
        Play.Lines("");
        Assert.Same(Play.Hero, near.mainObjective.hostileFocus);
        Play.Hero.transform.position = new Vector3(0, 30, 0);
        Play.Lines("");
        Assert.Null(near.mainObjective.hostileFocus);
    }

    [Fact]
    public void NSendsEveryAIToTheMousePointBeforeAnyChase()
    {
        Play.Scene("CombatScene");
        GameObject first = Play.Trooper(20, 0);
        GameObject second = Play.Trooper(0, -20);
        // Order matters: the pointer line sets the position that the N line then sends out, and
        // the check on the second trooper shows the order reached more than one AI.
        Play.Lines("@700,300", "N", "");
        Assert.Equal(new Vector3(5, 0, -1), second.GetComponent<AI>().targetLocation);
        Play.Lines("350");
        // The troopers start 15 and about 20.6 units from (5,0,0) and must end 2 to 2.6 units from
        // it, so they moved in but stop short of the point.
        Assert.InRange(Vector3.Distance(first.transform.position, new Vector3(5, 0, 0)), 2, 2.6f);
        Assert.InRange(Vector3.Distance(second.transform.position, new Vector3(5, 0, 0)), 2, 2.6f);
    }

    [Fact]
    public void DirectorSpawnsATrooperEveryThreeSeconds()
    {
        Play.Scene("CombatScene");
        Play.Lines("140");
        // The checks after 140 and then 20 more lines bracket the first spawn, and the next 150
        // must add exactly one more.
        Assert.Equal(0, Play.Count("Trooper(Clone)"));
        Play.Lines("20");
        Assert.Equal(1, Play.Count("Trooper(Clone)"));
        Play.Lines("150");
        Assert.Equal(2, Play.Count("Trooper(Clone)"));
    }
}
