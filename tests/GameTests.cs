using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as the program joins them: menu clicks, typed keys and frames.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Program.Start();
    }

    static string Run(params string[] commands)
    {
        string screen = "";
        foreach (string command in commands)
            screen = Program.Command(command);
        return screen;
    }

    static T Find<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    static bool OnWall(Component thing)
    {
        var position = thing.transform.position;
        return Find<Tilemap>().HasTile(new Vector3Int((int)System.MathF.Floor(position.x + 0.5f), (int)System.MathF.Floor(position.y + 0.5f), 0));
    }

    [Fact]
    public void Level1OpensWithItsCountersAndSpawnsOnOpenCells()
    {
        Assert.StartsWith("Level1\nHealth: 5  Ammo: 0  Enemies: 15\n", Run("level1"));
        Run("wait 50");
        Assert.False(OnWall(Find<Ammo>()));
        Assert.False(OnWall(Find<Enemy>()));
    }

    [Fact]
    public void ThreeBulletsKillTheTutorialEnemyTwoDoNot()
    {
        string screen = Run("tutorial", "up 2", "wait");
        var player = Find<Player>().transform;
        var enemy = Find<EnemyTut>().transform;
        GameManager.PlayerAmmo = 3;
        for (int shot = 1; shot <= 3; shot++)
        {
            Assert.Contains("Enemies: 1", screen);
            enemy.position = new Vector3(player.position.x, player.position.y + 0.9f, 0);
            screen = Run("space", "wait");
        }
        Assert.Contains("Enemies: 0", screen);
        Assert.Contains("\nMenu\nYou win", screen);
    }

    [Fact]
    public void TheTutorialRefillsCollectedAmmoAndIsLostAtZeroHealth()
    {
        Run("tutorial", "wait 750");
        var pickups = Object.FindObjectsOfType<AmmoTut>();
        Assert.Equal(15, pickups.Length);
        var player = Find<Player>().transform;
        pickups[0].transform.position = player.position;
        Run("wait 50");
        Assert.DoesNotContain(pickups[0], Object.FindObjectsOfType<AmmoTut>());
        Assert.Equal(15, Object.FindObjectsOfType<AmmoTut>().Length);
        GameManager.PlayerHealth = 1;
        Find<EnemyTut>().transform.position = player.position;
        Assert.Contains("\nMenu\nYou lose", Run("wait"));
    }

    [Fact]
    public void ALevelIsLostWhenHealthReachesOrPassesZero()
    {
        for (int contacts = 1; contacts <= 2; contacts++)
        {
            Run("level1", "wait 50");
            var enemies = Object.FindObjectsOfType<Enemy>().Take(contacts).ToList();
            enemies.ForEach(enemy => enemy.transform.position = new Vector3(6, 3, 0));
            Run("wait");
            GameManager.PlayerHealth = 1;
            enemies.ForEach(enemy => enemy.transform.position = Find<Player>().transform.position);
            Assert.Contains("\nMenu\nYou lose", Run("wait"));
        }
    }

    [Fact]
    public void MenuButtonsResetTheCountersAndLoadTheirScenesAndExitQuits()
    {
        foreach (string button in new[] { "tutorial", "level1", "level2" })
        {
            Program.Start();
            GameManager.PlayerHealth = GameManager.PlayerAmmo = GameManager.AmmoLeft = 9;
            Assert.StartsWith(button, Run(button), System.StringComparison.OrdinalIgnoreCase);
            Assert.Equal((5, 0, 1), (GameManager.PlayerHealth, GameManager.PlayerAmmo, GameManager.AmmoLeft));
        }
        Program.Start();
        Run("exit");
        Assert.True(Program.Quit);
    }

    [Fact]
    public void OneArrowKeyCountsLeftOverUpOverRightOverDown()
    {
        Run("tutorial");
        var player = Find<Player>();
        float x = player.transform.position.x;
        Run("right 11");
        Assert.Equal(x + 0.3, player.transform.position.x, 3);
        KeyCode[] keys = { KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow };
        Vector2[] ways = { Vector2.left, Vector2.up, Vector2.right, Vector2.down };
        for (int key = 0; key < 4; key++)
        {
            Input.Held.UnionWith(keys[key..]);
            Run("wait");
            Assert.Equal(new Vector2(ways[key].x * 1.5f, ways[key].y * 1.5f), player.rbPlayer.velocity);
        }
    }

    [Fact]
    public void SpaceShootsWhereThePlayerLastFacedAndKnocksItBackIntoTheRoom()
    {
        Run("tutorial", "up 2", "wait");
        var player = Find<Player>().transform;
        float y = player.position.y;
        GameManager.PlayerAmmo = 2;
        Assert.Contains("Ammo: 1", Run("space"));
        Assert.Equal(y + 0.7, Find<Bullet>().transform.position.y, 3);
        Assert.Equal(y - 2.5, player.position.y, 3);
        Run("space");
        Assert.Equal(-4.25, player.position.y, 3);
        Assert.Contains("Ammo: 0", Run("space"));
    }

    [Fact]
    public void BulletsKillALevelEnemyOnTheThirdHitAndDieOnAWall()
    {
        Run("level1");
        var player = Find<Player>().transform;
        var enemy = Find<Enemy>().transform;
        GameManager.PlayerAmmo = 4;
        for (int shot = 1; shot <= 3; shot++)
        {
            Assert.Equal((15, 1), (GameManager.EnemiesLeft, GameManager.CurrentEnemies));
            enemy.position = new Vector3(player.position.x, player.position.y - 0.9f, 0);
            Run("space", "wait");
        }
        Assert.Equal((14, 0), (GameManager.EnemiesLeft, GameManager.CurrentEnemies));
        Run("up", "space", "wait");
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void CollectedAmmoGoesToThePlayerAndNeverExpires()
    {
        Run("level1");
        Find<Ammo>().transform.position = Find<Player>().transform.position;
        Run("wait");
        Assert.Equal((1, 0), (GameManager.PlayerAmmo, GameManager.AmmoLeft));
        Assert.Empty(Object.FindObjectsOfType<Ammo>());
        GameManager.PlayerHealth = 99;
        Run("wait 1000");
        Assert.Equal(Object.FindObjectsOfType<Ammo>().Length, GameManager.AmmoLeft);
    }

    [Fact]
    public void EachNewContactWithAnEnemyCostsOneHealth()
    {
        Run("tutorial");
        var player = Find<Player>().transform;
        var enemy = Find<EnemyTut>().transform;
        enemy.position = player.position;
        Assert.Contains("Health: 4", Run("wait 5"));
        enemy.position = new Vector3(0, 3, 0);
        Run("wait");
        enemy.position = player.position;
        Assert.Contains("Health: 3", Run("wait"));
    }

    [Fact]
    public void LevelAmmoExpiresAfter20SecondsAndFreesItsSlot()
    {
        Run("level1");
        // Here the player's box only touches the cells' pickup boxes, so it collects none.
        Find<Player>().transform.position = new Vector3(-7.75f, 0, 0);
        GameManager.PlayerHealth = 99;
        var first = Find<Ammo>();
        Run("wait 1000");
        Assert.Contains(first, Object.FindObjectsOfType<Ammo>());
        Assert.Equal(15, GameManager.AmmoLeft);
        Run("wait");
        Assert.DoesNotContain(first, Object.FindObjectsOfType<Ammo>());
        Assert.Equal(14, GameManager.AmmoLeft);
    }

    [Fact]
    public void LevelEnemiesTurnEvery033SecondsAndHoldTheirHeading2SecondsAfterTouchingThePlayer()
    {
        Run("level1");
        var enemy = Find<Enemy>();
        enemy.transform.position = new Vector3(6, 3, 0);
        var turns = new List<int>();
        for (int frame = 0; frame < 200; frame++)
        {
            var heading = enemy.rbEnemy.velocity;
            Run("wait");
            if (enemy.rbEnemy.velocity != heading)
                turns.Add(frame);
        }
        Assert.True(turns.Count > 1);
        Assert.All(turns, frame => Assert.Equal(0, (frame - turns[0]) % 17));
        enemy.transform.position = Find<Player>().transform.position;
        Run("wait");
        var held = enemy.rbEnemy.velocity;
        for (int frame = 0; frame < 99; frame++)
        {
            Run("wait");
            Assert.Equal(held, enemy.rbEnemy.velocity);
        }
    }

    [Fact]
    public void TheLevelManagerCapsItsSpawnsAndIsWonAfter15Kills()
    {
        Run("level1");
        GameManager.PlayerHealth = 99;
        Run("wait 800");
        Assert.Equal(15, Object.FindObjectsOfType<Ammo>().Length);
        Assert.DoesNotContain(Object.FindObjectsOfType<Ammo>(), OnWall);
        while (Engine.Scene == "Level1")
        {
            var enemies = Object.FindObjectsOfType<Enemy>();
            Assert.InRange(enemies.Length, 1, System.Math.Min(5, GameManager.EnemiesLeft));
            for (int hit = 0; hit < 3; hit++)
                enemies[0].Hit();
            Run("wait 50");
        }
        Assert.Equal("You win", GameManager.Outcome);
    }

    [Fact]
    public void TheTutorialEnemyPatrolsSidewaysTurningEvery5Seconds()
    {
        Run("tutorial", "wait 250");
        var enemy = Find<EnemyTut>().rbEnemy;
        Assert.Equal(new Vector2(1.5f, 0), enemy.velocity);
        Run("wait");
        Assert.Equal(new Vector2(-1.5f, 0), enemy.velocity);
        Run("wait 249");
        Assert.Equal(new Vector2(-1.5f, 0), enemy.velocity);
        Run("wait");
        Assert.Equal(new Vector2(1.5f, 0), enemy.velocity);
    }
}
