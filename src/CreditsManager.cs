using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class CreditsManager : MonoBehaviour
{
    public GameObject Fade;

    private bool hasClicked = false;

    // Start is called before the first frame update
    private IEnumerator Start()
    {
        // Destroys the persistent music object named "Audio" so earlier scene music stops on the
        // credits screen.
        var asource = GameObject.Find("Audio");
        if(asource != null)
        {
            Destroy(asource);
        }

        // The 1.1s wait outlasts the 1s fade, so the overlay is fully clear before it is disabled,
        // unless a click is fading it back in.
        Fade.GetComponent<Renderer>().material.DOFade(0, 1);

        yield return new WaitForSeconds(1.1f);
        if (!hasClicked)
        {
            Fade.SetActive(false);
        }
    }

    public void GoToGame()
    {
        // Ignores repeat clicks so only one fade-and-load coroutine ever runs.
        if (hasClicked)
        {
            return;
        }

        hasClicked = true;
        StartCoroutine(InternalGoToGame());
    }

    private IEnumerator InternalGoToGame()
    {
        Fade.SetActive(true);
        Fade.GetComponent<Renderer>().material.DOFade(1, 1);
        yield return new WaitForSeconds(1.1f);
        SceneManager.LoadScene("Main");
    }
}
