/*
 * Reads commands from standard input one line at a time. It strips any text after #, skips blank
 * lines, passes the rest to Host and prints any reply that is not empty. It stops at the end of
 * input or as soon as the game requests quit.
 */
using System;
using UnityEngine;

// 启动：从标准输入读命令，一行一条，# 之后是注释
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        Console.WriteLine("Menu loaded. Commands: wait S, press NAME, click X Y, rclick X Y, move X Y, key space, slide NAME V, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
            if (line.Length == 0)
            {
                continue;
            }
            if (Console.IsInputRedirected)
            {
                // Echoing only when input is redirected lets a piped script's output show each
                // command above its reply.
                Console.WriteLine("> " + line);
            }
            string output = host.Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
            if (Runtime.QuitRequested)
            {
                Console.WriteLine("The game quit (Application.Quit); the player stops.");
                return;
            }
        }
        Console.WriteLine("End of input; the player stops.");
    }
}
