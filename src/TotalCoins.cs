using UnityEngine;
using UnityEngine.UI;

public class TotalCoins : MonoBehaviour
{

    public Text totalCoinsText;
    public int totalCoins;

    public static TotalCoins _instance;


    public void Awake()
    {

        // Only the first instance is kept. Later copies destroy their whole GameObject, including
        // any other components on it.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Get total coins and put the value on text.
    void Start()
    {
        UpdateCoins();
    }

  
    
    
  
    void UpdateCoins()
    {
        // A missing key reads as 0, so a new player starts with 0 coins.
        totalCoins = PlayerPrefs.GetInt("NewTotalCoins");
        totalCoinsText.text = totalCoins.ToString();
    }

    // and update the value of 'totalCoins' by Adding Coins
    public void AddCoins(int AddingCoins)
    {
        // Both changes read the stored value instead of the totalCoins field, so the saved balance
        // is the source of truth. SubtractCoins does no check and can drive it below zero.
        PlayerPrefs.SetInt("NewTotalCoins", PlayerPrefs.GetInt("NewTotalCoins") + AddingCoins);
        UpdateCoins();
    }
    public int getCoinCount()
    {
        return PlayerPrefs.GetInt("NewTotalCoins", 0);
    }
    // and update the value of 'totalCoins' by Subtracting Coins
    public void SubtractCoins(int SubtractingCoins)
    {
        PlayerPrefs.SetInt("NewTotalCoins", PlayerPrefs.GetInt("NewTotalCoins") - SubtractingCoins);
        UpdateCoins();
    }

}
