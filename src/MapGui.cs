using UnityEngine;

/// <summary>
/// The map's own controls, drawn under the windows.
/// </summary>
public class MapGui : MonoBehaviour
{
    [SerializeField]
    private UIPanel _panel;

    public void OpenCardShop()
    {
        MapCore.InterfaceManager.ShowInterface("CardShop");
    }

    public void OnBigWindowClose()
    {
        _panel.alpha = 1;
    }
}
