/*
 * Mirrors Persistance's cash, multiplier and dwarf count into three text labels every frame.
 */
using UnityEngine;
using TMPro;

public class CashText : MonoBehaviour
{
	public GameObject Persistance;
	public Persistance PerScript;
	private TMP_Text CashTMPText;
    public TMP_Text MultTMPText;
    public TMP_Text DwarfTMPText;
    // Start is called before the first frame update
    void Start()
    {
		Persistance = GameObject.Find("Persistance");
		Debug.Log(Persistance);
		PerScript = Persistance.GetComponent<Persistance>();
		// The cash label sits on this same GameObject; the other two labels are assigned in the
		// inspector.
		CashTMPText = GetComponent<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // F2 gives two decimals, so a cash value of 12.5 shows as "Cash: $12.50".
        CashTMPText.text = "Cash: $" + PerScript.Cash.ToString("F2");
        MultTMPText.text = "Multiplier " + PerScript.Multiplier.ToString() + "x";
        DwarfTMPText.text = "Dwarves: " + PerScript.Dwarves.ToString();
    }
}
