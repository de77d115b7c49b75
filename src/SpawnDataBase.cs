/*
 * Loads the campaign's spawn CSV into a dictionary keyed by the loader's row key as given, parsing
 * each row into a SpawnOriginalData. Parse reads the cells in DataColumns order: text fields are
 * kept as written, the open and close conditions go through GlobalParser.ParseCondition unless
 * "none", the behaviour goes through ParseSquadBehaviour, and the timing and charge counts go
 * through int.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnDataBase : EnumerableEntityDataBase<SpawnOriginalData> {
    public enum DataColumns {
        Sysname = 0,
        Tag,
        Place,
        OpenCondition,
        CloseCondition,
        Behaviour,
        Delay,
        Period,
        Charges,
        Squad,
        Icon
    }

    private Dictionary<string, SpawnOriginalData> _spawnDatas;

    public SpawnDataBase(int campaignIndex) : base(campaignIndex) {
    }

    protected override string FormatPath {
        get { return "CSV/campaign-{0}/spawns"; }
    }

    public override SpawnOriginalData this[string key] {
        get {
            // Keys are not lowercased here, unlike buildings and news, so lookups match case
            // exactly; a miss logs an error and returns null.
            if (_spawnDatas.ContainsKey(key)) return _spawnDatas[key];

            Debug.LogError("There are no such spawn: " + key);
            return null;
        }
    }

    protected override void Initialize(int campainIndex) {
        _spawnDatas = new Dictionary<string, SpawnOriginalData>();
        var dictionary = ResourceTextLoader.LoadData(Path);

        foreach (var pair in dictionary) {
            var spawn = Parse(pair.Value);
            if (spawn != null) _spawnDatas.Add(pair.Key, spawn);
        }
    }

    public override IEnumerator<SpawnOriginalData> GetEnumerator() {
        return _spawnDatas.Values.GetEnumerator();
    }

    private SpawnOriginalData Parse(string source) {
        var spawnData = new SpawnOriginalData();
        // Blank cells are dropped by RemoveEmptyEntries, shifting later columns; a row needs all
        // eleven cells or reading Icon throws.
        var split = source.Split(GlobalParser.SeparatorColumns, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
        spawnData.SystemName = split[(int) DataColumns.Sysname];
        spawnData.Tag = split[(int) DataColumns.Tag];
        spawnData.Place = split[(int) DataColumns.Place];
        // A "none" condition leaves the field at its default.
        if (split[(int) DataColumns.OpenCondition] != "none") {
            spawnData.OpenCondition = GlobalParser.ParseCondition(split[(int) DataColumns.OpenCondition]);
        }
        if (split[(int) DataColumns.CloseCondition] != "none") {
            spawnData.CloseCondition = GlobalParser.ParseCondition(split[(int) DataColumns.CloseCondition]);
        }
        spawnData.Behaviour = GlobalParser.ParseSquadBehaviour(split[(int) DataColumns.Behaviour]);
        // These three cells have no "none" case; non-numeric text throws.
        spawnData.Delay = int.Parse(split[(int) DataColumns.Delay]);
        spawnData.Period = int.Parse(split[(int) DataColumns.Period]);
        spawnData.Charges = int.Parse(split[(int) DataColumns.Charges]);
        spawnData.Squad = split[(int) DataColumns.Squad];
        spawnData.Icon = split[(int) DataColumns.Icon];
        return spawnData;
    }
}
