/*
 * Changes the signed-in player's password from two input fields, after initializing Unity Services
 * in Awake.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Unity.Services.Authentication;
using Unity.Services.Core;
using TMPro;

public class ChangePasswordScript : MonoBehaviour
{
	public TMP_InputField OldPassword;
	public TMP_InputField NewPassword;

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

	async Task UpdatePasswordAsync(string currentPassword, string newPassword)
	{
		try
		{
			// Authentication failures and request failures are both only logged, so the player
			// gets no on-screen result either way.
			await AuthenticationService.Instance.UpdatePasswordAsync(currentPassword, newPassword);
			Debug.Log("Password updated.");
		}
		catch (AuthenticationException ex)
		{
			Debug.LogException(ex);
		}
		catch (RequestFailedException ex)
		{
			Debug.LogException(ex);
		}
	}

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

	public void ChangePassword()
	{
		// Fire-and-forget: the button handler returns before the update completes.
		UpdatePasswordAsync(OldPassword.text, NewPassword.text);
	}
}
