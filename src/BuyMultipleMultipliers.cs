/*
 * Buys multipliers in bulk the same way: the typed count drives repeated UpgradeMultiplier calls
 * on the Persistance object found by name at Start.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BuyMultipleMultipliers : MonoBehaviour
{
	public GameObject Persistance;
	public Persistance persistanceScript;

    public int NumberToBuy;

    public TMP_InputField QuantityInput;

    // Start is called before the first frame update
    void Start()
    {
		Persistance = GameObject.Find("Persistance");
		persistanceScript = Persistance.GetComponent<Persistance>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnClick()
    {
        NumberToBuy = int.Parse(QuantityInput.text);
        // Values of zero or less buy nothing. A count of 4 calls the single purchase four times,
        // each at whatever price Persistance holds at that moment.
        if (NumberToBuy > 0)
        {
            for (int i = 0; i < NumberToBuy; i++)
            {
                persistanceScript.UpgradeMultiplier();
            }
        }
    }
}
