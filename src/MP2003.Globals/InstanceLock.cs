using System.IO;

namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// A lock on a file in the temp folder, held by the first instance of the program. On Mono a
    /// named mutex does not reach other processes; a file lock does.
    /// </summary>
    public static class InstanceLock
    {
        private static FileStream lockFile;

        public static bool Acquire(string name)
        {
            FileStream file = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"),
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                file.Lock(0, 1);
                lockFile = file;
                return true;
            }
            catch (IOException)
            {
                file.Close();
                return false;
            }
        }

        public static void Release()
        {
            if (lockFile == null) return;
            lockFile.Close();
            lockFile = null;
        }
    }
}
