/*
 * Copies a source directory tree into a destination path, clearing out whatever was at the
 * destination first. CopyAndReplace calls Delete, and Delete calls RemoveReadonlyAttribute on the
 * whole tree so that the recursive delete is not blocked by read-only entries.
 */
using System.IO;
public static class DirectoryProcessor
{
    public static void CopyAndReplace(string sourcePath, string copyPath)
    {
        // The destination is wiped first, so File.Copy below never finds an existing file and can
        // run without the overwrite flag.
        Delete(copyPath);

        Directory.CreateDirectory(copyPath);

        foreach(var filePath in Directory.GetFiles(sourcePath))
        {
            File.Copy(filePath, Path.Combine(copyPath, Path.GetFileName(filePath)));
        }

        foreach(var dirPath in Directory.GetDirectories(sourcePath))
        {
            // Each subdirectory gets its own call, which deletes and recreates its own
            // destination.
            CopyAndReplace(dirPath, Path.Combine(copyPath, Path.GetFileName(dirPath)));
        }
    }

    public static void Delete(string dir)
    {
        if(!Directory.Exists(dir)) return;

        var dirInfo = new DirectoryInfo(dir);

        RemoveReadonlyAttribute(dirInfo);

        dirInfo.Delete(true);
    }

    public static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
    {
        // 基ディレクトリに存在する「読み取り専用」属性を削除
        if((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
        {
            // Assigning Normal clears every attribute on the entry, not only ReadOnly.
            dirInfo.Attributes = FileAttributes.Normal;
        }

        // ディレクトリ内 'ファイル' に存在する「読み取り専用」属性を削除
        foreach(FileInfo fileInfo in dirInfo.GetFiles())
        {
            if((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                fileInfo.Attributes = FileAttributes.Normal;
            }
        }

        // ディレクトリ内 'ディレクトリ' に存在する「読み取り専用」属性を削除
        foreach(DirectoryInfo subDirInfo in dirInfo.GetDirectories())
        {
            RemoveReadonlyAttribute(subDirInfo);
        }
    }
}
