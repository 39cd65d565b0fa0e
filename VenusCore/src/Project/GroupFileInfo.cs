/*
 * Describes a group of files, with the first file as FilePath, the full sequence as GrpFiles, and
 * a group name.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace VenusCore.Gears.Project
{
    public class GroupFileInfo : IGroupFileInfo
    {
        public GroupFileInfo(string path)
        {
            FilePath = path;
        }

        public string FilePath { get; private set; }
        public string GrpName { get; set; }
        public IEnumerable<string> GrpFiles { get; set; }

        /// <summary>
        /// The group is named after the first file without its extension, so C:\data\A0012.wav
        /// gives A0012. An empty sequence makes First throw.
        /// </summary>
        public static IGroupFileInfo New(IEnumerable<string> files)
        {
            var self = new { first = files.First(), files = files, name = Path.GetFileNameWithoutExtension(files.First()) };

            return new GroupFileInfo(self.first) { GrpFiles = self.files, GrpName = self.name };
        }

        /// <summary>
        /// Takes the group name from the caller instead of from the first file.
        /// </summary>
        public static IGroupFileInfo New(IEnumerable<string> files, string name)
        {
            var self = new { first = files.First(), files = files, name = Path.GetFileNameWithoutExtension(files.First()) };

            return new GroupFileInfo(self.first) { GrpFiles = self.files, GrpName = name };
        }
    }
}
