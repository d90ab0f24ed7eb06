using UnityEngine;

/// <summary>
/// Links one perk asset to the player data that equips it.
/// </summary>
public class PerkHandler : MonoBehaviour
{
    public PlayerData m_PlayerRef;
    public PlayerPerk m_ThisPerk;
    public bool m_IsActive = false;

    //Called on enabled
    void Start()
    {
    }

    //Helper function to set the perk up from outside classes
    void Init()
    {
    }

    //Call this function to activate the perk using the perk handler
    public void ActivatePerk()
    {
        //Pass the perk to the player and equip it
        m_PlayerRef.ActivatePerk(m_ThisPerk);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
