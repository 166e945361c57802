// Stand-in for ActiveReports 10's stream providers (GrapeCity.ActiveReports.*.Rendering.IO, not served): only the members this project calls.
using System.IO;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.IO
{
    /// <summary>Makes the streams a rendering extension writes to.</summary>
    public abstract class StreamProvider
    {
        /// <summary>A new stream for the primary output, named with the given extension (".xls").</summary>
        public abstract Stream CreatePrimaryStream(string extension);
    }
}

namespace GrapeCity.ActiveReports.Rendering.IO
{
    /// <summary>Writes the output to &lt;folder&gt;\&lt;primary name&gt;&lt;extension&gt;.</summary>
    public class FileStreamProvider : Extensibility.Rendering.IO.StreamProvider
    {
        private readonly DirectoryInfo destinationDirectory;
        private readonly string primaryFileName;

        public FileStreamProvider(DirectoryInfo destinationDirectory, string primaryFileName)
        {
            this.destinationDirectory = destinationDirectory;
            this.primaryFileName = primaryFileName;
        }

        public override Stream CreatePrimaryStream(string extension)
        {
            destinationDirectory.Create();
            return File.Create(Path.Combine(destinationDirectory.FullName, primaryFileName + extension));
        }
    }
}
