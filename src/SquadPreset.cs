/*
 * Holds a squad template whose slots each list alternative units, and rolls a concrete unit list
 * from it. RefreshUnits picks one alternative per non-empty slot, then walks the echelons in
 * order, moving the first excess units of an overfull echelon into a pool that later underfull
 * echelons draw from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SquadPreset {
    public SquadPreset() {
    }

    public string SysName { get; set; }
    public SquadAiName SquadAiName { get; set; }

    public List<UnitPair> Units { get; private set; }

    public List<List<UnitPair>> AvailableUnits { get; set; }

    public void RefreshUnits() {
        Units = new List<UnitPair>();

        foreach (var unit in AvailableUnits) {
            if (unit.Count > 0) {
                Units.Add(unit[RuntimeVariables.RandomInteger(0, unit.Count)]);
            }
        }

        var remainPool = new List<UnitPair>();

        // With an echelon size of 3, five units on echelon 0 send the first two to the pool, and
        // echelon 1 holding one unit takes both. Excess from the last echelon has no later echelon
        // to move to and stays where it is.
        for (var echelon = 0; echelon < Constants.EchelonCount / 2; ++echelon) {
            var units = Units.Where(x => x.Echelon == echelon).ToList();

            if (units.Count > Constants.EchelonSize) {
                for (var i = 0; i < units.Count - Constants.EchelonSize; ++i) {
                    remainPool.Add(units[i]);
                    Debug.LogWarning("[" + SysName + "] Too many units at echelon " + echelon + "! relocating " + units[i].UnitName + " to another echelon ");
                }
            }
            else if (units.Count < Constants.EchelonSize && remainPool.Count > 0) {
                var spotCount = Constants.EchelonSize - units.Count;

                for (var i = 0; i < spotCount; ++i) {
                    if (remainPool.Count < 1) {
                        break;
                    }

                    // The rolled squad gets its own copy, so the preset's UnitPair keeps its echelon.
                    Units[Units.IndexOf(remainPool[0])] = new UnitPair { UnitName = remainPool[0].UnitName, Echelon = echelon, Exp = remainPool[0].Exp };
                    remainPool.Remove(remainPool[0]);
                }
            }
        }
    }
}
