using UnityEngine;
using TMPro;

public class DwarfButtonTextUpgrade : MonoBehaviour
{
	public GameObject Persistance;
	public Persistance PerScript;
	private TMP_Text DwarfCostTMPText;
    // Start is called before the first frame update
    void Start()
    {
		// Requires an object named "Persistance"; otherwise GetComponent throws.
		Persistance = GameObject.Find("Persistance");
		Debug.Log(Persistance);
		PerScript = Persistance.GetComponent<Persistance>();
		DwarfCostTMPText = GetComponent<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the price follows each purchase without events.
        DwarfCostTMPText.text = "Hire Dwarves: " + PerScript.DwarfCost.ToString();
    }
}
