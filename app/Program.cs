using System;
using UnityEngine;

// The start: registers the game's scenes, picks the edition from the first argument, loads scene 0 and plays by commands.
public static class Program
{
    public static void Main(string[] args)
    {
        GameScenes.Register();
        if (args.Length > 0 && Enum.TryParse(args[0], true, out eEXTERNAL_Build_Type edition))
            ExternalInterfaceHandler.Instance.BuildType = edition;
        Application.LoadLevel(0);
        Player.Run(Console.In);
    }
}
