using UnityEngine;

/// <summary>
/// Behaviour that delay to show a widget controlled by a window.
/// </summary>
public class DelayByWindow : MonoBehaviour
{
	[SerializeField]
    private UIWidget _controlledWidget;
	
	private bool _isActive;
	
	[SerializeField]
	private bool _delayOnce=true;
	
    void Start()
    {
        // The widget starts hidden until Update decides to show it.
        _controlledWidget.alpha = 0;
		_isActive=false;
    }

    void Update() 
    {
		//used when alpha set to 0 once, like for popup unit in squadview
		//in hexmap
		if(_delayOnce){
			// Once mode: the widget is shown the first time no interface is open, then never
			// hidden again.
			if ( !MapCore.InterfaceManager.InterfaceOpened && !_isActive)
	        {
	          _controlledWidget.alpha = 1;
			  _isActive=true;
	        }
		}
		else{
			// Otherwise the widget is hidden whenever any interface is open, checked every frame.
			_controlledWidget.alpha = MapCore.InterfaceManager.InterfaceOpened ? 0 : 1;
		}
    }
}
