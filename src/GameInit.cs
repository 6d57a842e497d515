/*
 * Loads saved data, caps the frame rate at 60 and loads the Main scene in the background. It
 * switches to that scene once loading is done, while the loading bar eases toward the value last
 * passed to Fill.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInit : MonoBehaviour
{
    [SerializeField] private RectTransform loadingBar;

    private AsyncOperation async;

    private const string MAIN_SCENE_NAME = "Main";
    
    private float fillValue;

    private void Start()
    {
        SaveCommand.LoadAll();
        Application.targetFrameRate = 60;
        StartCoroutine(SceneSwitch());
    }

    public void Fill(float n)
    {
        fillValue = n;
    }

    private IEnumerator SceneSwitch()
    {
        async = SceneManager.LoadSceneAsync(MAIN_SCENE_NAME);
        async.allowSceneActivation = false;

        // With activation held back, Unity stops progress at 0.9, so this loop ends once the scene
        // is loaded and only waits to be switched in.
        while (async.progress < 0.9f)
            yield return null;

        async.allowSceneActivation = true;
    }

    private void Update()
    {
        loadingBar.localScale = Vector3.Lerp(loadingBar.localScale, new Vector3(fillValue, 1, 1), Time.deltaTime * 4);
    }
}
