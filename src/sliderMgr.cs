using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Sits on the object named "SliderMgr". Shows the loading slider and loads the scene with the
/// given build index, the slider following the load's progress.
/// </summary>
public class sliderMgr : MonoBehaviour {

    public Slider slider;

    public void enableSlider(int index)
    {
        slider.gameObject.SetActive(true);
        StartCoroutine(follow_load(SceneManager.LoadSceneAsync(index)));
    }

    IEnumerator follow_load(AsyncOperation operation)
    {
        while (slider.value < 1)
        {
            slider.value = operation.progress;
            yield return 0;
        }
    }
}
