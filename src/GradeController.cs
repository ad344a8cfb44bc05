/*
 * Shows gradeList's entry for a grade index, computed from the player's last known health, 6.6
 * seconds after the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GradeController : MonoBehaviour {
	private float startTime;
    private float currentTime;
    private bool actionComplete;
    private Text text;
    public int grade;
    public List<string> gradeList;

    void Start() {
        // Health 10 gives 0, 3 gives 7; zero health jumps to 12, so gradeList needs 13 entries.
        grade = Mathf.Clamp(10 - Player.lastKnownHealth, 0, 12);
        if(Player.lastKnownHealth == 0) {
            grade = 12;
        }
    }

    void Update() {
        if(startTime == 0) {
            startTime = Time.time;
            text = GetComponent<Text>();
        }

        currentTime = Time.time - startTime;
        if (currentTime > 6.6f && !actionComplete) {
            text.text = gradeList[grade];
            actionComplete = true;
        }
    }
}
