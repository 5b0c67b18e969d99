using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Unity.Entities;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene in a new World and drives it through the input and the
/// buttons as a player would.
/// </summary>
public class GameTests
{
    // Seeds for Random.InitState: with Quiet every enemy starts after 12 s or more, with Busy one
    // enemy starts after 3 s.
    const int Quiet = 6, Busy = 20;

    /// <summary>
    /// xunit makes a new class instance for each test, so every test gets a fresh World built from
    /// the game's assembly.
    /// </summary>
    readonly World world = new World(typeof(UISystem).Assembly);
    /// <summary>
    /// Sounds, ads and opened links only print, so tests check them as text in this buffer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    void Begin(int seed, bool play = true)
    {
        Console.SetOut(output);
        // The seed is set before the scene loads and runs, so the enemy start times that Quiet,
        // Busy and 38 were chosen for repeat.
        UnityEngine.Random.InitState(seed);
        // Input fields are static and keep the previous test's values, and a click left set would
        // fire on the first frame.
        Input.horizontal = 0;
        Input.mouseButtonDown = false;
        Scene.Load();
        Scene.Frame(world);
        if (play)
        {
            Scene.Click(Scene.ui.PlayBtn);
        }
    }

    void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Scene.Frame(world);
        }
    }

    /// <summary>
    /// Frames at the pace of real time until done or the bound, for the game's real-time waits.
    /// </summary>
    bool Until(Func<bool> done, double seconds)
    {
        // The game waits in real seconds, not frames, so this loop paces frames with a clock and
        // sleeps 20 ms to match the fixed 0.02 s frame.
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            Scene.Frame(world);
            Thread.Sleep(20);
        }
        // done is checked once more, so a condition met on the last frame before the bound still
        // counts as success.
        return done();
    }

    /// <summary>
    /// The state name must include its layer's name, e.g. "Shot.Fire" on layer 2, since it is
    /// compared with the full path hash.
    /// </summary>
    static bool In(Component character, int layer, string state) =>
        character.GetComponent<PlayerAnimatorData>().anim.GetCurrentAnimatorStateInfo(layer).fullPathHash == Animator.StringToHash(state);

    static float AimAngle(Component character)
    {
        PlayerAnimatorData animData = character.GetComponent<PlayerAnimatorData>();
        return animData.anim.GetFloat(animData.AimParam);
    }

    /// <summary>
    /// Aims so that the player's bullet, which leaves 0.5 ahead of it, passes through x, y.
    /// </summary>
    void AimAt(float x, float y)
    {
        // At orthographicSize 5 over 300 pixels, one world unit is 60 pixels, and the camera sits
        // at the origin as world 1, 1 at screen 460, 360 shows. For example, x 0, y -2 gives
        // screen 370, 180, which is world -0.5, -2.
        Input.mousePosition = new Vector3(400 + 60 * (x - 0.5f), 300 + 60 * y, 0);
        Frames(2);
    }

    void Shoot(float x, float y)
    {
        AimAt(x, y);
        Input.mouseButtonDown = true;
        Frames(1);
    }

    [Fact]
    public void StartsPausedAndPlayAndPauseToggleIt()
    {
        Begin(Quiet, play: false);
        Input.horizontal = 1;
        // While paused, timeScale is 0, so deltaTime is 0 and the axis moves nothing: the player
        // stays at its start x of -5.
        Frames(5);
        Assert.True(Scene.ui.PausePannel.activeSelf);
        Assert.Equal(-5, Scene.player.transform.position.x);
        Scene.Click(Scene.ui.PlayBtn);
        Assert.False(Scene.ui.PausePannel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Scene.Click(Scene.ui.PauseBtn);
        Assert.True(Scene.ui.PausePannel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MovesAndTurnsWithTheRunWeight()
    {
        Begin(Quiet);
        Input.horizontal = -0.5f;
        // Ten frames of 0.02 s at axis -0.5 move the player 0.3, to -5.3, which means 3 units per
        // second at full axis. The run weight follows the axis size, 0.5, and right.x of -1 shows
        // it turned left.
        Frames(10);
        Assert.Equal(-5.3f, Scene.player.transform.position.x, 3);
        Assert.Equal(-1, Scene.player.transform.right.x, 3);
        Assert.Equal(0.5f, Scene.player.GetComponent<SpeedMixer>().Weight);
    }

    [Fact]
    public void AimAngleFollowsTheMouse()
    {
        Begin(Quiet);
        // Screen 460, 360 is world 1, 1: 6 right of the player and 1 up.
        Input.mousePosition = new Vector3(460, 360, 0);
        Frames(2);
        // The angle is atan(1 / 6) in degrees, about 9.46.
        Assert.Equal(9.46f, AimAngle(Scene.player), 2);
    }

    [Fact]
    public void AShotFliesOutAndBackAndTheKnifeReArms()
    {
        Begin(Quiet);
        PlayerBulletData bullet = Scene.player.bulletData;
        // Up and left, through the player's own head, which its bullet may not hit.
        Shoot(-5, 1);
        Assert.True(In(Scene.player, 2, "Shot.Fire"));
        Assert.True(bullet.move);
        Frames(3);
        // Three frames after firing, the bullet's rotation matches the aim angle as a z rotation.
        Quaternion turn = Quaternion.Euler(0, 0, AimAngle(Scene.player));
        Assert.Equal(turn.z, bullet.transform.rotation.z, 3);
        Assert.True(bullet.position.x < -5 && bullet.position.y > 1);
        // About 28 frames after firing, the bullet is back at the spawn point, and the player's
        // health is still 100.
        Frames(25);
        Assert.False(bullet.move);
        Assert.Equal(Scene.player.GetComponent<PlayerWeaponSpawnData>().sniperSpawnPoint.position.y, bullet.position.y);
        Assert.Equal(100, Scene.player.GetComponent<PlayerHealthData>().health);
        Assert.True(In(Scene.player, 2, "Shot.Knife"));
        Assert.Contains("Player: sound knifeAnim", output.ToString());
        // Re-armed, but the Shot layer isn't idle yet: the click fires nothing.
        Input.mouseButtonDown = true;
        Frames(1);
        // Splitting on the sound gives two pieces, so it was played exactly once.
        Assert.Equal(2, output.ToString().Split("Player: sound shotRifel").Length);
    }

    [Fact]
    public void TheHitButtonTogglesCoverAndHoveringItBlocksTheShot()
    {
        Begin(Quiet);
        PlayerAnimatorData animData = Scene.player.GetComponent<PlayerAnimatorData>();
        Scene.Click(Scene.ui.HitBtn);
        Assert.False(animData.anim.GetBool(animData.ComeInParam));
        Assert.False(Scene.ui.HitBtn.interactable);
        // The button is locked from the click until the cover state is reached two frames later.
        Frames(2);
        Assert.True(In(Scene.player, 0, "Base.ComeIn"));
        Assert.True(Scene.ui.HitBtn.interactable);
        Scene.Click(Scene.ui.HitBtn);
        Frames(2);
        Assert.True(In(Scene.player, 0, "Base.ComeOut"));
        Assert.True(Scene.ui.HitBtn.interactable);

        // Hovering the button makes a click leave the Shot layer at Empty; once the pointer
        // leaves, the same click fires.
        Scene.ui.SetOnHitOver(true);
        Input.mouseButtonDown = true;
        Frames(1);
        Assert.True(In(Scene.player, 2, "Shot.Empty"));
        Scene.ui.SetOnHitOver(false);
        Input.mouseButtonDown = true;
        Frames(1);
        Assert.True(In(Scene.player, 2, "Shot.Fire"));
    }

    [Fact]
    public void AHitTakesTheBulletDamageTimesThePartRatioOnce()
    {
        Begin(Quiet);
        EnemyTag enemy = Scene.enemies[0];
        // Enemy1's body, ratio 1.5.
        Shoot(0, -2);
        Frames(30);
        Assert.Contains("Take Damage Enemy1 Body", output.ToString());
        // 37.5 is the bullet's 25 times the body ratio 1.5, and 100 - 37.5 leaves 62.5.
        Assert.Equal(37.5f, enemy.damageData.damage);
        Assert.Equal(62.5f, enemy.healthData.health);
        // A second hit leaves 25, under the damage but above zero: the enemy lives.
        Frames(20);
        Shoot(0, -2);
        Frames(30);
        Assert.Equal(25, enemy.healthData.health);
        Assert.False(enemy.healthData.Die);
    }

    [Fact]
    public void ADeathTurnsTheBodyToARagdollAndScoresOnce()
    {
        Begin(Quiet);
        EnemyTag enemy = Scene.enemies[2];
        // Enemy3's head, ratio 4: 100 damage leaves 0.
        Shoot(5, 0.5f);
        Frames(30);
        Assert.True(enemy.healthData.Die);
        CharacterPartData[] parts = enemy.GetComponent<PlayerRagdollData>().characterParts;
        Assert.All(parts, p => Assert.Equal(RigidbodyType2D.Dynamic, p.GetComponent<Rigidbody2D>().bodyType));
        Assert.False(enemy.GetComponent<PlayerAnimatorData>().anim.enabled);
        // The shot came from the player's left, so the first part is thrown towards +x.
        Assert.True(parts[0].GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Equal("Score: 1", Scene.ui.ScoreTxt.text);
        Assert.Equal(1, Scene.game.enemyDiesCount);
    }

    [Fact]
    public void ThreeKillsRestartTheScene()
    {
        Begin(Quiet);
        GameData game = Scene.game;
        foreach ((float x, float y) in new[] { (0, -1), (2.5f, 2.5f), (5, 0.5f) })
        {
            Shoot(x, y);
            Frames(50);
        }
        // A reload builds a new GameData, so a changed reference shows the restart; the wait runs
        // in real time, up to 4 s.
        Assert.True(Until(() => Scene.game != game, 4));
        // One more frame lets the rebuilt scene run before it is checked; the score of 3 is kept
        // across the reload.
        Frames(1);
        Assert.All(Scene.enemies, e => Assert.False(e.healthData.Die));
        Assert.Equal("Score: 3", Scene.ui.ScoreTxt.text);
    }

    [Fact]
    public void ThePlayersDeathResetsTheScoreAndRestarts()
    {
        Begin(Busy);
        GameData game = Scene.game;
        // With Busy, one enemy starts after 3 s, so its fire can kill the player within the 20 s
        // bound.
        Assert.True(Until(() => game.playerDie, 20));
        // The player's own death is no kill.
        Assert.Equal("Score: 0", Scene.ui.ScoreTxt.text);
        Assert.Equal(0, game.enemyDiesCount);
        // A kill after the player's death does not score.
        Shoot(0, -1);
        Frames(30);
        Assert.True(Scene.enemies[0].healthData.Die);
        Assert.Equal("Score: 0", Scene.ui.ScoreTxt.text);
        Assert.True(Until(() => Scene.game != game, 5));
        Frames(1);
        Assert.Equal("Score: 0", Scene.ui.ScoreTxt.text);
    }

    [Fact]
    public void EnemiesAimAtThePlayerWithinTheirSpread()
    {
        Begin(Quiet);
        foreach (EnemyTag enemy in Scene.enemies)
        {
            Vector3 offset = Scene.player.transform.position - enemy.transform.position;
            float spread = AimAngle(enemy) - MathF.Atan2(offset.y, -offset.x) * Mathf.Rad2Deg;
            // The spread must be a whole number of degrees from -10 to 9; the small margins absorb
            // float error at the bounds.
            Assert.InRange(spread, -10.001f, 9.001f);
            Assert.Equal(MathF.Round(spread), spread, 3);
        }
    }

    [Fact]
    public void EnemiesStartLateThenTakeCoverAndComeOut()
    {
        Begin(Busy);
        // The large health keeps the player alive through the enemy fire while the test watches
        // the states.
        Scene.player.GetComponent<PlayerHealthData>().health = 10000;
        Assert.True(In(Scene.player, 0, "Base.SniperIdle"));
        Stopwatch clock = Stopwatch.StartNew();
        EnemyTag enemy = null;
        Assert.True(Until(() => (enemy = Scene.enemies.Find(e => In(e, 0, "Base.SniperIdle"))) != null, 15));
        // Busy's first enemy starts after 3 s, so less real time means the delay was skipped.
        Assert.True(clock.Elapsed.TotalSeconds > 2.9);
        Assert.True(Until(() => In(enemy, 0, "Base.ComeIn"), 3));
        Assert.True(Until(() => In(enemy, 0, "Base.ComeOut"), 15));
        Assert.True(Until(() => In(enemy, 0, "Base.SniperIdle"), 1));
    }

    [Fact]
    public void EnemiesFireAndADeadEnemysBulletStaysHidden()
    {
        // With this seed Enemy2 starts first, fires twice before it takes cover, and its second
        // shot misses.
        Begin(38);
        Scene.player.GetComponent<PlayerHealthData>().health = 10000;
        EnemyTag enemy = Scene.enemies[1];
        // The aim is set early so that the later click hits Enemy2.
        AimAt(2.5f, 2.5f);
        Assert.True(Until(() => enemy.bulletData.move, 15));
        Assert.Contains("Enemy2: sound shotRifel", output.ToString());
        Assert.True(Until(() => output.ToString().Contains("Enemy2: sound knifeAnim"), 1));
        Assert.True(Until(() => !enemy.bulletData.move, 1));
        Assert.True(Until(() => enemy.bulletData.move, 2));
        // Shot down while its second bullet flies.
        Input.mouseButtonDown = true;
        Assert.True(Until(() => enemy.healthData.Die, 1));
        Frames(1);
        // One frame after the death, the flying bullet is no longer moving.
        Assert.False(enemy.bulletData.move);
    }

    [Fact]
    public void TelegramOpensTheChannel()
    {
        Begin(Quiet);
        Scene.Click(Scene.ui.TelegramBtn);
        Assert.Contains("OpenURL https://t.me/", output.ToString());
    }

    [Fact]
    public void AnAdShowsOnOneCallInThreeAndItsEndResumes()
    {
        Begin(Quiet);
        AdsData ads = Scene.game.GetComponent<AdsData>();
        int shown = 0;
        for (int i = 0; i < 300; i++)
        {
            // Both flags are reset each call, so only a call whose ad finished and resumed time
            // adds 1 to shown. About 100 of 300 is expected for one in three, with 80 to 120
            // allowing for chance.
            ads.finishWatch = false;
            Time.timeScale = 0;
            ads.ShowAds();
            Assert.True(ads.finishWatch);
            shown += (int)Time.timeScale;
        }
        Assert.InRange(shown, 80, 120);
    }
}
