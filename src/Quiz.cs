/*
 * Runs a picture quiz over the word ids rolled by LearningManager. Each round names one word and
 * shows four images in random slots, and only one of them matches. Presses arrive from QuizButton
 * through the static Instance and go to ProcessHit. A wrong slot gets an X and costs 100 points,
 * while the right one ends the round. NewQuiz then hides and destroys the four images and builds
 * the next round until every id has been asked, after which EndQuiz fades the music and screen out
 * and loads the Score scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Quiz : MonoBehaviour
{
    public static Quiz Instance;

    public WordsData data;

    public List<int> wordIDs;

    public Text rightText;

    public Transform p1, p2, p3, p4;

    public GameObject X;
    public GameObject Fade;

    public AudioSource Music;
    public AudioSource SuccessSource;
    public AudioSource FailSource;


    public int CorrectOne;
    public int CorrectPos;


    public List<Transform> positionList = new List<Transform>();
    public List<int> selected = new List<int>();

    private bool firsttime = true;
    private List<int> hited = new List<int>();

    private bool canHit = true;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    private IEnumerator Start()
    {
        Fade.GetComponent<Renderer>().material.DOFade(0, 0.6f);

        var oldSource = GameObject.Find("Audio");

        if(oldSource != null)
        {
            oldSource.GetComponent<AudioSource>().DOFade(0f, 0.3f);
            Destroy(oldSource, 1);
        }

        positionList.Add(p1);
        positionList.Add(p2);
        positionList.Add(p3);
        positionList.Add(p4);

        // This is the same list object, not a copy, so GetNext's removals also empty
        // LearningManager.RolledNumbers. If it is empty, a fixed list of five ids is used.
        wordIDs = LearningManager.RolledNumbers;

        if (wordIDs.Count == 0)
        {
            wordIDs = new List<int>() { 1, 4, 3, 2, 6 };
        }

        UpdateQuiz();

        yield return new WaitForSeconds(1.2f);

        Fade.SetActive(false);

        Music.DOFade(1, 10);
    }

    private void UpdateQuiz()
    {
        selected.Clear();

        // CorrectPos picks the slot (0..3) for the asked word. selected starts with that word, so
        // GetOtherThan repeats neither it nor an earlier distractor within the round.
        CorrectPos = Random.Range(0, 4);
        CorrectOne = GetNext();
        selected.Add(CorrectOne);

        for (int i = 0; i < 4; i++)
        {
            if (i == CorrectPos)
            {
                rightText.text = data.WordList[CorrectOne].korean;
                InstantiateAtPosition(i, CorrectOne);
            }
            else
            {
                int otherOne = GetOtherThan(selected);
                selected.Add(otherOne);
                InstantiateAtPosition(i, otherOne);
            }
        }
    }

    private void InstantiateAtPosition(int pos, int id)
    {
        var currentWord = data.WordList[id];

        GameObject go = Instantiate(currentWord.imageQuiz);
        // Parenting first to the slots' parent, setting the prefab's local scale there and then
        // moving into the slot sizes the image relative to that parent, whatever the slot's own
        // scale, because assigning transform.parent keeps world scale.
        go.transform.parent = positionList[pos].parent;
        go.transform.localScale = currentWord.imageQuiz.transform.localScale;

        go.transform.parent = positionList[pos];
        go.transform.position = positionList[pos].transform.position;

        ButtonType type = ButtonType.Wrong;

        if (id == CorrectOne)
        {
            type = ButtonType.Right;
        }

        go.GetComponent<QuizButton>().type = type;
        go.GetComponent<QuizButton>().Pos = pos;
        // From the second round on, images start transparent so ShowAll can fade them in.
        if (!firsttime)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }

    private int GetNext()
    {
        wordIDs = Shuffle(wordIDs);

        int res = wordIDs[0];

		wordIDs.RemoveAt(0);

        return res;
    }

    private int GetOtherThan(List<int> numbers)
    {
        while (true)
        {
            int current = Random.Range(0, data.WordList.Count);
            if (!numbers.Contains(current))
            {
                return current;
            }
        }
    }
	
	public List<int> Shuffle(List<int> list)
	{
		// Walks from the last index down, swapping each position with a random index drawn from
		// the whole list. The list is changed in place and also returned.
		for(int i = list.Count; i > 1; i--)
		{
			int rnd = Random.Range(0, list.Count);
			int tmp = list[rnd];
			list[rnd] = list[i-1];
			list[i-1] = tmp;
		}
		
		return (list);
	}

    public void ProcessHit(ButtonType type, int pos)
    {
        if (hited.Contains(pos))
        {
            return;
        }

        // hited lets each slot count once per round, so repeated presses on a wrong slot cost 100
        // only once. NewQuiz clears it.
        hited.Add(pos);

        if (!canHit)
        {
            return;
        }
        
        if (type == ButtonType.Wrong)
        {
            HitWrong(pos);
        }
        else
        {
            HitRight();
        }
    }

    private void HitWrong(int pos)
    {
        GameObject go = Instantiate(X);
        go.transform.parent = positionList[pos].parent;
        go.transform.localScale = X.transform.localScale;

        // The X hangs under the slot's image, so DestroyButtons removes it along with that image.
        go.transform.parent = positionList[pos].GetChild(0);
        go.transform.position = positionList[pos].transform.position;

        ScoreController.Score -= 100;

        FailSource.Play();
    }

    private void HitRight()
    {
        canHit = false;

        for (int i = 0; i < 4; i++)
        {
            if (i == CorrectPos)
            {
                continue;
            }

            positionList[i].GetChild(0).DOScale(Vector3.zero, 0.3f);
        }
        SuccessSource.Play();

        firsttime = false;

        StartCoroutine(NewQuiz());
    }

    private IEnumerator NewQuiz()
    {
        yield return new WaitForSeconds(0.5f);

        HideAll();

        yield return new WaitForSeconds(0.6f);

        DestroyButtons();

        if(wordIDs.Count == 0)
        {
            StartCoroutine(EndQuiz());
            yield break;
        }

        UpdateQuiz();

        // Destroy takes effect at the end of the frame, so waiting one frame lets the old images
        // go and GetChild(0) in ShowAll finds the new ones.
        yield return null;

        ShowAll();

        // ShowAll staggers the slots by 0.4 s, so the last one starts at 1.2 s. Presses are
        // accepted again only then.
        yield return new WaitForSeconds(1.2f);

        canHit = true;
        hited.Clear();
    }

    private void DestroyButtons()
    {
        for (int i = 0; i < 4; i++)
        {
            Destroy(positionList[i].GetChild(0).gameObject);
        }
    }

    private void ShowAll()
    {
        rightText.DOFade(1, 0.6f);
        for (int i = 0; i < 4; i++)
        {
            positionList[i].GetChild(0).DOScale(Vector3.zero, 0.3f).From().SetDelay(i * 0.4f);
            positionList[i].GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0.3f).SetDelay(i * 0.4f);
        }
    }

    private void HideAll()
    {
        rightText.DOFade(0, 0.6f);
        for (int i = 0; i < 4; i++)
        {
            if (positionList[i].childCount > 0)
            {
                positionList[i].GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.6f);
            }
        }
    }

    private IEnumerator EndQuiz()
    {
        Music.DOFade(0, 1);
        Fade.SetActive(true);

        Fade.GetComponent<Renderer>().material.DOFade(1, 0.6f);

        yield return new WaitForSeconds(1);

        HideAll();
        SceneManager.LoadScene("Score");
    }
}
