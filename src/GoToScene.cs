/*
 * On GoTo, fades an optional Image overlay in and an optional AudioSource out over one second,
 * then loads SceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class GoToScene : MonoBehaviour
{
    public string SceneName;
    public Image Fade;
    public AudioSource Source;

    public void GoTo()
    {
        StartCoroutine(InternalGoto());
    }

    private IEnumerator InternalGoto()
    {
        if(Fade != null)
        {
            Fade.DOFade(1, 1);
        }

        if(Source != null)
        {
            Source.DOFade(0, 1);
        }

        // The 1.2 s wait outlasts both one-second fades, so they finish before the scene switches.
        yield return new WaitForSeconds(1.2f);
        SceneManager.LoadScene(SceneName);
    }
}
