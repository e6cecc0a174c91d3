/*
 * Runs a line-based console session. Main starts Game and prints the server URL, then reads
 * standard input until input ends or quit is entered, echoing each command and handing it to Run.
 * Run maps the first word to one Game call. An error from one command is printed and the session
 * carries on; the game server is stopped when the loop ends.
 */
using System;

namespace Host
{
    /// <summary>
    /// Reads commands on standard input, one a line, and runs them through Game.
    /// </summary>
    public static class Program
    {
        const string HELP = "commands: login <user>, open <window>, close <window>, table, click <name>, type <name> <text>, push <json>, join <id> <name> <groupId>, run <frames>, sent, screen, quit";

        public static void Main(string[] args)
        {
            // UTF-8 output so the Vietnamese captions in screen dumps print as written.
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Console.WriteLine("GameApi at " + Game.Start());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without being echoed, so a
                // script file can hold comments.
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (line == "quit")
                {
                    break;
                }
                // Any exception, such as int.Parse failing on a bad join id or run count, is
                // printed, and the loop goes on to the next line.
                try
                {
                    Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e);
                }
            }
            GameApi.Server.Stop();
        }

        static void Run(string line)
        {
            // The command is the text up to the first space, and rest is everything after it,
            // trimmed, or empty. For "click btnClose", command is click and rest is btnClose.
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "login":
                    Game.Login(rest);
                    break;
                case "open":
                    Game.Open(rest);
                    break;
                case "close":
                    Game.Close(rest);
                    break;
                case "table":
                    Game.LoadTable();
                    break;
                case "click":
                    if (!Game.Click(rest))
                    {
                        Console.WriteLine("no button: " + rest);
                    }
                    break;
                case "type":
                    // The input name ends at the first space and the text is the rest, spaces
                    // included. So "type input_subject Hi there" puts "Hi there" into
                    // input_subject, and with no text the field is set to empty.
                    int at = rest.IndexOf(' ');
                    string name = at < 0 ? rest : rest.Substring(0, at);
                    if (!Game.Type(name, at < 0 ? string.Empty : rest.Substring(at + 1)))
                    {
                        Console.WriteLine("no input: " + name);
                    }
                    break;
                case "push":
                    Game.Push(rest);
                    break;
                case "join":
                    // Split on single spaces, so the room name cannot contain one, and words after
                    // the third are ignored.
                    string[] parts = rest.Split(' ');
                    if (parts.Length < 3)
                    {
                        Console.WriteLine("? join <id> <name> <groupId>");
                        break;
                    }
                    Game.Join(int.Parse(parts[0]), parts[1], parts[2]);
                    break;
                case "run":
                    // run with no count runs one frame.
                    Game.Run(rest.Length > 0 ? int.Parse(rest) : 1);
                    break;
                case "sent":
                    foreach (string s in Game.Sent())
                    {
                        Console.WriteLine(s);
                    }
                    break;
                case "screen":
                    Console.Write(Game.Screen());
                    break;
                default:
                    Console.WriteLine("? " + HELP);
                    break;
            }
        }
    }
}
