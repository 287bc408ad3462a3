/*
 * A console tool that files bills by copying every file from an inbox folder into a month
 * subfolder of an archive root. Both paths are kept in folder.txt next to the executable. menue
 * reads a number and dispatches to a method. The current month (dateinwords) or a chosen month
 * (dateinWordsChose) is turned into a folder name like "03 March", which billmovenow or
 * billmovechose append to the archive root before copying. selsel edits lines of folder.txt,
 * foldercreate builds the month folders under the root, and info prints the configured paths; each
 * finished action goes back by calling menue() again instead of looping.
 */
using System;
using System.IO;
using System.Linq;

namespace mamarechnung
{
    /// <summary>
    /// Holds only static methods that hand control to each other; the only data they share is
    /// folder.txt, which every method that needs it reads afresh on each call.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Ignores args and starts the menu; the menu has no exit entry, so the program runs until
        /// the process is closed or an exception escapes.
        /// </summary>
        static void Main(string[] args)
        {
            menue();           
        }
        private static void menue ()
        {
            // select stays 0 when the input is not a number, and 0 has no case, so bad input lands
            // in the default branch.
            int select = 0;
            // "MMMM" gives the full month name in the current culture, such as "March"; it is used
            // only in the menu text, while the folder name is built in dateinwords.
            string montext = DateTime.Now.ToString("MMMM");
            Console.WriteLine(DateTime.Now.ToString());
            Console.WriteLine("BillManager 0.1");
            Console.WriteLine();
            Console.WriteLine("Please chose what to do. . .");
            Console.WriteLine("[1] Move Bill into the Folder of " + montext);
            Console.WriteLine("[2] Move Bill into the Folder of other months");
            Console.WriteLine("[3] Select selection Folder & destination Folder");
            Console.WriteLine("[4] Create Folder System");
            Console.WriteLine("[5] Show Software Information");

            try 
            {
                // Convert.ToInt32 throws on text such as "abc"; the empty catch leaves select at
                // 0.
                select = Convert.ToInt32(Console.ReadLine());
            }
            catch (Exception)
            {
            }
            switch (select)
            {
                case 1:
                    dateinwords();
                    break;

                case 2:
                    dateinWordsChose();
                    break;

                case 3:
                    selsel();
                    break;
                
                case 4:
                    foldercreate();
                    break;

                case 5:
                    info();
                    break;

                default:
                    Console.WriteLine("Not Found. Please chose from one of the numbers above");
                    Console.WriteLine ("Press any Button to contine . . .");
                    Console.ReadKey();
                    Console.Clear();
                    // Redraws the menu by calling itself rather than by a loop.
                    menue();
                    break;

            }
        }
        /// <summary>
        /// Maps today's month to its archive folder name and files the inbox into it; these strings
        /// must match the names foldercreate makes, or the target folder is missing and each
        /// File.Copy throws.
        /// </summary>
        private static void dateinwords ()
        {
            string monthword = "";
            // "MM" gives a two-digit month, so in March numbertext is "03" and case "03" yields
            // "03 March".
            string numbertext = DateTime.Now.ToString("MM");
            
            switch (numbertext)
            {
                case "01":
                    monthword = "01 January";
                    break;

                case "02":
                    monthword = "02 February";
                    break;

                case "03":
                    monthword = "03 March";
                    break;

                case "04":
                    monthword = "04 April";
                    break;

                case "05":
                    monthword = "05 May";
                    break;

                case "06":
                    monthword = "06 June";
                    break;

                case "07":
                    monthword = "07 July";
                    break;

                case "08":
                    monthword = "08 August";
                    break;

                case "09":
                    monthword = "09 September";
                    break;

                case "10":
                    monthword = "10 October";
                    break;

                case "11":
                    monthword = "11 November";
                    break;

                case "12":
                    monthword = "12 December";
                    break;

                default:
                    Console.WriteLine("Error. Please ask the Admin");
                    Console.ReadKey();
                    Console.Clear();
                    menue();
                    break;
            }

            Console.Clear();
            // monthword is only a folder name; billmovenow joins it to the archive root.
            billmovenow(monthword);

        }

