/*
 * Loads a campaign's technology table, turns each text row into a TechnologyData and keeps the
 * results in a dictionary keyed by the row key from ResourceTextLoader. Initialize fills the
 * dictionary, the indexer and enumerator read it, and PrintDataBase dumps it to the log. Each row
 * is split into columns that are read by position, and "none" in a column means an empty list or
 * no localization key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using UnityEngine;

public class TechnologyDataBase : EnumerableEntityDataBase<TechnologyData>
{
    /// <summary>
    /// Column order in a row; Parse uses these values as array indexes, so reordering them changes
    /// which text lands in which field.
    /// </summary>
    public enum DataColumns
    {
        SystemName,           // техса
        LocalKey,             // лока
        RequireConstruction,  // токаРеквиред
        RequireResourses,     // ресурсРеквиреды
        TechnologyRequirements,      // технологии предварительные
        Targets,              // Тергеты
        Abilities,            // абилки
        SpriteName            // текстура
    }

    private Dictionary<string, TechnologyData> _technologies = new Dictionary<string, TechnologyData>();

    public TechnologyDataBase(int campaignIndex) : base(campaignIndex)
    {

    }

    protected override string FormatPath
    {
        get { return "CSV/campaign-{0}/technologies"; }
    }

    public override TechnologyData this[string key]
    {
        get
        {
            // Lookup is exact and case-sensitive; a missing key logs an error and yields null, so
            // callers must check the result.
            if (_technologies.ContainsKey(key))
            {
                return _technologies[key];
            }

            Debug.LogError("There are no such technology: " + key);
            return null;
        }
    }
  
    protected override void Initialize(int campaignIndex)
    {
        // Replaces any earlier contents, so calling Initialize again reloads from scratch instead
        // of appending.
        _technologies = new Dictionary<string, TechnologyData>();

        var dataBase = ResourceTextLoader.LoadData(Path);
        foreach (var kvp in dataBase)
        {
            // Dictionary.Add throws on a repeated key, so two rows with the same key stop loading.
            _technologies.Add(kvp.Key, Parse(kvp.Value));
        }
    }

    /// <summary>
    /// Enumerates values only, in dictionary order, which need not match the row order in the file.
    /// </summary>
    public override IEnumerator<TechnologyData> GetEnumerator()
    {
        return _technologies.Values.GetEnumerator();
    }

    /// <summary>
    /// Парсинг строки с технологиями
    /// </summary>
    /// <param name="technologyString">Техс+Локализация+структуризация ресурсов и зданий+действия</param>
    /// <returns> технология или null при неудаче</returns>
    private TechnologyData Parse(string technologyString)
    {
        var technologyData = new TechnologyData();
        string[] argumentsList;
        // Columns are trimmed and empty ones removed, so a blank column shifts every later column
        // down by one; an empty cell must hold "none" to keep the positions.
        string[] oneTechnologyString = 
            technologyString.Split(GlobalParser.SeparatorColumns, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).ToArray(); 

        //Парсим технологию
        technologyData.SysName = oneTechnologyString[(int)DataColumns.SystemName];

        //Парсим ключ локализации
        if (oneTechnologyString[(int)DataColumns.LocalKey] != "none")
        {
            // Lowercased; when the column reads "none", LocalKey keeps its default value.
            technologyData.LocalKey = oneTechnologyString[(int)DataColumns.LocalKey].ToLower();
        }

        //Парсим капитал строения
        technologyData.ConstructionReq = new List<string>();
        // Each list column is split on GlobalParser.SeparatorList and copied in order with
        // duplicates kept; "none" leaves the list empty rather than null.
        if (oneTechnologyString[(int)DataColumns.RequireConstruction] != "none")
        {
            argumentsList =
                oneTechnologyString[((int)DataColumns.RequireConstruction)].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

            foreach (var argument in argumentsList)
            {
                technologyData.ConstructionReq.Add(argument);
            }
        }

        //Парсим ресурсы
        technologyData.ResourceReq = new ResourcesContainer();
        if (oneTechnologyString[(int)DataColumns.RequireResourses] != "none")
        {
            argumentsList =
                oneTechnologyString[((int)DataColumns.RequireResourses)].Split(GlobalParser.SeparatorList,
                    StringSplitOptions.RemoveEmptyEntries);

            foreach (var argument in argumentsList)
            {
                // Each entry is a name and an amount split on GlobalParser.SeparatorParameter;
                // only food and money are read, and any other name is skipped without error.
                var resource =
                    argument.Split(GlobalParser.SeparatorParameter, StringSplitOptions.RemoveEmptyEntries);

                switch (resource[0])
                {
                    case "food":
                        // Parsed with the invariant culture, so a decimal point is expected: an
                        // amount of 2.5 gives Food = 2.5 regardless of device locale.
                        technologyData.ResourceReq.Food = Convert.ToSingle(resource[1], CultureInfo.InvariantCulture);
                        break;
                    case "money":
                        technologyData.ResourceReq.Money = Convert.ToSingle(resource[1], CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        //Парсим аргументы для технологий
        technologyData.TechReq = new List<string>();
        if (oneTechnologyString[(int)DataColumns.TechnologyRequirements] != "none")
        {
            argumentsList =
                oneTechnologyString[((int)DataColumns.TechnologyRequirements)].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

            foreach (var argument in argumentsList)
            {
                technologyData.TechReq.Add(argument);
            }
        }

        //Парсим таргет для технологии
        technologyData.Targets = new List<string>();
        if (oneTechnologyString[(int)DataColumns.Targets] != "none")
        {
            argumentsList =
                oneTechnologyString[((int)DataColumns.Targets)].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

            foreach (var argument in argumentsList)
            {
                technologyData.Targets.Add(argument);
            }
        }

        //Парсим абилку для технологии
        technologyData.Abilities = new List<string>();
        if (oneTechnologyString[(int)DataColumns.Abilities] != "none")
        {
            argumentsList =
                oneTechnologyString[((int)DataColumns.Abilities)].Split(GlobalParser.SeparatorList, StringSplitOptions.RemoveEmptyEntries);

            foreach (var argument in argumentsList)
            {
                technologyData.Abilities.Add(argument);
            }
        }

        technologyData.SpriteName = "none";

        return technologyData;
    }

    /// <summary>
    ///  Печатает технологии из базы (в Debug)
    /// </summary>
    public void PrintDataBase()
    {
        // Each list is logged as its items, each followed by "|", so a list of A and B prints as
        // "A|B|" and an empty list prints as nothing.
        Debug.LogWarning("*** TECHNOLOGIES ***");

        foreach (var kvp in _technologies)
        {
            var construcs = string.Empty;
            foreach (var value in kvp.Value.ConstructionReq)
            {
                construcs += value + "|";
            }

            // Only food and money are shown, for example "f=10 m=0".
            var resources = "f=" + kvp.Value.ResourceReq.Food + " m=" + kvp.Value.ResourceReq.Money;

            var techReqs = string.Empty;
            foreach (var value in kvp.Value.TechReq)
            {
                techReqs += value + "|";
            }

            var targets = string.Empty;
            foreach (var value in kvp.Value.Targets)
            {
                targets += value + "|";
            }

            var abilitys = string.Empty;
            foreach (var value in kvp.Value.Abilities)
            {
                abilitys += value + "|";
            }

            Debug.Log(
           string.Format("Name= {0} ReqConstr= {1} ReqRes= {2} TechReq= {3} Targets= {4} Abilities= {5}",
               kvp.Value.SysName,
               construcs,
               resources,
               techReqs,
               targets,
               abilitys));

        }
    }
}
