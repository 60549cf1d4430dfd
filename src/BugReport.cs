/*
 * Each of the three button handlers opens a different external web form in the system browser.
 */
using UnityEngine;

public class BugReport : MonoBehaviour
{
	public void ReportBugClick()
	{
		Application.OpenURL("https://forms.example/report-bug");
	}

	public void AddMeToTheGameClick()
	{
		Application.OpenURL("https://forms.example/add-me");
	}

	public void SubmissionBoxClick()
	{
		Application.OpenURL("https://forms.example/submission-box");
	}
}
