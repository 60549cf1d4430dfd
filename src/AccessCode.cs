using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class AccessCode : MonoBehaviour
{
	public TMP_InputField Password;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void pass()
	{
		// Exact, case-sensitive match; only then is the scene at build index 4 loaded.
		if (Password.text == "ACCESS_CODE_PLACEHOLDER")
		{
			SceneManager.LoadScene(4);
		}
	}

	public void nocode()
	{
		// Opens in the system browser.
		Application.OpenURL("https://video.example/watch?v=access-code");
	}
}
