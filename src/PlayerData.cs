using System.Collections.Generic;
using UnityEngine;
using TMPro;

//This will be added to the player in the game to hold all of their values and would be the value transfered from scene to scene
public class PlayerData : MonoBehaviour
{
  //Overall player information and other variables like player names and anything else they can then type in the inspector
  public int m_CurrentPlayerXP = 0;
  public int m_XPThreshold = 100;

  //Player Levels (Each number is the number of perks in that branch)
  public int m_Dilligence = 0;
  public int m_Observation = 0;
  public int m_Teamwork = 0;
  public int m_Capitalisation = 0;
  public int m_Optioneering = 0;
  public int m_Mindfulness = 0;

  public GameObject m_StatsCanvas;

  private int m_CurrentPerkChoices = 0;
  public List<PlayerPerk> m_CurrentPerks;

  public TMP_Text m_DilligenceText;
  public TMP_Text m_ObservationText;
  public TMP_Text m_TeamworkText;
  public TMP_Text m_CapitalisationText;
  public TMP_Text m_OptioneeringText;
  public TMP_Text m_MindfulnessText;

  private List<string> m_myStocks;
  public PlayerMove m_PlayerMoveRef;
  public PlayerControl m_PlayerControlRef;
  public MouseLook m_MouseLookRef;

  private float baseMoveValue = 1;

  /// <summary>
  /// Passing m_XPThreshold spends that much XP on a level up.
  /// </summary>
  public void AddExperience(int _Num)
    {
        m_CurrentPlayerXP += _Num;
        if(m_CurrentPlayerXP > m_XPThreshold)
        {
            m_CurrentPlayerXP -= m_XPThreshold;
            LevelUp();
        }
    }

  //Update the stats UI
  private void UpdateUI()
    {
        m_DilligenceText.text = m_Dilligence.ToString();
        m_ObservationText.text = m_Observation.ToString();
        m_TeamworkText.text = m_Teamwork.ToString();
        m_CapitalisationText.text = m_Capitalisation.ToString();
        m_OptioneeringText.text = m_Optioneering.ToString();
        m_MindfulnessText.text = m_Mindfulness.ToString();
  }

  //Helper function to delegate which perk to is, and to stop player from holding duplicates
  public void ActivatePerk(PlayerPerk _NewPerk)
    {
    //If the player can use more perks, attach the new perk
        if(m_CurrentPerkChoices > 0)
        {
            if(!m_CurrentPerks.Contains(_NewPerk))
            {
                m_CurrentPerks.Add(_NewPerk);


            if (_NewPerk.m_PerkType == PerkType.PerkType_Dilligence)
            { baseMoveValue = 1.5f; }

            if (_NewPerk.m_PerkType == PerkType.PerkType_Observation)
            { m_PlayerControlRef.m_Observant = true; }

            if (_NewPerk.m_PerkType == PerkType.PerkType_Optioneering)
            { m_PlayerControlRef.m_DoubleGains = true;}

            if (_NewPerk.m_PerkType == PerkType.PerkType_Mindfulness)
            { m_PlayerControlRef.m_Mindful = true; }
        switch (_NewPerk.m_PerkType)
        {
          case PerkType.PerkType_Dilligence:
            m_Dilligence++;
            // Each Dilligence point adds 0.05 to both values. For example, 2 points give move 8.1
            // and max 16.1.
            m_PlayerMoveRef.m_moveSpeed = 8 + (0.05f * m_Dilligence);
            m_PlayerMoveRef.m_maxSpeed = 16 + (0.05f * m_Dilligence);
            break;
          case PerkType.PerkType_Observation:
            m_Observation++;
            // Each Observation point adds 0.05 to sensitivity and one degree to the field of view.
            // For example, 3 points give 100.15 and 93.
            m_MouseLookRef.m_MouseSensitivity = 100 + (0.05f * m_Observation);
            Camera.main.fieldOfView = 90 + (1 * m_Observation);
            break;
          case PerkType.PerkType_Teamwork:
            m_Teamwork++;
            break;
          case PerkType.PerkType_Capitalisation:
            m_Capitalisation++;
            break;
          case PerkType.PerkType_Optioneering:
            m_Optioneering++;
            break;
          case PerkType.PerkType_Mindfulness:
            m_Mindfulness++;
            break;
          default:
            break;
        }
        UpdateUI();
        m_CurrentPerkChoices--;
        }
      }
    }

  //Function to check if the player contains the perk in the list of current perks
  //returns a bool that is then checked by the interactable panel
  public bool CheckPerk(PlayerPerk _Perk)
    {
        if (m_CurrentPerks.Contains(_Perk))
        {
            return true;
        }
        else return false;
  }

  //Function increments the level of the player to allow them to equip new perks 
  public void LevelUp()
    {
    // Each level grants five perk choices.
    m_CurrentPerkChoices += 5;
    }

    void Start()
    {
        UpdateUI();
    }

    void Update()
    {
        
    }
}
