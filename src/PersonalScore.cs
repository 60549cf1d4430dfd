using Unity.Services.Leaderboards;
using UnityEngine;
using System;
using TMPro;
using Unity.Services.Authentication;
using Unity.Services.Core;
using Unity.Services.Leaderboards.Exceptions;
using Unity.Services.Leaderboards.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;

/// <summary>
/// Shows the player's "TopClickScore" entry after submitting the current Cash.
/// </summary>
public class PersonalScore : MonoBehaviour
{
    public TMP_Text ScoreText;
    public GameObject ScoreTextObject;
    public GameObject NotLoggedInObj;
    public GameObject Persistance;
    // Start is called before the first frame update
    async void Start()
    {
        Persistance = GameObject.Find("Persistance");
        // The read waits for the submit, so it shows the score just sent; it runs even when the
        // submit fails.
        try
        {
            await AddScore();
        }
        finally
        {
            GetPlayerScore();
        }
    }

    public async void GetPlayerScore()
    {
        try
        {
            var response = await LeaderboardsService.Instance.GetPlayerScoreAsync("TopClickScore");
            Debug.Log(JsonConvert.SerializeObject(response));
            // Shown with two decimals: 1234.5 becomes "1234.50".
            ScoreText.text = response.Score.ToString("F2");
        }
        catch (RequestFailedException e)
        {
            // No signed-in player, or no entry yet.
            NotLoggedInObj.SetActive(true);
            Debug.LogException(e);
        }
    }

    public async Task AddScore()
    {
        await LeaderboardsService.Instance.AddPlayerScoreAsync("TopClickScore", Persistance.GetComponent<Persistance>().Cash);
    }

    /// <summary>
    /// Requests entries around the player with RangeLimit 5 and only logs them.
    /// </summary>
    public async void GetPlayerRange(string leaderboardId)
    {
        int maxResults = 5;
        var response = await LeaderboardsService.Instance.GetPlayerRangeAsync(leaderboardId, new GetPlayerRangeOptions { RangeLimit = maxResults } );
        Debug.Log (JsonConvert.SerializeObject (response));
    }
    public void GetRangeScore()
    {
        GetPlayerRange("TopClickScore");
    }
}
