using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The order of turns in a battle: the units by initiative, round after round.
/// </summary>
public class BattleController
{
    public class OrderPair
    {
        public UnitData Unit;
    }

    private readonly List<UnitData> _units;
    private readonly List<OrderPair> _order = new List<OrderPair>();

    public BattleController(List<UnitData> units)
    {
        _units = units;
    }

    /// <summary>
    /// The coming turns; a turn keeps its OrderPair until it is played.
    /// </summary>
    public List<OrderPair> GetNextUnitsInOrder(int count)
    {
        while (_order.Count < count && _units.Count > 0)
        {
            _order.AddRange(_units.OrderByDescending(u => u.GetParameter(CharacteristicType.Initiative, false)).Select(u => new OrderPair { Unit = u }));
        }
        return _order.Take(count).ToList();
    }

    public void EndTurn()
    {
        _order.RemoveAt(0);
    }
}
