using UnityEngine;

public class SetInvisible : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Objects without a renderer are left alone. The log only reports which case was hit.
        if(GetComponent<Renderer>()) //If a renderer exists on this object, then
        {
            // The collider and triggers keep working. Only drawing is turned off.
            GetComponent<Renderer>().enabled = false; //Set the renderer to false. Invisible but persists in scene for triggers to interact with.
            Debug.Log("THERE's A RENDERER");
        }
        else
        {
            Debug.Log("THERE IS NO RENDERER");
        }
    }
}
