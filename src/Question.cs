/*
 * One quiz question; correctAnswer indexes answers, 0 to 3.
 */
using UnityEngine;

[System.Serializable]
public class Question {

    public string ask;
    [Header("ALWAYS SET ANSWERS SIZE 4...")]
    public string[] answers;
    
    public int correctAnswer;

}
