/*
 * A collectible that, when used, freezes the player, shows a message and changes their holdings,
 * then removes itself. A normal pickup always adds stock; an anti-stock one is a gamble that may
 * add a multiple or take some away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class URLPickUp : Interactable
{
    [SerializeField]
    public int m_number = 1;
    [SerializeField]
    public string m_name = "www.pets.com";
    [SerializeField]
    public float m_URLScalar = 1f;
    [SerializeField]
    public bool m_AntiStock = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public override bool Interact(PlayerControl _pc)
    {
        StartCoroutine(InterCoro(_pc));
        
        return true;
    }

    private IEnumerator InterCoro(PlayerControl _pc)
    {
        transform.GetChild(0).gameObject.SetActive(false);
        _pc.SetActive(false);
        TextManager.instance.FadeIn();
        int doubleCalc = 1;
        if (_pc.m_DoubleGains) doubleCalc = 2;
        if (!m_AntiStock)
        {
            yield return TextManager.instance.RevealTextCoro($"You got {m_number * doubleCalc} {m_name}");
            _pc.AddToStock(m_name, m_number * doubleCalc);
        }
        else
        {
            float multi = 1f;
            if (_pc.m_Mindful) multi = 1.75f;
            // Base win chance is 0.33; being mindful raises it to about 0.58.
            if (Random.value<0.33f*multi)
            {
                // Integer Range excludes the top, so the multiple is 1 to 3, or 1 to 7 with double
                // gains.
                int reward = Random.Range(1, 4 * doubleCalc);
                _pc.AddToStock(m_name, m_number * reward);
                yield return TextManager.instance.RevealTextCoro($"You got {m_number*reward} {m_name} from the dark net!");
            }
            else
            {
                // The message reports what was actually taken, which can be less than m_number.
                int lost = _pc.RemoveStock(m_name, m_number);
                yield return TextManager.instance.RevealTextCoro($"You lost {lost} {m_name} to a scam!");
            }
        }
        _pc.SetActive(true);
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
