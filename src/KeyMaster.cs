/*
 * Collects one typed line of text. GetKeys fades the input panel in, clears and selects the field,
 * waits for editing to end, stores the text in m_str and fades out. Callers yield on GetKeys and
 * then read m_str.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class KeyMaster : MonoBehaviour
{
    public string m_str { get; private set; }

    private TMP_InputField m_input;
    private FadeActive m_fadeActive;

    // Start is called before the first frame update
    void Start()
    {
        m_fadeActive = GetComponent<FadeActive>();
        m_input = GetComponent<TMP_InputField>();
    }

    public IEnumerator GetKeys()
    {
        m_fadeActive.SetActive(true);
        m_input.text = "";
        // Removing old listeners keeps closures from earlier calls from piling up; each call gets
        // its own local done flag.
        m_input.onEndEdit.RemoveAllListeners();

        bool done = false;

        m_input.onEndEdit.AddListener((_s) =>
        {
            done = true;
        });

        m_input.Select();

        // The wait ends when the field's end-edit event fires.
        yield return new WaitUntil(() => done);

        m_str = m_input.text;

        m_fadeActive.SetActive(false);
    }
}
