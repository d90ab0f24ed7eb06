/*
 * Turns sold stock into money, keeps the running total and shows it as dollars to two decimals.
 */
using TMPro;
using UnityEngine;

public class Wallet : MonoBehaviour
{
    public float m_CurrentSales = 0;
    [SerializeField]
    private TextMeshProUGUI m_text;
    public PlayerData m_PlayerDataRef;
    public PlayerPerk m_DilligencePerk;
    public PlayerPerk m_ObservationPerk;
    public PlayerPerk m_TeamworkPerk;
    public PlayerPerk m_CapitalisationPerk;
    public PlayerPerk m_OptioneeringPerk;
    public PlayerPerk m_MindfulnessPerk;
    public AudioSource m_SellSound;

    private void Start()
    {
        m_text.text = "$" + m_CurrentSales.ToString("0.00");
    }

    public float SellStock(int _SellCount, string _StockName, float _stockScaler, float _stockPrice)
    {
        // Example: 10 units at capitalisation 1, scalar 1.1 and price 0.5 earn 5.5, or 11 with the
        // capitalisation perk. Each sale also plays a sound and levels the player up.
        float val = _SellCount * m_PlayerDataRef.m_Capitalisation * _stockScaler * _stockPrice;
        if (m_PlayerDataRef.m_CurrentPerks.Contains(m_CapitalisationPerk))
        {
            val *= 2;
        }
        m_CurrentSales += val;
        m_text.text = "$" + m_CurrentSales.ToString("0.00");
        m_SellSound.Play();
        m_PlayerDataRef.LevelUp();
        return val;
    }


    private void Update()
    {
    }
}
