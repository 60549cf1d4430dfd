using UnityEngine;

public class SceneTransitionAnimScript : MonoBehaviour
{
	public GameObject SceneTransition;
	public Animator SceneTransitionAnimator;
    // Start is called before the first frame update
    void Start()
    {
		SceneTransitionAnimator = SceneTransition.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void PlayExitAnim()
	{
		// The trigger name must match the Animator parameter exactly, or no transition plays.
		SceneTransitionAnimator.SetTrigger("EndSceneAnim");
	}
}
