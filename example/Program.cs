// Plays Unity's part: makes the scene's AdsControl, then runs one frame after each typed command.
using System;
using UnityEngine;

class Program
{
    static void Main(string[] args)
    {
        // The width and height come from the arguments only when at least two are given; otherwise
        // the screen is 1024 by 768.
        Screen.width = args.Length > 1 ? int.Parse(args[0]) : 1024;
        Screen.height = args.Length > 1 ? int.Parse(args[1]) : 768;
        Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ');
            float seconds = 0.02f;
            Vector3? click = null;
            // The first word picks the command; a word with no case, such as "frame", just runs
            // one 0.02-second frame with no click.
            switch (w[0])
            {
                case "wait": seconds = float.Parse(w[1]); break;
                case "click": click = new Vector3 { x = float.Parse(w[1]), y = float.Parse(w[2]) }; break;
                case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
                case "gameover": AdsControl.Instance.gameover = true; break;
                case "adavailable": AdsControl.Instance.adavaialble = true; break;
                case "video": AppTrackerAndroid.finishMedia(w[1] == "watched"); break;
                // Adds another AdsControl next to the earlier one, which stays live.
                case "scene": Scene(); break;
            }
            // Every line ends with exactly one frame; only wait changes its length, and a click is
            // seen during that frame alone.
            Loop.Frame(seconds, click);
        }
    }

    // As a scene holds it: styles named after their fields, blank art.
    static void Scene()
    {
        // AddComponent runs Awake at once, before the styles and texture below are set; Start
        // waits for the first frame.
        var c = new GameObject().AddComponent<AdsControl>();
        // Naming each public GUIStyle after its field makes drawn buttons print that name, as in
        // "button showvideo".
        foreach (var f in typeof(AdsControl).GetFields())
            if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
        c.Titletexture = new Texture2D();
    }
}
