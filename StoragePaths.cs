/*
 * Locates session.dat inside a .spoteez folder under the user's roaming application data
 * directory.
 */
using System.IO;

public static class StoragePaths
{
    private static readonly string StoragePath =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".spoteez");
    
    private static readonly string FilePath = Path.Combine(StoragePath, "session.dat");
}
