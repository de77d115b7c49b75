/*
 * Builds a UnitPair from one token split into unit name, echelon and optional experience, with
 * experience defaulting to 0.
 */
using System;
using UnityEngine;

public class UnitPair {
    public string UnitName;
    public int Echelon;
    public int Exp;

    public static UnitPair Parse(string source, char[] separator, string presetName) {
        var split = source.Split(separator, StringSplitOptions.RemoveEmptyEntries);

        var exp = split.Length > 2 ? int.Parse(split[2]) : 0;

        var echelon = int.Parse(split[1]);

        // Valid echelons run from 0 up to half of Constants.EchelonCount, exclusive; an
        // out-of-range echelon is only logged and still returned.
        if (echelon < 0 || echelon >= Constants.EchelonCount / 2) {
            Debug.LogWarning(string.Format("UNIT {0} IN SQUAD {1} STANDS ON WRONG ECHELON {2}", split[0], presetName, echelon));
        }

        return new UnitPair {
            Echelon = echelon,
            UnitName = split[0],
            Exp = exp
        };
    }
}
