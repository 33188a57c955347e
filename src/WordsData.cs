/*
 * Holds a serializable list of word entries, each pairing two GameObjects and an AudioClip with
 * three strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Words
{
    public GameObject image;
    public GameObject imageQuiz;
    public string korean;
    public string roman;
    public string ptbr;
    public AudioClip audio;
}

public class WordsData : MonoBehaviour
{

    public List<Words> WordList = new List<Words>();

}
