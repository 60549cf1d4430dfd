using UnityEngine;

public class FriendsTabOpenScript : MonoBehaviour
{
	public GameObject FriendsTab;
	public FriendsTabOpener FriendsTabScript;
    // Start is called before the first frame update
    void Start()
    {
		// Needs an active object named "FriendsTab"; Find returns null otherwise.
		FriendsTab = GameObject.Find("FriendsTab");
		FriendsTabScript = FriendsTab.GetComponent<FriendsTabOpener>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void OnClick()
	{
		FriendsTabScript.OpenFriendsTab();
	}
}
