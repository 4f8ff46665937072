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

    [Fact]
    public void Level1OpensWithItsCountersAndSpawnsOnOpenCells()
    {
        Assert.StartsWith("Level1\nHealth: 5  Ammo: 0  Enemies: 15\n", Run("level1"));
        Run("wait 50");
        var map = Find<Tilemap>();
        foreach (var spawned in new Component[] { Find<Ammo>(), Find<Enemy>() })
        {
            var position = spawned.transform.position;
            Assert.False(map.HasTile(new Vector3Int((int)System.MathF.Floor(position.x + 0.5f), (int)System.MathF.Floor(position.y + 0.5f), 0)));
        }
    }

    [Fact]
    public void ThreeBulletsKillTheTutorialEnemyTwoDoNot()
    {
        Run("tutorial", "up 2", "wait");
        var player = Find<Player>().transform;
        var enemy = Find<EnemyTut>().transform;
        GameManager.PlayerAmmo = 3;
        var enemies = Object.FindObjectsOfType<TMPro.TextMeshProUGUI>()[2];
        Assert.Equal("Enemies: 1", enemies.text);
        for (int shot = 1; shot <= 3; shot++)
        {
            enemy.position = new Vector3(player.position.x, player.position.y + 0.9f, 0);
            Assert.StartsWith(shot < 3 ? "Tutorial" : "Menu\nYou win", Run("space", "wait"));
        }
        Assert.Equal("Enemies: 0", enemies.text);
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
        Assert.StartsWith("Menu\nYou lose", Run("wait"));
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
            Assert.StartsWith("Menu\nYou lose", Run("wait"));
        }
    }
}
