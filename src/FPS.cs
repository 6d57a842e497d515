/*
 * Shows the frame rate on a sibling TMP_Text once a second. When Utils.FPS() is above 140, it caps
 * the target frame rate at 140 and turns vsync off.
 */
using TMPro;
using UnityEngine;

public class FPS : MonoBehaviour
{
    private TMP_Text text;
	
    void Awake() {
        this.text = this.GetComponent<TMP_Text>();
    }

    void Start() {
        InvokeRepeating("CheckFPS", 1, 1);
    }

    void CheckFPS() {
        // Uses only the last frame's delta, so a deltaTime of 0.016 shows 62.
        var fps = 1f / Time.deltaTime;
        this.text.text = "FPS: " + (int)fps;
        if(Utils.FPS() > 140) {
            Application.targetFrameRate = 140;
            QualitySettings.vSyncCount = 0;
        }
    }
}
