/*
 * Polls the player's health every frame and shows the game-over text and restart button once it
 * drops to zero or below; nothing here hides them again.
 */
using UnityEngine;

public class GameOverManagement : MonoBehaviour
{
	public GameObject gameOver;
	public GameObject reStartButton;

	private PlayerHealth playerHealth;
	

	void Awake()
	{
		playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent <PlayerHealth>();
	}

	void Update()
	{
		if(playerHealth.currentHealth <= 0)
		{
			gameOver.SetActive(true);
			reStartButton.SetActive(true);
		}
	}
}
