/*
 * Purchasable technology that also lists target and ability names.
 */
using System.Collections.Generic;

public class TechnologyData : Purchasable {
    public List<string> Targets;
    public List<string> Abilities;
}
