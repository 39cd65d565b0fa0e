/*
 * Path helpers for Project that supply the application work directory and convert between absolute
 * paths and paths relative to a base.
 */
using System;
using System.IO;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Project
{
    static class ProjectExtend
    {
        public static string GetAppPath(this Project self)
        {
            var dir = ApplicationConfig.Instance.WorkDirectory;

            // The directory is created on request, so callers can write into the returned path
            // straight away.
            if(Directory.Exists(dir) == false)
                Directory.CreateDirectory(dir);

            return dir;
        }

        public static string GetRelativePath(this Project self, string basePath, string targetPath)
        {
            // The trailing separator makes the base a directory URI. The result uses forward
            // slashes, so base C:\p with target C:\p\d\a.wav gives d/a.wav.
            var baseDirUri = new Uri(basePath + Path.DirectorySeparatorChar);
            var targetUri = new Uri(targetPath);
            return baseDirUri.MakeRelativeUri(targetUri).ToString();
        }

        public static string GetAbsolutePath(this Project self, string basePath, string targetPath)
        {
            return Path.Combine(basePath, targetPath);
        }
    }

}
