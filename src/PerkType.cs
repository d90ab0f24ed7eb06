/// <summary>
/// The six perk branches that PlayerData counts.
/// </summary>
public enum PerkType
{
    PerkType_Dilligence,
    PerkType_Observation,
    PerkType_Teamwork,
    PerkType_Capitalisation,
    PerkType_Optioneering,
    PerkType_Mindfulness
}
