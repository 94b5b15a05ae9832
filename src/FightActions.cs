/*
 * Runs a quiz-driven fight. Start fills a static pool of questions and shows a random one. Each
 * answer button sets selectedAnswer and calls checkAnswer, which triggers an animation and sets a
 * target x for players. Update then steps players toward that x each frame. checkAnswer also
 * counts results and loads the scene two ahead at maxCorrect or one back at maxIncorrect.
 * Otherwise it drops the question and shows the next one after timeBetweenQuestions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class FightActions : MonoBehaviour
{

    public GameObject players;//Setting up animation

    private Animator anim;

    private int correctAnswerCount = 0;
    private int incorrectAnswerCount = 0;

    public int maxCorrect = 3;
    public int maxIncorrect = 3;

    public Question[] questions;
    /// <summary>
    /// Static, so it is shared by every FightActions and survives scene loads. Start refills it
    /// only when it is null or empty, so a reloaded fight continues with the remaining questions.
    /// </summary>
    private static List<Question> unansweredQuestions;
    private Question currentQuestion;
    private int selectedAnswer;
    private string response;

    private float xPos;
    /// <summary>
    /// Target x set by checkAnswer; Update moves players until xPos reaches it.
    /// </summary>
    private float newXPos;

    /// <summary>
    /// At most one of these flags is set per answer; Update clears it once the target is reached.
    /// </summary>
    private bool advancing = false;
    private bool retreating = false;

    [Header("SETUP Question & Answer Text Fields")]
    [SerializeField] private Canvas questionPanel;
    [SerializeField] private Text curQuestionText;
    [SerializeField] private Button curAnswerButton0;
    [SerializeField] private Button curAnswerButton1;
    [SerializeField] private Button curAnswerButton2;
    [SerializeField] private Button curAnswerButton3;

    private float panelDockedYpos;

    private bool dockThePanel;
    private bool stopInput;

    [SerializeField] private float timeBetweenQuestions;


    // Start is called before the first frame update
    void Start()
    {

        // anim is null if players has no Animator, and the SetTrigger calls in checkAnswer then
        // throw.
        anim = players.gameObject.GetComponent<Animator>();//Setting up animation script

        if (unansweredQuestions == null || unansweredQuestions.Count == 0)
        {
            // ToList copies the array, so later Remove calls never alter questions.
            unansweredQuestions = questions.ToList<Question>();
        }
        SetCurrentQuestion();

    }

    private void Update()
    {
        xPos = players.gameObject.transform.position.x;

        if (advancing == true)
        {
            // Moves a fixed 0.05 units per frame, not scaled by time. A 0.2 advance takes about
            // four frames and a 0.5 retreat about ten, and the last step can overshoot by up to
            // 0.05.
            if (xPos < newXPos)
            {
                players.transform.Translate(Vector3.right * 0.05f);
            }
            else
            {
                advancing = false;
                Debug.Log("advancing now = " + advancing);
            }
        }

        if (retreating == true)
        {
            if (xPos > newXPos)
            {
                players.transform.Translate(Vector3.left * 0.05f);
            }
            else
            {
                retreating = false;
                Debug.Log("retreating now = " + retreating);
            }
        }
    }

    void SetCurrentQuestion()
    {
        if (unansweredQuestions.Count > 0)
        {

            // The int overload excludes the upper bound, so the index runs from 0 to Count-1.
            int randomQuestionIndex = Random.Range(0, unansweredQuestions.Count);
            currentQuestion = unansweredQuestions[randomQuestionIndex];

            curAnswerButton0.gameObject.SetActive(true);
            curAnswerButton1.gameObject.SetActive(true);
            curAnswerButton2.gameObject.SetActive(true);
            curAnswerButton3.gameObject.SetActive(true);

            curQuestionText.text = currentQuestion.ask;
            // Each question needs at least four answers, or these lines throw.
            curAnswerButton0.GetComponentInChildren<Text>().text = currentQuestion.answers[0];
            curAnswerButton1.GetComponentInChildren<Text>().text = currentQuestion.answers[1];
            curAnswerButton2.GetComponentInChildren<Text>().text = currentQuestion.answers[2];
            curAnswerButton3.GetComponentInChildren<Text>().text = currentQuestion.answers[3];

        }
        else
        {
            // Refills the pool for the next round. With all four buttons hidden, no answer can be
            // given until SetCurrentQuestion runs again.
            unansweredQuestions = null;
            unansweredQuestions = questions.ToList<Question>();
            curQuestionText.text = "We've somehow run out of questions!";
            curAnswerButton0.gameObject.SetActive(false);
            curAnswerButton1.gameObject.SetActive(false);
            curAnswerButton2.gameObject.SetActive(false);
            curAnswerButton3.gameObject.SetActive(false);
            //scenario where the player got through our current stash of questions.
            //currently running through the same questions.
        }
    }

    IEnumerator TransitionToNextQuestion()
    {
        yield return new WaitForSeconds(timeBetweenQuestions);
        SetCurrentQuestion();
    }

    /// <summary>
    /// Button handlers: each passes its fixed index 0 to 3 to checkAnswer.
    /// </summary>
    public void select0()
    {
        selectedAnswer = 0;
        checkAnswer();
    }
    public void select1()
    {
        selectedAnswer = 1;
        checkAnswer();
    }

    public void select2()
    {
        selectedAnswer = 2;
        checkAnswer();
    }
    public void select3()
    {
        selectedAnswer = 3;
        checkAnswer();
    }
    
    public void checkAnswer()
    {

        // Hiding the buttons first stops a second answer during the delay before the next
        // question.
        curAnswerButton0.gameObject.SetActive(false);
        curAnswerButton1.gameObject.SetActive(false);
        curAnswerButton2.gameObject.SetActive(false);
        curAnswerButton3.gameObject.SetActive(false);

        if (currentQuestion.correctAnswer == selectedAnswer)
        {
            curQuestionText.text = "Ah!  That's correct.";
            anim.SetTrigger("Correct");//added so character animates on correct answer
            // The target is based on xPos from the last Update. For example, from x 1.0 a correct
            // answer aims for 1.2 and a wrong one for 0.5.
            newXPos = (xPos + 0.2f);
            advancing = true;
            Debug.Log("advancing = " + advancing + " | newXPos = " + newXPos);
            correctAnswerCount++;  
        }
        else
        {
            curQuestionText.text = "Wrong!";
            anim.SetTrigger("Incorrect");
            newXPos = (xPos - 0.5f);
            retreating  = true;
            Debug.Log("retreating = " + retreating + " | newXPos = " + newXPos);
            incorrectAnswerCount++;
        }

        // Checked with == right after the increment, so the load fires only on reaching the exact
        // value. With maxCorrect 3, the third correct answer loads buildIndex+2.
        if( correctAnswerCount  == maxCorrect)
        {
            // LoadScene completes on the next frame, so the removal and coroutine below still run.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
        }

        if( incorrectAnswerCount == maxIncorrect)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }

        // Removes the first matching reference, so the same question is not picked again until the
        // pool refills.
        unansweredQuestions.Remove(currentQuestion);
        StartCoroutine(TransitionToNextQuestion());
    }



    public void closeQuizPanel()
    {
        dockThePanel = true;
    }


    public void closeCompletedQuizPanel()
    {
        dockThePanel = true;
        StartCoroutine(TransitionToNextQuestion());
    }

}
