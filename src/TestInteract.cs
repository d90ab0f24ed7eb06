/*
 * Test interaction that freezes the player, shows one message, waits three seconds, shows two more
 * lines, then releases the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestInteract : Interactable
{
    public TextManager m_tm;
    public override bool Interact(PlayerControl _pc)
    {
        print("i am intreractind");
        StartCoroutine(TestFreeze(_pc));
        return true;
    }

    private IEnumerator TestFreeze(PlayerControl _pc)
    {
        print("you are stuck");
        _pc.SetActive(false);
        m_tm.GetComponent<FadeActive>().SetActive(true);
        yield return m_tm.RevealTextCoro(new string[] { "You are stuck" });
        yield return new WaitForSeconds(3f);
        print("waitin done");
        // The reveal that just finished hid the text panel, so it is shown again before the second
        // message.
        m_tm.GetComponent<FadeActive>().SetActive(true);
        yield return m_tm.RevealTextCoro(new string[] { "You are free", "I am done" });

        print("you are free");
        _pc.SetActive(true);
    }
}
