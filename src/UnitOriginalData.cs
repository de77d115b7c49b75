/*
 * Holds one unit type's stats parsed from data, and derives a level from experience and the
 * ability tied to a level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnitOriginalData 
{
    public enum ResistanceType { Physic, Fire, Electric, Poison, }

    public string SysName;
    public string Tag;
    public string LocalizationKey;
    public string AvatarName;

    public int Health;
    public int Initiative;
    public int Accuracy;
    public int Evasion;
    public int ActionPoints;

    public List<AbilityRequirementsInfo> Abilities;

    public List<int> HireCost;

    public List<int> SellCost;

    public int Salary;

    public List<int> KillXp;

    public List<int> XpLvls;

    public string ModelName;

    public string TextureName;

    public string TakeDamageEffect;
    
    public List<AbilityBehavior> AiBehavior;

    /// <summary>
    /// One entry per ResistanceType, indexed by its value, so Physic is [0] and Poison is [3].
    /// </summary>
    public float[] Resistance = new float[(int)ResistanceType.Poison + 1];

    public UnitOriginalData()
    {
    }

    /// <summary>
    /// не зависит от контекста, для просчета ui и прочего
    /// </summary>
    /// <param name="exp">EXP опыт</param>
    /// <returns>Уровень по текущему опыту</returns>
    public int GetLevel(int exp)
    {
        // XpLvls is read as ascending thresholds, and the level is the 1-based position of the
        // first threshold above exp: with 100 and 250, exp 50 gives 1, exp 100 gives 2, and exp
        // 300 passes both and gives 3.
        foreach (var item in XpLvls)
        {
            if (item > exp)
            {
                return (XpLvls.IndexOf(item) + 1);
            }
        }

        return XpLvls.Count + 1;
    }

    /// <summary>
    /// Получить способность по уровню
    /// </summary>
    /// <param name="level">Уровень юнита</param>
    /// <returns></returns>
    public AbilityRequirementsInfo GetAbilityForLevel(int level)
    {
        // Returns the first ability whose RequireUnitLevel equals level exactly, or null if none
        // does.
        return Abilities.FirstOrDefault(x => x.RequireUnitLevel == level);
    }
}
