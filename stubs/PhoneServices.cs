// Stands in for the phone's services that ExternalInterfaceHandler reaches: ads, in-app purchases,
// sign-in, achievements, analytics, rating, the microphone opt-in and quit. It prints and records
// each request and answers it: purchases "false" (unpaid) unless a test sets Paid, sign-in "false"
// (not signed in), everything else "true".
using System.Collections.Generic;
using UnityEngine;

public static class PhoneServices
{
    /// <summary>Purchases answer paid while true; only a test sets it.</summary>
    public static bool Paid;

    /// <summary>Every request, as "Type id" (just "Type" when the id is empty).</summary>
    public static List<string> Requests = new List<string>();

    /// <summary>The ids of the achievements sent, in order.</summary>
    public static List<string> Achievements = new List<string>();

    public static string Answer(string type, string id)
    {
        string request = (type + " " + id).Trim();
        Requests.Add(request);
        Engine.Out.WriteLine("[services] " + request);
        switch (type)
        {
            case "InAppConsumable":
            case "InAppNonConsumable":
                return Paid ? "true" : "false";
            case "SignIn":
                return "false";
            case "Send_Achievement":
                Achievements.Add(id);
                break;
            case "Show_Achievement":
                Engine.Out.WriteLine("[achievements] " + string.Join(", ", Achievements));
                break;
            case "ApplicationQuit":
                Application.Quit();
                break;
        }
        return "true";
    }
}
