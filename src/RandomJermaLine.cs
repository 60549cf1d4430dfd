using UnityEngine;
using TMPro;
public class RandomJermaLine : MonoBehaviour
{
    public string[] JermaWelcomeStrings;
    public TMP_Text JermaText;
    // Start is called before the first frame update
    void Start()
    {
        // With int arguments Random.Range excludes the upper bound, so every entry can be picked.
        // An empty array throws here.
        JermaText.text = JermaWelcomeStrings[Random.Range(0, JermaWelcomeStrings.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ThanksForPurchase()
    {
        JermaText.text = "Thanks for your purchase!";
    }
}
