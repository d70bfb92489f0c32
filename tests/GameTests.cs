/*
 * xUnit tests that build the scenes with Scenes.Register and Engine.Load, then step Engine.Frame
 * under chosen keys and mouse state. They check positions, object counts, texts and the scripts'
 * static values. Each test points PlayerPrefs at a new temporary file and clears
 * Application.quitting, so saved scores and a quit never carry into the next test. The expected
 * numbers take each frame as 0.02 s, so 50 frames make a second.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts and the stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scenes that example/ builds, through the stand-in's frame loop.
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Application.quitting = false;
    }

    /// <summary>
    /// The frame after loading runs with no key or mouse held, since Run replaces the input.
    /// </summary>
    static void Play(string scene, bool touch = false)
    {
        Scenes.Register(touch);
        Engine.Load(scene);
        Run(1);
    }

    static void Run(int frames, bool mouse = false, params KeyCode[] keys)
    {
        Input.mouseHeld = mouse;
        // A new set per call, so keys from an earlier Run never stay held; mousePosition stays as
        // the caller set it.
        Input.held = new HashSet<KeyCode>(keys);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
    static Vector3 At(GameObject g) => g.transform.position;
    /// <summary>
    /// Counts only copies, by the (Clone) suffix Instantiate gives them, never the prefab.
    /// </summary>
    static int Count(string prefab) => Engine.objects.Count(g => g.name == prefab + "(Clone)");
    static GameObject Spawn(GameObject prefab, float x, float z) => Object.Instantiate(prefab, new Vector3(x, 0, z), default);
    /// <summary>
    /// Prefabs are not in Engine.objects, so the monster prefab is reached through the spawner
    /// holding it.
    /// </summary>
    static _04_MonsterFire Monster => Find("Spawner").GetComponent<_09_FireMonster>().Monster.GetComponent<_04_MonsterFire>();

    // Fires that many player bullets into the target, then runs the frame of the hits and the next.
    static void Shoot(GameObject target, int bullets)
    {
        for (int i = 0; i < bullets; i++)
        {
            // Placed on the target's x and z, so no travel is needed to hit.
            Spawn(Find("Player").GetComponent<_03_PlayerFire>().PlayerBullet, At(target).x, At(target).z);
        }
        Run(2);
    }

    [Fact]
    public void KeysFlyThePlaneAtPlayerSpeedWithinTheBorders()
    {
        Play("AF01");
        var plane = Find("Player");
        var move = plane.GetComponent<_01_PlayerMove>();
        // One frame of D moves x by 10 * 0.02 = 0.2.
        Run(1, false, KeyCode.D);
        Assert.Equal(new Vector3(move.PlayerSpeed * 0.02f, 0, -12.6f), At(plane));
        // 200 frames exceed the 128 needed to climb from -12.6 to 13 at 0.2 a frame, so both axes
        // end clamped.
        Run(200, false, KeyCode.W, KeyCode.A);
        Assert.Equal(new Vector3(-move.BorderX, 0, move.BorderZ), At(plane));
        Run(200, false, KeyCode.S, KeyCode.D);
        Assert.Equal(new Vector3(move.BorderX, 0, -move.BorderZ), At(plane));
    }

    [Fact]
    public void HoldingTheMouseOnTheTouchMapFliesThePlaneThereAndNoFurther()
    {
        Play("AF01", true);
        var plane = Find("Player");
        var step = plane.GetComponent<_12_PlayerMove>().PlayerSpeed * 0.02f;
        // Over the plane itself: no target is set, and it keeps on towards the origin.
        Input.mousePosition = new Vector3(400, (At(plane).z + 15) * 20, 0);
        // With 600, 450 landing at (10, 7.5), a pixel (px, py) maps to x = (px - 400) / 20 and z =
        // py / 20 - 15. The plane takes two steps, one in Play's frame and one here.
        Run(1, true);
        Assert.Equal(new Vector3(0, 0, -12.6f + 2 * step), At(plane));
        Input.mousePosition = new Vector3(600, 450, 0);
        // About 111 frames cover the 22 units to (10, 7.5); the rest show it stops there.
        Run(200, true);
        Assert.Equal(new Vector3(10, 0, 7.5f), At(plane));
    }

    [Fact]
    public void AClickFiresByPowerLevelAndHoldingFiresNoMore()
    {
        Play("AF01");
        // The bullet fired on the first held frame has moved 10 frames at 20 * 0.02, giving z =
        // -12.6 + 3.45 + 4 = -5.15.
        Run(11, true);
        Assert.Equal(1, Count("PlayerBullet"));
        Assert.Equal(1, Count("Sound"));
        var bullet = Find("PlayerBullet(Clone)");
        var shot = bullet.GetComponent<_02_Bullet>();
        Assert.Equal(-12.6f + 3.45f + shot.BulletSpeed * 0.2f, At(bullet).z, 4);
        // 35 more frames make 46 since firing, under the 50 of DestroyTime 1; ten more pass it.
        Run((int)(shot.DestroyTime * 50) - 15);
        Assert.Contains(bullet, Engine.objects);
        Run(10);
        Assert.DoesNotContain(bullet, Engine.objects);

        _03_PlayerFire.FireLv = 1;
        Run(1, true);
        Assert.Equal(3, Count("PlayerBullet"));
        // A frame with the mouse up, so the next held frame counts as a new click.
        Run(1);
        _03_PlayerFire.FireLv = 2;
        Run(1, true);
        // Level 2 adds five to the three still flying, and only two of all eight are turned, to 30
        // and 330 degrees.
        Assert.Equal(8, Count("PlayerBullet"));
        var outer = Engine.objects.Where(g => g.name == "PlayerBullet(Clone)" && g.transform.rotation.eulerAngles.y != 0).ToList();
        Assert.Equal(new[] { 30f, 330f }, outer.Select(g => g.transform.rotation.eulerAngles.y));
        Run(1);
        _03_PlayerFire.FireLv = 3;
        Run(1, true);
        Assert.Equal(8, Count("PlayerBullet"));
        Assert.Equal(0, _03_PlayerFire.FireLv);

        Play("AF01", true);
        // Touch mode fires every Interval of 0.2 s while held: three shots in 25 frames.
        Run(25, true);
        Assert.Equal(3, Count("PlayerBullet"));
    }

    [Fact]
    public void ThePowerBarShowsTheTimeLeftAndTheLevelDropsWhenItRunsOut()
    {
        Play("AF01");
        _03_PlayerFire.FireLv = 2;
        _03_PlayerFire.PowerTime = 2;
        Run(1);
        Assert.Equal(0.5f, Find("PowerBar").GetComponent<Image>().fillAmount);
        // 105 frames are 2.1 s, past the 2 s left, so the level drops and PowerTime refills to
        // about 4.
        Run(105);
        Assert.Equal(1, _03_PlayerFire.FireLv);
        Assert.InRange(_03_PlayerFire.PowerTime, 3.9f, 4f);
        Run(205);
        Assert.Equal(0, _03_PlayerFire.FireLv);
    }

    [Fact]
    public void AnEnemyComesDownFiresDiesAfterFiveHitsScoresOnceAndDropsAsItsRollSays()
    {
        Play("AF01");
        var monster = Spawn(Monster.gameObject, 10, 10);
        var fire = monster.GetComponent<_04_MonsterFire>();
        // One frame moves the monster down 3 * 0.02 = 0.06, and it fires at once.
        Run(1);
        Assert.Equal(10 - fire.MonsterSpeed * 0.02f, At(monster).z, 4);
        Assert.Equal(1, Count("MonsterBullet"));
        // One bullet after 99 frames and two after 103 put the next shot about 2 s after the
        // first; DestroyTime 4 keeps the first alive.
        Run(98);
        Assert.Equal(1, Count("MonsterBullet"));
        Run(4);
        Assert.Equal(2, Count("MonsterBullet"));

        // Four hits leave 0.2 of the bar, and each bullet that hits is removed.
        Shoot(monster, 4);
        Assert.Equal(0.2f, monster.GetComponent<Image>().fillAmount, 4);
        Assert.Equal(0, Count("PlayerBullet"));
        Random.InitState(1); // rolls 24: a Bun
        Shoot(monster, 1);
        Assert.DoesNotContain(monster, Engine.objects);
        Assert.Equal(1, Count("Sound"));
        Assert.Equal(fire.GetScore, _07_GameCtrl.Score);
        Assert.Equal(1, Count("Bun"));
        Random.InitState(13); // rolls 51: a Love
        Shoot(Spawn(Monster.gameObject, -10, 10), 5);
        Random.InitState(0); // rolls 72: nothing
        Shoot(Spawn(Monster.gameObject, -10, 0), 5);
        Assert.Equal(0, Count("Monster"));
        Assert.Equal(1, Count("Bun"));
        Assert.Equal(1, Count("Love"));
        Assert.Equal(3 * fire.GetScore, _07_GameCtrl.Score);
    }

    [Fact]
    public void TheSpawnerSendsItsFirstEnemyAfterFiveToSevenSecondsAndMoreAfterThat()
    {
        Play("AF01");
        // A holds the plane out of the enemies' way.
        Run(245, false, KeyCode.A);
        // 245 frames are 4.9 s, before the earliest 5 s; 355 are 7.1 s, past the latest 7 s.
        Assert.Equal(0, Count("Monster"));
        Run(110, false, KeyCode.A);
        Assert.Equal(1, Count("Monster"));
        Run(345, false, KeyCode.A);
        Assert.True(Count("Monster") > 1);
    }

    [Fact]
    public void EnemiesAndTheirBulletsCostALifeBunsPowerUpAndLovesHeal()
    {
        Play("AF01");
        var lives = Find("Lives").GetComponent<Image>();
        void Meet(GameObject prefab, int times, int frames)
        {
            for (int i = 0; i < times; i++)
            {
                Spawn(prefab, 0, -12.6f);
            }
            Run(frames);
        }
        // Three Buns from level 0 end at level 2 with 4 s of power.
        Meet(Monster.Bun, 3, 1);
        Assert.Equal(2, _03_PlayerFire.FireLv);
        Assert.Equal(4f, _03_PlayerFire.PowerTime);
        // The enemy fires as it arrives, so its bullet costs a life too.
        Meet(Monster.gameObject, 1, 2);
        // Monster and bullet take two lives, three to one; the sprite shown is Life plus the lives
        // left.
        Assert.Equal(1, _07_GameCtrl.PlaneLife);
        Assert.Equal("Life1", lives.sprite.name);
        Meet(Monster.Love, 3, 1);
        // Three Loves from one life end at three, not four, so lives stop at three.
        Assert.Equal(3, _07_GameCtrl.PlaneLife);
        Meet(Monster.MonsterBullet, 1, 2);
        Assert.Equal(2, _07_GameCtrl.PlaneLife);
        Assert.Equal("Life2", lives.sprite.name);
        Assert.Equal(0, Count("Monster") + Count("MonsterBullet") + Count("Bun") + Count("Love"));
    }

    [Fact]
    public void TheScoreShowsAndAtNoLivesTakesItsPlaceAmongTheBestThree()
    {
        void End(params int[] scores)
        {
            foreach (var score in scores)
            {
                Play("AF01");
                _07_GameCtrl.Score = score;
                Run(1);
                Assert.Equal("" + score, Find("Score").GetComponent<Text>().text);
                _07_GameCtrl.PlaneLife = 0;
                Run(1);
                Assert.Equal("AFEnd", Engine.scene);
            }
        }
        End(10, 20, 30);
        // The best three sit in ST, ND and RD, highest first.
        Assert.Equal(new[] { 30, 20, 10 }, new[] { "ST", "ND", "RD" }.Select(PlayerPrefs.GetInt));
        End(25, 22);
        // 25 and 22 push out 20 and 10.
        Assert.Equal(new[] { 30, 25, 22 }, new[] { "ST", "ND", "RD" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void TheBoardShowsTheBestThreeAErasesThemAndItsButtonsStartOrQuit()
    {
        PlayerPrefs.SetInt("ST", 30);
        PlayerPrefs.SetInt("ND", 20);
        Play("Menu");
        string Board() => string.Join(" ", new[] { "STNumber", "NDNumber", "RDNumber" }.Select(n => Find(n).GetComponent<Text>().text));
        // RD was never set and reads as 0.
        Assert.Equal("1. 30 2. 20 3. 0", Board());
        // A frame with A held erases the scores; the board shows zeros after the following frame.
        Run(1, false, KeyCode.A);
        Run(1);
        Assert.Equal("1. 0 2. 0 3. 0", Board());
        Find("Start").GetComponent<_05_ButtonScript>()._StarButton();
        Run(1);
        Assert.Equal("AF01", Engine.scene);

        Play("AFEnd");
        Find("Again").GetComponent<_05_ButtonScript>()._AgainButton();
        Run(1);
        Assert.Equal("AF01", Engine.scene);
        Play("AFEnd");
        // Exit sets Application.quitting at once, with no frame run.
        Find("Exit").GetComponent<_05_ButtonScript>()._ExitButton();
        Assert.True(Application.quitting);
    }

    [Fact]
    public void PickupsSpinAndDriftSoundsExpireAndZonesRemoveWhatEntersThem()
    {
        Play("AF01");
        var bun = Spawn(Monster.Bun, 10, 0);
        var sound = Spawn(Monster.Sounds, 10, 0);
        var love = Spawn(Monster.Love, 0, 17.5f);
        Run(1);
        // A Bun drifts down 0.1 a frame, 5 units a second.
        Assert.Equal(-0.1f, At(bun).z, 2);
        // The Love starts inside the top zone and is gone after one frame.
        Assert.DoesNotContain(love, Engine.objects);
        Run(49);
        // 50 frames turn it 180 degrees, half a turn a second.
        Assert.Equal(180f, bun.transform.rotation.eulerAngles.y, 1);
        Run(20);
        // The Sound copy lasts between 70 and 80 frames, 1.4 to 1.6 s.
        Assert.Contains(sound, Engine.objects);
        Run(10);
        Assert.DoesNotContain(sound, Engine.objects);
    }
}
