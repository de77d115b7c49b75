using System.Collections.Generic;
using UnityEngine;

public static class ResourceTextLoader {
    /// <summary>
    /// The non-empty lines of a text asset, keyed by their first cell; a later line with the same
    /// first cell is kept under that cell, a column separator and its count.
    /// </summary>
    public static Dictionary<string, string> LoadData(string path) {
        var asset = (TextAsset) Resources.Load(path, typeof (TextAsset));
        var result = new Dictionary<string, string>();
        foreach (var line in asset.text.Split('\n')) {
            var row = line.TrimEnd('\r');
            if (row.Trim().Length > 0) {
                var key = row.Split(GlobalParser.SeparatorColumns)[0].Trim();
                var unique = key;
                for (var count = 2; result.ContainsKey(unique); count++) {
                    unique = key + GlobalParser.SeparatorColumns[0] + count;
                }
                result[unique] = row;
            }
        }
        return result;
    }
}
