/*
 * Respawns the player by reloading the current scene from its build index.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlayerRespawn : MonoBehaviour {

	public void RespawnPlayer () {
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
}
