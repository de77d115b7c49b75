/*
 * Loads the campaign's squad preset CSV into a list and hands out presets by SysName. Parse turns
 * the first cells into the name and AI type and each later cell into a slot of alternative units.
 * The indexer picks a preset by name, at random when several rows share it, and calls RefreshUnits
 * on it before returning, so each lookup rerolls the units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SquadPresetDataBase : EnumerableEntityDataBase<SquadPreset> {
    public enum DataColumns {
        SystemName = 0,
        AiName,
        Units
    }

    public SquadPresetDataBase(int campaignIndex) : base(campaignIndex) {
    }

    protected override string FormatPath {
        get { return "CSV/campaign-{0}/squadPresets"; }
    }

    public override SquadPreset this[string key] {
        get {
            // The returned preset is the stored object itself, so a later lookup of the same name
            // rerolls its Units in place.
            if (_squadPresets.Any(x => x.SysName == key)) {
                if (_squadPresets.Count(x => x.SysName == key) > 1) {
                    var squads = _squadPresets.Where(x => x.SysName == key).ToList();
                    var result = squads[RuntimeVariables.RandomInteger(0, squads.Count)];
                    result.RefreshUnits();
                    return result;
                }

                var defaultResult = _squadPresets.FirstOrDefault(x => x.SysName == key);
                defaultResult.RefreshUnits();
                return defaultResult;
            }

            Debug.LogError(" no squad with name ***" + key + "*** found");
            return null;
        }
    }

    private List<SquadPreset> _squadPresets {
        get; set;
    }

    protected override void Initialize(int campaignIndex) {

        _squadPresets = new List<SquadPreset>();
        var dictionary = ResourceTextLoader.LoadData(Path);

        // The loader's row keys are discarded; presets are found through their SysName cell, which
        // may repeat across rows.
        foreach (var pair in dictionary) {
            _squadPresets.Add(Parse(pair.Value));
        }
    }

    public override IEnumerator<SquadPreset> GetEnumerator() {
        return _squadPresets.GetEnumerator();
    }

    /// <summary>
    /// Columns from Units onward are slots; each holds alternatives, and "empty" is a valid
    /// choice that yields no unit.
    /// </summary>
    private SquadPreset Parse(string source) {
        var squadPreset = new SquadPreset();
        var split = source.Split(GlobalParser.SeparatorColumns, StringSplitOptions.RemoveEmptyEntries).Select(x=>x.Trim()).ToArray();
        squadPreset.SysName = split[(int) DataColumns.SystemName];
        squadPreset.AvailableUnits = new List<List<UnitPair>>();

        var name = split[(int) DataColumns.AiName];

        // An empty or "none" AI cell leaves SquadAiName at its default value.
        if (!string.IsNullOrEmpty(name) && !string.Equals(name, "none", StringComparison.OrdinalIgnoreCase)) {
            squadPreset.SquadAiName = (SquadAiName)Enum.Parse(typeof(SquadAiName), name, true);
        }

        for (var i = (int) DataColumns.Units; i < split.Count(); ++i) {
            var splited = split[i].Split(GlobalParser.SeparatorArguments, StringSplitOptions.RemoveEmptyEntries);
            // A cell with no tokens after splitting is skipped and adds no slot.
            if(splited.Length < 1)continue;
            var newParsedUnits = new List<UnitPair>();
            foreach (var newParsedUnit in splited) {
                // An "empty" token is dropped from the slot's list; a slot holding only "empty"
                // ends up as an empty list, which RefreshUnits passes over.
                if (!string.Equals(newParsedUnit, "empty", StringComparison.OrdinalIgnoreCase)) {
                    newParsedUnits.Add(UnitPair.Parse(newParsedUnit, GlobalParser.SeparatorParameter, squadPreset.SysName));
                }
            }
            squadPreset.AvailableUnits.Add(newParsedUnits);
        }
        return squadPreset;
    }
}
