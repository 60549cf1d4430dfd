/*
 * Buys dwarves in bulk. It reads a count from a text field and calls the single purchase on the
 * shared Persistance object that many times.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BuyMultipleDwarves : MonoBehaviour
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
        // int.Parse throws on empty or non-numeric text, so nothing below runs for that click.
        NumberToBuy = int.Parse(QuantityInput.text);
        Debug.Log(NumberToBuy);
        // Zero or negative counts skip the loop. Each pass is a separate UpgradeDwarves call, so 3
        // means three single purchases in a row.
        if (NumberToBuy > 0)
        {
            Debug.Log("good enough");
            for (int i = 0; i < NumberToBuy; i++)
            {
                persistanceScript.UpgradeDwarves();
            }
        }

    }
}
