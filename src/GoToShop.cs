/*
 * Plays the shared exit transition, then loads the scene number set in the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToShop : MonoBehaviour
{
	public GameObject SceneTransition;
	public SceneTransitionAnimScript SceneTransitionScript;
    public int SceneToLoad;
    // Start is called before the first frame update
    void Start()
    {
		// An object named "SceneTransition" with the animation script must exist in the current
		// scene, or this lookup fails.
		SceneTransition = GameObject.Find("SceneTransition");
		SceneTransitionScript = SceneTransition.GetComponent<SceneTransitionAnimScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void LoadScene()
	{
        StartCoroutine("LoadSceneAnim");
	}

    IEnumerator LoadSceneAnim()
    {
        SceneTransitionScript.PlayExitAnim();
        // The quarter-second wait lets the exit animation play before the scene is replaced.
        yield return new WaitForSeconds(.25f);
        SceneManager.LoadScene(SceneToLoad);
    }
}
