using Unity.Services.Authentication;
using Unity.Services.Core;
using UnityEngine;
using TMPro;
using Unity.Services.Lobbies;
using Unity.Services.Lobbies.Models;
using System.Collections;
using System;
using System.Threading.Tasks;

public class Lobbying : MonoBehaviour
{
    public GameObject DeleteLobbyButton;
    public TMP_InputField Code;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Creates a two-player lobby named "lobby" with default options, then sends heartbeats every
    /// 15 seconds.
    /// </summary>
    private async Task<Lobby> CreateLobbyWithHeartbeatAsync()
    {
        var lobbyName = "lobby";
        var maxPlayers = 2;
        var options = new CreateLobbyOptions();

        var lobbyTask = LobbyService.Instance.CreateLobbyAsync(lobbyName, maxPlayers, options);

        var lobby = await lobbyTask;

        StartCoroutine(HeartbeatLobbyCoroutine(lobby.Id, 15));

        DeleteLobbyButton.SetActive(true);

        return lobby;
    }

    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale. The ping is not awaited, so a slow ping never
    /// delays the next one. The loop runs until the coroutine stops or this object is destroyed.
    /// </summary>
    private IEnumerator HeartbeatLobbyCoroutine(string lobbyId, float waitTimeSeconds)
    {
        var delay = new WaitForSecondsRealtime(waitTimeSeconds);

        while (true)
        {
            LobbyService.Instance.SendHeartbeatPingAsync(lobbyId);
            yield return delay;
        }
    }

    public async void DeleteLobby()
    {
    }

    /// <summary>
    /// Joins with the code typed into Code. Service errors are only logged.
    /// </summary>
    public async void JoinLobby()
    {
        try
        {
            await LobbyService.Instance.JoinLobbyByCodeAsync(Code.text);
        }
        catch (LobbyServiceException e)
        {
            Debug.Log(e);
        }
    }

    public async void LeaveLobby()
    {
        try
        {
            string playerId = AuthenticationService.Instance.PlayerId;

            await LobbyService.Instance.RemovePlayerAsync("lobbyId", playerId);
        }
        catch (LobbyServiceException e)
        {
            Debug.Log(e);
        }
    }
}
