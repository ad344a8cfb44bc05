// The host's part on the stand-in engine: reads commands (see README), steps frames, prints scenes.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example {
    public static void Main() {
        // Makes float.Parse read the commands, and the printed numbers use, a dot as the decimal
        // mark whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // The builder must be set before the first frame, because LoadScene only records the name
        // and Engine.Frame calls the builder when it switches scenes.
        SceneManager.builder = Scenes.Build;
        SceneManager.LoadScene("StartScene");
        // A zero-length frame skips FixedUpdate and physics, then builds StartScene at its end.
        Engine.Frame(0);
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault()) {
                case "wait":
                    // Steps whole 1/60 s frames after rounding, so "wait 0.5" runs 30 frames,
                    // "wait 0.02" one frame and "wait 0" none.
                    for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0; i--) Engine.Frame(1 / 60f);
                    Print();
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                    break;
                case "click":
                    Input.mouseDown = true;
                    // Presses every active MoveScene wherever the mouse is; mouseDown and added
                    // keys last only until the end of the next Engine.Frame.
                    foreach (MoveScene button in Object.FindObjectsOfType<MoveScene>()) button.Button();
                    break;
                case "key":
                    Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                    break;
            }
        }
    }

    static void Print() {
        Console.WriteLine($"-- {SceneManager.GetActiveScene().name} at {Time.time:F2} s");
        if (Player.instance) Console.WriteLine($"   Player: health {Player.instance.health}, energy {Player.instance.energy}");
        foreach (Text text in Object.FindObjectsOfType<Text>()) Console.WriteLine($"   {text.gameObject.name} text: {text.text}");
        foreach (GameObject root in Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            Console.WriteLine($"   {root.name} {root.transform.position}");
    }
}
