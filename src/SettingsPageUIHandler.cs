using UnityEngine;

/// <summary>
/// The settings, store and shop pages of the menu; they animate as TournamentSelectionUIHandler.
/// </summary>
public class SettingsPageUIHandler : TournamentSelectionUIHandler
{
}
