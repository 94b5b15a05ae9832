using UnityEngine;
using UnityEngine.UI;
using System.Linq;//allows us to work with lists.

public class LaunchQuizPanel : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

        // Makes sure the object is active when the scene starts.
        this.gameObject.SetActive(true);

    }
}
