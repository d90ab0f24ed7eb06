/*
 * Asset type, made from the Create menu, that describes one perk. PlayerData compares these assets
 * by reference and acts on m_PerkType.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "Perk", menuName = "Scriptables/Perk", order = 1)]
public class PlayerPerk : ScriptableObject
{
  public string m_PerkName;
  public string m_PerkDescription;
  public Image m_PerkImage;
  public PerkType m_PerkType;
  public PerkEffect m_PerkEffect;

  private bool m_Active;

}
