/*
 * Provides console helpers for the migration run and the choice of run mode. The box, line and
 * clearing helpers position text through Console's cursor. LogInfo and LogError return how many
 * console rows they wrote, so a caller can later pass that count to ClearConsoleLine, directly or
 * through LogInfo's override, to overwrite the output. InitMode asks ResourceManager whether an
 * earlier run left processed or failed logs, and if so prompts the user. It then stores the choice
 * in the shared static Mode and, depending on that choice, loads ProcessedFiles or FailedFiles or
 * wipes both logs.
 */
using System;
using System.Linq;
using Syncfusion.Dashboard.Web.Serialization;
using System.Collections.Generic;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Base.Serialization;

namespace Jalritia.Migration.Utility
{
    internal static class Utility
    {
        /// <summary>
        /// An enum field starts at zero, so Mode is New unless InitMode picks Merge or ClearError.
        /// </summary>
        internal static Mode Mode;
        /// <summary>
        /// The list is created on first access to Value and is filled only when the user chooses to
        /// continue.
        /// </summary>
        internal static Lazy<List<string>> ProcessedFiles = new Lazy<List<string>>();
        /// <summary>
        /// Holds only the text before the first comma of each line in the failed-files log.
        /// </summary>
        internal static Lazy<List<string>> FailedFiles = new Lazy<List<string>>();
        
        public static void DrawInConsoleBox(string s)
        {
            string borderTL = "╔";
            string borderBL = "╚";
            string borderTR = "╗";
            string borderBR = "╝";
            string borderV = "║";
            string borderH = "═";
            string val;
            // Blank lines are dropped, so an empty string draws only the header and footer, two
            // columns wide.
            string[] arrVal = s.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int valLen = 0;
            foreach (var a in arrVal)
            {
                if (a.Length > valLen) valLen = a.Length;
            }

            valLen = valLen + 2; //left, right margin
            val = string.Empty;
            for (int i = 0; i < valLen; i++) val += borderH;
            // WriteLine returns the cursor to column 0, so the cursor is re-centred before every
            // row of the box.
            SetCursorToCenter(valLen);
            Console.WriteLine(borderTL + val + borderTR); //box header
            foreach (var a in arrVal) //write values
            {
                // When the leftover width is odd, the extra space goes on the left. For example,
                // with valLen 12 and "abc", val1 is 4.5, and Convert.ToInt32 rounds that to 4.
                // Since 4.5 > 4, valLR becomes 5. The loop below then builds 5 left spaces and 4
                // right spaces, giving 5+3+4 = 12.
                double val1 = ((double)valLen - (double)a.Length) / 2;
                int valLR = Convert.ToInt32(val1);
                if (val1 > valLR)
                {
                    valLR++; //compansate for alignment
                }

                string valL = "";
                string valR = "";
                for (int j = 0; j < valLR; j++)
                {
                    valL += " ";
                    // Only an odd leftover makes valLR exceed val1, and then the right side gets
                    // one space fewer than the left.
                    if (valLR > val1 && j == valLR - 1)
                    {
                        //skippng last character from right side if total length does not divide equally or add extra space on left side to compensate.
                    }
                    else
                    {
                        valR += " ";
                    }
                }
                SetCursorToCenter(valLen);
                Console.WriteLine(borderV + valL + a  + valR + borderV);
            }
            SetCursorToCenter(valLen);
            Console.WriteLine(borderBL + val + borderBR); //box footer
        }

        private static void SetCursorToCenter(int length)
        {
            // Integer division rounds the left column down.
            Console.SetCursorPosition((Console.WindowWidth - length) / 2, Console.CursorTop);
        }

        public static void DrawLine()
        {
            // The underscores fill the whole window width, and the following WriteLine ends the
            // line.
            Console.Write(new String('_', Console.WindowWidth));
            Console.WriteLine("");
        }

