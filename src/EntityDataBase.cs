/// <summary>
/// Base for keyed data tables: its constructor runs the subclass's Initialize at once, and Path
/// formats FormatPath with MenuLoader.CampaignIndex, not the passed index.
/// </summary>
public abstract class EntityDataBase<T> {
    protected abstract string FormatPath { get; }

    protected string Path {
        get { return string.Format(FormatPath, MenuLoader.CampaignIndex); }
    }

    public abstract T this[string key] { get; }

    protected abstract void Initialize(int campaignIndex);

    protected EntityDataBase(int campaignIndex) {
        campaignIndex = MenuLoader.CampaignIndex;
        Initialize(campaignIndex);
    }
}
