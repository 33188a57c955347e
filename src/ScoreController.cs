/*
 * Runs a result screen: after the logo fades in, Start turns the static Score into a fill ratio,
 * reports it to GameAnalytics and Unity Analytics, and tweens the fill bar toward it. Each tween
 * step calls SetFloat, and Completed then picks the success or fail feedback. LeaveScene fades out
 * and loads Main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Analytics;
public class ScoreController : MonoBehaviour
{
    public static float Score = 0;
    public float reachedScore;
    public float MaxScore = 2000;
    
    public Image Fill;
    public float FillValue;
    public float Filltarget;
    public Text PercentText;
    public Color GreenColor;
    public SpriteRenderer Logo;
    public Image Fade;
    public AudioSource FillSource;
    public AudioSource SuccessSource;
    public AudioSource FailSource;
    public float fakeScore;
    public Text FailText;
    public Text SuccessText;

    IEnumerator Start()
    {
        Logo.DOFade(1, 1).SetDelay(1f);
        
        yield return new WaitForSeconds(1.5f);
        
        // With MaxScore 2000, Score -500 and fakeScore 0, reachedScore is 1500 and Filltarget
        // 0.75, which passes the 0.6 line.
        reachedScore = MaxScore + Score + fakeScore;
        Filltarget = reachedScore / MaxScore;
        var success = Filltarget >= 0.6f;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,"Conjunto 1",(int)reachedScore);
        
        Analytics.CustomEvent("Score", new Dictionary<string, object>
        {
            { "Score", reachedScore },
            { "Success", success },
        });
        
        // Completed runs only when this 3 s tween ends, after the bar has reached Filltarget.
        DOTween.To(() => FillValue, SetFloat, Filltarget, 3).SetEase(Ease.InOutCubic).OnComplete(Completed);
        FillSource.Play();
        // Starts the 0.3 s fade at 2.7 s, so the fill sound ends with the 3 s tween.
        FillSource.DOFade(0, 0.3f).SetDelay(2.7f);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Replays the fill from the current FillValue without the Completed callback.
            DOTween.To(() => FillValue, SetFloat, Filltarget, 3).SetEase(Ease.InOutCubic);
        }
    }

    private void SetFloat(float val)
    {
        FillValue = val;
        Fill.fillAmount = FillValue;
        // FloorToInt truncates, so 0.599 shows 59%.
        PercentText.text = Mathf.FloorToInt(FillValue * 100).ToString() + "%";
        if (FillValue >= 0.6f)
        {
            DOTween.To(() => Fill.color, x => Fill.color = x, GreenColor, 0.3f).SetEase(Ease.Linear);
        }
    }


    private void Completed()
    {
        // Judges the final tweened value against the same 0.6 line used for the success flag.
        if (FillValue >= 0.6f)
        {
            SuccessSource.Play();
            SuccessText.DOFade(1, 1);
        }
        else
        {
            FailSource.Play();
            FailText.DOFade(1, 1);
        }
    }

    public void LeaveScene()
    {
        StartCoroutine(InternalLeaveScene());
    }

    private IEnumerator InternalLeaveScene()
    {
        Logo.DOFade(0, 1);
        Fade.DOFade(1, 1);
        // Waits just past the 1 s fades so the screen is covered before loading.
        yield return new WaitForSeconds(1.1f);
        SceneManager.LoadScene("Main");
    }
    
    
}
