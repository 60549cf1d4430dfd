/*
 * Creates, joins, leaves and deletes a two-player lobby through Unity Lobby, keeping the current
 * lobby in CurrentLobby. Creating a lobby also starts a coroutine that pings the service every 15
 * seconds and shows the delete button. Deleting stops that coroutine and hides the button, so
 * DeleteLobby needs a prior successful create.
 */
using Unity.Services.Authentication;
using Unity.Services.Core;
using UnityEngine;
using TMPro;
using Unity.Services.Lobbies;
using Unity.Services.Lobbies.Models;
using System.Collections;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

public class Lobbying : MonoBehaviour
{
    public GameObject DeleteLobbyButton;
    public TMP_InputField Code;
    public Lobby CurrentLobby;
    public Coroutine Heartbeat;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private async Task<Lobby> CreateLobbyWithHeartbeatAsync()
    {
        var lobbyName = "lobby";
        var maxPlayers = 2;
        var options = new CreateLobbyOptions();

        var lobby = await LobbyService.Instance.CreateLobbyAsync(lobbyName, maxPlayers, options);
        CurrentLobby = lobby;
        Debug.Log(JsonConvert.SerializeObject(lobby));

        // WaitForSecondsRealtime inside the coroutine keeps the 15-second pings going even when
        // Time.timeScale is zero.
        Heartbeat = StartCoroutine(HeartbeatLobbyCoroutine(lobby.Id, 15));

        DeleteLobbyButton.SetActive(true);

        return lobby;
    }

    private IEnumerator HeartbeatLobbyCoroutine(string lobbyId, float waitTimeSeconds)
    {
        var delay = new WaitForSecondsRealtime(waitTimeSeconds);

        // The loop has no exit, so only StopCoroutine in DeleteLobby ends the pings.
        while (true)
        {
            // The ping task is not awaited, so each ping is sent without waiting for the previous
            // one to finish.
            LobbyService.Instance.SendHeartbeatPingAsync(lobbyId);
            yield return delay;
        }
    }

    /// <summary>
    /// Button hook. It starts the task without awaiting it.
    /// </summary>
    public void CreateLobby()
    {
        CreateLobbyWithHeartbeatAsync();
    }

    public async void DeleteLobby()
    {
        try
        {
            // The heartbeat is stopped and the button hidden only after deletion succeeds; on a
            // LobbyServiceException both stay as they were.
            await LobbyService.Instance.DeleteLobbyAsync(CurrentLobby.Id);
            StopCoroutine(Heartbeat);
            DeleteLobbyButton.SetActive(false);
        }
        catch (LobbyServiceException e)
        {
            Debug.Log(e);
        }
    }

    public async void JoinLobby()
    {
        try
        {
            // If the join fails, CurrentLobby keeps its previous value.
            CurrentLobby = await LobbyService.Instance.JoinLobbyByCodeAsync(Code.text);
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

            // Removes this signed-in player by ID; CurrentLobby still refers to the lobby
            // afterwards.
            await LobbyService.Instance.RemovePlayerAsync(CurrentLobby.Id, playerId);
        }
        catch (LobbyServiceException e)
        {
            Debug.Log(e);
        }
    }
}
