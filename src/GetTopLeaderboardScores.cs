/*
 * Shows one entry of the global "TopClickScore" leaderboard, chosen by RankingNumber, once a
 * player has signed in.
 */
using Unity.Services.Leaderboards;
using Unity.Services.CloudSave;
using Unity.Services.Authentication;
using Unity.Services.Leaderboards.Models;
using JetBrains.Annotations;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using TMPro;

public class GetTopLeaderboardScores : MonoBehaviour
{
    public int RankingNumber;

    public TMP_Text ScoreText;
    public TMP_Text ScoreTextCash;

    public async void GetLeaderboardScore(int RankingNumber)
    {

		// Offset is rank minus one and one result is returned, so RankingNumber 3 skips two
		// entries and shows the third.
		LeaderboardScoresPage scoresResponse = await LeaderboardsService.Instance
		  .GetScoresAsync("TopClickScore", new GetScoresOptions {Offset = (RankingNumber - 1), Limit = 1});
		Debug.Log(JsonConvert.SerializeObject(scoresResponse));

        // The same five-character trim applies, so a name must be at least five characters long.
        ScoreText.text = "#" + RankingNumber.ToString() + ": " + scoresResponse.Results[0].PlayerName.Substring(0, scoresResponse.Results[0].PlayerName.Length - 5);
        ScoreTextCash.text = "$" + scoresResponse.Results[0].Score.ToString("F2");
    }

    IEnumerator GetScoreAfterSignIn()
    {
        Debug.Log("Waiting for account login...");
        // WaitUntil checks every frame, so the query is sent only after sign-in completes.
        yield return new WaitUntil(() => AuthenticationService.Instance.IsSignedIn);
        GetLeaderboardScore(RankingNumber);

    }
    private void Start()
    {
       StartCoroutine(GetScoreAfterSignIn());
      
    }
   
    private void Update()
    {

    }
}
