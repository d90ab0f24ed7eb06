/*
 * Shows dialogue with a typewriter effect and keeps a static instance across scene loads.
 * RevealTextCoro reveals each line, waits for a Fire1 press, and at the end hides this panel and
 * shows the side panel; FadeIn does the reverse.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TextManager : MonoBehaviour
{
    public float m_waitTime = 0.05f;

    [SerializeField]
    private TextMeshProUGUI m_text;
    [SerializeField]
    private FadeActive m_sidePanel;

    private FadeActive m_fadeActive;

    public static TextManager instance {  get; private set; } 
    // Start is called before the first frame update
    void Start()
    {
        if (instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
        m_fadeActive = GetComponent<FadeActive>();
    }
    public void SetText(string _txt)
    {
        m_text.text = _txt;
    }
    public IEnumerator RevealTextCoro(string _line)
    {
        yield return RevealTextCoro(new string[] { _line });
    }
    public IEnumerator RevealTextCoro(string[] _lines)
    {
        m_text.maxVisibleCharacters = 0;
        for (int i = 0; i < _lines.Length; i++)
        {
            string line = _lines[i];
            m_text.maxVisibleCharacters = 0;
            m_text.text = line;
            // Runs to Length inclusive so the last step shows every character: a 13-character line
            // takes 14 steps, about 0.7 seconds at the default wait.
            for (int j = 0; j < line.Length + 1; j++)
            {
                m_text.maxVisibleCharacters = j;
                yield return new WaitForSeconds(m_waitTime);
            }
            while (true)
            {
                // Polled once per frame until pressed; the reveal loop above ignores input, so it
                // cannot be hurried.
                if (Input.GetButtonDown("Fire1")) break;
                yield return null;
            }
        }
        m_fadeActive.SetActive(false);
        m_sidePanel.SetActive(true);
    }

    public void FadeIn()
    {
        m_fadeActive.SetActive(true);
        m_sidePanel.SetActive(false);
    }
}
