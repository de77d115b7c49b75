/*
 * Loads the campaign's ability list from an XML text asset into a dictionary keyed by systemName,
 * and answers lookups and enumeration from it. The indexer and GetEnumerator read the dictionary
 * that Initialize fills, so they need Initialize to have run.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Abilities keyed by system name, read from the campaign's XML list of AbilityOriginalData.
/// </summary>
public class AbilityDataBase : EnumerableEntityDataBase<AbilityOriginalData> {
    private Dictionary<string, AbilityOriginalData> _abilities;

    public AbilityDataBase(int campaignIndex) : base(campaignIndex) {
    }

    protected override string FormatPath {
        get { return "XML/campaign-{0}/abilities"; }
    }

    public override AbilityOriginalData this[string key] {
        get {
            // An unknown key logs an error and yields null instead of throwing.
            if (_abilities.ContainsKey(key)) return _abilities[key];

            Debug.LogError("There are no such ability: " + key);
            return null;
        }
    }

    protected override void Initialize(int campaignIndex) {
        _abilities = new Dictionary<string, AbilityOriginalData>();
        var asset = (TextAsset) Resources.Load(Path, typeof (TextAsset));
        var list = (List<AbilityOriginalData>) new XmlSerializer(typeof (List<AbilityOriginalData>)).Deserialize(new StringReader(asset.text));
        foreach (var ability in list) {
            // Dictionary.Add throws on a repeated systemName, so each ability in the file needs a
            // distinct one.
            _abilities.Add(ability.systemName, ability);
        }
    }

    public override IEnumerator<AbilityOriginalData> GetEnumerator() {
        return _abilities.Values.GetEnumerator();
    }
}
