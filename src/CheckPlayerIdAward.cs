using UnityEngine;

public class CheckPlayerIdAward : MonoBehaviour
{
	public GameObject GoldenAward;
    public GameObject SilverAward;
    // Start is called before the first frame update
    void Start()
    {
	    // Each award shows only for one exact player ID. The checks are independent, so one ID
	    // could match both.
	    if (Unity.Services.Authentication.AuthenticationService.Instance.PlayerId == "GOLDEN_AWARD_PLAYER_ID")
	    {
		    GoldenAward.SetActive(true);
		}
        
        if (Unity.Services.Authentication.AuthenticationService.Instance.PlayerId == "SILVER_AWARD_PLAYER_ID")
        {
            SilverAward.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
