/*
 * Collects leveled messages in one shared static list and builds indented, brace-delimited text
 * blocks for a report file. StartParagraph and EndParagraph change a shared tab prefix that
 * AddTxtMessage puts before each TXT line, so calls must pair up in nesting order. PrintDebugTxt
 * writes the TXT lines to a desktop file and then drops them, leaving other levels in place.
 */
namespace OutputManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class OutputManager
    {
        private static List<Message> messageList = new List<Message>();
        private static String indentations = "";

        public static void AddMessage(Level l, String word)
        {
            // TXT entries only come in through AddTxtMessage, so they always carry the current
            // indentation.
            if (!l.Equals(Level.TXT))
            {
                messageList.Add(new Message(l, word));
            }
        }

        public static void AddTxtMessage(String word)
        {
            messageList.Add(new Message(Level.TXT, (indentations + word)));
        }
        

        public static List<Message> GetAll(bool reverse = false)
        {
            if (reverse)
            {
                List<Message> temp = new List<Message>(messageList);
                temp.Reverse();
                return temp;
            }
            else
            {
                // Returns the stored list itself, so changes by the caller alter the shared
                // messages; only the reversed branch is a copy.
                return messageList;
            }
        }

		
        public static List<String> GetAllOfLevel(Level l, bool reverse = false)
        {
            List<String> temp = new List<String>();
            foreach (Message m in messageList)
            {
                if (m.level == l)
                {
                    temp.Add(m.GetMessage());
                }
            }

            if (reverse)
            {
                temp.Reverse();
            }

            return temp;
        }

        public static void Reset()
        {
            // Only messages are cleared; the indentation depth is kept.
            messageList.Clear();
        }

        public static void StartParagraph()
        {
            indentations += "\t";
        }

        public static void StartParagraph(String title)
        {
            AddTxtMessage(title + " {");
            StartParagraph();
        }

        public static void EndParagraph(int n = 1)
        {
            for (int i = 1; i <= n; i++)
            {
                // Example: with two tabs and n = 2, the first pass leaves one tab and writes a
                // tabbed brace, the second clears the prefix and writes a plain brace; at depth
                // zero a brace is still written.
                if (GetSubParagraphNumber() <= 1)
                {
                    indentations = "";
                }
                else
                {
                    indentations = indentations.Substring(1);
                }
                AddTxtMessage("}");
            }
        }
        
        public static int GetSubParagraphNumber()
        {
            return indentations.Length;
        }

        private static string debugPath = (Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\");
        private static string fileName = "_CalculationOutput.txt";

        public static void PrintDebugTxt(String program, Boolean append = false)
        {
            StreamWriter file = new StreamWriter(debugPath + program.ToUpper() + fileName, append);
            List<String> lines = GetAllOfLevel(Level.TXT);

            foreach (String line in lines)
            {
                file.WriteLine(line);
            }

            messageList.RemoveAll(x => x.level.Equals(Level.TXT));
            file.Close();
        }
    }
}
