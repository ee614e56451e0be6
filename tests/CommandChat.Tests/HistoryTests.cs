using CommandChat;
using Xunit;

namespace CommandChat.Tests
{
    /// <summary>
    /// History's rules as the main window, the history editor and the settings file rely on them.
    /// </summary>
    public class HistoryTests
    {
        /// <summary>
        /// A command sent with Enter is recorded with the mark once; the editor's check box reads it
        /// back and its text comes without the mark.
        /// </summary>
        [Fact]
        public void EnterMarkIsAddedOnceAndCommandDropsOnlyIt()
        {
            History sent = new History("dir /w", true);
            Assert.Equal("dir /w⏎", sent.Raw);
            Assert.True(sent.isEnter);
            Assert.Equal("dir /w", sent.Command);

            Assert.Equal("dir /w⏎", new History("dir /w⏎", true).Raw);

            History typed = new History("cd ⏎x");
            Assert.False(typed.isEnter);
            Assert.Equal("cd ⏎x", typed.Command);
        }

        /// <summary>
        /// Enter alone is recorded as the mark alone, whose command is empty; other text stays.
        /// </summary>
        [Fact]
        public void CheckEnterTurnsOnlyALoneNewlineIntoTheMark()
        {
            History enter = new History(History.CheckEnter("\n"), true);
            Assert.Equal("⏎", enter.Raw);
            Assert.Equal(string.Empty, enter.Command);

            Assert.Equal("dir\n", History.CheckEnter("dir\n"));
            Assert.Equal("\n\n", History.CheckEnter("\n\n"));
        }

        /// <summary>
        /// Editing the command keeps the Enter state it had.
        /// </summary>
        [Fact]
        public void SettingCommandKeepsTheEnterState()
        {
            History sent = new History("dir", true) { Command = "cls" };
            Assert.Equal("cls⏎", sent.Raw);

            History typed = new History("dir") { Command = "cls" };
            Assert.Equal("cls", typed.Raw);
        }

        /// <summary>
        /// The main window records a command only when no equal entry is there: equality goes by
        /// the raw text, so the same command with and without Enter are two entries.
        /// </summary>
        [Fact]
        public void EqualityAndHashGoByRaw()
        {
            History sent = new History("exit", true);
            Assert.Equal(sent, new History("exit⏎"));
            Assert.Equal(sent.GetHashCode(), new History("exit⏎").GetHashCode());
            Assert.NotEqual(sent, new History("exit"));
            Assert.DoesNotContain(new History("exit"), new[] { sent });
            Assert.False(sent.Equals(null));
        }
    }
}
