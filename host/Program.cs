// Console start of the game: `dotnet run --project host [-- --save DIR] [--lang English]`, then typed lines.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string save = Path.Combine(AppContext.BaseDirectory, "save");
        // The default is Spanish only when the UI culture's two-letter code is "es". Every other
        // culture gets English.
        SystemLanguage lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es"
            ? SystemLanguage.Spanish : SystemLanguage.English;
        // Flags are matched only at even positions, and each takes the next argument as its value.
        // A trailing flag with no value is ignored, and a repeated flag keeps its last value.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save") save = args[i + 1];
            if (args[i] == "--lang") lang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1]);
        }
        GameHost.Start(save, lang);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string salida = GameHost.Execute(line);
            // A null reply ends the session before the input runs out.
            if (salida == null) break;
            Console.Write(salida);
            Console.Out.Flush();
        }
        return 0;
    }
}
