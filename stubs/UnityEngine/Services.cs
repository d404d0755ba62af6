// Stand-in for Unity's engine (UnityEngine): time, input, screen, the application and the social
// (leaderboard) service, with only the members that src/ and the example call. Outside services
// print what they were asked. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool released;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>True in the frame of a click only.</summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && released;
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Triangulo");
        internal static string levelToLoad;

        /// <summary>A folder outside the repo, made when it is asked for; tests point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static string loadedLevelName { get; internal set; }

        /// <summary>The player loads it at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    /// <summary>The leaderboard service: nobody is signed in.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Leaderboard " + board + ": report score " + score);
            callback(false);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboard shown");
        }
    }
}