        internal static void InitMode()
        {
            // Without either log the prompt is skipped and Mode keeps its current value.
            if (ResourceManager.Instance.IsProcessedFileExist() || ResourceManager.Instance.IsFailedFileExist())
            {
                Console.WriteLine("Looks like this is not your first run. Choose.");
                Console.WriteLine("1. Continue from where you left off last time.");
                Console.WriteLine("2. Do a fresh run.");
                Console.WriteLine("3. Retry the failed files.");
                var input = Console.ReadLine();
                // At the end of input there is no answer to wait for: the default mode stays.
                if (input == null)
                    return;
                int comp = 0;
                if (!int.TryParse(input, out comp))
                {
                    // The five cleared rows are the four prompt lines and the echoed input, so the
                    // prompt is redrawn in place and InitMode runs again.
                    ResetModeSelection();
                    return;
                }
                switch (comp)
                {
                    case 1:
                        Mode = Mode.Merge;
                        GetProcessedFileList();
                        break;
                    case 2:
                        Mode = Mode.New;
                        WipeHistory();
                        break;
                    case 3:
                        Mode = Mode.ClearError;
                        GetFailedFileList();
                        break;
                    // Numbers outside 1 to 3 are handled like non-numeric input.
                    default:
                        ResetModeSelection();
                        break;
                }
            }
        }

        private static void WipeHistory()
        {
            ResourceManager.Instance.ClearProcessedFilesLog();
            ResourceManager.Instance.ClearFailedFilesLog();
        }

        public static void ClearConsoleLine(int lineCount = 0)
        {
            // Each pass moves up one row, blanks it and leaves the cursor at its start. After n
            // passes the cursor sits at the start of the topmost cleared row, and a count of 0
            // does nothing.
            while (lineCount > 0 && Console.CursorTop >= 0)
            {
                var currentLineCursor = Console.CursorTop - 1;
                Console.SetCursorPosition(0, currentLineCursor);
                Console.Write(new String(' ', Console.WindowWidth));
                Console.SetCursorPosition(0, currentLineCursor);
                lineCount--;
            }
        }

        private static void ResetModeSelection()
        {
            ClearConsoleLine(5);
            InitMode();
        }

        /// <summary>
        /// The return value is the change in cursor row, so text that wraps counts as several
        /// lines. Clearing happens even when info is null or empty, and in that case nothing is
        /// written and the method returns 0.
        /// </summary>
        public static int LogInfo(string info, bool overrideLine = false, int lines = 0)
        {
            if (overrideLine)
            {
                ClearConsoleLine(lines);
            }
            if (!String.IsNullOrEmpty(info))
            {
                var start = Console.CursorTop;
                Console.WriteLine(info);
                return Console.CursorTop - start;
            }
            return 0;
        }

        public static int LogError(Exception error)
        {
            if (error != null)
            {
                var start = Console.CursorTop;
                // The colour is set back to White afterwards, not to whatever it was before the
                // call.
                Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.WriteLine("Error - " + error.Message);
                ResourceManager.LogException(error);
                Console.ForegroundColor = ConsoleColor.White;
                return Console.CursorTop - start;
            }
            return 0;
        }

        public static int LogError(string error)
        {
            // Only null is skipped, so an empty string still prints "Error - ".
            if (error != null)
            {
                var start = Console.CursorTop;
                Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.WriteLine("Error - " + error);
                // The message is wrapped in an Exception so that it goes through the same
                // LogException call as the overload above.
                ResourceManager.LogException(new Exception(error));
                Console.ForegroundColor = ConsoleColor.White;
                return Console.CursorTop - start;
            }
            return 0;
        }

        private static void GetProcessedFileList()
        {
            var processedList = ResourceManager.Instance.GetProcessedFiles();
            if (!String.IsNullOrEmpty(processedList))
            {
                // Lines end in "\r\n" on Windows and "\n" elsewhere; either is split off whole.
                ProcessedFiles.Value.AddRange(processedList.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        private static void GetFailedFileList()
        {
            var failedFiles = ResourceManager.Instance.GetFailedFiles();
            if (!String.IsNullOrEmpty(failedFiles))
            {
                var arrFailedFiles = failedFiles.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var failedFile in arrFailedFiles)
                {
                    // Each line keeps only the text before its first comma, so "x,y" gives "x",
                    // and a line with no comma is kept whole.
                    FailedFiles.Value.Add(failedFile.Split(',')[0]);
                }
            }
        }
    }
}
