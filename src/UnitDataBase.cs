using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Unit table for one campaign; keys and all row text are lower-cased, so lookups ignore case.
/// </summary>
public class UnitDataBase : EnumerableEntityDataBase<UnitOriginalData>
{
    /// <summary>
    /// Column order of one CSV row; Parse reads cells by these indices, and every cell from
    /// FirstAbility to the end of the row is an ability.
    /// </summary>
    public enum DataColumns
    {
        Sysname,              // техса
        Tag,                  // "Лучник, Меч, Копьё, Топор, Арбалет, Магия"
        LocalKey,             // лока
        Health,               // хп
        Initiative,           // инитив
        HireCost,             // приобретение
        Salary,               // содержание
        SellCost,             // продажа
        KillXp,               // "опыт за убийство лвл*3/лвл*4/лвл*5
        XpLvls,               // опыт до пересмерек
        ModelName,            // 3д модель movestart anim* attack* getdamage*:::для второго уровня на 4м столбце2 2 два файла (mark, militia, general)
        TextureName,          // текстура модели getdamage*:::для второго уровня на 4м столбце 1 ::::(mark, militia, general)                          
        TakeDamageEffect,     // Эффект при получении урона
        AvatarName,           // с бою
        Evasion,              // ловкость+bonus
        Accuracy,             // точность+bonus
        Resistance,           // "сопротивляемость Physic:Fire:Electric:Poison"
        ActionPoints,         // ходы в  секунду+bonus
        AiBehavior,           // testArrowDeadly:testTankHit:testHeal
        FirstAbility          // 1 идет название абилки и кд     --  2  атака лвл начиная и т д дальше 1 5 2кд 10 -- 2 5 3 -- 3 10 1 - 5 80  --- имя аби, cooldown, имя аффектора1, дальше по вложенности можно параметры перечислять, ~ разделитель аффекторов
    }

    private Dictionary<string, UnitOriginalData> _units;

    public UnitDataBase(int campaignIndex)
        : base(campaignIndex)
    {

    }

    public List<UnitOriginalData> Raw
    {
        get
        {
            // Returns a new list on each call, so changes to it do not reach the dictionary.
            return _units.Values.ToList();
        }
    }

    protected override string FormatPath
    {
        get { return "CSV/campaign-{0}/units"; }
    }

    public override UnitOriginalData this[string key]
    {
        get
        {
            // Lower-cased to match the keys stored by Initialize.
            if (_units.ContainsKey(key.ToLower()))
            {
                return _units[key.ToLower()];
            }

            Debug.Log("There are no such unit: " + key);
            return null;
          
        }
    }

    protected override void Initialize(int campaignIndex)
    {
        _units = new Dictionary<string, UnitOriginalData>();

        var dataBase = ResourceTextLoader.LoadData(Path);
        foreach (var kvp in dataBase)
        {
            // Keys differing only in case collide here and Add throws.
            _units.Add(kvp.Key.ToLower(), Parse(kvp.Value));
        }
    }

    public override IEnumerator<UnitOriginalData> GetEnumerator()
    {
        return _units.Values.GetEnumerator();
    }

