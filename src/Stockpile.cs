/*
 * Keeps a count of each held stock by name and rebuilds a text list of them after every change.
 * Start must run before any call, as it creates the dictionary.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Stockpile : MonoBehaviour
{
    private Dictionary<string, int> m_stocks;

    [SerializeField]
    private Transform m_stockUIParent;
    [SerializeField]
    private Transform m_stockUIPrefab;

    // Start is called before the first frame update
    void Start()
    {
        m_stocks = new Dictionary<string, int>();
    }

    public bool HoldingStock(string _st)
    {
        // A key stays after its count drops to zero, so this still returns true then.
        return m_stocks.ContainsKey(_st);
    }

    public void AddStock(string _st, int _count)
    {
        if (m_stocks.ContainsKey(_st))
        {
            m_stocks[_st] += _count;
        }
        else
        {
            m_stocks[_st] = _count;
        }
        UpdateDisplay();
    }

    public int RemoveStocks(string _st, int _count)
    {
        if (m_stocks.ContainsKey(_st))
        {
            int countToReturn = 0;
            // Removes at most what is held: holding 5 and asking for 8 returns 5 and leaves an
            // entry of 0.
            if (m_stocks[_st] > _count)
            {
                m_stocks[_st] -= _count;
                countToReturn = _count;
            }
            else
            {
                countToReturn = m_stocks[_st];
                m_stocks[_st] = 0;
            }
            UpdateDisplay();
            return countToReturn;
        }
        return 0;
    }

    private void UpdateDisplay()
    {
        // Destroy takes effect at the end of the frame, so childCount and indices stay stable
        // during this loop; zero counts still get a label.
        for (int i = 0; i < m_stockUIParent.childCount; i++)
        {
            Destroy(m_stockUIParent.GetChild(i).gameObject);
        }

        foreach (var stock in m_stocks)
        {
            
            var element = Instantiate(m_stockUIPrefab, m_stockUIParent);
            var label = element.GetComponent<TextMeshProUGUI>();
            label.text = $"{stock.Key} x{stock.Value}";
        }   
    }
}
