/*
 * Names for the stored editor settings (last saved path, flash, render, autoload and autosave
 * options), kept as constants so the code that reads and writes them uses one spelling.
 */
using System.Windows.Forms;


namespace Populous_IDE
{
    internal class RegStrings
    {
        public const string LastSavedPathRegistryString = "LastSaved";
        public const string FlashInterval = "FlashInterval";
        public const string FlashSelected = "FlashSelected";
        public const string RenderObjsInMarkerMode = "RendObjMarkerMode";
        public const string RenderSize = "RenderSize";
		public const string AutoLoad = "Autoload";
		public const string Autosave = "Autosave";
		public const string AutoSaveInterval = "AutosavInterval";
    }
}
