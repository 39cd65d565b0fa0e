/*
 * Shows a dialog that lists the wave files used by the given channel contexts so the user can
 * point each one at a new location. Construction fills the list with one row per distinct full
 * path, and each row remembers every channel that uses that path; a column click re-sorts the list
 * through the shared comparer. When the user picks a replacement file, it is checked against the
 * current entry, every matching entry in those channels is repointed, and the row is marked found;
 * once every row is found, the form closes with OK. Declining, by button or by closing the window,
 * asks for confirmation, then removes each channel of every unfound row from the project and
 * records the unfound paths.
 */
#region Using Directives
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using VenusCore.Gears.Contexts;
using VenusDialogController;
using VenusCore.Gears.Parameters;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCommon;
using VenusCore.Gears.FileReader;
#endregion

namespace Venus.Views
{
    public partial class RePathSetting : Form
    {
        #region 特別なサブクラス
        /// <summary>
        /// A list row that carries the data the handlers need beside its four visible cells, which
        /// are, in column order, the found mark, the file name, the original path and the new path.
        /// </summary>
        private class NotFoundListItem : ListViewItem
        {
            /// <summary>
            /// True once a replacement file has been accepted for this row; the handlers use it to
            /// pick which path to match, to tell whether every row is resolved, and to decide which
            /// rows are removed when the user declines.
            /// </summary>
            public bool IsFound { get; set; }
            /// <summary>
            /// Every channel context whose file list contains this row's path; the loading loop
            /// adds a context only if it is not already present.
            /// </summary>
            public List<ChannelContext> ChannelNumbers { get; set; }
            public string FilePathBefore { get; set; }
            /// <summary>
            /// Empty until a replacement is accepted, then the chosen path, which is also shown in
            /// the fourth cell.
            /// </summary>
            public string FilePathAfter { get; set; }
            public string FileName { get; set; }
            /// <summary>
            /// The fourth argument is stored into IsFound as given; the first and fourth cells
            /// start empty, and the second and third hold the name and the path.
            /// </summary>
            public NotFoundListItem(string fileName, string filePath, ChannelContext[] channelNo, bool isNotFound)
                : base(new string[] { string.Empty, fileName, filePath, string.Empty })
            {
                this.ChannelNumbers = new List<ChannelContext>(channelNo);
                this.IsFound = isNotFound;
                this.FilePathAfter = string.Empty;
                this.FilePathBefore = filePath;
                this.FileName = fileName;
            }
            /// <summary>
            /// The loading loop uses this overload, so every row starts as not found.
            /// </summary>
            public NotFoundListItem(string fileName, string filePath, ChannelContext[] channelNo)
                : base(new string[] { string.Empty, fileName, filePath, string.Empty })
            {
                this.ChannelNumbers = new List<ChannelContext>(channelNo);
                this.IsFound = false;
                this.FilePathAfter = string.Empty;
                this.FilePathBefore = filePath;
                this.FileName = fileName;
            }
        }

        /// <summary>
        /// Orders rows by the text of one cell; the comparison kind is chosen per column, and the
        /// direction is toggled by repeated clicks on the same column.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            public enum ComparerMode
            {
                String,
                Integer,
                DateTime
            }

            private int _column;
            /// <summary>
            /// Setting the column that is already current flips Ascending and Descending, so a
            /// second click on a header reverses the sort; None stays None. Example: from the
            /// default column 0, clicking column 2 keeps Ascending and clicking column 2 again
            /// gives Descending, while a first click on column 0 reverses at once.
            /// </summary>
            public int Column
            {
                get
                {
                    return _column;
                }
                set
                {
                    // 入力列が同じ時は逆順にする
                    if (_column == value)
                    {
                        if (_order == SortOrder.Ascending)
                        {
                            _order = SortOrder.Descending;
                        }
                        else if (_order == SortOrder.Descending)
                        {
                            _order = SortOrder.Ascending;
                        }
                    }

                    _column = value;
                }
            }

            private SortOrder _order;
            public SortOrder Order
            {
                get
                {
                    return _order;
                }
                set
                {
                    _order = value;
                }
            }

            private ComparerMode _mode;
            public ComparerMode Mode
            {
                get
                {
                    return _mode;
                }
                set
                {
                    _mode = value;
                }
            }

            /// <summary>
            /// Optional per-column kinds; when the array covers the current column, it overrides
            /// Mode on each comparison.
            /// </summary>
            private ComparerMode[] _columnModes;
            public ComparerMode[] ColumnModes
            {
                set
                {
                    _columnModes = value;
                }
            }


