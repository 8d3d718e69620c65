/*
 * Copies Opening.mp4 from the Movies folder under Application.dataPath into
 * Application.streamingAssetsPath, creating that folder first if it is missing. Any failure is
 * replaced by a generic exception with a fixed message. This includes an existing target file,
 * because File.Copy here does not overwrite. Success returns true.
 */
using System.IO;
using UnityEngine;

public static class FileCopy
{
    public static bool CreateFile_PrologueMovie()
    {
        var streamingDir = Application.streamingAssetsPath;

        try
        {
            if (Directory.Exists(streamingDir) != true)
                Directory.CreateDirectory(streamingDir);

            var sourceFile = Application.dataPath + "/Movies/Opening.mp4";
            var targetFile = Application.streamingAssetsPath + "/Opening.mp4";

            Debug.LogFormat("Try copy Prologue Movie!. {0} => {1}", sourceFile, targetFile);
            File.Copy(sourceFile, targetFile);
        }
        catch (System.Exception)
        {
            var msg = string.Format("error copy prologue movie.");
            throw new System.Exception(msg);
        }

        return true;
    }
}
