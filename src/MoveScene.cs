/*
 * Loads the scene given in the name field when Button is called, such as from a UI click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScene : MonoBehaviour {
    public string name;
    void Start() {

    }

    public void Button() {
        Invoke("startgame", 0.3f);
        SceneManager.LoadScene(name);
    }

    // Update is called once per frame
    void Update() {

    }
}