            public ListViewItemComparer(int col, SortOrder ord, ComparerMode cmod)
            {
                _column = col;
                _order = ord;
                _mode = cmod;
            }

            /// <summary>
            /// Defaults to the first column, ascending, with string comparison.
            /// </summary>
            public ListViewItemComparer()
            {
                _column = 0;
                _order = SortOrder.Ascending;
                _mode = ComparerMode.String;
            }

            /// <summary>
            /// Reads the cell at the current column index from both rows, so every row needs at
            /// least that many cells; the Integer and DateTime modes parse the cell text and throw
            /// on text that does not parse.
            /// </summary>
            public int Compare(object x, object y)
            {
                int compareResult = 0;
                ListViewItem itemX = (ListViewItem)x;
                ListViewItem itemY = (ListViewItem)y;

                // Mode is overwritten here, so after a comparison it holds the kind of the last
                // column compared, not a value set by a caller.
                if (_columnModes != null && _columnModes.Length > _column)
                {
                    _mode = _columnModes[_column];
                }

                // 列ごとの順序
                switch (_mode)
                {
                    case ComparerMode.String:
                        compareResult = string.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
                        break;
                    case ComparerMode.Integer:
                        compareResult = int.Parse(itemX.SubItems[_column].Text)
                                       - int.Parse(itemY.SubItems[_column].Text);
                        break;
                    case ComparerMode.DateTime:
                        compareResult = DateTime.Compare(
                                  DateTime.Parse(itemX.SubItems[_column].Text),
                                  DateTime.Parse(itemY.SubItems[_column].Text));
                        break;
                }

                // 昇順と降順
                if (_order == SortOrder.Descending)
                {
                    compareResult = -compareResult;
                }
                else if (_order == SortOrder.None)
                {
                    // With no order, every pair compares equal.
                    compareResult = 0;
                }

                return compareResult;
            }
        }
        #endregion

        #region フィールド・プロパティ
        /// <summary>
        /// Original paths of the rows left unfound when the user declined; stays an empty array
        /// until ProcNotSpecifying completes.
        /// </summary>
        public string[] NotFoundFilePaths { get; private set; }
        /// <summary>
        /// Counts the entries of NotFoundFilePaths, so it is zero until the decline step has run.
        /// </summary>
        public int AllFileCount
        {
            get
            {
                return NotFoundFilePaths.Length;
            }
        }
        /// <summary>
        /// Raised once per file entry repointed in a channel, so a row shared by several channels
        /// adds more than one; the decline step then adds one for each found row.
        /// </summary>
        private int m_FoundFileCount = 0;
        public int FoundFileCount
        {
            get
            {
                return this.m_FoundFileCount;
            }
        }

        /// <summary>
        /// Set only when the last missing row is resolved by a replacement, not when the user
        /// declines.
        /// </summary>
        public bool IsFileFoundAll { get; private set; }

        private bool m_IsJapanese;
        private XMLFileRead m_Xml;
        private ListViewItemComparer m_ListViewItemSorter;
        /// <summary>
        /// Lets FormClosing pass without prompting; it is set only after all rows are found or the
        /// decline has been confirmed.
        /// </summary>
        private bool IsCanBeFormClosed = false;
        #endregion

        /// <summary>
        /// m_IsJapanese and m_Xml must be set before TextSetting and ListSetting, because both read
        /// them to look up display texts.
        /// </summary>
        public RePathSetting(ChannelContext[] contexts)
        {
            InitializeComponent();

            this.IsFileFoundAll = false;
            this.NotFoundFilePaths = new string[] { };
            this.m_IsJapanese = VenusSettingData.GetInstance().IsJapanease;
            this.m_Xml = new XMLFileRead();

            // テキストを設定
            this.TextSetting();
            this.ListSetting(contexts);
        }

