using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HatShopCheckUnlocked : MonoBehaviour
{

	public GameObject Persistance;
	public Persistance PersistanceScript;

	public GameObject HatButton;
    // Start is called before the first frame update
    void Start()
    {
		// Requires an active object named "Persistance"; Find returns null otherwise.
		Persistance = GameObject.Find("Persistance");
		PersistanceScript = Persistance.GetComponent<Persistance>();

		// Once the hat shop is unlocked, its purchase button is hidden.
		if (PersistanceScript.HatShopUnlocked)
		{
			HatButton.SetActive(false);
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
