using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
public class TutorialScene : MonoBehaviour
{
    public GameObject Fade;
    private bool hasClicked;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        Fade.GetComponent<Renderer>().material.DOFade(0, 1);
        // Fade is disabled only after its 1 s fade-out ends, unless a click is fading it back in.
        yield return new WaitForSeconds(1.1f);
        if (!hasClicked)
            Fade.SetActive(false);
    }

    /// <summary>
    /// hasClicked makes repeated clicks start only one fade and scene load.
    /// </summary>
    public void GoToGame()
    {
        if(hasClicked)
            return;

        hasClicked = true;
        StartCoroutine(InternalGoToGame());
    }
    
    private IEnumerator InternalGoToGame()
    {
        Fade.SetActive(true);
        Fade.GetComponent<Renderer>().material.DOFade(1, 1);
        yield return new WaitForSeconds(1.1f);
        SceneManager.LoadScene("Quiz");
    }
    
}
