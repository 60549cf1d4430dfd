/*
 * Shows either the login panel or the player's ID card, depending on whether a player is signed
 * in. Unity Services are initialized in Awake, before Start and before any click. Signing out
 * hides the ID card again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Unity.Services.Leaderboards;
using Unity.Services.CloudSave;
using Unity.Services.Authentication;
using Unity.Services.Leaderboards.Models;
using Unity.Services.Core;
using System;

public class AccountUIOpen : MonoBehaviour
{
	public GameObject Login;
	public GameObject IDCard;

    public bool SignedIn;

    private async void Awake()
    {
        try
        {
            await UnityServices.InitializeAsync();
        }
        catch (Exception exception)
        {
            // An error occurred during services initialization.
            Debug.LogException(exception);
        }

    }
    // Start is called before the first frame update
    void Start()
    {
		// The login panel starts hidden and appears only through Click when no player is signed
		// in.
		Login.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	
	public void Click()
	{
        if (AuthenticationService.Instance.IsSignedIn)
        {
            IDCard.SetActive(true);
        }
        else
        {
            Login.SetActive(true);
        }
	}

	public void SignOut()
    {
        // True is the clearCredentials argument, so the cached session is dropped along with the
        // sign-out.
        AuthenticationService.Instance.SignOut(true);
        IDCard.SetActive(false);
    }
}
