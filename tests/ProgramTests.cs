/*
 * End-to-end tests that start the menu program through a ProgramRun, type menu choices, wait for
 * its printed text and then check folder.txt and the files on disk. Each test holds its own
 * ProgramRun in a using block, so the process is killed and its folder deleted even when an
 * assertion fails. WaitFor searches only past its last match, so each test must wait for texts in
 * the order the program prints them. MonthFolder and AssertFiled give the shared expected folder
 * name and the check that both inbox bills were copied, not moved.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace mamarechnung.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The last menu entry, so waiting for it means the whole menu has been printed.
        /// </summary>
        private const string Menu = "[5] Show Software Information";

        [Fact]
        public void UnknownChoiceSaysNotFoundAndShowsTheMenuAgain()
        {
            // These folders are never created; this test needs only the menu.
            using (var run = new ProgramRun("/srv/Bills", "/srv/Bills/Inbox", "Inbox"))
            {
                run.WaitFor("BillManager 0.1");
                run.WaitFor(Menu);
                run.Type("9\n");
                run.WaitFor("Not Found");
                // A single key with no Enter leaves the "Not Found" screen.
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
                // Starts from the file as written, so each pass changes one line and checks the
                // other two are kept; after the second pass it holds /new/Bills, /new/Bills/Post,
                // Inbox.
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
                // The second line of folder.txt is shown as the inbox, the first as the archive.
                run.WaitFor("Selection Folderpath: /srv/Post/Inbox");
                run.WaitFor("Destination Folderpath: /srv/Archive");
            }
        }

        [Fact]
        public void ChoiceFourCreatesTheTwelveMonthFoldersUnderTheArchive()
        {
            using (var run = new ProgramRun())
            {
                run.WaitFor(Menu);
                run.Type("4\n");
                // December is printed last, so all twelve folders should exist before the disk is
                // checked.
                run.WaitFor("Creating Folder for: 12 December");
                for (int month = 1; month <= 12; month++)
                {
                    Assert.True(Directory.Exists(Path.Combine(run.Archive, MonthFolder(month))), MonthFolder(month));
                }
                run.Type(" ");
                run.WaitFor(Menu);
                run.Type("4\n");
                // A second run over existing folders reports them instead of failing.
                run.WaitFor("Folder already exists");
            }
        }

        [Fact]
        public void ChoiceOneCopiesTheInboxIntoTheCurrentMonthPastABillAlreadyFiled()
        {
            using (var run = new ProgramRun())
            {
                // Choice one files into the current month, so this name depends on the clock when
                // the test runs.
                string folder = Path.Combine(run.Archive, MonthFolder(DateTime.Now.Month));
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "a.pdf"), "bill a");
                run.WaitFor(Menu);
                run.Type("1\n");
                // The program waits for a key at the clash; only b.pdf then counts, giving "Items
                // moved: 1".
                run.WaitFor("a.pdf' already exists");
                run.Type(" ");
                run.WaitFor("Items moved: 1");
                AssertFiled(run, folder);
            }
        }

        [Fact]
        public void ChoiceTwoCopiesTheInboxIntoThePickedMonthPastABillAlreadyFiledAndZeroGoesBack()
        {
            using (var run = new ProgramRun())
            {
                // The month after the current one, wrapping December to January: 12 % 12 + 1 = 1.
                int month = DateTime.Now.Month % 12 + 1;
                string folder = Path.Combine(run.Archive, MonthFolder(month));
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "a.pdf"), "bill a");
                run.WaitFor(Menu);
                run.Type("2\n");
                run.WaitFor("[0] Go Back to Menu");
                // Zero must return to the menu without copying anything.
                run.Type("0\n");
                run.WaitFor(Menu);
                run.Type("2\n");
                run.WaitFor("[0] Go Back to Menu");
                run.Type(month + "\n");
                run.WaitFor("a.pdf' already exists");
                run.Type(" ");
                run.WaitFor("Items moved: 1");
                AssertFiled(run, folder);
            }
        }

        [Fact]
        public void ChoiceTwoShowsTheErrorUntilAKeyAndAsksAgainAfterAnEmptyLine()
        {
            using (var run = new ProgramRun())
            {
                string current = Path.Combine(run.Archive, MonthFolder(DateTime.Now.Month));
                int month = DateTime.Now.Month % 12 + 1;
                string folder = Path.Combine(run.Archive, MonthFolder(month));
                Directory.CreateDirectory(current);
                Directory.CreateDirectory(folder);
                run.WaitFor(Menu);
                run.Type("2\n");
                run.WaitFor("Months to move items to");
                // An empty line is not a number, so the format error appears and stays until a key
                // is pressed.
                run.Type("\n");
                run.WaitFor("not in a correct format");
                run.Type("x");
                run.WaitFor("Months to move items to");
                run.Type(month + "\n");
                // Nothing was filed before, so both bills count.
                run.WaitFor("Items moved: 2");
                AssertFiled(run, folder);
                // The current month's folder stays empty, so choice two did not fall back to it.
                Assert.Empty(Directory.GetFiles(current));
            }
        }

        /// <summary>The month folder's name as the program names it, e.g. "03 March".</summary>
        private static string MonthFolder(int month)
        {
            // Invariant names keep folder names independent of the machine's culture; "00" pads,
            // so 3 gives "03 March".
            return month.ToString("00") + " " + DateTimeFormatInfo.InvariantInfo.GetMonthName(month);
        }

        /// <summary>Both bills stand in folder, names and contents kept, and still in the inbox.</summary>
        private static void AssertFiled(ProgramRun run, string folder)
        {
            foreach (string dir in new[] { folder, run.Inbox })
            {
                // Sorted because Directory.GetFiles returns names in no fixed order.
                Assert.Equal(new[] { "a.pdf", "b.pdf" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(name => name));
                Assert.Equal("bill a", File.ReadAllText(Path.Combine(dir, "a.pdf")));
                Assert.Equal("bill b", File.ReadAllText(Path.Combine(dir, "b.pdf")));
            }
        }
    }
}
