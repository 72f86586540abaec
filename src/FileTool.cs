using System.IO;
using UnityEngine;

public class FileTool
{
    public static void SaveBytes(string fileFullName, string data)
    {
        // An existing file is deleted first; otherwise a missing parent folder is created.
        if (File.Exists(fileFullName))
        {
            File.Delete(fileFullName);
        }
        else if (!Directory.Exists(GetDirectoryName(fileFullName)))
        {
            Directory.CreateDirectory(GetDirectoryName(fileFullName));
        }

        // FileMode.Create makes a new file or truncates an existing one.
        using (FileStream fs = new FileStream(fileFullName, FileMode.Create))
        {
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.Write(data);
                sw.Flush();
                sw.Close();
            }
            fs.Close();
        }
    }

    public static string ReadDatas(string fileFullName)
    {
        Debug.Log("读取的路径" + fileFullName);
        string data = string.Empty;

        // WWW takes a URL, and the empty loop blocks the calling thread until the load is done.
        WWW www = new WWW(fileFullName);
        while (!www.isDone)
        {

        }
        data = www.text;
        Debug.Log("读取到的文件" + data);
        return data;
    }

    public static string GetDirectoryName(string fileFullName)
    {
        // For "a/b/c.txt" this returns "a/b"; a path with no '/' gives -1, and Substring throws
        // ArgumentOutOfRangeException.
        return fileFullName.Substring(0, fileFullName.LastIndexOf('/'));
    }

    public static string PersistentDataPathFolder
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.LinuxEditor:
                case RuntimePlatform.LinuxPlayer:
                    return "file://" + Application.persistentDataPath;
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    return 	"file://" + Application.persistentDataPath;
            }
            return "file://" + Application.persistentDataPath;
        }
    }
}
