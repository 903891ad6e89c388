using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads LevelName in the background and updates the slider with its progress.
/// </summary>
public class LoadingManager : MonoBehaviour
{
    public Text loadingText;
    public string LevelName;
    public Slider loadingSlider;
    private AsyncOperation asyncOper;
    public GameObject Music;
    

    void Awake()
    {
        Destroy(Music);
    }

    void Start  ()
    {
        startLoading();
    }

    public void startLoading()
    {
        StartCoroutine(load());
    }

    IEnumerator load()
    {
        asyncOper = Application.LoadLevelAsync(LevelName);
        asyncOper.allowSceneActivation = false;
        // While allowSceneActivation is false the load stops at 0.9 progress, so the slider stops
        // there too.
        yield return asyncOper;
    }

    void AlmostReady()
    {
        loadingText.text = "Almost Ready";
    }

   public void ActivateScene()
    {
        asyncOper.allowSceneActivation = true;
    }

    void Update()
    {
        loadingSlider.value = asyncOper.progress;
        // The load waits at 0.9 until activation is allowed, so the scene switches as soon as it
        // is ready, without waiting for any input.
        if (asyncOper.progress > 0.8f)
        {
            AlmostReady();
            ActivateScene();
        }

    }
}
