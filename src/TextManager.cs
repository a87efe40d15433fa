using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's texts by key, read once from Resources/texts.txt beside the program: lines
/// "key=text", '#' starts a comment line, "\n" in a text is a line break. A missing key gives the
/// key itself.
/// </summary>
public class TextManager
{
    Dictionary<string, string> texts;

    public string GetString(string key)
    {
        if (texts == null)
            Load();
        string text;
        if (key != null && texts.TryGetValue(key, out text))
            return text;
        return key;
    }

    void Load()
    {
        texts = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "texts.txt");
        if (!File.Exists(path))
            return;
        foreach (string line in File.ReadAllLines(path))
        {
            int eq = line.IndexOf('=');
            if (line.StartsWith("#") || eq <= 0)
                continue;
            texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
        }
    }
}
