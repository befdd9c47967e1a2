// Stand-in for the phone's share sheet: takes a file and a text, and keeps what it was given.
using UnityEngine;

public static class ShareSheet
{
    public static string file { get; private set; }
    public static string text { get; private set; }

    public static void Share(string filePath, string message)
    {
        file = filePath;
        text = message;
        Debug.Log("Share sheet: " + filePath + " \"" + message + "\"");
    }
}
