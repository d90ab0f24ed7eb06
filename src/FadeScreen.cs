/*
 * Covers the screen between days. FadeInCoro fades the FadeActive overlay in, sets the child text
 * to the days left and waits one second. FadeOutCoro fades it out and also waits one second. Start
 * must already have run, since it fetches both components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class FadeScreen : MonoBehaviour
{
    private FadeActive m_fade;

    private TextMeshProUGUI m_text;

    // Start is called before the first frame update
    void Start()
    {
        m_fade = GetComponent<FadeActive>();
        m_text = GetComponentInChildren<TextMeshProUGUI>();
    }

    public void FadeInOut(int days)
    {
    }

    public IEnumerator FadeInCoro(int days)
    {
        m_fade.SetActive(true);

        if (days > 0)
        {
            // For example, 3 gives "3 days remain...", while zero or less clears the text.
            m_text.text = string.Format("{0} days remain...", days);
        }
        else
        {
            m_text.text = "";
        }

        // The one-second wait is longer than the quarter-second fade, so the caller resumes with
        // the screen fully covered.
        yield return new WaitForSeconds(1.0f);
    }

    public IEnumerator FadeOutCoro()
    {
        m_fade.SetActive(false);

        yield return new WaitForSeconds(1.0f);
    }
}
