using System.IO;
using Xunit;

namespace mamarechnung.Tests
{
    public class ProgramTests
    {
        private const string Menu = "[5] Show Software Information";

        [Fact]
        public void UnknownChoiceSaysNotFoundAndShowsTheMenuAgain()
        {
            using (var run = new ProgramRun("/srv/Bills", "/srv/Bills/Inbox", "Inbox"))
            {
                run.WaitFor("BillManager 0.1");
                run.WaitFor(Menu);
                run.Type("9\n");
                run.WaitFor("Not Found");
                run.Type(" ");
                run.WaitFor(Menu);
            }
        }

        [Fact]
        public void ChoiceThreeSetsEachLineOfFolderTxtAndKeepsTheOthers()
        {
            using (var run = new ProgramRun("/old/Bills", "/old/Bills/Inbox", "Inbox"))
            {
                string[] typed = { "/new/Bills", "/new/Bills/Post", "Post" };
                string[] expected = File.ReadAllLines(run.FolderTxt);
                for (int line = 0; line < 3; line++)
                {
                    run.WaitFor(Menu);
                    run.Type("3\n");
                    run.WaitFor("[0] Exit to menu");
                    run.Type((line + 1) + "\n" + typed[line] + "\n");
                    run.WaitFor("Press any Key to go back to the Menu");
                    expected[line] = typed[line];
                    Assert.Equal(expected, File.ReadAllLines(run.FolderTxt));
                    run.Type(" ");
                }
            }
        }

        [Fact]
        public void ChoiceFiveShowsTheInboxAndArchivePaths()
        {
            using (var run = new ProgramRun("/srv/Archive", "/srv/Post/Inbox", "Inbox"))
            {
                run.WaitFor(Menu);
                run.Type("5\n");
                run.WaitFor("Readfile: " + run.FolderTxt);
                run.WaitFor("Selection Folderpath: /srv/Post/Inbox");
                run.WaitFor("Destination Folderpath: /srv/Archive");
            }
        }
    }
}
