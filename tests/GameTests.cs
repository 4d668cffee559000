/*
 * Plays lvl1 through the same command lines the console takes and then checks the objects' state.
 * Before each test the constructor runs Game.Start, which queues lvl1 and runs two frames, so each
 * test begins on freshly built objects, though Time.time keeps counting across tests. Play sends
 * each line to Game.Do and fails on the first one it rejects. Get and Pos look objects up by name
 * with GameObject.Find, so they throw for an object that has been removed.
 */
using UnityEngine;
using Xunit;

// Each test plays lvl1 as the start loads it; the engine's state is static, so they stay in one class.
public class GameTests
{
    public GameTests() => Game.Start();

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Assert.True(Game.Do(line), line);
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static Vector3 Pos(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void SlingHoldsTheBirdThenLetsItGo()
    {
        var bird = Get<Rigidbody2D>("Bird");
        // Screen centre is world (0, 0), which misses the bird at (-5, -1), so this press and
        // release do nothing.
        Play("mouse 640 360", "down", "up");
        Assert.False(bird.isKinematic);
        Play("mouse 280 288", "down");
        Assert.True(bird.isKinematic);
        // (0, 100) is world (-8.889, -3.611), which is 3.889 left of and 2.611 below the sling;
        // that pull of about 4.68 is expected to be cut to 4 in the same direction.
        Play("mouse 0 100");
        Vector2 pull = bird.position - Get<Rigidbody2D>("Sling").position;
        Assert.Equal(4, pull.magnitude, 3);
        Assert.Equal(2.611f / 3.889f, pull.y / pull.x, 3);
        Play("up");
        Assert.False(bird.isKinematic);
        Play("wait 0.2");
        Assert.False(Get<SpringJoint2D>("Bird").enabled);
        Assert.False(Get<Throw>("Bird").enabled);
        var at = bird.position;
        // Turns the bird's world place back into pixels, at 72 a unit from the screen centre, to
        // press on it and drag.
        Play($"mouse {(int)(at.x * 72 + 640)} {(int)(at.y * 72 + 360)}", "down", "mouse 640 360");
        Assert.Equal(at, bird.position);
    }

    [Fact]
    public void HitsTakeHpAndAKillLeavesAnEffect()
    {
        var pig = Get<Death>("Pig1");
        Play("hit Bird Pig1 15");
        Assert.Equal(5, pig.HP);
        Play("hit Bird Pig1 10");
        Assert.Null(GameObject.Find("Pig1"));
        Assert.Equal(new Vector3(5, -3), Pos("DeathEffect(Clone)"));
        Assert.Equal(1, Death.AlivePigs);
        Assert.False(Get<SpriteRenderer>("WinBanner").enabled);
    }

    [Fact]
    public void LastKillShowsTheBannerWithItsSound()
    {
        Play("hit Bird Pig1 25", "hit Bird Pig2 30", "wait 0.1");
        Assert.True(Get<SpriteRenderer>("WinBanner").enabled);
        Assert.True(Get<AudioSource>("WinBanner").isPlaying);
        Play("key R");
        Assert.False(Get<SpriteRenderer>("WinBanner").enabled);
        Assert.Equal(2, Death.AlivePigs);
    }

    [Fact]
    public void RReloadsTheLevelItNames()
    {
        Play("hit Bird Pig1 5", "hit Bird Pig2 5", "key R");
        Assert.Equal(20, Get<Death>("Pig1").HP);
        Assert.Equal(2, Death.AlivePigs);
        // lvl2 is not registered, so LoadScene only prints an error and the same pig stays.
        Get<RESTARTBUTTON>("Restart").levelname = "lvl2";
        var pig = Get<Death>("Pig1");
        Play("key R");
        Assert.Same(pig, Get<Death>("Pig1"));
    }

    [Fact]
    public void PigsBlink()
    {
        var look = Get<SpriteRenderer>("Pig1");
        var blink = Get<Blink>("Pig1");
        Play("wait 9.9");
        Assert.Same(blink.Pig2, look.sprite);
        Play("wait 0.2");
        Assert.Same(blink.Pig1, look.sprite);
        Play("wait 1");
        Assert.Same(blink.Pig2, look.sprite);
    }

    [Fact]
    public void GoldenEggPlaysItsEffectForTheBirdOnly()
    {
        // A hit from a pig is expected to leave the egg shown; only the bird's hit counts.
        Play("hit Pig1 Egg1 5");
        Assert.True(Get<SpriteRenderer>("Egg1").enabled);
        Play("hit Bird Egg1 5", "wait 1");
        Assert.False(Get<SpriteRenderer>("Egg1").enabled);
        Assert.True(GameObject.Find("Egg1.effectRay").transform.rotation.eulerAngles.z > 0);
        Play("wait 5");
        var y = Pos("Egg1.effectEgg").y;
        Assert.True(y > 50);
        Assert.InRange(Get<SpriteRenderer>("Egg1.effect").color.a, 0.19f, 0.21f);
        Play("wait 1");
        Assert.Equal(y, Pos("Egg1.effectEgg").y);
    }

    [Fact]
    public void GoldenEggAnimationFadesOutFaster()
    {
        Play("hit Bird Egg2 5", "wait 6");
        Assert.True(Pos("Egg2.effectEgg").y > 50);
        Assert.InRange(Get<SpriteRenderer>("Egg2.effect").color.a, -0.06f, -0.04f);
    }

    [Fact]
    public void CursorFollowsTheMouse()
    {
        // (1000, 432) is world ((1000 - 640) / 72, (432 - 360) / 72) = (5, 1).
        Play("mouse 1000 432");
        Assert.False(Cursor.visible);
        Assert.Equal(5, Pos("Cursor").x, 3);
        Assert.Equal(1, Pos("Cursor").y, 3);
    }

    [Fact]
    public void TrailStaysAtTheStartUntilTheFirstCollision()
    {
        var start = Pos("Bird");
        Play("mouse 280 288", "down", "mouse 300 300");
        Assert.Equal(start, Pos("Trail"));
        var from = Pos("Bird");
        Play("hit Bird Pig1 1", "mouse 320 320");
        Assert.Equal(Pos("Bird").x - from.x, Pos("Trail").x - start.x, 3);
    }
}
