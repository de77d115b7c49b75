using UnityEngine;

public class TabDiplomacy : MonoBehaviour
{
    [SerializeField]
    private UILabel _faction;

    [SerializeField]
    private UILabel _relation;

    public void Initialize(Faction faction)
    {
        _faction.text = GlobalSettings.Localization[GlobalSettings.CreateFactionNameKey(faction)];
        _relation.text = GlobalSettings.Localization["relation-" + MapCore.Map.HumanPlayer.GetRelation(faction).ToString().ToLower()];
    }
}
