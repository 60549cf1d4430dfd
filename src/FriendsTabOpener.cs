/*
 * Opens the friends panel for signed-in players and a not-logged-in panel for everyone else. The
 * object stays alive across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Unity.Services.Leaderboards;
using Unity.Services.CloudSave;
using Unity.Services.Authentication;
using Unity.Services.Leaderboards.Models;
using Unity.Services.Friends;
using Unity.Services.Friends.Http;
using Newtonsoft.Json;
using Unity.Services.Core.Environments;

public class FriendsTabOpener : MonoBehaviour

{
	public GameObject FriendsTab;

	public GameObject NotLoggedInTab;
    // Start is called before the first frame update
    void Start()
    {
		// Keeping this object across scenes lets FriendsTabOpenScript in later scenes find it with
		// GameObject.Find.
		DontDestroyOnLoad(this);

		StartCoroutine("LoadFriends");
    }

	IEnumerator LoadFriends()
	{

			// The panel is shown for two seconds at startup and then hidden; the friends list is
			// logged after that.
			FriendsTab.SetActive(true);
			yield return new WaitForSeconds(2);
			FriendsTab.SetActive(false);

			Debug.Log(FriendsService.Instance.Friends);

	}

    // Update is called once per frame
    void Update()
    {
        
    }

	public void OpenFriendsTab()
	{
        if (AuthenticationService.Instance.IsSignedIn)
        {
            FriendsTab.SetActive(true);
        }
        else
        {
            NotLoggedInTab.SetActive(true);
        }
	}
}
