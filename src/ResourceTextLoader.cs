using System.Collections.Generic;
using UnityEngine;

public static class ResourceTextLoader {
    /// <summary>
    /// The non-empty lines of a text asset, keyed by their first cell; a later line with the same
    /// key replaces an earlier one.
    /// </summary>
    public static Dictionary<string, string> LoadData(string path) {
        var asset = (TextAsset) Resources.Load(path, typeof (TextAsset));
        var result = new Dictionary<string, string>();
        foreach (var line in asset.text.Split('\n')) {
            var row = line.TrimEnd('\r');
            if (row.Trim().Length > 0) {
                result[row.Split(GlobalParser.SeparatorColumns)[0].Trim()] = row;
            }
        }
        return result;
    }
}