        #region メソッド
        /// <summary>
        /// Takes the owner's icon when the dialog is shown with an owner; without an owner, the
        /// current icon stays.
        /// </summary>
        private void RePathSetting_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.Icon = this.Owner.Icon;
            }
        }

        /// <summary>
        /// Each control's Name is the lookup key for its text, so renaming a control in the
        /// designer also changes the key that is read.
        /// </summary>
        private void TextSetting()
        {
            this.Text = this.m_Xml.GetXMLString(this.Name, this.m_IsJapanese);
            this.btnFileSpecifying.Text = this.m_Xml.GetXMLString(this.btnFileSpecifying.Name, this.m_IsJapanese);
            this.btnNotSpecifying.Text = this.m_Xml.GetXMLString(this.btnNotSpecifying.Name, this.m_IsJapanese);
            this.lblDescription.Text = this.m_Xml.GetXMLString(this.lblDescription.Name, this.m_IsJapanese);
            this.lblListTitle.Text = this.m_Xml.GetXMLString(this.lblListTitle.Name, this.m_IsJapanese);
        }

        /// <summary>
        /// Sets up a four-column details view and its sorter, then builds one row per distinct full
        /// path across all the contexts.
        /// </summary>
        private void ListSetting(ChannelContext[] contexts)
        {
            this.lstNotFoundFiles.View = View.Details;
            this.lstNotFoundFiles.MultiSelect = false;
            this.lstNotFoundFiles.FullRowSelect = true;
            this.lstNotFoundFiles.GridLines = true;
            this.lstNotFoundFiles.ColumnClick += new ColumnClickEventHandler(lstNotFoundFiles_ColumnClick);
            this.lstNotFoundFiles.Sorting = SortOrder.Ascending;
            this.lstNotFoundFiles.HideSelection = true;

            var colIsFoundHeader = new ColumnHeader();
            colIsFoundHeader.Text = this.m_Xml.GetXMLString("lstNotFoundColumnNameIsFound", this.m_IsJapanese);

            var colNameHeader = new ColumnHeader();
            colNameHeader.Text = this.m_Xml.GetXMLString("lstNotFoundColumnNameFileName", this.m_IsJapanese);

            var colPathBeforeHeader = new ColumnHeader();
            colPathBeforeHeader.Text = this.m_Xml.GetXMLString("lstNotFoundColumnNameFilePathBefore", this.m_IsJapanese);

            var colPathAfterHeader = new ColumnHeader();
            colPathAfterHeader.Text = this.m_Xml.GetXMLString("lstNotFoundColumnNameFilePathAfter", this.m_IsJapanese);

            ColumnHeader[] colHeaders = new ColumnHeader[] { colIsFoundHeader, colNameHeader, colPathBeforeHeader, colPathAfterHeader };
            this.lstNotFoundFiles.Columns.AddRange(colHeaders);

            // The same comparer instance is kept in a field so the column-click handler can change
            // its column before calling Sort.
            this.m_ListViewItemSorter = new ListViewItemComparer();
            this.m_ListViewItemSorter.ColumnModes = new ListViewItemComparer.ComparerMode[]{
                ListViewItemComparer.ComparerMode.String,
                ListViewItemComparer.ComparerMode.String,
                ListViewItemComparer.ComparerMode.String,
                ListViewItemComparer.ComparerMode.String
            };
            this.lstNotFoundFiles.ListViewItemSorter = this.m_ListViewItemSorter;

            #region 読み込み
            // Keyed by full path: when a path is seen again, from the same or another context,
            // that context is added to the existing row instead of creating a new row. Example:
            // contexts A and B that both use one file give a single row listing A and B.
            Dictionary<string, NotFoundListItem> fileList = new Dictionary<string, NotFoundListItem>();
            NotFoundListItem item;
            foreach (ChannelContext context in contexts)
            {
                foreach (WavFileInfo fi in context.Parameter.Files)
                {
                    if (fileList.ContainsKey(fi.FileInfo.FullName))
                    {
                        if (!fileList[fi.FileInfo.FullName].ChannelNumbers.Contains(context))
                            fileList[fi.FileInfo.FullName].ChannelNumbers.Add(context);
                    }
                    else
                    {
                        item = new NotFoundListItem(fi.FileInfo.Name, fi.FileInfo.FullName, new ChannelContext[] { context });
                        fileList.Add(fi.FileInfo.FullName, item);
                    }
                }
            }
            this.lstNotFoundFiles.Items.AddRange(fileList.Values.ToArray());
            // Widths are fitted to the header text, not to the cell contents.
            this.lstNotFoundFiles.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            #endregion
        }

        /// <summary>
        /// The comparer's Column setter reverses the direction when the same header is clicked
        /// again, so this handler keeps no state of its own.
        /// </summary>
        void lstNotFoundFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.m_ListViewItemSorter.Column = e.Column;
            this.lstNotFoundFiles.Sort();
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// Accepts a replacement for the selected row only if the shared check reports no
        /// difference from the current file; otherwise it lists each reported difference.
        /// </summary>
        private void btnFileSpecifying_Click(object sender, EventArgs e)
        {
            #region エラーチェック
            if (this.lstNotFoundFiles.SelectedItems.Count < 1)
            {
                MessageBox.Show(this,
                    this.m_Xml.GetXMLString("MESSAGE_TEXT_NOT_SELECTED", this.m_IsJapanese),
                    this.m_Xml.GetXMLString("MESSAGE_TITLE_NOT_SELECTED", this.m_IsJapanese),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            #endregion

            var item = (NotFoundListItem)this.lstNotFoundFiles.SelectedItems[0];
            // IsRePath is switched on only for this one dialog and is reset as soon as ShowDialog
            // returns, whatever the result.
            var dialog = ExtendOpenFileDialogBase.GetInstance(false, false);
            dialog.IsRePath = true;
            var value = dialog.ShowDialog(this);
            dialog.IsRePath = false;
            // Only the first selected path is used; a cancelled dialog or an empty selection
            // leaves everything unchanged.
            if (value == DialogResult.OK && dialog.SelectedFilePath.Length > 0)
            {
                var filePath = dialog.SelectedFilePath[0];
                // Only channels still in the project are used. The reference file for the format
                // and length check is taken from the first of them, matched by the row's current
                // path.
                var contexts = Core.Instance.Project.ChContexts.Where(x => item.ChannelNumbers.Contains(x)).ToArray();
                var wavfiles = contexts[0].Parameter.Files;
                // A row that has already been repointed is matched by its new path, because the
                // channels' file entries now hold that path; this lets the user replace a row a
                // second time.
                var pathBefore = item.IsFound ? new FileInfo(item.FilePathAfter).FullName : item.FilePathBefore;
                var matchedFile = wavfiles.FirstOrDefault(x => x.FileInfo.FullName.Equals(pathBefore));
                // The result is treated as a flag set: NON_DUPTICATED means the file passed the
                // check, and any other value carries one flag per differing property, which is
                // tested one by one below.
                var hasDiffer = CommonFunction.GetInstance().CheckSameWaveFile(filePath, matchedFile);

                #region エラーチェック
                if (hasDiffer == CommonConst.ERROR_CHECK_WAVE_SAME.NON_DUPTICATED)
                {
                    #region すべて同じならパスを更新
                    FileInfo fileInfo = new FileInfo(filePath);
                    // Every file entry whose full path equals this row's original path is
                    // repointed, in every channel of this row. The row's display and found state
                    // are updated on each match.
                    for (int i = 0; i < contexts.Length; i++)
                    {
                        for (int j = 0; j < contexts[i].Parameter.Files.Length; j++)
                        {
                            if (contexts[i].Parameter.Files[j].FileInfo.FullName.Equals(pathBefore))
                            {
                                // Only the FileInfo is replaced; the entry object itself stays in
                                // the channel's file list.
                                contexts[i].Parameter.Files[j].FileInfo = fileInfo;

                                item.BackColor = Color.Gray;
                                item.FilePathAfter = filePath;
                                item.IsFound = true;
                                item.SubItems[0].Text = item.IsFound ? "○" : string.Empty;
                                item.SubItems[3].Text = item.FilePathAfter;
                                this.m_FoundFileCount++;

                                // The channel's OrgFileChunks is reloaded from the new file's
                                // header only when the matched entry is the channel's first file;
                                // the using block disposes the reader right after.
                                if (j == 0)
                                {
                                    using (var fileReader = new WavFileReader(filePath))
                                    {
                                        contexts[i].Parameter.OrgFileChunks = fileReader.ReadHeader();
                                    }
                                }
                            }
                        }
                    }

                    // Widths are refitted to the headers after the new path cell is filled.
                    this.lstNotFoundFiles.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

                    // 未再指定ファイルが見つからなくなったら、フォームを閉じる。
                    var isAllFound = true;
                    // Every row must be found; a single unfound row keeps the dialog open for the
                    // next choice.
                    foreach (NotFoundListItem notFoundItem in this.lstNotFoundFiles.Items)
                    {
                        if (!notFoundItem.IsFound)
                        {
                            isAllFound = false;
                            break;
                        }
                    }

                    if (isAllFound)
                    {
                        this.IsFileFoundAll = true;
                        // The flag is set before DialogResult, so the close that follows passes
                        // FormClosing without the decline prompt.
                        this.IsCanBeFormClosed = true;
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                    #endregion
                }
                else
                {
                    #region すべて同じじゃない
                    // The message starts with the general text and a blank line, followed by one
                    // line for each difference flag present.
                    StringBuilder builder = new StringBuilder();
                    builder.AppendLine(this.m_Xml.GetXMLString("MESSAGE_TEXT_NOT_SAME", this.m_IsJapanese))
                    .AppendLine(string.Empty);

                    if (hasDiffer.HasFlag(CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_FILENAME))
                    {
                        builder.AppendLine(this.m_Xml.GetXMLString("MESSAGE_SUBTEXT_FILENAME", this.m_IsJapanese));
                    }
                    if (hasDiffer.HasFlag(CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_SAMPLINGRATE))
                    {
                        builder.AppendLine(this.m_Xml.GetXMLString("MESSAGE_SUBTEXT_SAMPLINGRATE", this.m_IsJapanese));
                    }
                    if (hasDiffer.HasFlag(CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_CHANNELCOUNT))
                    {
                        builder.AppendLine(this.m_Xml.GetXMLString("MESSAGE_SUBTEXT_CHANNELCOUNT", this.m_IsJapanese));
                    }
                    if (hasDiffer.HasFlag(CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_BPS))
                    {
                        builder.AppendLine(this.m_Xml.GetXMLString("MESSAGE_SUBTEXT_BPS", this.m_IsJapanese));
                    }
                    if (hasDiffer.HasFlag(CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_FILELENGTH))
                    {
                        builder.AppendLine(this.m_Xml.GetXMLString("MESSAGE_SUBTEXT_FILELENGTH", this.m_IsJapanese));
                    }

                    MessageBox.Show(this,
                        builder.ToString(),
                        this.m_Xml.GetXMLString("MESSAGE_TITLE_NOT_SAME", this.m_IsJapanese),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    #endregion
                }
                #endregion
            }
        }

        /// <summary>
        /// Asks for confirmation, with Cancel as the default button; on OK, it removes from the
        /// project every channel of each unfound row, records each of those rows' original paths
        /// once, and allows the form to close. Returns true only in that case.
        /// </summary>
        private bool ProcNotSpecifying()
        {
            var isClosedForm = false;
            var result = MessageBox.Show(this,
                this.m_Xml.GetXMLString("MESSAGE_TEXT_NOT_SPECIFYING", this.m_IsJapanese),
                this.m_Xml.GetXMLString("MESSAGE_TITLE_NOT_SPECIFYING", this.m_IsJapanese),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Cancel)
            {
                return isClosedForm;
            }

            var notFoundFilePathList = new List<string>();
            for (int i = 0; i < this.lstNotFoundFiles.Items.Count; i++)
            {
                var item = this.lstNotFoundFiles.Items[i] as NotFoundListItem;
                // A row that is not a NotFoundListItem is counted as found and skipped.
                if (item == null)
                {
                    this.m_FoundFileCount++;
                    continue;
                }
                if (item.IsFound)
                {
                    this.m_FoundFileCount++;
                    continue;
                }

                if (!notFoundFilePathList.Contains(item.FilePathBefore))
                {
                    notFoundFilePathList.Add(item.FilePathBefore);
                }

                // A context shared by several unfound rows is passed to DeleteContext once for
                // each of those rows.
                foreach (var context in item.ChannelNumbers)
                {
                    Core.Instance.Project.DeleteContext(context);
                }
            }
            this.NotFoundFilePaths = notFoundFilePathList.ToArray();
            isClosedForm = true;
            this.IsCanBeFormClosed = true;

            return isClosedForm;
        }

        /// <summary>
        /// Closes with OK only when the user confirmed the decline; after Cancel, the dialog stays
        /// open.
        /// </summary>
        private void btnNotSpecifying_Click(object sender, EventArgs e)
        {
            bool result = this.ProcNotSpecifying();
            if (result)
            {
                this.DialogResult = DialogResult.OK;
            }

        }
        #endregion

        /// <summary>
        /// Any close not allowed by the two completion paths, such as the window's close button,
        /// runs the same decline confirmation; choosing Cancel there keeps the form open.
        /// </summary>
        private void RePathSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.IsCanBeFormClosed)
            {
                #region 完了時以外はエラー
                var result = this.ProcNotSpecifying();
                if (!result)
                {
                    e.Cancel = true;
                }
                #endregion
            }
        }
    }
}
