/*
 * Simulates and plots one stock price. UpdateValue rolls a random move with odds chosen by SetDay,
 * refreshes the labels and passes the price to AddValue, which stores it and respaces every
 * plotted point across the graph's width. OnPostRender then draws a grey frame with quarter lines
 * and the price line in viewport space, each segment red when it falls and green otherwise.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StockMarket : MonoBehaviour
{
    [SerializeField]
    private Material m_lineMaterial;

    private List<Vector3> m_points;
    private List<float> m_values;

    private float m_stockValue = 0.5f;

    /// <summary>
    /// Running extremes of the price; both start at 0, and since falls are clamped at zero,
    /// m_lowest stays 0.
    /// </summary>
    private float m_highest;
    private float m_middle = 0.5f;
    private float m_lowest;
    private float m_len = 1f;

    [SerializeField]
    private TextMeshProUGUI m_midText;
    [SerializeField]
    private TextMeshProUGUI m_lowText;
    [SerializeField]
    private TextMeshProUGUI m_currentText;


    [SerializeField]
    private float m_xOff;
    [SerializeField]
    private float m_yOff;

    [SerializeField]
    private float m_xScale = 1f;
    [SerializeField]
    private float m_yScale = 1f;


    private bool m_closed = true;
    private int m_dayValue = 5;


    /// <summary>
    /// Odds of a rise and of no change per update; the remainder is the chance of a fall. Before
    /// SetDay is called these add to 1.25, so no fall can happen.
    /// </summary>
    private float m_upChance = 0.75f;
    private float m_stayChance = 0.5f;
    private float m_downScale = 1f;
    private float m_upScale = 1f;

    public Wallet m_WalletRef;
    [SerializeField]
    private TextMeshProUGUI m_title;
    // Start is called before the first frame update
    void Start()
    {
        m_points = new List<Vector3>() { Vector3.right};
        m_values = new List<float>() { 0.5f };
        m_closed = true;
        m_title.text = "Stock Market [CLOSED]";
    }

    // Update is called once per frame
    void Update()
    {
        // Right-click plots a point at the mouse's height as a fraction of the screen, without
        // changing m_stockValue.
        if (Input.GetMouseButtonDown(1))
        {
            AddValue(Input.mousePosition.y / Screen.height);
        }
    }

    public void AddValue(float _value)
    {
        m_values.Add(_value);
        m_points.Add(new Vector3(0, _value / m_len));
        // Spreads points evenly from x = 0 to x = 1: with three points newX is 0.5, giving x of 0,
        // 0.5 and 1. Every point is rebuilt from m_values, so earlier points follow changes to
        // m_len.
        float newX = 1 / (m_points.Count - 1f);
        for (int i = 0; i < m_points.Count; i++)
        {
            m_points[i] = new Vector3(newX * i, m_values[i] / m_len);
        }

    }

    public float GetValue()
    {
        return m_stockValue;
    }

    public void SetDay(int _day)
    {
        // Day 3 and later favour rises (75% up, 15% flat, 10% down, gains doubled); day 2 is about
        // even; earlier days fall 65% of the time, with falls up to five times larger.
        if (_day >= 3)
        {
            m_upChance = 0.75f;
            m_stayChance = 0.15f;
            m_downScale = 1f;
            m_upScale = 2f;
        }else if (_day == 2)
        {
            m_upChance = 0.33f;
            m_stayChance = 0.33f;
            m_downScale = 1.5f;
            m_upScale = 1.5f;
        }
        else
        {
            m_upChance = 0.25f;
            m_stayChance = 0.1f;
            m_downScale = 5f;
            m_upScale = 1f;
        }
        
    }


    public void UpdateValue()
    {
        float val = Random.value;
        // With up 0.33 and stay 0.33, a roll above 0.67 rises, one above 0.34 stays, and the rest
        // fall.
        if (val>1f-m_upChance)
        {
            //increase
            m_stockValue += (Random.value * m_upScale);
            m_currentText.color = Color.green;
            m_currentText.text = "▲";
        }else if (val > 1f - (m_upChance + m_stayChance))
        {
            //stay the same
            m_currentText.color = Color.grey;
            m_currentText.text = "";
        }
        else
        {
            //decrease
            m_stockValue -= (Random.value * m_downScale);
            m_stockValue = Mathf.Max(m_stockValue, 0f);
            m_currentText.color = Color.red;
            m_currentText.text = "▼";
        }

        if (m_stockValue > m_highest) m_highest = m_stockValue;
        if (m_stockValue < m_lowest) m_lowest = m_stockValue;

        // Example: highest 2 and lowest 0 give m_len 3, so a price of 2 plots at two-thirds height
        // and the middle label reads 1.500.
        m_len = (m_highest - m_lowest) + 1f;
        m_middle = (m_len / 2f) + m_lowest;
        m_midText.text = m_middle.ToString("0.000");
        // Appended to the arrow or empty string set above, so that branch must run first.
        m_currentText.text += (m_stockValue.ToString("0.000"));
        m_lowText.text = m_lowest.ToString("0.000");
        AddValue(m_stockValue);
        if (m_closed)
        {
            m_closed = false;
            m_title.text = "Stock Market [OPEN]";
        
        }
    }
    private void UpdateStock()
    {

    }


    void OnPostRender()
    {
           if (!m_lineMaterial)
           {
               print("no mat");
            return;
           }
        m_lineMaterial.SetPass(0);
        GL.PushMatrix();
        GL.LoadOrtho(); // Maps to viewport
        GL.Begin(GL.LINES);


        GL.Color(Color.grey);
        GL.Vertex3(m_xOff, (0.5f*m_yScale) + m_yOff, 0);
        GL.Vertex3(m_xScale + m_xOff, (0.5f * m_yScale) + m_yOff, 0);

        GL.Vertex3(m_xOff, (0.25f * m_yScale) + m_yOff, 0);
        GL.Vertex3(m_xScale + m_xOff, (0.25f * m_yScale) + m_yOff, 0);

        GL.Vertex3(m_xOff, (0.75f * m_yScale) + m_yOff, 0);
        GL.Vertex3(m_xScale + m_xOff, (0.75f * m_yScale) + m_yOff, 0);



        GL.Vertex3(m_xOff,m_yOff, 0);
        GL.Vertex3(m_xScale + m_xOff, m_yOff, 0);

        GL.Vertex3(m_xOff, m_yScale + m_yOff, 0);
        GL.Vertex3(m_xScale + m_xOff, m_yScale + m_yOff, 0);

        GL.Vertex3(m_xOff, m_yOff, 0);
        GL.Vertex3(m_xOff, m_yScale + m_yOff, 0);

        GL.Vertex3(m_xScale + m_xOff, m_yOff, 0);
        GL.Vertex3(m_xScale + m_xOff, m_yScale + m_yOff, 0);

        // Starts at 1 so each segment joins a point to the one before; a single point draws no
        // line.
        for (int i = 1; i < m_points.Count; i++)
        {
            Vector3 p1 = m_points[i-1];
            Vector3 p2 = m_points[i];
            GL.Color(p1.y > p2.y ? Color.red : Color.green);
            GL.Vertex3(p1.x * m_xScale + m_xOff, p1.y * m_yScale + m_yOff, 0);
            GL.Vertex3(p2.x * m_xScale + m_xOff, p2.y * m_yScale + m_yOff, 0);
        }
        GL.End();
        GL.PopMatrix();
    }
}
