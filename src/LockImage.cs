/// <summary>
/// Fifteen image names, Botanist first and Knife last; their int values follow this order.
/// </summary>
public enum LockImage {
    Botanist,
    Engineer,
    Machinegunner,
    Poison,
    Spy,
    Mage,
    Moro,
    Syringe,
    Librarian,
    Shocker,
    Mutant,
    Rat,
    Sniper,
    Fog,
    Knife
}
