/*
 * Holds what is needed to open the files of an additional recording: the collection of files with
 * their markers, the read mode and the sort used to order them. The constructor gives FileSort a
 * default FileSort instance, which a caller may replace. FilePathList turns FileAndMarkers into a
 * plain array of paths, leaving out entries whose path is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;

namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// 追加収録の方のファイルを開くための処理を保持するクラス
    /// </summary>
    public class AdditionalOpenFileOrder : IAdditionalOpenFileOrder
    {
        public AdditionalOpenFileOrder()
        {
            FileSort = new FileSort();
        }

        #region IOpenFileOrder メンバ
        /// <summary>
        /// マーカーとファイルパスのコレクション
        /// </summary>
        public IEnumerable<OrderedFileAndMarkers> FileAndMarkers
        {
            get;
            set;
        }

        public ReadMode ReadMode
        {
            get;
            set;
        }

        public IStringSort FileSort
        {
            get;
            set;
        }

        public IEnumerable<string> FilePathList()
        {
            // FileAndMarkers is wrapped with ToMaybe before the query. Return(null) supplies null
            // as the fallback, so callers must handle a null result as well as an empty array.
            var result =
                from fam in FileAndMarkers.ToMaybe()

               /* ファイル追加・ファイル削除では、ProjectOpenProcessor.xaml.csを通る。*/
               /* 0byteのファイルの場合は、ProjectOpenProcessor.xaml.csに入る前に、*/
               /* SaveProcessing.cs内、PreConvertHashFileProcess()でCacheファイルが作成される。*/
               /* 使っていないかもしれないので、戻り値として各ファイルは表示していない*/

                let file = from f in fam
                           where (f.FilePath.Count() > 0)                   //[2020/10/07] Validation.cs内、IsEditableOfFiles()追加に伴う修正
                           select f.FilePath
                let list = file.ToArray()
                select list;
            return result.Return(null);
        }
        #endregion
    }
}
