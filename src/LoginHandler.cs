/*
 * Initialises Unity Services and signs players in. Awake starts the initialisation, and Start
 * tries to resume a cached session anonymously. The Login and SignUp button hooks then pass the
 * two input fields to the username and password calls. Failures from those calls turn on the
 * ErrorHandler object and put the exception message in its text. A successful login writes a
 * success message and hides the login tab.
 */
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using Unity.Services.Authentication;
using Unity.Services.Core;
using UnityEngine;
using TMPro;

public class LoginHandler : MonoBehaviour
{
    public TMP_InputField Username;
    public TMP_InputField Password;
    /// <summary>
    /// Start replaces ErrorHandlerMessageTMP with the TMP_Text component on this object, so that
    /// component must exist.
    /// </summary>
    public GameObject ErrorHandler;
    public TMP_Text ErrorHandlerMessageTMP;
    public GameObject LoginTab;
    async void Awake()
    {
        try
        {
            // A failure is only logged, so later service calls run against uninitialised services.
            await UnityServices.InitializeAsync();
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    async Task SignInWithUsernamePasswordAsync(string username, string password)
    {
        try
        {
            // The lines after this await run only if sign-in succeeds, because a failure jumps to
            // a catch block.
            await AuthenticationService.Instance.SignInWithUsernamePasswordAsync(username, password);
            ErrorHandlerMessageTMP.text = "Success! Logged In!"; 

            // Not awaited; the fetched name is discarded here and only refreshes the service's
            // cached value.
            AuthenticationService.Instance.GetPlayerNameAsync(true);

            Debug.Log("SignIn is successful.");
            // The tab is hidden only on success, so after an error the player can retry in the
            // same fields.
            LoginTab.SetActive(false);
        }
        catch (AuthenticationException ex)
        {
            // Both catch blocks show the same error; RequestFailedException covers failures that
            // are not AuthenticationException.
            ErrorHandler.SetActive(true);
            ErrorHandlerMessageTMP.text = "Error: " + ex.Message; 
            Debug.LogException(ex);
        }
        catch (RequestFailedException ex)
        {
            ErrorHandler.SetActive(true);
            ErrorHandlerMessageTMP.text = "Error: " + ex.Message; 
            Debug.LogException(ex);
        }
    }

    async Task SignUpWithUsernamePasswordAsync(string username, string password)
    {
        try
        {
            await AuthenticationService.Instance.SignUpWithUsernamePasswordAsync(username, password);
            // The display name is set to the username only after the account is created; if this
            // step fails, the account already exists.
            await AuthenticationService.Instance.UpdatePlayerNameAsync(username);
            AuthenticationService.Instance.GetPlayerNameAsync(true);


            // A successful sign-up shows no message and does not hide the login tab.
            Debug.Log("SignUp is successful.");
        }
        catch (AuthenticationException ex)
        {
            ErrorHandler.SetActive(true);
            ErrorHandlerMessageTMP.text = "Error: " + ex.Message; 
            Debug.LogException(ex);
        }
        catch (RequestFailedException ex)
        {
            ErrorHandler.SetActive(true);
            ErrorHandlerMessageTMP.text = "Error: " + ex.Message; 
            Debug.LogException(ex);
        }
    }

    async Task SignInCachedUserAsync()
    {
        // The service can't be used before the initialisation that Awake started has finished.
        await UnityServices.InitializeAsync();

        // Check if a cached player already exists by checking if the session token exists
        if (!AuthenticationService.Instance.SessionTokenExists)
        {
            // if not, then do nothing
            return;
        }

        // Sign in Anonymously
        // This call will sign in the cached player.
        try
        {
            await AuthenticationService.Instance.SignInAnonymouslyAsync();
            Debug.Log("Sign in anonymously succeeded!");

            // Shows how to get the playerID
            Debug.Log($"PlayerID: {AuthenticationService.Instance.PlayerId}");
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
    // Start is called before the first frame update
    void Start()
    {
        // Started without awaiting, so the next line and the rest of Start run before the cached
        // sign-in finishes.
        SignInCachedUserAsync();
        // This overrides any text reference assigned in the Inspector.
        ErrorHandlerMessageTMP = ErrorHandler.GetComponent<TMP_Text>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SignUp()
    {
        // The fields are read at click time, so edits made after an earlier failure are what gets
        // sent.
        SignUpWithUsernamePasswordAsync(Username.text, Password.text);
    }

    public void Login()
    {
        SignInWithUsernamePasswordAsync(Username.text, Password.text);
    }
}
