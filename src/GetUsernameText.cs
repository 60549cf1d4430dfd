using UnityEngine;
using TMPro;
using Unity.Services.Authentication;
using UnityEngine.SceneManagement;
using Unity.Services.Core;
using System;

public class GetUsernameText : MonoBehaviour
{
	public TMP_Text UsernameText;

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


    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame, so the label updates once a name arrives after sign-in.
        UsernameText.text = AuthenticationService.Instance.PlayerName;
    }
}
