/// <summary>
/// Takes a campaign index on construction and declares no other members.
/// </summary>
public class QuestsDataBase {
    public QuestsDataBase(int campaignIndex) {
    }
}
