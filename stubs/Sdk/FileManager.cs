// Stand-in for the platform SDK's FileManager: files in Application.persistentDataPath.
using System.IO;
using UnityEngine;

public class FileManager
{
    public string PathForFile(string filename)
    {
        return Path.Combine(Application.persistentDataPath, filename);
    }

    public byte[] ReadFile(string path)
    {
        return File.ReadAllBytes(path);
    }
}