        /// <summary>
        /// Same mapping as dateinwords, but from a number the user types, so bills can be filed
        /// under any month; 0 goes back to the menu.
        /// </summary>
        private static void dateinWordsChose()
        {
            Console.Clear();
            int slectmonth = 0;
            Console.WriteLine("Months to move items to: ");
            Console.WriteLine();
            Console.WriteLine("[1] January");
            Console.WriteLine("[2] February");
            Console.WriteLine("[3] March");
            Console.WriteLine("[4] April");
            Console.WriteLine("[5] May");
            Console.WriteLine("[6] June");
            Console.WriteLine("[7] July");
            Console.WriteLine("[8] August");
            Console.WriteLine("[9] September");
            Console.WriteLine("[10] October");
            Console.WriteLine("[11] November");
            Console.WriteLine("[12] December");
            Console.WriteLine();
            Console.WriteLine("[0] Go Back to Menu . . .");

            try
            {
                // On bad input the handler shows the message until a key is pressed, then the
                // month list again.
                slectmonth = Convert.ToInt32(Console.ReadLine());
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                Console.ReadKey();
                Console.Clear();
                dateinWordsChose();
            }
            string monthword = "";

            // Typing 5 gives "05 May"; numbers outside 0 to 12 reach the default branch.
            switch (slectmonth)
            {
                case 1:
                    monthword = "01 January";
                    break;

                case 2:
                    monthword = "02 February";
                    break;

                case 3:
                    monthword = "03 March";
                    break;

                case 4:
                    monthword = "04 April";
                    break;

                case 5:
                    monthword = "05 May";
                    break;

                case 6:
                    monthword = "06 June";
                    break;

                case 7:
                    monthword = "07 July";
                    break;

                case 8:
                    monthword = "08 August";
                    break;

                case 9:
                    monthword = "09 September";
                    break;

                case 10:
                    monthword = "10 October";
                    break;

                case 11:
                    monthword = "11 November";
                    break;

                case 12:
                    monthword = "12 December";
                    break;

                case 0:
                    Console.Clear();
                    menue();
                    break;



                default:
                    Console.WriteLine("Error. Please ask the Admin");
                    Console.ReadKey();
                    Console.Clear();
                    menue();
                    break;
            }

            Console.Clear();
            // The chosen folder name goes to billmovechose, which builds the full path from
            // folder.txt.
            billmovechose(monthword);

        }

        /// <summary>
        /// Copies each file found directly in the inbox into the month folder, prints progress as
        /// n/total, reports the count and returns to the menu.
        /// </summary>
        private static void billmovenow(string monthword)
        {
            // folder.txt next to the executable holds three lines: [0] archive root, [1] inbox
            // path, [2] last folder name of the inbox path. Filing reads the first two; with fewer
            // lines the indexing throws.
            string[] readtext = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "folder.txt");
            string destination = readtext[0];
            // For root "/bills" and monthword "03 March" the target is "/bills/03 March"; the
            // folder is not created here, so foldercreate has to have run first.
            destination = destination + Path.DirectorySeparatorChar + monthword;
            string selection = readtext[1];
            // GetFiles returns full paths of the files directly in the inbox; subfolders and their
            // contents are not copied.
            String[] files = Directory.GetFiles(selection);
            int movecount = files.Length;
            int moveid = 0;
            
