using System.IO;
using Xunit;

// The program keeps its files in the working directory, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torbevik.Tests
{
    public class StartTests
    {
        [Fact]
        public void SettingsStartAsDefaultsAndComeBackOnceSaved()
        {
            File.Delete(ProgramSettings.Filename());
            var settings = Program.LoadSettings();
            Assert.True(settings.ShowGamePromptAtStart);
            Assert.False(settings.AlwaysShowValidMoves);

            settings.AlwaysShowValidMoves = true;
            settings.Save(ProgramSettings.Filename());
            Assert.True(Program.LoadSettings().AlwaysShowValidMoves);
            File.Delete(ProgramSettings.Filename());
        }
    }
}