    /// <summary>
    /// Парсинг строки с единицами
    /// </summary>
    /// <param name="unitString">Юнит+Локализация+Структурированные аргументы</param>
    /// <returns> Юнит или null при неудаче</returns>
    private UnitOriginalData Parse(string unitString)
    {
        // The whole row is lower-cased before splitting, so names, tags and ability text are all
        // stored in lower case.
        unitString = unitString.ToLower();
        var unitData = new UnitOriginalData();

        // Empty cells are dropped, which shifts all later columns; every column must hold a value.
        string[] oneUnitString =
            unitString.Split(GlobalParser.SeparatorColumns, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).ToArray();

        unitData.SysName = oneUnitString[(int)DataColumns.Sysname];
        unitData.Tag = oneUnitString[(int)DataColumns.Tag];
        unitData.LocalizationKey = oneUnitString[(int)DataColumns.LocalKey];
        unitData.Health = int.Parse(oneUnitString[(int)DataColumns.Health]);
        unitData.Initiative = int.Parse(oneUnitString[(int)DataColumns.Initiative]);

        string[] argumentsList;
        argumentsList = oneUnitString[((int)DataColumns.HireCost)]
            .Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

        unitData.HireCost = new List<int>(argumentsList.Length);

        //for code convenience , in Hire cost we added -1 in first element of list, to  
        //make it similar to KillXP  - normal cost start at 2nd element in this list 
        unitData.HireCost.Add(-1);

        foreach (var argument in argumentsList)
        {
            unitData.HireCost.Add(int.Parse(argument));
        }

        unitData.Salary = int.Parse(oneUnitString[(int)DataColumns.Salary]);

        argumentsList = oneUnitString[((int)DataColumns.SellCost)]
           .Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

        unitData.SellCost = new List<int>(argumentsList.Length);

        //for code convenience , in Sell cost we added -1 in first element of list, to  
        //make it similar to KillXP  - normal cost start from 2t element in this list 
        unitData.SellCost.Add(-1);

        foreach (var argument in argumentsList)
        {
            unitData.SellCost.Add(int.Parse(argument));
        }

        unitData.Accuracy = int.Parse(oneUnitString[(int)DataColumns.Accuracy]);
        unitData.Evasion = int.Parse(oneUnitString[(int)DataColumns.Evasion]);
        unitData.ActionPoints = int.Parse(oneUnitString[(int)DataColumns.ActionPoints]);

        // Needs at least four values in ResistanceType order (Physic, Fire, Electric, Poison);
        // fewer throws an index error and extra values are ignored.
        argumentsList = oneUnitString[((int)DataColumns.Resistance)]
         .Split(GlobalParser.SeparatorArguments, StringSplitOptions.RemoveEmptyEntries);
        for (var i = 0; i < (int)UnitOriginalData.ResistanceType.Poison + 1; i++)
        {
            unitData.Resistance[i] = Convert.ToSingle(argumentsList[i], CultureInfo.InvariantCulture);
        }

        argumentsList = oneUnitString[((int)DataColumns.KillXp)].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

        unitData.KillXp = new List<int>(argumentsList.Length);
        foreach (var argument in argumentsList)
        {
            unitData.KillXp.Add(int.Parse(argument));
        }

        argumentsList = oneUnitString[((int)DataColumns.XpLvls)]
           .Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

        unitData.XpLvls = new List<int>(argumentsList.Length);

        foreach (var argument in argumentsList)
        {
            unitData.XpLvls.Add(int.Parse(argument));
        }

        unitData.ModelName = oneUnitString[((int)DataColumns.ModelName)];
        unitData.TextureName = oneUnitString[((int)DataColumns.TextureName)];
        unitData.TakeDamageEffect = oneUnitString[((int)DataColumns.TakeDamageEffect)];
        unitData.AvatarName = oneUnitString[((int)DataColumns.AvatarName)];

        string list = oneUnitString[(int)DataColumns.AiBehavior];
        string[] behaviorNames = list.Split(GlobalParser.SeparatorArguments, StringSplitOptions.RemoveEmptyEntries);
        unitData.AiBehavior = new List<AbilityBehavior>(behaviorNames.Count());
        foreach (var s in behaviorNames)
        {
            // Behavior names are matched to AbilityBehavior ignoring case; an unknown name throws.
            unitData.AiBehavior.Add((AbilityBehavior)Enum.Parse(typeof(AbilityBehavior), s, true));
        }


        unitData.Abilities = new List<AbilityRequirementsInfo>();
        // Every remaining cell becomes one ability, in row order.
        for (int i = (int)DataColumns.FirstAbility; i < oneUnitString.Length; i++)
        {
            unitData.Abilities.Add(new AbilityRequirementsInfo(oneUnitString[i]));
        }

        return unitData;
    }
}
