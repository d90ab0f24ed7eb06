/*
 * Fades a CanvasGroup in or out at 4 alpha units per second, about a quarter second per fade, each
 * run as a coroutine. The group starts fully shown or hidden according to m_startVisible. Fading
 * in blocks raycasts at the start and becomes interactable at the end. Fading out turns both off
 * only once the group is fully clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class FadeActive : MonoBehaviour
{
    private CanvasGroup m_cgroup;

    [SerializeField] private bool m_startVisible;

    void Start()
    {
        m_cgroup = GetComponent<CanvasGroup>();

        if (!m_startVisible)
        {
            m_cgroup.alpha = 0;

            m_cgroup.blocksRaycasts = false;
            m_cgroup.interactable = false;
        }
        else
        {
            m_cgroup.alpha = 1;

            m_cgroup.blocksRaycasts = true;
            m_cgroup.interactable = true;
        }
    }

    public void SetActive(bool _active)
    {
        // Each call starts a new coroutine.
        StartCoroutine(_active ? FadeToFullCoro() : FadeToClearCoro());
    }

    IEnumerator FadeToFullCoro()
    {
        float t = 0;

        m_cgroup.blocksRaycasts = true;

        while (t < 1)
        {
            // MoveTowards stops t at exactly 1, which ends the loop; at 60 fps each step is about
            // 0.067, so a fade takes about 15 frames.
            t = Mathf.MoveTowards(t, 1, Time.deltaTime * 4);
            m_cgroup.alpha = t;
            yield return null;
        }

        m_cgroup.interactable = true;
    }

    IEnumerator FadeToClearCoro()
    {
        float t = 0;

        while (t < 1)
        {
            t = Mathf.MoveTowards(t, 1, Time.deltaTime * 4);
            // Alpha always goes from 1 down to 0, whatever it was when the fade began.
            m_cgroup.alpha = 1 - t;
            yield return null;
        }

        m_cgroup.blocksRaycasts = false;
        m_cgroup.interactable = false;
    }
}
