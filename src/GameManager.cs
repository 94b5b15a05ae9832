using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;//allows us to work with lists.


/// <summary>
/// Runs the classroom quiz panel. It locks player movement while the panel is on screen and slides
/// the panel away when dismissed.
/// </summary>
public class GameManager : MonoBehaviour
{

    public Question[] questions;
    /// <summary>
    /// Static, so progress survives scene reloads. Other quiz managers have their own static lists.
    /// </summary>
    private static List<Question> unansweredQuestions;//only want 1 list, therefore static
    private Question currentQuestion;
    private int selectedAnswer;
    private string response;

	[Header("SETUP Question & Answer Text Fields")]
    [SerializeField] private Canvas questionPanel;
	[SerializeField] private Text curQuestionText;
	[SerializeField] private Button curAnswerButton0;
	[SerializeField] private Button curAnswerButton1;
	[SerializeField] private Button curAnswerButton2;
    [SerializeField] private Button curAnswerButton3;
    [SerializeField] private Button closePanelButton;
    [SerializeField] private Button closePanelButton2;
    
    private float panelDockedYpos;

    private bool dockThePanel;
    private bool stopInput;

    [SerializeField] private float timeBetweenQuestions;

	// Start is called before the first frame update
	void Start()
    {
		// Only refill when the pool is missing or empty, so questions already answered stay out
		// after a reload.
		if (unansweredQuestions == null || unansweredQuestions.Count == 0)
		{
			unansweredQuestions = questions.ToList<Question>();//converts our input, or Question[] array, into a List.
		}

        SetCurrentQuestion();
	}
    
    //Sets the current question & answers
    void SetCurrentQuestion()
    {
        if(unansweredQuestions.Count > 0)
        {
            //These two lines select the current question
			int randomQuestionIndex = Random.Range(0, unansweredQuestions.Count);//Picks a random question between 0 & the question total
			currentQuestion = unansweredQuestions[randomQuestionIndex];//Sets the current Question/answers based off the random # generator

            curAnswerButton0.gameObject.SetActive(true);//Turns on the curAnswerButton
            curAnswerButton1.gameObject.SetActive(true);
            curAnswerButton2.gameObject.SetActive(true);
            curAnswerButton3.gameObject.SetActive(true);

            closePanelButton.gameObject.SetActive(true);
            closePanelButton2.gameObject.SetActive(false);

            //These lines set the question & answers from the questions selected
            curQuestionText.text = currentQuestion.ask;
            curAnswerButton0.GetComponentInChildren<Text>().text = currentQuestion.answers[0];
            curAnswerButton1.GetComponentInChildren<Text>().text = currentQuestion.answers[1];
            curAnswerButton2.GetComponentInChildren<Text>().text = currentQuestion.answers[2];
            curAnswerButton3.GetComponentInChildren<Text>().text = currentQuestion.answers[3];
        }
        else
        {
            // Refilled right away, so after the completion message the next request starts a full
            // new round.
            unansweredQuestions = null;
            unansweredQuestions = questions.ToList<Question>();
            curQuestionText.text = "I have asked you all of the questions that I have. If you'd like me to quiz you again, just ask.";
            curAnswerButton0.gameObject.SetActive(false);
            curAnswerButton1.gameObject.SetActive(false);
            curAnswerButton2.gameObject.SetActive(false);
            curAnswerButton3.gameObject.SetActive(false);
            closePanelButton.gameObject.SetActive(false);
            closePanelButton2.gameObject.SetActive(true);

            //scenario where the player got through our current stash of questions.
            //currently running through the same questions.
        }
    }

    IEnumerator TransitionToNextQuestion()
    {
        yield return new WaitForSeconds(timeBetweenQuestions);
        SetCurrentQuestion();
    }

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
    
    /// <summary>
    /// Hiding the answer and close buttons stops a second answer or an early close while the
    /// feedback shows.
    /// </summary>
    public void checkAnswer()
    {

        curAnswerButton0.gameObject.SetActive(false);
        curAnswerButton1.gameObject.SetActive(false);
        curAnswerButton2.gameObject.SetActive(false);
        curAnswerButton3.gameObject.SetActive(false);

        closePanelButton.gameObject.SetActive(false);

        if (currentQuestion.correctAnswer == selectedAnswer)
        {
            curQuestionText.text = "Very good!  That's correct.";
        }
        else
        {
            // correctAnswer must be a valid index into answers, or this line throws.
            curQuestionText.text = "I'm sorry, but the correct answer is... '" + currentQuestion.answers[currentQuestion.correctAnswer] + "'.";
        }

        // Removed whether the answer was right or wrong, so each question is asked once per round.
        unansweredQuestions.Remove(currentQuestion);
        StartCoroutine(TransitionToNextQuestion());
    }

    public void closeQuizPanel()
    {
        dockThePanel = true;
    }


    /// <summary>
    /// The completion panel button also queues the next question from the refilled pool.
    /// </summary>
    public void closeCompletedQuizPanel()
    {
        dockThePanel = true;
        StartCoroutine(TransitionToNextQuestion());
    }

    void Update()
    {
        // The panel counts as shown above y = -5. Adventure Creator movement and interaction are
        // toggled every frame to match.
        if(questionPanel.transform.position.y > -5)//the if checks to see if it's still displayed and locks movement if it is.  Once it's gone, movement is back on
        {
            AC.KickStarter.stateHandler.SetMovementSystem(false); //Freezes the player, so they can't inadvertently walk away
            AC.KickStarter.stateHandler.SetInteractionSystem(false);
        }
        else
        {
            AC.KickStarter.stateHandler.SetMovementSystem(true);
            AC.KickStarter.stateHandler.SetInteractionSystem(true);
        }

        if(dockThePanel == true)
        {
            // Docking stops below -6, past the -5 unlock line, so control returns just before the
            // slide ends.
            if(questionPanel.transform.position.y > -6)
            {
                // Moves down 8 units per second, scaled by frame time.
                questionPanel.transform.Translate(Vector3.up * -8 * Time.deltaTime);
            }
            else
            {
                dockThePanel = false;
            }
            
        }

    }

}
