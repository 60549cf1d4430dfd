/*
 * Fills one leaderboard row from the slice of "TopClickScore" around the current player. The row
 * is highlighted when it belongs to the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using Unity.Services.Leaderboards;
using Unity.Services.CloudSave;
using Unity.Services.Authentication;
using Newtonsoft.Json;
using Unity.Services.Leaderboards.Models;

public class GetRangeLeaderboardScores : MonoBehaviour
{
	public TMP_Text LeaderboardName;
	public TMP_Text LeaderboardScore;
	public int LeaderboardPlace;
	
	public Image LeaderboardBackgroundImage;
	

    // Start is called before the first frame update
    void Start()
    {
		GetPlayerRange("TopClickScore", LeaderboardPlace);
		
		
    }

	public async void GetPlayerRange(string leaderboardId, int Leaderboardspot)
	{
		// Only four entries around the player are requested, so LeaderboardPlace should be between
		// 1 and 4.
		var maxResults = 4;

		LeaderboardScores scoresResponse = await LeaderboardsService.Instance
.GetPlayerRangeAsync(leaderboardId, new GetPlayerRangeOptions {RangeLimit = maxResults});
		Debug.Log(JsonConvert.SerializeObject(scoresResponse));
        // The slot is 1-based: LeaderboardPlace 2 reads Results[1], so the response must contain
        // at least that many entries.
        if (scoresResponse.Results[Leaderboardspot-1].PlayerId == Unity.Services.Authentication.AuthenticationService.Instance.PlayerId)
        {
			// The number shown is the slot, not the entry's Rank.
			LeaderboardName.text = "#" + Leaderboardspot.ToString() + ": You!";
            LeaderboardBackgroundImage.color = new Color32(255, 194, 25, 255);
        }
        else
        {
			// The last five characters are dropped, so a 12-character name shows its first 7;
			// names need at least five characters.
			LeaderboardName.text = "#" + Leaderboardspot.ToString() + ": " + scoresResponse.Results[Leaderboardspot-1].PlayerName.Substring(0, scoresResponse.Results[Leaderboardspot-1].PlayerName.Length - 5);
		}
        // The score uses two decimals, so 1500 shows as "$1500.00".
        LeaderboardScore.text = "$" + scoresResponse.Results[Leaderboardspot-1].Score.ToString("F2");
	}
    // Update is called once per frame
    void Update()
    {
        
    }

	public void GetRange()
	{
		GetPlayerRange("TopClickScore", LeaderboardPlace);
	}
}
