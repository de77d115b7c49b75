using UnityEngine;

/// <summary>
/// One turn's icon in the battle queue.
/// </summary>
public class UnitOrderUIItem : MonoBehaviour
{
    [SerializeField]
    private UISprite _portrait;

    public BattleController.OrderPair Target { get; private set; }

    public void Initialize(BattleController.OrderPair pair)
    {
        Target = pair;
        _portrait.spriteName = pair.Unit.UnitOriginalData.AvatarName;
    }

    public void SetDepth(int depth)
    {
        _portrait.depth = depth;
    }

    public void HideItem()
    {
        _portrait.alpha = 0;
    }

    public void DestroyItem()
    {
        Destroy(gameObject);
    }
}
