using UnityEngine;

public class quitgame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void OnClick()
	{
        // Has no effect in the Unity editor; only built players quit.
        Application.Quit();
	}
}
