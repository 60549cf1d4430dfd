using UnityEngine;
using TMPro;

/// <summary>
/// Shows the current multiplier cost, refreshed every frame. It needs a scene object named
/// "Persistance" and a TMP_Text on this object.
/// </summary>
public class MultButtonTextUpgrade : MonoBehaviour
{
    public GameObject Persistance;
    public Persistance PerScript;
    TMP_Text MultCostTMPText;
    // Start is called before the first frame update
    void Start()
    {
        Persistance = GameObject.Find("Persistance");
        Debug.Log(Persistance);
        PerScript = Persistance.GetComponent<Persistance>();
        MultCostTMPText = GetComponent<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        MultCostTMPText.text = "Upgrade Multiplier: " + PerScript.MultiplierCost.ToString();
    }
}
