/*
 * Shows a random loading line, then after a short delay plays the scene transition's closing
 * animation and loads the scene at build index 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;

public class LoadScreenPassby : MonoBehaviour
{
    public TMP_Text LoadingText;
    public string[] LoadingStrings;
    public GameObject SceneTransition;
    public Animator SceneTransitionAnim;
    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can
        // come up; an empty array throws.
        LoadingText.text = LoadingStrings[Random.Range(0, LoadingStrings.Length)];
        // The coroutine's first wait is 2 seconds, so the animator found on the next lines is
        // ready before it is used.
        StartCoroutine("StartLoading");
        SceneTransition = GameObject.Find("SceneTransition");
        SceneTransitionAnim = SceneTransition.GetComponent<Animator>();
    }

    private IEnumerator StartLoading()
    {
        yield return new WaitForSeconds(2f);
        SceneTransitionAnim.SetTrigger("EndSceneAnim");
        // This quarter second lets the closing animation play before the scene is replaced.
        yield return new WaitForSeconds(.25f);
        SceneManager.LoadScene(9);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
