/*
 * Checks global game state each frame: Escape toggles pause, the camera passing gameEndPoint's x
 * loads the ending scene, and health at or below zero marks game over, hides the player and stops
 * the camera scroll. Pausing zeroes the time scale and disables Player and its movement component
 * until toggled back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static GameManager instance;
    public Canvas pauseCanvas; 
    public GameObject gameEndPoint;
    public bool isGameover;
    private bool isPause;


    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        // Time.timeScale is global and survives scene loads, so a fresh scene starts unpaused.
        Time.timeScale = 1f;
    }

	void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SettingPause();
        }

        Vector3 cameraPosition = CameraRig.instance.transform.position;
        if (cameraPosition.x > gameEndPoint.transform.position.x) {
            SceneManager.LoadScene("Game Ending");
        }

        if(Player.instance.health <= 0) {
            isGameover = true;
            Player.instance.gameObject.SetActive(false);
            CameraRig.instance.enabled = false;
        }
    }

    public void SettingPause() {

        if(!isPause) {
            Time.timeScale = 0;
            pauseCanvas.gameObject.SetActive(true);
            Player.instance.enabled = false;
            Player.instance.movement.enabled = false;
            isPause = true;
        } else {
            Time.timeScale = 1;
            pauseCanvas.gameObject.SetActive(false);
            Player.instance.enabled = true;
            Player.instance.movement.enabled = true;
            isPause = false;
        }
    }
}
