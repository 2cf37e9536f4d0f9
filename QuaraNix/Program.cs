/*
 * Declares identifiers for the companion tools and the website choice: the Programs enum, a
 * parallel set of display-name constants and one address constant. Nothing here maps enum values
 * to names, so the two lists are kept in step by hand.
 */
using System;
using System.ComponentModel;


namespace QuaraNix
{
/// <summary>
/// MELRAVOUpdater and Error have fixed values; inserting entries before PopulousIDE renumbers
/// every later entry.
/// </summary>
public enum Programs
{
    /// <summary>
    /// Numbering starts at 0 here and rises by one per member, so PopulousIDE is 14.
    /// </summary>
    PopModScripter,
    PopModScriptRunner,
    PopModScriptHex,
    GetFile,
    STAII_Launcher,
    SMediaPlayer,
    PopulousPlayers,
    PopulousRndMap,
	PopulousHDRScanner,
	PopulousSoundEditor,
	PopulousAIScripter_2,
	PopulousHDREditor,
	PopulousMapEditor_2,
    PopulousMarkerEditor_2,
    PopulousIDE,
    MELRAVOUpdater = 999,
    /// <summary>
    /// At -1 this lies below every other value, so it cannot collide with a real tool.
    /// </summary>
    Error = -1
}
    

public static class cProgramNames
{
	public const String ModScript = "Populous MOD Scripter";
	public const String ModScriptRunner = "Populous Mod Script Runner";
	public const String ModScriptHexDLL = "PopMODScriptHex";
	public const String GetFileApp = "GetFileApp";
	public const String STAII_Launcher = "STAII_Launcher";
	public const String SMediaPlayer = "Smart Media Player";
	public const String PopulousPlayers = "Populous Players";
	public const String PopulousRndMap = "Populous Map Generator";
	public const String PopulousHDRScanner = "Populous HDR Scanner";
	public const String PopulousSoundEditor = "Populous Sound Editor";
	public const String PopulousAIScripter_2 = "Populous Scripter 2.0";
	public const String PopulousHDREditor = "Populous Header Editor";
	public const String PopulousMapEditor_2 = "Populous Land Editor";
	public const String PopulousMarkerEditor_2 = "Populous Marker Editor 2.0";
	public const String PopulousIDE = "Populous IDE";
	public const String Updater = "MELRAVO Updater";
	public const String Error = "ERROR";
}

public enum Website
{
    Default,
    melravoTalbetec,
    /// <summary>
    /// Default is 0 and melravoTalbetec is 1; custom is pinned to 3, so no member has the value 2.
    /// </summary>
    custom = 3
}

public static class WebsiteAddressStrings
{
	public const String MelravoTalbeTec = @"http://www.tools.example/";
}
}
