using UnityEngine;

/// <summary>
/// The menu's popups (tutorial, user name, country); they animate as TournamentSelectionUIHandler.
/// </summary>
public class MenuPopUpEffects : TournamentSelectionUIHandler
{
}
