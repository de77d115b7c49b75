/*
 * Loads the campaign's news CSV into a dictionary keyed by the lowercased row key, building one
 * News per row. Initialize lowercases each whole row before Parse, so every field passed to News
 * is lowercase too. The indexer logs an error and returns null for a key it lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NewsDataBase : EnumerableEntityDataBase<News> {
    public enum Columns {
        Sysname = 0,
        Localization_Title,
        Localization_Text,
        Picture_name
    }

    private Dictionary<string, News> _news = new Dictionary<string, News>();

    public NewsDataBase(int campaignIndex) : base(campaignIndex) {
    }

    protected override string FormatPath {
        get { return "CSV/campaign-{0}/news"; }
    }

    public override News this[string key] {
        get {
            if (_news.ContainsKey(key)) return _news[key];

            Debug.LogError("There are no such news: " + key);
            return null;
        }
    }

    protected override void Initialize(int campaignIndex) {
        _news = new Dictionary<string, News>();
        var dictionary = ResourceTextLoader.LoadData(Path);

        foreach (var pair in dictionary) {
            var news = Parse(pair.Value.ToLower());
            if (news != null) _news.Add(pair.Key.ToLower(), news);
        }
    }

    public override IEnumerator<News> GetEnumerator() {
        return _news.Values.GetEnumerator();
    }

    private News Parse(string source) {
        var split = source.Split(GlobalParser.SeparatorColumns, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
        // The first three cells go to News in column order: system name, title key, then text key.
        var title = split[(int) Columns.Sysname];
        var text = split[(int) Columns.Localization_Title];
        var pictureName = split[(int) Columns.Localization_Text];
        var image = string.Empty;
        // The picture cell is optional: a missing cell or "none" gives an empty string.
        if (split.Count() > (int) Columns.Picture_name) {
            image = split[(int) Columns.Picture_name];
            if (image == "none") {
                image = string.Empty;
            }
        }
        return new News(title, text, pictureName, image);
    }
}
