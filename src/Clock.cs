/*
 * Runs an in-game clock from 9:00:00 and moves it forward two seconds per frame until hour 16.
 * From 9:30 on, it calls the stock market's update at each five-minute mark. When the hour reaches
 * 16, Update starts the end-of-day coroutine once, guarded by the transition flag. That coroutine
 * freezes the player, uses up a day and fades the screen in. It then either resets the level,
 * clock, stocks and player position for the next day, or shows the end screen. ClockTime holds the
 * hour, minute and second and carries the overflow from each into the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Clock : MonoBehaviour
{
    public int DayCount = 5;
    private ClockTime m_currentTime;

    [SerializeField] private TextMeshProUGUI m_text;
    [SerializeField] private StockMarket m_stocks;

    [SerializeField] private PlayerControl m_Player;
    [SerializeField] private Level m_Level;
    [SerializeField] private FadeScreen m_fadeScreen;
    [SerializeField] private EndSystem m_endScreen;

    bool transition = false;

    void Start()
    {
        ResetTime();
    }


    void ResetTime()
    {
        m_currentTime = new ClockTime();
        m_currentTime.m_hour = 9;
        m_currentTime.m_minute = 0;
        m_currentTime.m_second = 0;
    }

    void Update()
    {
        // The hour is checked before ticking, so the last pass starts at 15:59:58 and ends at
        // 16:00:00, which still gets a stock update.
        if (m_currentTime.m_hour < 16)
        {
            //cycle through the stocks every five minutes starting at 9:30am
            //each stock has a different probability of changing, so stonks could go up!
            m_currentTime.Tick();
            // Two ticks per frame at FrameLock's 60 fps gives one game minute every 30 frames, so
            // the 7 hours from 9:00 to 16:00 take 12600 frames, or 210 seconds. Seconds start at 0
            // and step by 2, so they stay even and second 0 is hit each minute.
            m_currentTime.Tick();
            m_text.text = m_currentTime.ToString();

            if (m_currentTime.m_hour == 9 && m_currentTime.m_minute < 30)
            {
                return;
            }

            // This fires at 9:30:00, 9:35:00 and so on through 16:00:00, which is 79 updates per
            // day.
            if (m_currentTime.m_second == 0 && m_currentTime.m_minute % 5 == 0)
            {
                m_stocks.UpdateValue();


                //call five minutes of stocks
            }
        }
        else if (!transition)
        {
            StartCoroutine(EndDayCoro());
        }
    }

    /// <summary>
    /// Transition is set first so the frames that pass while this waits don't start a second
    /// coroutine. DayCount is passed after the decrement, so a start of 5 first shows 4 remaining.
    /// </summary>
    IEnumerator EndDayCoro()
    {
        transition = true;

        print("day is over");
        m_Player.SetActive(false);
        DayCount--;
        yield return m_fadeScreen.FadeInCoro(DayCount);

        if (DayCount > 0)
        {
            m_Level.RespawnStocks();
            m_Level.ResetPhones();
            ResetTime();
            m_stocks.SetDay(DayCount);

            m_Player.MovePlayer();
            yield return null;

            yield return m_fadeScreen.FadeOutCoro();
            m_Player.SetActive(true);
        }
        else
        {
            // When DayCount reaches zero, the screen stays faded, the player stays disabled and the
            // end screen shows; transition stays set, so no further day-over pass starts.
            m_endScreen.gameObject.SetActive(true);
            m_endScreen.CreateEndingText();
            yield break;
        }

        // Clearing the flag allows the next 16:00 to end the day again. The clock is already
        // running from ResetTime on, because Update checks the hour before the flag.
        transition = false;
    }

    public struct ClockTime
    {
        public int m_hour;
        public int m_minute;
        public int m_second;

        public override string ToString()
        {
            // Each field is padded to two digits, for example 9, 5 and 0 become "09:05:00".
            return ($"{m_hour.ToString("00")}:{m_minute.ToString("00")}:{m_second.ToString("00")}");
        }

        /// <summary>
        /// Hours are never wrapped, only seconds and minutes roll over at 60.
        /// </summary>
        public void Tick()
        {
            m_second++;
            if (m_second >= 60)
            {
                m_minute++;
                m_second = 0;

                if (m_minute >= 60)
                {
                    m_hour++;
                    m_minute = 0;
                }
            }
        }
    }
}
