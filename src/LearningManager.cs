/*
 * Shows a series of randomly picked words from WordsData, each with its text, image and audio
 * clip, and records the picked ids in the static RolledNumbers list, which the quiz scene later
 * reads. Start shows the first word. Each NextWord call fades the current word out, rolls a new
 * unique id and fades the new word in. While that runs, canAnimate blocks further calls. Once more
 * than AmountToDisplay words have been requested, it fades the overlay in and loads the Tutorial
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class LearningManager : MonoBehaviour
{
    public int AmountDisplayed;
    public int AmountToDisplay;
    public Image fade;

    public WordsData data;

    public Transform positionParent;
    public Transform imagePosition;

    public AudioSource source;
    public Text korean;
    public Text roman;
    public Text ptbr;

    public GameObject CurrentImage;

    public Color DefaultColor;

    public AnimationCurve customCurve;

    public static List<int> RolledNumbers = new List<int>();

    // Start is called before the first frame update
    private IEnumerator Start()
    {
        // Reset on each entry so ids from an earlier run don't block those words from being rolled
        // again.
        RolledNumbers = new List<int>();

        yield return new WaitForSeconds(1);

        SetRandomizedWord();
        // The first word counts toward AmountDisplayed. With AmountToDisplay 5, the first four
        // NextWord calls raise it to 2..5 and show four more words, and the fifth call ends the
        // scene.
        AmountDisplayed++;
        StartCoroutine(ShowWord());

        ScoreController.Score = 0;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            SetRandomizedWord();
        }
    }
    
    private void SetRandomizedWord()
    {
        int id = GetUniqueNumber();

        var word = data.WordList[id];
        
        korean.text = word.korean;

        roman.text = "(" + word.roman + ")";

        ptbr.text = word.ptbr.First().ToString().ToUpper() + word.ptbr.Substring(1);

        if(CurrentImage != null)
        {
            Destroy(CurrentImage);
        }

        CurrentImage = Instantiate(word.image);
        CurrentImage.transform.SetParent(positionParent);
        CurrentImage.transform.position = imagePosition.position + new Vector3(0, 0, -5f);
        // SetParent keeps world scale by default, so the prefab's local scale is reapplied
        // afterwards.
        CurrentImage.transform.localScale = word.image.transform.localScale;

        source.clip = word.audio;

        RolledNumbers.Add(id);
    }

    private IEnumerator HideWord()
    {
        if (CurrentImage != null)
        { 
            CurrentImage.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
        }

        korean.DOFade(0, 0.5f);
        roman.DOFade(0, 0.5f);
        ptbr.DOFade(0, 0.5f);
        
        yield return new WaitForSeconds(0.55f);
    }
    
    private IEnumerator ShowWord()
    {
        if (CurrentImage != null)
        {
            CurrentImage.transform.DOScale(Vector3.zero, 0.5f).From().SetEase(customCurve);
        }

        // HideWord leaves the texts at alpha 0, so DefaultColor is restored first to give the
        // From() fades below a full-alpha target to tween up to.
        korean.color = DefaultColor;
        roman.color = DefaultColor;
        ptbr.color = DefaultColor;

        korean.DOFade(0, 0.5f).From();
        roman.DOFade(0, 0.5f).From();
        ptbr.DOFade(0, 0.5f).From();

        yield return new WaitForSeconds(0.55f);
    }
    
    public void PlayAudio()
    {
        if (source.clip == null)
        {
            return;
        }

        source.Play();
    }

    public int GetUniqueNumber()
    {
        int safety = 0;
        while (true)
        {
            // Random tries first: after WordList.Count misses it takes the first unused id, or 0
            // once every id is used.
            int current = Random.Range(0, data.WordList.Count);
            if (!RolledNumbers.Contains(current))
            {
                return current;
            }

            safety++;

            if (safety >= data.WordList.Count)
            {
                Debug.Log("You should not be here");
                return Enumerable.Range(0, data.WordList.Count).FirstOrDefault(i => !RolledNumbers.Contains(i));
            }
        }
    }

    private IEnumerator ChangeRoutine()
    {
        yield return StartCoroutine(HideWord());

        SetRandomizedWord();

        yield return StartCoroutine(ShowWord());

        // The lock lasts about 1.5 s in total: 0.55 s to hide, 0.55 s to show, then this 0.4 s
        // pause before NextWord is accepted again.
        yield return new WaitForSeconds(0.4f);
        canAnimate = true;
    }

    public bool canAnimate = true;
    private bool isEnding = false;
    public void NextWord()
    {
        if(!canAnimate)
        {
            return;
        }

        AmountDisplayed++;

        if(AmountDisplayed > AmountToDisplay)
        {
            // isEnding stops further calls past the limit from starting a second scene routine.
            if(!isEnding)
            {
                StartCoroutine(NextSceneRoutine());
                isEnding = true;
            }
            return;
        }

        StartCoroutine(ChangeRoutine());
        canAnimate = false;
    }

    public IEnumerator NextSceneRoutine()
    {
        fade.DOFade(1, 1);
        CurrentImage.GetComponent<SpriteRenderer>().DOFade(0, 1);
        yield return new WaitForSeconds(1.1f);
        SceneManager.LoadScene("Tutorial");
    }
}