            foreach (string file in files)
            {
                // The name starts after the last separator in the path.
                int startindex = file.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                int filenamelength = file.Length - startindex;

                String filename = file.Substring(startindex, filenamelength);
                Console.WriteLine("Moving " + filename + " to " + destination);
                Console.WriteLine();

                try
                {
                    // File.Copy without overwrite throws when the target already exists, so
                    // running this twice for the same month reports each file already copied and
                    // goes on. The inbox keeps its files, since nothing is deleted.
                    File.Copy(file, destination + Path.DirectorySeparatorChar + filename);
                    // moveid counts only copies that succeeded, so the n in n/total skips failed
                    // files and the final count can be lower than movecount.
                    moveid++;
                    Console.WriteLine(filename + " was moved . . . " + moveid + "/" + movecount);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                    // Each failure waits for a key before the next file is tried.
                    Console.ReadKey();
                }
            }
            Console.WriteLine();
            Console.WriteLine("Items moved: " + moveid);
            movecount = 0;
            moveid = 0;
            Console.WriteLine();
            Console.WriteLine("Press any Key to go back to the Menu . . .");
            Console.ReadKey();
            Console.Clear();
            menue();
        }

        /// <summary>
        /// Runs the same steps as billmovenow; only the source of monthword differs, here the month
        /// picked in dateinWordsChose.
        /// </summary>
        private static void billmovechose(string monthword)
        {
            // folder.txt is read on every call, so paths changed through selsel apply to the next
            // filing without a restart.
            string[] readtext = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "folder.txt");
            string destination = readtext[0];
            destination = destination + Path.DirectorySeparatorChar + monthword;
            string selection = readtext[1];
            String[] files = Directory.GetFiles(selection);
            int movecount = files.Length;
            int moveid = 0;

            foreach (string file in files)
            {
                // The name starts after the last separator in the path. For "/home/me/Inbox/a.pdf"
                // startindex is 14 + 1 = 15 and the name is "a.pdf".
                int startindex = file.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                int filenamelength = file.Length - startindex;

                String filename = file.Substring(startindex, filenamelength);
                Console.WriteLine("Moving " + filename + " to " + destination);
                Console.WriteLine();

                try
                {
                    File.Copy(file, destination + Path.DirectorySeparatorChar + filename);
                    moveid++;
                    Console.WriteLine(filename + " was moved . . . " + moveid + "/" + movecount);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                    Console.ReadKey();
                }
            }
            Console.WriteLine();
            Console.WriteLine("Items moved: " + moveid);
            movecount = 0;
            moveid = 0;
            Console.WriteLine();
            Console.WriteLine("Press any Key to go back to the Menu . . .");
            Console.ReadKey();
            Console.Clear();
            menue();
        }

        /// <summary>
        /// Lets the user replace one of the three lines of folder.txt: 1 sets the archive root, 2
        /// the inbox path, 3 the inbox folder name.
        /// </summary>
        private static void selsel ()
        {
            Console.Clear();
            // The whole file is read, one line is changed, and all lines are written back at the
            // end, so the other lines stay the same. With fewer than three lines, the matching
            // index throws.
            string [] readtext = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "folder.txt");
            int move = 0;

            Console.WriteLine("[1] Edit destination Folder");
            Console.WriteLine("[2] Edit selection Folder");
            Console.WriteLine("[3] Edit selection Name Folder");
            Console.WriteLine();
            Console.WriteLine("[0] Exit to menu");
            move = Convert.ToInt32(Console.ReadLine());

            switch (move)
            {
                case 0:
                    Console.Clear();
                    menue();
                    break;

                case 1:
                    
                    
                    Console.WriteLine("Please put in the path of the destination Folder");
                    try
                    {
                        // The text is stored as typed; nothing checks that the folder exists, so a
                        // wrong path only shows up when filing or folder creation reads it.
                        readtext[0] = Console.ReadLine();
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                        Console.ReadKey();
                        selsel();
                    }
                    Console.WriteLine();
                    break;

                case 2:

                    Console.WriteLine("Please put in the path of the selection Folder");
                    try
                    {
                        readtext[1] = Console.ReadLine();
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                        Console.ReadKey();
                        selsel();
                    }
                    Console.WriteLine();
                    break;

                case 3:

                    Console.WriteLine("Please put in the Name of the selection Folder");
                    try
                    {
                        // Line [2] is written here, but the filing methods, info and foldercreate
                        // read only lines [0] and [1].
                        readtext[2] = Console.ReadLine();
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                        Console.ReadKey();
                        selsel();
                    }
                    Console.WriteLine();
                    break;

                default:
                    Console.WriteLine("Not Found. Please chose from one of the numbers above");
                    Console.WriteLine("Press any Button to contine . . .");
                    Console.ReadKey();
                    Console.Clear();
                    // When the nested selsel() returns, this frame still writes its own unchanged
                    // copy of the file.
                    selsel();
                    break;
            }
            // WriteAllLines replaces the whole file with readtext, so every line keeps its
            // position.
            File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "folder.txt", readtext);
            Console.WriteLine("Press any Key to go back to the Menu . . .");
            Console.ReadKey();
            Console.Clear();
            menue();

        }

        /// <summary>
        /// Shows where the config file is and the two paths filing uses; the folder name in line
        /// [2] is not shown.
        /// </summary>
        private static void info ()
        {
            Console.Clear();
            Console.WriteLine("BillManager 0.1");
            Console.WriteLine(DateTime.Now.ToString());
            // Needs at least two lines in folder.txt, or indexing basedata[1] throws.
            string [] basedata = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "folder.txt");
            string destinationbase = basedata[0];
            string selectionbase = basedata[1];

            

            Console.WriteLine("Readfile: " + AppDomain.CurrentDomain.BaseDirectory + "folder.txt");
            Console.WriteLine("Selection Folderpath: " + selectionbase);
            Console.WriteLine("Destination Folderpath: " + destinationbase);
            

            Console.WriteLine();
            Console.WriteLine("Press any Key to go back to the Menu . . .");
            Console.ReadKey();
            Console.Clear();
            menue();
        }

        /// <summary>
        /// Creates the twelve month folders under the archive root, named exactly as dateinwords
        /// and dateinWordsChose build them.
        /// </summary>
        private static void foldercreate()
        {
            Console.Clear();
            string[] readtext = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "folder.txt");
            string destinationpath = readtext[0];
            // The two-digit prefix keeps the folders in calendar order when listed by name, e.g.
            // "02 February" before "10 October".
            string[] foldername = {"01 January",
            "02 February",
            "03 March",
            "04 April",
            "05 May",
            "06 June",
            "07 July",
            "08 August",
            "09 September",
            "10 October",
            "11 November",
            "12 December" };

            foreach (var name in foldername)
            {
                // Each path is the root, one separator and the month name, e.g. "/bills/01
                // January".
                if (!Directory.Exists(destinationpath + Path.DirectorySeparatorChar + name))
                {
                    // CreateDirectory also creates the archive root itself if it does not exist
                    // yet.
                    Directory.CreateDirectory(destinationpath + Path.DirectorySeparatorChar + name);
                    Console.WriteLine("Creating Folder for: " + name);
                }
                else
                {
                    // At the first folder that already exists, the message shows and menue() is
                    // called, so on a repeat run the menu appears before any new folder is made.
                    Console.WriteLine("Folder already exists");
                    Console.WriteLine("Press any Key to go back to the Menu . . .");
                    Console.ReadKey();
                    Console.Clear();
                    menue();
                }
                
                
            }

            // Reached after every month folder was created in turn, with one "Creating Folder"
            // line printed for each.
            Console.WriteLine();
            Console.WriteLine("Press any Key to go back to the Menu . . .");
            Console.ReadKey();
            Console.Clear();
            menue();
        }

    }
}
