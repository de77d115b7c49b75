/*
 * Gathers the main menu's references into one serializable object, which MenuLoader receives as
 * its single _tabletScreens field.
 */
using System;

/// <summary>
/// The main menu's buttons, tables, tweens and panels, as the menu scene wires them.
/// </summary>
[Serializable]
public class MainMenuScreens
{
	public UIButton RateButton;
	public UIButton RestorePurchaiseButton;
	public UIButton ExtrasButton;
	public UIButton ChaptersButton;
	public UIButton ContinueGameButton;
	public UISprite ExtraStars;
	public UITable MainMenuTable;
	public UITable OptionsMenuTable;

	/// <summary>
	/// Each tween except LogoTween shares its object with one panel below, e.g. LoadMenuTween with
	/// LoadMenuPannel and ChangeLanguageMenu with ChangeLanguagePanel.
	/// </summary>
	public UITweener TutorialLoadMenuTween;
	public UITweener ChangeLanguageMenu;
	public UITweener LoadMenuTween;
	public UITweener InfoTween;
	public UITweener ConfurmationWindow;
	public UITweener PlayMenuTween;
	public UITweener OptionsMenu;
	public UITweener MainMenu;
	public UITweener BookstoreMenu;
	public UITweener ExtrasMenu;
	public UITweener LogoTween;

	public UIPanel TutorialLoadPanel;
	public UIPanel InfoPanel;
	public UIPanel ConfurmationPanel;
	public UIPanel OptionsPanel;
	public UIPanel BookstorePanel;
	public UIPanel ExtrasPanel;
	public UIPanel LoadMenuPannel;
	public UIPanel ChangeLanguagePanel;
	public UIPanel PlayPanel;
	public UIPanel MainMenuPanel;
}
