/*
 * The start: reads session commands from standard input, one a line, and runs them on the scene.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Session session = new Session(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                session.Run(line);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: " + e.Message);
            }
        }
        session.End();
    }
}
