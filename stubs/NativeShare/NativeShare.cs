// Stand-in for the NativeShare plug-in: no share sheet here; Share prints the text and files.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    private string text = string.Empty;
    private readonly List<string> files = new List<string>();

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public NativeShare AddFile(string filePath)
    {
        files.Add(filePath);
        return this;
    }

    public void Share() => Debug.Log("[NativeShare] Share: " + text + " | files: " + string.Join(", ", files));
}
