/*
 * A phone the player sells stock at. Interact unlocks the cursor and starts a dialog coroutine.
 * The coroutine freezes the player and swaps the ring sound for talk. Through TextManager and
 * KeyMaster it asks for a stock name and a count, removes that many shares and pays through the
 * wallet at market values. Each conversation uses up a life, and at zero the phone deactivates
 * until Level.ResetPhones turns it back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SellInteract : Interactable
{
    [SerializeField] public KeyMaster m_keyMaster;
    [SerializeField] public StockMarket m_stockMarket;
    public int m_LifeCount = 1;
    [SerializeField] public AudioClip m_talk;

    private AudioClip m_ring;
    private AudioSource m_source;

    void Start()
    {
        m_source = GetComponent<AudioSource>();
        // The clip assigned in the scene is kept as the ring, so it can be restored after the
        // dialog.
        m_ring = m_source.clip;
    }

    public override bool Interact(PlayerControl _pc)
    {
        StartCoroutine(SellCoro(_pc));
        Cursor.lockState = CursorLockMode.None;
        return true;
    }

    private IEnumerator SellCoro(PlayerControl _pc)
    {
        _pc.SetActive(false);

        m_source.Stop();
        m_source.clip = m_talk;
        m_source.Play();

        TextManager.instance.FadeIn();
        yield return TextManager.instance.RevealTextCoro("What do you want to sell?");
        yield return m_keyMaster.GetKeys();
        string what = m_keyMaster.m_str;

        TextManager.instance.FadeIn();
        yield return TextManager.instance.RevealTextCoro("So you want to sell " + what + ", how many?");
        yield return m_keyMaster.GetKeys();
        string howmany = m_keyMaster.m_str;

        TextManager.instance.FadeIn();


        // The sale needs a valid number and a held stock name, and pays for the shares removed.
        if (int.TryParse(howmany, out int _number) && _pc.HoldingStock(what))
        {
            // Payment uses the count that RemoveStock returns, not the number the player typed.
            int sold = _pc.RemoveStock(what, _number);

            // The wallet receives the sold count, the name, StockSpawner's scalar for that name
            // and the current market value.
            float money = m_stockMarket.m_WalletRef.SellStock(sold, what, StockSpawner.GetScalar(what), m_stockMarket.GetValue());

            // "0.00" shows two decimals, for example 12.5 appears as 12.50.
            yield return TextManager.instance.RevealTextCoro($"You successfully sold {sold} {what}, for a total of ${money.ToString("0.00")}.");
        }
        else
        {
            yield return TextManager.instance.RevealTextCoro("I didn't understand that, can you try again?");
        }

        // A life is used up whether or not the sale went through; with the default of 1, each
        // phone allows one conversation.
        m_LifeCount--;

        // Deactivating the object stops its coroutines at their next yield; none follow, so the
        // rest of this pass still runs.
        if (m_LifeCount <= 0)
            gameObject.SetActive(false);

        _pc.SetActive(true);
        // The cursor is locked again after either answer, as the player takes back control.
        Cursor.lockState = CursorLockMode.Locked;

        // The ring sound returns once the dialog is over.
        m_source.Stop();
        m_source.clip = m_ring;
        m_source.Play();
    }
}
