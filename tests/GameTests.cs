/*
 * Plays GameScene and TestScene through helpers such as Load, Frames, Find, At, Shown, Count and
 * Log: each test loads a scene and drives it with held keys, pointer presses, drags and clicks on
 * Engine. It then steps whole frames and checks positions, counts of root objects by clone name,
 * shown text and stored values. Quiet is the usual start: it empties GameScene of its spawner and
 * spawned enemy and keeps the enemy prefab in the static anemy field, which Enemy then clones at
 * chosen points. Close compares float sequences with a 0.01 tolerance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>GameScene and TestScene: the ship, enemies, bombs, sticks and hold buttons.</summary>
public class GameTests : Play
{
    /// <summary>
    /// Set by each Quiet call and shared by every test in the class, so Enemy only works after
    /// Quiet has run in the same test.
    /// </summary>
    static Transform anemy;

    /// <summary>GameScene with the spawner and its first enemy gone, so the test places the enemies.</summary>
    static void Quiet()
    {
        Load("GameScene");
        // The prefab is read before the spawner is destroyed, while its AnemySpawner can still be
        // reached through Find.
        anemy = Find("spawner").GetComponent<AnemySpawner>().anemys[0];
        Object.Destroy(Find("spawner"));
        // ToList copies the matching roots first, so destroying them cannot disturb the query over
        // Engine.roots.
        foreach (var enemy in Engine.roots.Where(o => o.name == "anemy(Clone)").ToList()) Object.Destroy(enemy);
        Frames(1);
    }

    static AnemyControl Enemy(float x, float y) => Object.Instantiate(anemy, new Vector3(x, y, 0), anemy.rotation).GetComponent<AnemyControl>();

    static float Life => Find("lifebar").GetComponent<Slider>().value;

    [Fact]
    public void KeysMoveThePlayerInsideTheBounds()
    {
        Quiet();
        Engine.Hold(KeyCode.RightArrow);
        Frames(10);
        Assert.Equal(1f, At("Player").x, 2);
        Engine.Hold(KeyCode.UpArrow);
        Frames(200);
        // Two hundred frames are long past either edge, so both axes must rest at the clamps 2.5
        // and 5; the reverse run below must end at the opposite clamps.
        Assert.Equal(new[] { 2.5f, 5f }, new[] { At("Player").x, At("Player").y }, new Close());
        Engine.Release(KeyCode.RightArrow);
        Engine.Release(KeyCode.UpArrow);
        Engine.Hold(KeyCode.LeftArrow);
        Engine.Hold(KeyCode.DownArrow);
        Frames(400);
        Assert.Equal(new[] { -2.5f, -5f }, new[] { At("Player").x, At("Player").y }, new Close());
    }

    [Fact]
    public void SpaceAndTheFireButtonShootFromEachGunEvery0_3Seconds()
    {
        Quiet();
        Engine.Hold(KeyCode.Space);
        Frames(1);
        // The very first held frame fires at once, one bullet from each gun, at x -0.3 and 0.3.
        Assert.Equal(new[] { -0.3f, 0.3f }, Engine.roots.Where(o => o.name == "bullet(Clone)").Select(o => o.transform.position.x).OrderBy(x => x), new Close());
        Frames(13);
        Assert.Equal(2, Count("bullet(Clone)"));
        Frames(3);
        // After 14 frames only the first pair exists and after 17 there are two pairs, so the
        // second pair came on frame 15, 16 or 17, the 0.3 second interval.
        Assert.Equal(4, Count("bullet(Clone)"));
        Engine.Release(KeyCode.Space);
        Engine.PointerDown(Find("fire"), default);
        Frames(16);
        // Sixteen frames of the held fire button add exactly one pair, and the 30 frames after
        // release add none and lose none.
        Assert.Equal(6, Count("bullet(Clone)"));
        Engine.PointerUp(Find("fire"), default);
        Frames(30);
        Assert.Equal(6, Count("bullet(Clone)"));
    }

    [Fact]
    public void TheSpawnerSendsEnemiesThatFlyDownFireAndLeaveAtTheLowerEdge()
    {
        Load("GameScene");
        // The player is removed so enemy fire and contact cannot end the game while one enemy is
        // followed to the edge.
        Object.Destroy(Find("Player"));
        var enemy = Find("anemy(Clone)");
        Assert.Equal(6.5f, enemy.transform.position.y, 1);
        bool fired = false;
        int most = 0;
        float lowest = 7;
        // Runs for at most 800 frames and stops as soon as the tracked enemy leaves Engine.roots.
        for (int i = 0; i < 800 && Engine.roots.Contains(enemy); i++)
        {
            // Records y before each step, so once the enemy is gone lowest holds its last
            // position, which must be below -6.8.
            lowest = enemy.transform.position.y;
            Frames(1);
            fired |= Count("anemyBullet(Clone)") > 0;
            most = System.Math.Max(most, Count("anemy(Clone)"));
        }
        Assert.DoesNotContain(enemy, Engine.roots);
        Assert.True(lowest < -6.8f);
        Assert.True(fired);
        Assert.True(most > 1);
    }

    [Fact]
    public void BulletsKillAnEnemyAfterItsLivesAndTheKillScoresOnce()
    {
        Quiet();
        var enemy = Enemy(0, 0);
        Engine.Hold(KeyCode.Space);
        for (int i = 0; i < 30; i++)
        {
            // Twelve frames in, before the second pair fires, the enemy must still stand and
            // nothing be scored.
            if (i == 12) Assert.Equal(("0", 1), (Shown("score"), Count("anemy(Clone)")));
            // The enemy is pinned at the origin every frame so it stays in the bullets' path
            // instead of flying down and away.
            enemy.transform.position = Vector3.zero;
            Frames(1);
        }
        // The second pair of bullets hits in one step: one kill, one point, one explosion.
        Assert.Equal(("1", 0, 1), (Shown("score"), Count("anemy(Clone)"), Count("explosion(Clone)")));
    }

    [Fact]
    public void HitsCostLifeAndDeathPaysTheScoreOnce()
    {
        Quiet();
        // Placed close above the player so it touches on the first frame; one contact leaves life
        // at 0.8.
        Enemy(0, -2.1f);
        Frames(1);
        Assert.Equal(0.8f, Life, 3);
        var shooter = Enemy(0, 0);
        shooter.Shoot(10);
        // The shooter is destroyed right after firing, so the only further loss in the next 20
        // frames is from its bullet, 0.1 of life.
        Object.Destroy(shooter.gameObject);
        Frames(20);
        Assert.Equal(0.7f, Life, 3);
        // Five enemies at once: the fourth hit kills, the fifth must not pay again.
        for (int i = 0; i < 5; i++) Enemy(0, -3);
        Frames(1);
        Assert.Null(Find("Player"));
        Assert.Equal("游戏结束，获得金币:4", Shown("msg"));
        Assert.Equal(4, MenuUI.getGold());
        // The game-over box offers only ok, with no cancel button.
        Assert.Null(Find("cancel"));
        Engine.Click(Find("ok"));
        Frames(1);
        Assert.Equal("MenuScene", Engine.sceneName);
    }

    [Fact]
    public void TheBombHitsEveryEnemyWithin4UnitsOnContactOrAfterASecond()
    {
        Quiet();
        var near = Enemy(0, 1).gameObject;
        var side = Enemy(2.5f, 1).gameObject;
        // Measured from near at (0,1), side lies 2.5 away and far about 5.1 away (2.5 across, 4.5
        // up), so only far is outside the 4-unit blast.
        var far = Enemy(-2.5f, 5.5f).gameObject;
        Engine.Click(Find("boom"));
        Frames(25);
        Assert.Equal((false, false, true, "2"), (Engine.roots.Contains(near), Engine.roots.Contains(side), Engine.roots.Contains(far), Shown("score")));
        Object.Destroy(far);
        // Nothing is touched this time: the bomb still exists after 45 frames and is gone ten
        // frames later, taking high with it for the third point.
        var high = Enemy(2.5f, 6.9f).gameObject;
        Engine.Click(Find("boom"));
        Frames(45);
        Assert.Equal(1, Count("bomb(Clone)"));
        Frames(10);
        Assert.Equal((0, false, "3"), (Count("bomb(Clone)"), Engine.roots.Contains(high), Shown("score")));
    }

    [Fact]
    public void TheAutoHidingStickAppearsAtTheTouchSteersAndHidesOnRelease()
    {
        Quiet();
        var panel = Find("joystickPanel");
        var image = Find("joystick").GetComponent<Image>();
        // The stick's image stays hidden until a touch lands on the panel, then appears centred on
        // that touch.
        Assert.False(image.enabled);
        Engine.PointerDown(panel, new Vector2(400, 300));
        Assert.True(image.enabled);
        Assert.Equal(400f, At("joystick").x);
        Engine.Drag(panel, new Vector2(500, 300));
        Frames(10);
        // A drag 100 pixels right moves the ship half as far as ten frames of the right arrow did.
        Assert.Equal(0.5f, At("Player").x, 2);
        Engine.PointerUp(panel, new Vector2(500, 300));
        Assert.False(image.enabled);
        // Release zeroes the stick's reading, so the next ten frames leave the ship where it
        // stopped.
        Assert.Equal(0f, JoystickManager.GetJointValue("1").x);
        Frames(10);
        Assert.Equal(0.5f, At("Player").x, 2);
    }

    [Fact]
    public void TheTestSceneStickMovesTheCubeTheWayItIsPushed()
    {
        Load("TestScene");
        var stick = Find("stick");
        Engine.Drag(stick, new Vector2(250, 150));
        Assert.Equal(0.5f, JoystickManager.GetJointValue("move").x);
        Frames(10);
        // A rightward push moves the cube along x only.
        Assert.Equal(new[] { 0.5f, 0f }, new[] { At("cube").x, At("cube").z }, new Close());
        // The pointer is lifted between drags so the second drag starts from a released stick.
        Engine.PointerUp(stick, new Vector2(250, 150));
        // This drag swaps the first one's coordinates, so the same push now lands on z while x
        // keeps its 0.5.
        Engine.Drag(stick, new Vector2(150, 250));
        Frames(10);
        Assert.Equal(new[] { 0.5f, 0.5f }, new[] { At("cube").x, At("cube").z }, new Close());
    }

    [Fact]
    public void TheHoldButtonReadsPressedBetweenDownAndUp()
    {
        Load("TestScene");
        Engine.PointerDown(Find("fire"), default);
        // Reads pressed as soon as the pointer goes down, without waiting for a frame.
        Assert.True(ButtonInputMgr.GetButtonDown("fire"));
        // The held button logs its press once per frame: three frames give three lines.
        Assert.Equal(3, Log(() => Frames(3)).Split("按钮被按下").Length - 1);
        Engine.PointerUp(Find("fire"), default);
        Assert.False(ButtonInputMgr.GetButtonDown("fire"));
        Assert.Equal("", Log(() => Frames(3)));
    }

    [Fact]
    public void TwoEscapesWithinASecondLeaveTheGameOneOnlyShowsTheHint()
    {
        Load("GameScene");
        Tap(KeyCode.Escape);
        // A single Escape only shows the hint, which is gone 50 frames later.
        Assert.Equal("再次按下退出", Shown("exitTip"));
        Frames(50);
        Assert.Null(Find("exitTip"));
        Tap(KeyCode.Escape);
        // Two taps ten frames apart count as a double press and leave GameScene for MenuScene on
        // the next frame.
        Frames(10);
        Tap(KeyCode.Escape);
        Frames(1);
        Assert.Equal("MenuScene", Engine.sceneName);
        Load("TestScene");
        Tap(KeyCode.Escape);
        Frames(10);
        Tap(KeyCode.Escape);
        // In TestScene the same double press requests quitting the application instead of changing
        // scene.
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void RestartReloadsTheGameAndHidesTheBox()
    {
        Quiet();
        for (int i = 0; i < 5; i++) Enemy(0, -3);
        Frames(1);
        // Five contacts kill the player and open the box.
        Assert.NotNull(Find("dialog"));
        Engine.Click(Find("restart"));
        Assert.Null(Find("dialog"));
        Frames(1);
        // The restart click removes the box at once, and one frame later the fresh GameScene has
        // its player back at y -3 and a zero score.
        Assert.Equal(("GameScene", -3f, "0"), (Engine.sceneName, At("Player").y, Shown("score")));
    }

    [Fact]
    public void UnknownNamesReadNothingAndTakenOrEmptyNamesAreRefused()
    {
        Load("TestScene");
        // An unknown stick name logs an error naming it and reads as zero.
        Assert.Contains("没有名为nope的摇杆", Log(() => Assert.Equal(0f, JoystickManager.GetJointValue("nope").x)));
        var second = new GameObject("stick2");
        second.AddComponent<Image>();
        var taken = second.AddComponent<MyJoystick>();
        taken.joystickName = "move";
        taken.isAutioHide = false;
        // A second stick claiming the taken name move is refused with a logged error when it
        // registers on the next frame; the drag after it shows the first stick still answers to
        // move.
        Assert.Contains("登记摇杆出错", Log(() => Frames(1)));
        Engine.Drag(Find("stick"), new Vector2(250, 150));
        Assert.Equal(0.5f, JoystickManager.GetJointValue("move").x);
        // An empty button name is refused at registration, and an unregistered name reads as not
        // pressed and logs an error.
        Assert.Contains("按钮名称不能为空", Log(() => ButtonInputMgr.RegistButton("", null)));
        Assert.Contains("没有对应名称的按钮", Log(() => Assert.False(ButtonInputMgr.GetButtonDown("nope"))));
    }

    class Close : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.01f;
        /// <summary>
        /// A constant hash stays consistent with the tolerance in Equals, since values that compare
        /// equal can never get different hash codes.
        /// </summary>
        public int GetHashCode(float value) => 0;
    }
}
