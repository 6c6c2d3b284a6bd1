// Stand-in for IWshRuntimeLibrary, the Windows Script Host COM interop ("WScript.Shell"),
// which Mono cannot activate. Only the members the setup calls: WshShellClass.CreateShortcut
// and IWshShortcut. Save() writes the shortcut as a small text link file at the path asked for
// (creating its folder): the target, arguments, working folder and window style, one per line.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string _path;

        public WshShortcut(string path)
        {
            _path = path;
        }

        public string TargetPath { get; set; } = "";
        public string Arguments { get; set; } = "";
        public string WorkingDirectory { get; set; } = "";
        public int WindowStyle { get; set; } = 1;

        public void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(_path));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(_path, new[] { "[Shortcut]", "TargetPath=" + TargetPath, "Arguments=" + Arguments,
                "WorkingDirectory=" + WorkingDirectory, "WindowStyle=" + WindowStyle });
        }
    }
}
