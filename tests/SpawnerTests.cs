/*
 * Checks the zombie spawner's timing: it copies its zombie template first between 1.4 and 1.6
 * seconds, then every 1.5 seconds, and stops once the player's health is 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnerTests : Scene
{
    [Fact]
    public void ZombieGenerateControlSpawnsEveryOneAndAHalfSecondsWhileThePlayerLives()
    {
        GameObject player = Player();
        GameObject template = Zombie();
        template.SetActive(true);
        GameObject spawner = Make("Spawner");
        spawner.transform.position = new Vector3(10, 0, 0);
        spawner.AddComponent<ZombieGenerateControl>().zombie = template;
        spawner.SetActive(true);

        Host.Run(1.4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(0.2f);
        GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        // The found Enemy is a new copy, not the template.
        Assert.NotSame(template, first);
        Host.Run(1.5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        // With health at zero, five more seconds add no zombies.
        player.GetComponent<PlayerHealth>().currentHealth = 0;
        Host.Run(5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }
}
