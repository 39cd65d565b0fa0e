/*
 * Deletes files and whole directory trees even when items are read-only by clearing that attribute
 * before deleting. For a directory, it first walks the tree recursively and resets attributes on
 * every file and subfolder, then removes everything with one recursive Delete.
 */
using System.IO;

namespace VenusCore
{
	/// <summary>
	/// ファイル操作支援
	/// </summary>
	public static class FileUtils {


		/// <summary>
		/// ディレクトリを削除する。readonlyがかかっていても削除できる。
		/// </summary>
		/// <param name="dir"></param>
		public static void DeleteDirectory( string dir ) {
			DirectoryInfo di = new DirectoryInfo( @dir );

			//ファイル属性を削除します。
			RemoveReadonlyAttribute( di );
			// Attributes are cleared first because read-only entries can make the recursive Delete
			// fail.
			di.Delete( true );
		}

		public static void DeleteFile( string path ) {
			FileInfo fi = new FileInfo( @path );
			RemoveReadonlyAttribute( fi );
			fi.Delete();
		}

		/// <summary>
		/// ターゲットフォルダ上のファイルのreadonly属性を解除する。
		/// </summary>
		/// <param name="dirInfo"></param>
		public static void RemoveReadonlyAttribute( DirectoryInfo dirInfo ) {
			//基のフォルダの属性を削除
			if ( ( dirInfo.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly ) {
				// Setting Normal replaces every attribute, so flags such as Hidden are dropped
				// too, not only ReadOnly.
				dirInfo.Attributes = FileAttributes.Normal;
			}
			//フォルダ内のすべてのファイル、フォルダの属性を削除
			foreach ( FileInfo fi in dirInfo.GetFiles() ) {
				RemoveReadonlyAttribute( fi );
			}
			// Recursion reaches every level below dirInfo, with one call per subfolder.
			foreach ( DirectoryInfo di in dirInfo.GetDirectories() ) {
				RemoveReadonlyAttribute( di );
			}
		}

		/// <summary>
		/// readonly属性を解除する
		/// </summary>
		/// <param name="fi"></param>
		public static void RemoveReadonlyAttribute( FileInfo fi ) {
			if ( ( fi.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly ) {
				// As for directories, the whole attribute set is replaced by Normal.
				fi.Attributes = FileAttributes.Normal;
			}
		}
	}
}
