// The start: loads the game's scene and plays it from commands typed one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scene scene = Scene.Load();
scene.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Func<int, float> number = index => float.Parse(words[index], CultureInfo.InvariantCulture);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                continue;
            case "click":
                if (!scene.Click(string.Join(' ', words.Skip(1))))
                {
                    Console.WriteLine("nothing of that name is shown");
                }
                break;
            case "hold" when words[1] == "left" || words[1] == "right":
                Engine.Hold(words[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow, null, number(2));
                break;
            case "touch":
                Engine.Hold(null, new Vector3(number(1), number(2)), number(3));
                break;
            case "wait":
                Engine.Run(number(1));
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("commands: click NAME | hold left|right SECONDS | touch X Y SECONDS | wait SECONDS");
        continue;
    }
    scene.Print();
}
