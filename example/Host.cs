// The start of the program: a console host that plays the engine's part. It builds the scene, runs the
// frames and reads one typed command a line from standard input (see README).
using UnityEngine;

namespace Example
{
    public static class Host
    {
        public static int Main(string[] args)
        {
            Start();
            Commands commands = new Commands();
            string line;
            while (!EngineLoop.Quit && (line = System.Console.In.ReadLine()) != null)
            {
                commands.Run(line);
            }
            if (!EngineLoop.Quit)
            {
                Application.Quit();
            }
            return 0;
        }

        // Builds the scene and runs its first frames, as Unity does when the program starts.
        public static void Start()
        {
            EngineLoop.Reset();
            UniversalDragDrop.DragDrop.Reset();
            SceneBuilder.Build();
            EngineLoop.SceneLoaded();
            EngineLoop.Frames(5);
        }
    }
}
