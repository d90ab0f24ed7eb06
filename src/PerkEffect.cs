/// <summary>
/// A perk's effect; no effect is defined yet.
/// </summary>
public enum PerkEffect
{
}
