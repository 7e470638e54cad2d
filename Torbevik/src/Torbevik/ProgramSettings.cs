/*
 * Holds the user's preferences as a serializable Persistent object. These cover game rule and grid
 * display settings, flags for the start-up prompt and move hints, a development-features switch,
 * and background colours for three kinds of game. The field initialisers supply the defaults, so a
 * newly built instance already carries them.
 */
using System;
using PersistentObjects;
using System.Drawing;
using Torbevik.GameLogic;

namespace Torbevik
{
    [Serializable]
    class ProgramSettings : Persistent
    {
        private RuleSettings ruleSettings = new RuleSettings();
        private GridVisualSettings gridVisuals = new GridVisualSettings();

        public RuleSettings RuleSettings
        {
            get { return ruleSettings; }
            set { ruleSettings = value; }
        }
        public GridVisualSettings GridVisualSettings
        {
            get { return gridVisuals; }
            set { gridVisuals = value; }
        }
        public bool ShowGamePromptAtStart = true;
        public bool AlwaysShowValidMoves = false;

        private bool developmentFeatures = false;

        public bool DevelopmentFeatures
        {
            get { return developmentFeatures; }
            set { developmentFeatures = value; }
        }

        /// <summary>
        /// The defaults are opaque, dim tints: dark red for duplicate and recreate games, slightly
        /// brighter for recreate, and dark blue for two-player games.
        /// </summary>
        private Color duplicateGameBackground = Color.FromArgb(32, 0, 0);
        private Color recreateGameBackground = Color.FromArgb(40, 0, 0);
        private Color twoPlayerGameBackground = Color.FromArgb(0, 0, 64);

        public Color DuplicateGameBackground
        {
            get { return duplicateGameBackground; }
            set { duplicateGameBackground = value; }
        }
        public Color RecreateGameBackground
        {
            get { return recreateGameBackground; }
            set { recreateGameBackground = value; }
        }
        public Color TwoPlayerGameBackground
        {
            get { return twoPlayerGameBackground; }
            set { twoPlayerGameBackground = value; }
        }

        public override void Validate()
        {
            // No checks are added beyond those of the base class.
            base.Validate();
        }
        /// <summary>
        /// This is the version number the Persistent base receives for this settings type.
        /// </summary>
        public override int CurrentVersion()
        {
            return 1004;
        }
        /// <summary>
        /// This is a bare file name with no directory.
        /// </summary>
        public static string Filename()
        {
            return "settings.bin";
        }
    }
}
