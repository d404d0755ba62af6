using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the part of Unity's editor and player: builds the scene that Triangulo's fields and Awake
/// describe, loads it on a 1080 x 1920 screen and plays it from commands typed one a line:
/// "click X Y" (screen pixels, origin bottom left) and "wait SECONDS".
/// </summary>
public static class Example
{
    public const string Level = "Main";
    /// <summary>cube0..cube4, rebuilt each time the level loads.</summary>
    public static GameObject[] Tiles;
    public static GameObject Piece;
    public static GameObject Camera;

    public static void Main()
    {
        Launch();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 3 && words[0] == "click" && Number(words[1], out float x) && Number(words[2], out float y))
            {
                Player.Click(x, y);
                Player.Frame();
            }
            else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out float seconds))
                Wait(seconds);
            else
            {
                Console.WriteLine("commands: click X Y | wait SECONDS");
                continue;
            }
            Print();
        }
    }

    /// <summary>Starts the game as the device does: loads the level and runs its first frame.</summary>
    public static void Launch()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Player.Register(Level, Build);
        Player.Load(Level);
        Player.Frame();
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
            Player.Frame();
    }

    /// <summary>
    /// Tiles at y -3.013, 0.4 apart: cube1 the centre, cube2 lower left (-x), cube4 upper left (+z),
    /// cube3 lower right (-z), cube0 upper right (+x). cube2 starts azul, the others vermelho.
    /// </summary>
    static void Build()
    {
        Material azul = new Material { name = "azul", color = new Color(0, 0, 1) };
        Material vermelho = new Material { name = "vermelho", color = new Color(1, 0, 0) };
        float[,] places = { { 0.4f, 0 }, { 0, 0 }, { -0.4f, 0 }, { 0, -0.4f }, { 0, 0.4f } };
        Tiles = new GameObject[5];
        for (int i = 0; i < Tiles.Length; i++)
        {
            Tiles[i] = new GameObject("cube" + i);
            Tiles[i].transform.position = new Vector3(places[i, 0], -3.013f, places[i, 1]);
            Tiles[i].AddComponent<MeshRenderer>().material = i == 2 ? azul : vermelho;
        }
        Piece = new GameObject("piece");
        Piece.transform.position = new Vector3(0, -2.6f, 0);
        Triangulo game = Piece.AddComponent<Triangulo>();
        Piece.AddComponent<Animator>();
        Camera = new GameObject("camera");
        Camera.transform.position = new Vector3(2, 1, -2);
        Camera.AddComponent<CameraScript>().piramid = Piece.transform;
        GameObject share = new GameObject("share");
        share.AddComponent<Share>();

        game.cube0 = Tiles[0].transform;
        game.cube1 = Tiles[1].transform;
        game.cube2 = Tiles[2].transform;
        game.cube3 = Tiles[3].transform;
        game.cube4 = Tiles[4].transform;
        game.azul = azul;
        game.vermelho = vermelho;
        game.camera = Camera.transform;
        game.share = share.transform;
        string[] styles = { "pontoStyle", "counterStyleB", "counterStyleW", "counterStyleBInside", "endGame", "endGameText", "gameOver" };
        game.gameSkin = new GUISkin { customStyles = Array.ConvertAll(styles, name => new GUIStyle { name = name }) };
        // Blank placeholder textures, named after the fields.
        foreach (var field in typeof(Triangulo).GetFields())
            if (field.FieldType == typeof(Texture2D))
                field.SetValue(game, new Texture2D { name = field.Name });
    }

    static bool Number(string word, out float number)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    static void Print()
    {
        Console.WriteLine("time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ": " + string.Join(" | ", Player.Drawn));
        Console.WriteLine("piece " + Piece.transform.position + "  camera " + Camera.transform.position);
        foreach (GameObject tile in Tiles)
            Console.WriteLine(tile.name + " " + tile.transform.position + " " + tile.GetComponent<MeshRenderer>().material.name);
    }
}
