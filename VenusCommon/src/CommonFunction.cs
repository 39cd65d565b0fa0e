/*
 * Reads and writes the shared project state in CommonData.m_ProjInfo: window layout, graph
 * controls with their temporary files, and per-graph wave graph entries holding panels, lists and
 * markers, each found by a graph key string. Most wave graph setters fetch an entry with
 * GetInfoWaveGraph, change some fields and write it back with MargeGraphInfo, which replaces by
 * key or appends. Composite setters store their sub-blocks first and then read the entry again, so
 * later writes keep the earlier ones. The class also has key press filters for numeric text boxes,
 * string and number format helpers, a GDI capture of a control to the clipboard, and wave file
 * header checks against stored file info. It also compares and copies application settings, and
 * runs range checks that build a calculation data object for each analysis type and, for
 * synchronized channels, repeat the check on every other synchronized channel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Haskellable.Code.Monads;
using Haskellable.Code.Monads.Maybe;

using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using Drameza.CalculationModule.FFT;

using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.FileReader;
using VenusCore.FileReader;

using Point = System.Drawing.Point;

namespace VenusCommon
{
    /// <summary>
    /// All project data lives in CommonData.m_ProjInfo and Core.Instance, not in instance fields,
    /// so every caller of GetInstance works on the same shared project.
    /// </summary>
    public class CommonFunction
    {
        #region "private"
        /// <summary>
        /// Raster operation code passed as dwRop to BitBlt in MakeCaptureGraph.
        /// </summary>
        private const int SRCCOPY = 13369376;
        /// <summary>
        /// Holds the one instance that GetInstance creates. It stays null until the first call.
        /// </summary>
        private static CommonFunction m_instance;
        private VenusCore.FileReader.XMLFileRead m_xml =
            new VenusCore.FileReader.XMLFileRead();
        
        /// <summary>
        /// The constructor is private, so instances come only from GetInstance.
        /// </summary>
        private CommonFunction() { }
        
        /// <summary>
        /// Imports the GDI BitBlt function. MakeCaptureGraph uses it to copy pixels from the
        /// control's device context into a bitmap's device context.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        private static extern bool BitBlt(
            IntPtr hdcDest,		//DC Handle
            int nXDest,			//X
            int nYDest,			//Y
            int nWidth,				//プレーンサイズ
            int nHeight,			//プレーンサイズ
            IntPtr hdcSrc,			//内部ＤＣハンドル
            int nXSrc,	//X
            int nYSrc,	//Y
            int dwRop);				//ラスタオペレーションコード

        /// <summary>
        /// Reports only whether wavegraphInfo has entries. Callers use it before indexing
        /// windowInfo.graphControl.
        /// </summary>
        private bool CanProjectInfoAccess()
        {
            bool CanAccessPlace = false;            
            // wavegraphInfo must not be null here. InitializeProjectInfo and
            // InitializeVenusProjectInfo both create it, so a project reset through either one
            // passes this check with a count of zero or more.
            if (CommonData.m_ProjInfo.wavegraphInfo.Count > 0)
            {
                CanAccessPlace = true;
            }

            return CanAccessPlace;
        }
        /// <summary>
        /// A key must be registered in both windowInfo.graphControl and wavegraphInfo to count as
        /// accessible.
        /// </summary>
        private bool CanProjectInfoAccess(string GraphKey)
        {
            bool CanAccessPlace = false;
            bool CanAccessWindow = false;
            bool CanAccessGraph = false;

            // windowinfo からGraphKeyの該当情報が取得できるか
            CanAccessWindow = CheckAccessWindowInfo(GraphKey);

            // wavegraphinfo からGraphKeyの該当情報が取得できるか
            CanAccessGraph = CheckAccessGraphInfo(GraphKey);

            // 該当するWindowInfoが０でなく、
            // WaveGraphinfoも０で無い時に実行
            if (CanAccessWindow)
            {
                if (CanAccessGraph)
                {
                    CanAccessPlace = true;
                }
            }

            // Both lookups always run, one scan of each list per call. The result is true only
            // when the key is in windowInfo.graphControl and also in wavegraphInfo.
            return CanAccessPlace;
        }
        /// <summary>
        /// Scans windowInfo.graphControl for an exact, case-sensitive GraphKey match and stops at
        /// the first hit. A null list counts as not found instead of throwing.
        /// </summary>
        private bool CheckAccessWindowInfo(string GraphKey)
        {
            bool CanAccess = false;
            if (CommonData.m_ProjInfo.windowInfo.graphControl != null)
            {
                // windowinfo からGraphKeyの該当情報が取得できるか
                foreach (CommonConst.GraphControl value in CommonData.m_ProjInfo.windowInfo.graphControl)
                {
                    if (value.GraphKey == GraphKey)
                    {
                        CanAccess = true;
                        break;
                    }
                }
            }
            return CanAccess;
        }
        /// <summary>
        /// Same scan as CheckAccessWindowInfo, over wavegraphInfo. A null list returns false.
        /// </summary>
        private bool CheckAccessGraphInfo(string GraphKey)
        {
            bool CanAccess = false;
            if (CommonData.m_ProjInfo.wavegraphInfo != null)
            {
                foreach (CommonConst.InfoWaveGraph value in CommonData.m_ProjInfo.wavegraphInfo)
                {
                    if (value.GraphKey == GraphKey)
                    {
                        CanAccess = true;
                        break;
                    }
                }
            }
            return CanAccess;
        }        

        /// <summary>
        /// WaveGraphの配置時に使用
        /// WaveGraphのInfoを置き換える
        /// </summary>
        /// <param name="tgt"></param>
        private void MargeGraphInfo(CommonConst.InfoWaveGraph tgt)
        {
            bool Exists = false;

            // The loop does not stop at the first match, so every entry that has tgt's key is
            // overwritten. When each key appears once, this is a single in-place replace that
            // keeps the entry's position.
            for (int i = 0; i < CommonData.m_ProjInfo.wavegraphInfo.Count; i++)
            {
                // 取得したグラフキーが既に存在するか判定する
                if (CommonData.m_ProjInfo.wavegraphInfo[i].GraphKey == tgt.GraphKey)
                {
                    // 取得したグラフキーが存在した場合
                    // ListのInfoを置き換える
                    CommonData.m_ProjInfo.wavegraphInfo[i] = tgt;

                    Exists = true;
                }
            }

            // 取得したグラフキーが存在しなかった場合
            // ListにInfoを追加する
            if (Exists == false)
            {
                // Reached only when no entry had the key. If tgt carries an empty key, as
                // GetInfoWaveGraph returns for an unknown key, it replaces the default empty-key
                // entry that InitializeVenusProjectInfo adds, or is appended when no such entry
                // exists.
                CommonData.m_ProjInfo.wavegraphInfo.Add(tgt);
            }
        }

        /// <summary>
        /// リストボックスがクリックされて、リストが表示されたときにするパケットに使用
        /// 値のマージ
        /// </summary>
        /// <param name="tgt"></param>
        /// <param name="org"></param>
        private void MargeListInfoStandard(List<CommonConst.ListInfoStandard> tgt, List<CommonConst.ListInfoStandard> org)
        {
            bool Exists = false;
            int StoreKey = 0;

            // Iterates a snapshot of org, so the loop still works when tgt and org are the same
            // list or when tgt grows while entries are added.
            foreach (CommonConst.ListInfoStandard key in org.ToList())
            {
                Exists = false;
                StoreKey = 0;

                // Only the first entry in tgt with the same ColumnsName is used. Later duplicates
                // in tgt stay as they are.
                for (int i = 0; i < tgt.Count; i++)
                {
                    if (tgt[i].ColumnsName == key.ColumnsName)
                    {
                        Exists = true;
                        StoreKey = i;
                        break;
                    }
                }

                if (Exists)
                {
                    // The whole entry is replaced, so ColumnsData and Checked come from org, not
                    // only the matching name.
                    tgt[StoreKey] = key;
                }
                else
                {
                    // Example: tgt holds A, B and org holds B', C. The result is A, B', C: B is
                    // replaced in place and C is appended at the end.
                    tgt.Add(key);
                }
            }
        }
        
        /// <summary>
        /// Returns -1 when either windowInfo or wavegraphInfo lacks the key. Callers index the list
        /// with this value without checking it, so an unknown key throws there.
        /// </summary>
        private int GetIndexFromInfoWaveGraph(string GraphKey)
        {
            // The key must be in windowInfo as well as in wavegraphInfo. A graph that has only
            // wave info counts as unknown here.
            if (CanProjectInfoAccess(GraphKey) == false)
            {
                return -1;
            }

            // Starts at 0, but the access check above has proved that wavegraphInfo holds the key,
            // so the loop always sets it to the real position.
            int key = 0;

            for (int i = 0; i < CommonData.m_ProjInfo.wavegraphInfo.Count; i++)
            {
                if (CommonData.m_ProjInfo.wavegraphInfo[i].GraphKey == GraphKey)
                {
                    key = i;
                    break;
                }
            }

            return key;
        }

        /// <summary>
        /// Returns a new list holding the stored entries, so adding to the result does not change
        /// the project. An unknown ListType gives an empty list.
        /// </summary>
        private List<CommonConst.ListInfoStandard> GetSettingListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType)
        {
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            List<CommonConst.ListInfoStandard> value = new List<CommonConst.ListInfoStandard>();

            // Each ANALYSIS_TYPE selects one of the six listCursor lists. GetListCursor,
            // AddListCursor and DeleteListCursor use the same mapping, so a new analysis type
            // needs a case in each of them.
            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.AnlysisTypeTime);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.LevelWave);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.BandLevel);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.Spectrogram);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.OctaveBandAnalysis);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.FFTAnalysis);
                    break;
            }
            return value;
        }
        /// <summary>
        /// Same as GetSettingListCursor, but it reads settingList.listCalucrate. It returns a new
        /// list, which is empty for a ListType with no case.
        /// </summary>
        private List<CommonConst.ListInfoStandard> GetSettingListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType)
        {
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            List<CommonConst.ListInfoStandard> value = new List<CommonConst.ListInfoStandard>();

            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.AnlysisTypeTime);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.LevelWave);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.BandLevel);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.Spectrogram);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.OctaveBandAnalysis);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    value.AddRange(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.FFTAnalysis);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Returns -1 when no entry has the same ColumnsName.
        /// </summary>
        private int GetIndexFromSettingListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, CommonConst.ListInfoStandard value)
        {
            int key = -1;
            List<CommonConst.ListInfoStandard> litsinfo = new List<CommonConst.ListInfoStandard>();
            // GetSettingListCursor copies the stored list in order, so the index found here also
            // locates the entry in the stored list until that list changes.
            litsinfo = GetSettingListCursor(GraphKey, ListType);

            for (int i = 0; i < litsinfo.Count; i++)
            {
                if (litsinfo[i].ColumnsName == value.ColumnsName)
                {
                    key = i;
                    break;
                }
            }
            return key;
        }
        /// <summary>
        /// Same search as GetIndexFromSettingListCursor, over the calculation result list. Returns
        /// -1 when no ColumnsName matches.
        /// </summary>
        private int GetIndexFromSettinglistCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, CommonConst.ListInfoStandard value)
        {
            int key = -1;
            List<CommonConst.ListInfoStandard> litsinfo = new List<CommonConst.ListInfoStandard>();
            litsinfo = GetSettingListCalucrate(GraphKey, ListType);

            for (int i = 0; i < litsinfo.Count; i++)
            {
                if (litsinfo[i].ColumnsName == value.ColumnsName)
                {
                    key = i;
                    break;
                }
            }
            return key;
        }
        #endregion "private"

        #region "public Function"
        /// <summary>
        /// Lazily created single instance without locking, meant to be used from the UI thread.
        /// </summary>
        public static CommonFunction GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new CommonFunction();
            }
            return m_instance;
        }
        /// <summary>
        /// Builds names such as CH3 from 3. GetChannelNoWithName reverses this, and even -1
        /// survives the round trip: "CH-1" loses "CH" and parses back to -1.
        /// </summary>
        public string GetChannelNameWithNo(int ChannelNo)
        {
            string channelName = "CH" + Convert.ToString(ChannelNo);
            return channelName;
        }
        
        /// <summary>
        /// Expects names such as CH0 or CH1. The number is parsed as Int16, so anything other than
        /// digits after "CH" removed, or a value out of Int16 range, throws.
        /// </summary>
        public int GetChannelNoWithName(string ChannelName)
        {
            // ChannelNameはCH0、CH1という名前で来る前提で処理する
            int channelNo = Convert.ToInt16(ChannelName.Replace("CH", String.Empty));
            return channelNo;
        }

        /// <summary>
        /// This reset leaves wavegraphInfo empty, unlike InitializeVenusProjectInfo, which adds a
        /// default entry.
        /// </summary>
        public void InitializeProjectInfo()
        {
            // The whole project object is replaced, so the lists held from the old project are not
            // the ones used afterwards.
            CommonData.m_ProjInfo = new CommonConst.VenusProjectInfo();
            // windowInfo is not passed through InitializeInfoWindow here, so graphControl and the
            // nested dialog blocks keep whatever the plain constructor gives them.
            CommonData.m_ProjInfo.windowInfo = new CommonConst.InfoWindow();
            CommonData.m_ProjInfo.outputInfo = new CommonConst.InfoTextOutputDialog();
            CommonData.m_ProjInfo.wavegraphInfo = new List<CommonConst.InfoWaveGraph>();
        }

        /// <summary>
        /// waveファイル名とチャンネル番号をを引数にグラフキーを返す
        /// </summary>
        /// <param name="WaveFilePath">waveファイル名</param>
        /// <param name="ChannelNum">チャンネル番号</param>
        /// <returns></returns>
        public string GetGraphKeyByUniqueInfo(string WaveFilePath, int ChannelNum)
        {
            string Value = string.Empty;
            // The guard looks at wavegraphInfo while the loop reads windowInfo.graphControl. An
            // empty wave graph list therefore returns an empty key even when graph controls exist.
            if (CanProjectInfoAccess() == false)
            {
                return Value;
            }
            else
            {
                foreach (CommonConst.GraphControl key in CommonData.m_ProjInfo.windowInfo.graphControl)
                {
                    // The path is compared exactly and case-sensitively, together with the channel
                    // number. The first control matching both supplies the key.
                    if (key.WaveFilePath == WaveFilePath &&
                         key.ChannelNum == ChannelNum)
                    {
                        Value = key.GraphKey;
                        break;
                    }
                }
            }

            // string.Empty means that no graph control matched, or that the project had no wave
            // graph entries.
            return Value;
        }

        /// <summary>
        /// フォーカスを持っている Form 、CuserControl内のControLを返す。
        /// System.Windows.Forms.Application.OpenForms[0]に対象のフォームが入っているかは不明。。。おそらく違う。
        /// </summary>
        /// <returns></returns>
        public static System.Windows.Forms.Control GetActiveControl()
        {
            // Form derives from ContainerControl, so the cast holds for any open form. With no
            // open form, OpenForms[0] throws.
            return GetActiveControl((System.Windows.Forms.ContainerControl)System.Windows.Forms.Application.OpenForms[0]);
        }

        /// <summary>
        /// Returns the deepest active control. When a container has no active control, the
        /// container itself is returned.
        /// </summary>
        public static System.Windows.Forms.Control GetActiveControl(System.Windows.Forms.ContainerControl ctrl)
        {
            // Recurses while the active control is itself a container. For example, Form, then
            // UserControl, then TextBox yields the TextBox.
            var containerCtrl = ctrl.ActiveControl as System.Windows.Forms.ContainerControl;
            if (containerCtrl == null)
            {
                return ctrl.ActiveControl ?? ctrl;
            }
            return GetActiveControl(containerCtrl);
        }

        /// <summary>
        /// キャリブレーションが実施されているかを判定します(MAPのみ)
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <returns></returns>
        public bool IsExistsCalibrate(string GraphKey)
        {
            bool IsExists = false;

            // An unknown key reads the initialized default PainSetting from GetInfoWaveGraph's
            // fallback, so it reports false.
            IsExists = GetPainSetting(GraphKey).IsExistsCalibrate;

            return IsExists;
        }

        /// <summary>
        /// サンプリングレートを取得します(MAPのみ)
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <returns></returns>
        public string GetSamplingRate(string GraphKey)
        {
            CommonConst.PainSetting outvar = new CommonConst.PainSetting();
            outvar = GetPainSetting(GraphKey);

            string SamplingRate;
            // Convert.ToString formats the double with the current culture. An unknown key gives
            // "0", because the default sampling rate is 0.0.
            SamplingRate = Convert.ToString(outvar.SamplingRate);

            return SamplingRate;
        }

        /// <summary>
        /// Returns an initialized empty entry when the key is unknown. Setters that change that
        /// entry and merge it back therefore add a new graph with an empty GraphKey, not the
        /// requested one.
        /// </summary>
        public CommonConst.InfoWaveGraph GetInfoWaveGraph(string GraphKey)
        {
            CommonConst.InfoWaveGraph OutInfoWaveGraph = new CommonConst.InfoWaveGraph();
            // The fallback is built before the lookup, so every field of a not-found result is
            // initialized: strings are empty and lists are created, and callers can add to them at
            // once.
            InitializeInfoWaveGraph(ref OutInfoWaveGraph);

            // GraphKey がある場合の処理
            if (CanProjectInfoAccess(GraphKey))
            {
                // The list is scanned again after the access check, and the first entry with the
                // key is returned.
                foreach (CommonConst.InfoWaveGraph info in CommonData.m_ProjInfo.wavegraphInfo)
                {
                    if (info.GraphKey == GraphKey)
                    {
                        OutInfoWaveGraph = info;
                        break;
                    }
                }
            }

            return OutInfoWaveGraph;
        }

        /// <summary>
        /// 浮動小数点型の入力判定を行います
        /// </summary>
        /// <param name="e"></param>
        /// <param name="bUnsignedFlag">符号</param>
        public void CheckKeyPress_double(object sender, ref KeyPressEventArgs e, bool bUnsignedFlag)
        {
            // sender must be a TextBox. The cast throws for any other control.
            TextBox getTextbox = (TextBox)sender;

            // 小数点文字を取得
            char DecimalPoint = '.';
            // The separator follows the application's display format setting. Any value other than
            // 1 keeps the dot.
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 1) //0:ドット,1:カンマ	
            {
                DecimalPoint = ',';
            }

            //符号チェックがあるかないか
            if (bUnsignedFlag == true)
            {
                // In unsigned mode only digits, the separator and backspace (char 8) get past this
                // filter, so '-' is cancelled at once.
                if (e.KeyChar < '0' || '9' < e.KeyChar)
                {
                    //数値でも．でもBackspaceキー以外の場合は弾く
                    if ((e.KeyChar != DecimalPoint) && e.KeyChar != 8)
                    {
                        // Setting Handled cancels the key, so the character never reaches the
                        // TextBox.
                        e.Handled = true;
                        return;
                    }
                }

                ////先頭の(選択している状態も含む)場合は.は入力できないようにする
                ////そうなると先頭が0.xxの場合は0始まりということになる 
                if (getTextbox.Text == string.Empty) // 先頭の場合は
                {
                    // An empty box refuses a leading separator, so values are typed as 0.5 rather
                    // than .5. Digits pass and the method returns.
                    if (e.KeyChar == DecimalPoint)
                    {
                        // dot入力は弾く
                        e.Handled = true;
                    }
                    return;
                }
                // 全選択状態の場合は.は入力できないようにする
                else if (getTextbox.Text.Length == getTextbox.SelectedText.Length)// 全選択状態か判定
                {
                    // When the whole text is selected, the key will replace it, so it gets the
                    // same rule as the first character of an empty box.
                    if (e.KeyChar == DecimalPoint)
                    {
                        // dot入力は弾く
                        e.Handled = true;
                        return;
                    }
                }
                else if (getTextbox.SelectionStart >= 0)
                {
                    // 入力しようとした値がドットの場合
                    if (e.KeyChar == DecimalPoint && getTextbox.Text.IndexOf(DecimalPoint) > 0)
                    {
                        // Text that already holds a separator after index 0, such as "1.2",
                        // refuses another one. Where the caret stands is not considered.
                        e.Handled = true; //入力を破棄する
                        return;
                    }
                }
            }
            //符号チェックがない場合
            else 
            {
                // Signed mode also lets '-' through this first filter. Its position is checked
                // further down.
                if (e.KeyChar < '0' || '9' < e.KeyChar)
                {
                    //数値でも．でもマイナス以外でもBackspaceキー以外の場合は弾く
                    if (e.KeyChar != DecimalPoint && e.KeyChar != '-' && e.KeyChar != 8)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                ////先頭の(選択している状態も含む)場合は.は入力できないようにする
                ////そうなると先頭が0.xxの場合は0始まりということになる 
                if (getTextbox.Text == string.Empty) // 先頭の場合は
                {
                    if (e.KeyChar == DecimalPoint)
                    {
                        // dot入力は弾く
                        e.Handled = true;
                    }
                    // Returns after the empty-text case, so a leading '-' or a leading digit is
                    // accepted as the first character.
                    return;
                }
                // 全選択状態の場合は.は入力できないようにする
                else if (getTextbox.Text.Length == getTextbox.SelectedText.Length)// 全選択状態か判定
                {
                    if (e.KeyChar == DecimalPoint)
                    {
                        // dot入力は弾く
                        e.Handled = true;
                        return;
                    }
                }
                else if (getTextbox.SelectionStart >= 0)
                {
                    // 入力しようとした値がマイナスは先頭にしか付けられないため
                    if (e.KeyChar == '-')
                    {
                        // マイナスの入力を弾く
                        e.Handled = true;
                        // With text present and not fully selected, '-' is always refused, even
                        // with the caret at position 0, because SelectionStart is never negative.
                        return;
                    }

                    // 入力しようとした値がドットの場合
                    if (e.KeyChar == DecimalPoint && getTextbox.Text.IndexOf(DecimalPoint) > 0)
                    {
                        // A second separator is refused when one already sits after index 0, the
                        // same rule as in the unsigned branch.
                        e.Handled = true; //入力を破棄する
                    }
                }
            }
        }
        
        /// <summary>
        /// uint型のキー入力を判定します
        /// </summary>
        /// <param name="e"></param>
        public void CheckKeyPress_uint(ref KeyPressEventArgs e)
        {
            // Only digits 0 to 9 and backspace pass. A separator, a sign or any letter is
            // cancelled, so the box can only hold a non-negative integer typed by key.
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                //数値でもBackspaceキー以外の場合は弾く
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Filters keys for numbers in exponent form. bUnsigedFlag set to true refuses '-' as the
        /// first character; set to false, '-' is allowed there. Digits and backspace always pass.
        /// </summary>
        public void CheckKeyPress_exponent(object sender, ref KeyPressEventArgs e, bool bUnsigedFlag)
        {
            // sender must be a TextBox, as in CheckKeyPress_double.
            TextBox getTextbox = (TextBox)sender;

            // 小数点文字を取得
            char DecimalPoint = '.';
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 1) //0:ドット,1:カンマ	
            {
                DecimalPoint = ',';
            }

            // The first filter lets digits, the separator, '+', '-', 'E', 'e' and backspace
            // through. The checks below then decide where the sign and exponent characters may go.
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                //数値でも．でも＋でも-でもE,e以外でもBackspaceキー以外の場合は弾く
                if (e.KeyChar != DecimalPoint && e.KeyChar != '+' && e.KeyChar != '-' && e.KeyChar != 'E' && e.KeyChar != 'e' && e.KeyChar != 8)
                {
                    e.Handled = true;
                    return;
                }
            }

            ////先頭の(選択している状態も含む)場合は.,e,E,+は入力できないようにする
            ////そうなると.,e,E,+情報を与えるが+は認める。
            ////これはオーバーフローする可能性があるので、つけない。
            if (getTextbox.Text == string.Empty) // 先頭の場合は
            {
                // The flag named bUnsigedFlag refuses '-' at the start when true and allows it
                // when false. The Japanese comments beside it read the other way, and the code
                // decides.
                if (bUnsigedFlag) // 符号付きなら-を認める
                {
                    if (e.KeyChar == '+' || e.KeyChar == DecimalPoint || e.KeyChar == 'E' || e.KeyChar == 'e' || e.KeyChar == '-')
                    {
                        // dot入力、EXポネント入力、は弾く
                        e.Handled = true;
                        return;
                    }
                }
                else // 符号なしなら-は入力できないようにする
                {
                    if (e.KeyChar == '+' || e.KeyChar == DecimalPoint || e.KeyChar == 'E' || e.KeyChar == 'e')
                    {
                        // dot入力、EXポネント入力、は弾く
                        e.Handled = true;
                    }
                }

                return;
            }
            // 全選択状態の場合処理をする
            else if (getTextbox.Text.Length == getTextbox.SelectedText.Length)// 全選択状態か判定
            {
                // Full selection is treated like an empty box, because the key press will replace
                // all the text.
                if (bUnsigedFlag) // 符号付きなら-を認める
                {
                    if (e.KeyChar == '+' || e.KeyChar == DecimalPoint || e.KeyChar == 'E' || e.KeyChar == 'e' || e.KeyChar == '-')
                    {
                        // dot入力、EXポネント入力、は弾く
                        e.Handled = true;
                        return;
                    }
                }
                else // 符号なしなら-は入力できないようにする
                {
                    if (e.KeyChar == '+' || e.KeyChar == DecimalPoint || e.KeyChar == 'E' || e.KeyChar == 'e')
                    {
                        // dot入力、EXポネント入力、は弾く
                        e.Handled = true;
                    }
                }

                return;
            }
            else if (getTextbox.SelectionStart > 0)
            {
                // 入力しようとした値が.の場合
                if (e.KeyChar == DecimalPoint)
                {
                    // These checks run only when the caret is past position 0. A key typed at
                    // position 0 in non-empty text passes all of them and is accepted. A second
                    // separator is refused when one already sits after index 0.
                    if (getTextbox.Text.IndexOf(DecimalPoint) > 0)
                    {
                        e.Handled = true; //入力を破棄する
                    }
                    return;
                }
                else if (e.KeyChar == 'E')
                {
                    // Only one exponent letter of either case is allowed, so 'E' is refused when
                    // 'E' or 'e' already appears after index 0.
                    if (getTextbox.Text.IndexOf('E') > 0 || getTextbox.Text.IndexOf('e') > 0)
                    {
                        e.Handled = true;
                    }
                    // 'E' is also refused right after the first '-'. For text "-" with the caret
                    // at 1, IndexOf('-') is 0, which equals 1 − 1, and the key is cancelled.
                    if (getTextbox.Text.IndexOf('-') == getTextbox.SelectionStart - 1)
                    {
                        e.Handled = true;
                    }
                    return;
                }
                else if (e.KeyChar == 'e')
                {
                    if (getTextbox.Text.IndexOf('e') > 0 || getTextbox.Text.IndexOf('E') > 0)
                    {
                        e.Handled = true;
                    }

                    if (getTextbox.Text.IndexOf('-') == getTextbox.SelectionStart - 1)
                    {
                        e.Handled = true;
                    }
                    return;
                }
                else if (e.KeyChar == '+')
                {
                    // '+' needs an exponent letter already in the text. Without one it is
                    // cancelled.
                    if (getTextbox.Text.IndexOf('E') < 0 && getTextbox.Text.IndexOf('e') < 0)
                    {
                        e.Handled = true; //指数がないのに+は入力しても何もしない
                    }
                    else
                    {
                        // The letter must also be the last character. For "1.5E" the E is at
                        // TextLength − 1 = 3, so '+' is accepted. For "1.5E3" it is refused. The
                        // caret position is not used.
                        if (getTextbox.Text.IndexOf('E') != getTextbox.TextLength - 1 &&
                            getTextbox.Text.IndexOf('e') != getTextbox.TextLength - 1)
                        {
                            e.Handled = true; // 指数の先頭の一つ前以外は+を入力できない。
                        }
                    }
                    return;
                }
                else if (e.KeyChar == '-')
                {
                    if (getTextbox.Text.IndexOf('E') < 0 && getTextbox.Text.IndexOf('e') < 0)
                    {
                        e.Handled = true; //指数がないのに-は入力しても何もしない
                    }
                    else
                    {
                        // The same placement rule applies to '-' after the start: it is accepted
                        // only directly after a trailing exponent letter, so "2e-3" can be typed
                        // in order.
                        if (getTextbox.Text.IndexOf('E') != getTextbox.TextLength - 1 &&
                            getTextbox.Text.IndexOf('e') != getTextbox.TextLength - 1)
                        {
                            e.Handled = true; // 指数の先頭の一つ前以外は-を入力できない。
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// double型の値に正しく変換できるか判定します
        /// </summary>
        /// <param name="getTextbox"></param>
        /// <returns></returns>
        public bool CheckInputValue_double(string strVal)
        {
            bool result = false;

            // 小数点文字を取得
            char DecimalPoint = '.';
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 1) //0:ドット,1:カンマ	
            {
                DecimalPoint = ',';
            }

            //入力文字列の最終文字がdecimalPoint文字ならば最終文字を削除
            if (strVal.Length > 0 && strVal[strVal.Length - 1] == DecimalPoint)
            {
                // A trailing separator is removed first, so "12." or "12," validates like "12"
                // while the user is still typing decimals.
                strVal = strVal.Remove(strVal.Length-1);
            }

            // Any exception thrown while parsing is logged through TraceLog and turned into false
            // instead of reaching the caller.
            try
            {
                // xml.cs 以外で ToDoubleしてるとこはダメなのでprmの関数使用
                double num = VenusCore.Gears.Parameters.Extends.ParseDouble(strVal);

                // A double never lies outside MinValue..MaxValue, so this test alone never fails.
                // Parse failures are caught below.
                if (num < double.MinValue || num > double.MaxValue)
                {
                    // オーバーフローのためエラーとする
                    return false;
                }

                // オーバーフローしない値であれば文字列そのまま返す
                result = true;
            }
            catch (Exception exc)
            {
                VenusCore.Gears.Extensions.TraceLog(this, exc);

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Removes only the first occurrence. The text is returned unchanged when strRemovVal is
        /// absent.
        /// </summary>
        public string RemoveStringValue(string strValue, string strRemovVal)
        {
            if (strValue.IndexOf(strRemovVal) >= 0)
            {
                // Count() on a string counts its characters, so it equals strRemovVal.Length. For
                // example, ("10 dB", " dB") gives "10", and an empty strRemovVal removes nothing.
                return strValue.Remove(strValue.IndexOf(strRemovVal), strRemovVal.Count());
            }
            else
            {
                return strValue;
            }
        }

        /// <summary>
        /// Appends the suffix only if it does not already appear anywhere in the text.
        /// </summary>
        public string AddStringValue(string strValue, string strAddval)
        {
            // For example, ("10", " dB") gives "10 dB", while ("10 dB", " dB") is returned
            // unchanged. An empty suffix is always found, so nothing is appended.
            if (strValue.IndexOf(strAddval) < 0)
            {
                //指定した文字列が存在しなければ、最後に指定した文字列を付ける。
                strValue = strValue + strAddval;
                return strValue;
            }
            else
            {
                //指定した文字が存在する場合は何もせず、そのまま戻る。
                return strValue;
            }
        }
        
        /// <summary>
        /// 引数1に引数2の書式を当てはめる
        /// </summary>
        /// <param name="strChangeVal"></param>
        /// <param name="strForm"></param>
        /// <returns></returns>
        public string ChangeFormStyle(string strChangeVal, string strForm)
        {
            // Only the listed format names are applied; any other format returns the input
            // unchanged. A parse failure is logged and returns an empty string, not the input.
            try
            {
                switch (strForm)
                {
                    // E1表記は桁数を表していないそうなので、Fに合わせる
                    case "E1":
                    // These three names are passed straight to ToString with the current culture.
                    // F1 gives one decimal and F the culture's default count. E1 gives scientific
                    // notation with one decimal, so 1234 becomes "1.2E+003".
                    case "F":
                    case "F1":
                        // "F" "F1"はF00にあたる。（実態は不明だがサンプルVenusを合わせて"F"と同じ表記とする。
                        return VenusCore.Gears.Parameters.Extends.ParseDouble(strChangeVal).ToString(strForm);

                    // 6.1Fは6桁で小数第1位
                    case "6.1F":
                        // The value is formatted to one decimal first and then right-aligned in a
                        // field 6 wide. The f specifier has no effect on a string, so 3.14 becomes
                        // "   3.1".
                        string Value_6_1;
                        Value_6_1 = VenusCore.Gears.Parameters.Extends.ParseDouble(strChangeVal).ToString("F1");
                        return (String.Format("{0, 6:f}", Value_6_1));

                    // 6.2Fは6桁で小数第2位
                    case "6.2F":
                        string Value_6_2;
                        // Same as 6.2F above this case but with two decimals. 3.14159 becomes "
                        // 3.14", and longer values are not cut: 12345.678 gives "12345.68".
                        Value_6_2 = VenusCore.Gears.Parameters.Extends.ParseDouble(strChangeVal).ToString("F2");
                        return (String.Format("{0, 6:f}", Value_6_2));

                    default:
                        // 互換性がないものは元の値を返す
                        return strChangeVal;
                }
            }
            catch (Exception exc)
            {
                VenusCore.Gears.Extensions.TraceLog(this, exc);

                return String.Empty;
            }
        }

        /// <summary>
        /// コントロールの表示内容をクリップボードにコピーする
        /// </summary>
        /// <param name="ctrl"></param>
        public void MakeCaptureGraph(Control ctrl)
        {
            // The source is the control's current on-screen Graphics, so the capture shows what is
            // drawn at call time, not a fresh repaint.
            Graphics gForm = ctrl.CreateGraphics();

            // The bitmap is created from the control's Graphics so it has compatible resolution,
            // sized to the client area only.
            Bitmap bm = new Bitmap(ctrl.ClientRectangle.Width, ctrl.ClientRectangle.Height, gForm);

            // The destination Graphics draws into bm. Its device context is the BitBlt target
            // below.
            Graphics gBitmap = Graphics.FromImage(bm);
            // Both device contexts must be released before the Graphics objects are disposed and
            // the bitmap is used.
            IntPtr srcHDC = gForm.GetHdc();
            IntPtr dstHDC = gBitmap.GetHdc();

            // Copies the whole client area from (0, 0) of the control to (0, 0) of the bitmap,
            // using the SRCCOPY raster operation.
            BitBlt(
            dstHDC,					//コピー先BitmapのDC Handle
            0,							//コピー先の左上隅のX座標
            0,							//コピー先の左上隅のY座標
            bm.Width,						//コピーする領域の幅
            bm.Height,						//コピーする領域の高さ
            srcHDC,					//コピー元のDC Handle
            0,							//コピー元の左上隅のX座標
            0,							//コピー元の左上隅のY座標
            SRCCOPY);		//コピー方法

            gForm.ReleaseHdc(srcHDC);
            gBitmap.ReleaseHdc(dstHDC);
            gBitmap.Dispose();
            gForm.Dispose();

            //クリップボードにコピー
            Clipboard.SetDataObject(bm, true);
            // Disposing right after SetDataObject relies on the clipboard holding its own copy of
            // the image.
            bm.Dispose();
        }
        
        /// <summary>
        /// Enumのインデックス番号を調べる
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public int GetEnumIndexOf(System.Enum v)
        {
            // Enum.GetValues returns the values sorted by underlying value, so the index is the
            // position in that order, not in declaration order. For enum { A = 0, B = 5, C = 2 },
            // C gives index 1.
            var arr = System.Enum.GetValues(v.GetType());
            // A value not defined in the enum is not found, and the result is -1.
            var idx = Array.IndexOf(arr, v);
            return idx;
        }

        /// <summary>
        /// Only contexts with a mismatch appear in the result. Each context is checked once: after
        /// it is added, its remaining files are skipped. Each path is compared against all of the
        /// parameter's files.
        /// </summary>
        public Dictionary<ChannelContext, CommonConst.ERROR_CHECK_WAVE_SAME> CheckExistsWaveFile(ChannelContext[] chContexts)
        {
            var dic = new Dictionary<ChannelContext, CommonConst.ERROR_CHECK_WAVE_SAME>();
            foreach (var ctxt in chContexts)
            {
                // Each path of a context is checked against the same context's parameter. A result
                // other than ERROR_NONE means that path no longer agrees with any file info
                // recorded there.
                foreach (var src in ctxt.Parameter.Files.Select(x => x.FileInfo.FullName))
                {
                    if (!dic.ContainsKey(ctxt))
                    {
                        // The flags combine, so one stored value can report, for example, both a
                        // sampling rate mismatch and a length mismatch.
                        var check = CheckSameWaveFile(src, ctxt.Parameter);
                        if (check != CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NONE)
                        {
                            dic.Add(ctxt, check);
                        }
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// Counts distinct full paths across all contexts. The comparison is an exact,
        /// case-sensitive string match.
        /// </summary>
        public int CheckWaveFileCount(ChannelContext[] chContexts)
        {
            var lst = new List<string>();
            foreach (var ctxt in chContexts)
            {
                foreach (var src in ctxt.Parameter.Files.Select(x => x.FileInfo.FullName))
                {
                    // Contains is a linear scan. Two contexts sharing a.wav, one of which also has
                    // b.wav, give a count of 2.
                    if (!lst.Contains(src))
                    {
                        lst.Add(src);
                    }
                }
            }
            return lst.Count;
        }

        /// <summary>
        /// Tries each file of the parameter and stops at the first one that matches fully. If none
        /// matches, the flags of the last file tried are returned. With no files, ERROR_NONE is
        /// returned.
        /// </summary>
        public CommonConst.ERROR_CHECK_WAVE_SAME CheckSameWaveFile(string wavPath, Parameter prm)
        {
            var ret = CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NONE;

            foreach (var info in prm.Files)
            {
                ret = CheckSameWaveFile(wavPath, info);
                if (ret == CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NONE)
                {
                    break;
                }
            }
            // Example: the files are X with a sampling rate mismatch and Y with a length mismatch.
            // The result is the length flag from Y alone, because only the last result survives
            // the loop.
            return ret;
        }

        /// <summary>
        /// Every mismatch flag is set first and then cleared for each property that matches, so the
        /// result is ERROR_NONE only if all of them match. A missing file returns only
        /// ERROR_FILE_NOT_FOUND, and the header is not read.
        /// </summary>
        public CommonConst.ERROR_CHECK_WAVE_SAME CheckSameWaveFile(string wavPath, WavFileInfo wfi)
        {
            var ret = CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NONE;
            // File.Exists also returns false for a null or empty path, so those report
            // ERROR_FILE_NOT_FOUND without opening anything.
            if (!System.IO.File.Exists(wavPath))
            {
                ret |= CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_FILE_NOT_FOUND;
            }
            else
            {
                ret |= CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_FILENAME;
                ret |= CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_SAMPLINGRATE;
                ret |= CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_CHANNELCOUNT;
                ret |= CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_BPS;
                ret |= CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_FILELENGTH;

                // The file name is compared without its directory and without regard to case, so a
                // file moved to another folder still matches by name.
                if(System.IO.Path.GetFileName(wavPath).Equals(wfi.FileInfo.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    ret &= ~CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_FILENAME;
                }

                // The reader is disposed after the header comparison, so the file is not held open
                // after the check.
                using(var wfr = new WavFileReader(wavPath))
                {
                    // The header is read before FmtChunk and GetLength are compared with the
                    // stored file info.
                    wfr.ReadHeader();

                    if(wfr.FmtChunk.SamplingRate == wfi.SamplingRate)
                    {
                        ret &= ~CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_SAMPLINGRATE;
                    }
                    
                    if(wfr.FmtChunk.ChannelCount == wfi.ChNum)
                    {
                        ret &= ~CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_CHANNELCOUNT;
                    }
                    
                    if(wfr.FmtChunk.BitPerSample == wfi.Bps)
                    {
                        ret &= ~CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_BPS;
                    }
                    
                    // Length is compared with ==, so any difference keeps the flag set.
                    if(wfr.GetLength() == wfi.Length)
                    {
                        ret &= ~CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NOT_SAME_STATUS_FILELENGTH;
                    }
                }
            }
            // Example: the same name in another folder with equal rate, channels and bits but a
            // different length returns only ERROR_NOT_SAME_STATUS_FILELENGTH.
            return ret;
        }
        
        /// <summary>
        /// プロジェクトファイル内のOperation,Marker,ColorBar,DisplayFormatとAppSettingのそれは、値が異なっているかどうか判定する。
        /// </summary>
        /// <param name="prj"></param>
        /// <returns></returns>
        public CommonConst.DIFFER_CHECK_COMP_SETTING CompAppSettingAndPrjSetting(ApplicationSetting appSetting, ApplicationSetting prjSetting)
        {
            // Starts from DIFFER_NONE. Each group that differs ORs in its own flag, so several
            // groups can be reported in one value.
            var ret = CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_NONE;

            //Operationタブ の比較
            if (appSetting.DialogInfo.TimeRateN1 != prjSetting.DialogInfo.TimeRateN1 ||
                appSetting.DialogInfo.TimeRateN2 != prjSetting.DialogInfo.TimeRateN2 ||
                appSetting.DialogInfo.TimeRateN3 != prjSetting.DialogInfo.TimeRateN3 ||
                appSetting.DialogInfo.TimeRateN4 != prjSetting.DialogInfo.TimeRateN4 ||
                appSetting.DialogInfo.TimeRateN5 != prjSetting.DialogInfo.TimeRateN5)
            {
                // Any one of the five time rate values differing sets this single flag. The caller
                // cannot tell which rate changed.
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_TIME_RATE_N;
            }
            //Marker Nameタブ の比較
            if (appSetting.DialogInfo.MarkerTypeNameIn01 != prjSetting.DialogInfo.MarkerTypeNameIn01 ||
                appSetting.DialogInfo.MarkerTypeNameIn02 != prjSetting.DialogInfo.MarkerTypeNameIn02 ||
                appSetting.DialogInfo.MarkerTypeNameIn03 != prjSetting.DialogInfo.MarkerTypeNameIn03 ||
                appSetting.DialogInfo.MarkerTypeNameIn04 != prjSetting.DialogInfo.MarkerTypeNameIn04 ||
                appSetting.DialogInfo.MarkerTypeNameIn05 != prjSetting.DialogInfo.MarkerTypeNameIn05 ||
                appSetting.DialogInfo.MarkerTypeNameIn06 != prjSetting.DialogInfo.MarkerTypeNameIn06 ||
                appSetting.DialogInfo.MarkerTypeNameIn07 != prjSetting.DialogInfo.MarkerTypeNameIn07 ||
                appSetting.DialogInfo.MarkerTypeNameIn08 != prjSetting.DialogInfo.MarkerTypeNameIn08 ||
                appSetting.DialogInfo.MarkerTypeNameIn09 != prjSetting.DialogInfo.MarkerTypeNameIn09 ||
                appSetting.DialogInfo.MarkerTypeNameIn10 != prjSetting.DialogInfo.MarkerTypeNameIn10)
            {
                // Marker names are compared with string ==, which is ordinal and case-sensitive,
                // and null differs from empty.
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_MARKER_TYPE_NAME;
            }
            //解析距離
            if (appSetting.OptionParameter.AnalysisDistance != prjSetting.OptionParameter.AnalysisDistance)
            {
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_ANALYZE_DISTANCE;
            }
            //Dec
            if (appSetting.DialogInfo.DispFormatDecimal != prjSetting.DialogInfo.DispFormatDecimal)
            {
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_DEC_FORMAT;
            }
            //Date
            if (appSetting.DialogInfo.DispFormatDate != prjSetting.DialogInfo.DispFormatDate)
            {
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_DATE_FORMAT;
            }
            //Time
            if (appSetting.DialogInfo.DispFormatTime != prjSetting.DialogInfo.DispFormatTime)
            {
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_TIME_FORMAT;
            }
            //測定分析タブのColorBar
            if (appSetting.DialogInfo.ColorBarPattern != prjSetting.DialogInfo.ColorBarPattern)
            {
                ret |= CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_COLOR_FORMAT;
            }

            // Example: if only the decimal format and the color bar differ, the result is
            // DIFFER_DEC_FORMAT | DIFFER_COLOR_FORMAT.
            return ret;
        }

        /// <summary>
        /// AppSetting <-- PrjSetting へ参照渡しのデータを上書きする。値渡しはバグの元。
        /// </summary>
        /// <param name="appSetting">AppSettingデータ</param>
        /// <param name="prjSetting">プロジェクトファイルから取得したデータ</param>
        public void UpdateAppSettingAndPrjSetting(ApplicationSetting appSetting, ApplicationSetting prjSetting)
        {
            // Copies every field that CompAppSettingAndPrjSetting compares, so comparing the same
            // pair afterwards gives DIFFER_NONE, barring values such as NaN that differ from
            // themselves.
            appSetting.DialogInfo.MarkerTypeNameIn01 = prjSetting.DialogInfo.MarkerTypeNameIn01;
            appSetting.DialogInfo.MarkerTypeNameIn02 = prjSetting.DialogInfo.MarkerTypeNameIn02;
            appSetting.DialogInfo.MarkerTypeNameIn03 = prjSetting.DialogInfo.MarkerTypeNameIn03;
            appSetting.DialogInfo.MarkerTypeNameIn04 = prjSetting.DialogInfo.MarkerTypeNameIn04;
            appSetting.DialogInfo.MarkerTypeNameIn05 = prjSetting.DialogInfo.MarkerTypeNameIn05;
            appSetting.DialogInfo.MarkerTypeNameIn06 = prjSetting.DialogInfo.MarkerTypeNameIn06;
            appSetting.DialogInfo.MarkerTypeNameIn07 = prjSetting.DialogInfo.MarkerTypeNameIn07;
            appSetting.DialogInfo.MarkerTypeNameIn08 = prjSetting.DialogInfo.MarkerTypeNameIn08;
            appSetting.DialogInfo.MarkerTypeNameIn09 = prjSetting.DialogInfo.MarkerTypeNameIn09;
            appSetting.DialogInfo.MarkerTypeNameIn10 = prjSetting.DialogInfo.MarkerTypeNameIn10;
            appSetting.DialogInfo.TimeRateN1 = prjSetting.DialogInfo.TimeRateN1;
            appSetting.DialogInfo.TimeRateN2 = prjSetting.DialogInfo.TimeRateN2;
            appSetting.DialogInfo.TimeRateN3 = prjSetting.DialogInfo.TimeRateN3;
            appSetting.DialogInfo.TimeRateN4 = prjSetting.DialogInfo.TimeRateN4;
            appSetting.DialogInfo.TimeRateN5 = prjSetting.DialogInfo.TimeRateN5;
            appSetting.OptionParameter.AnalysisDistance = prjSetting.OptionParameter.AnalysisDistance;
            // StartupAnalysisDistance also takes the project's distance, so both distance fields
            // of appSetting agree after the copy.
            appSetting.StartupAnalysisDistance = prjSetting.OptionParameter.AnalysisDistance;

            appSetting.DialogInfo.DispFormatDate = prjSetting.DialogInfo.DispFormatDate;
            appSetting.DialogInfo.DispFormatDecimal = prjSetting.DialogInfo.DispFormatDecimal;
            appSetting.DialogInfo.DispFormatTime = prjSetting.DialogInfo.DispFormatTime;
            appSetting.DialogInfo.ColorBarPattern = prjSetting.DialogInfo.ColorBarPattern;
        }

        /// <summary>
        /// FFT周波数リストから引数の値のインデックスを取得する。（ちょっとわかりにくい・・・）
        /// </summary>
        /// <param name="dFftPoaList"></param>
        /// <param name="strInputVal"></param>
        /// <returns></returns>
        public int GetFftPoaIndex(double[] dFftPoaList, string strInputVal)
        {
            int iRetInd = 0;

            // An input that parses to 0 returns index 0 before the list is read. The list is
            // treated as evenly spaced from 0, with dFftPoaList[1] as the spacing.
            if (VenusCore.Gears.Parameters.Extends.ParseDouble(strInputVal) == 0)
            {
                // 入力値が 0 のときは 0 のインデックスを返す
                return iRetInd;
            }
            else
            {
                // 入力値が周波数リストの最大値以上の時は、
                // dFftPoaのarray.lengthが二乗ではない為、最大値以上の場合は、リストの最大値(dFftPoa_lenth -1)を返す
                // index外参照になる誤差を回避する。
                if (VenusCore.Gears.Parameters.Extends.ParseDouble(strInputVal) >= dFftPoaList[dFftPoaList.Length - 1])
                {
                    // At or above the last frequency the last index is returned. For a list 0, 10,
                    // …, 100 with input 150, the result is 10.
                    return (dFftPoaList.Count() - 1);
                }

                // FFT解析リストに入力値が含まれているときはインデックスを返す。
                // 他の参考資料のフレーム長周波数等を参考に値を取るため、
                // インデックスを指定して、入力値の誤差を少なくする。
                iRetInd = Convert.ToInt32((VenusCore.Gears.Parameters.Extends.ParseDouble(strInputVal) / dFftPoaList[1]));

                // 配列の最後より大きかった場合は
                if (iRetInd >= (dFftPoaList.Length - 1))
                {
                    // Convert.ToInt32 rounds to the nearest integer, halves to even, so 25/10
                    // gives 2 and 35/10 gives 4. Input 96 gives 10, which this guard caps. The
                    // guard also keeps iRetInd + 1 inside the array for the comparison below.
                    iRetInd = (dFftPoaList.Length - 1); //最大値を返す
                    return iRetInd;
                }

                // +1をしてi-1と比較したほうが正しい場合は+1する
                if (VenusCore.Gears.Parameters.Extends.ParseDouble(strInputVal) % dFftPoaList[1] > 0 &&
                     (VenusCore.Gears.Parameters.Extends.ParseDouble(strInputVal) - dFftPoaList[iRetInd])
                    > (dFftPoaList[iRetInd + 1] - VenusCore.Gears.Parameters.Extends.ParseDouble(strInputVal)))
                {
                    // The index is raised only when the value lies closer to the next bin than to
                    // the chosen one. With spacing 10 and input 26, the index is 3, and −4 is not
                    // greater than 14, so it stays 3.
                    iRetInd++;
                }

                return iRetInd;
            }
        }

        #endregion "public Function"

        #region "m_ProjInfo"

        /// <summary>
        /// ProjectInfoの画面位置の状態を設定する
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void WindowSetScreenCondition(int X, int Y)
        {
            // Writes straight into the shared window info. No key or range check is needed,
            // because these fields are not per graph.
            CommonData.m_ProjInfo.windowInfo.ScreenPosition.X = X;
            CommonData.m_ProjInfo.windowInfo.ScreenPosition.Y = Y;
        }

        /// <summary>
        /// ProjectInfoの画面サイズを設定する
        /// </summary>
        /// <param name="Height"></param>
        /// <param name="Width"></param>
        public void WindowSetWindowSize(int Height, int Width)
        {
            // Height comes first in the parameter list, the reverse of Size's (width, height)
            // order, so callers pass the values in this order.
            CommonData.m_ProjInfo.windowInfo.WindowSize.Height = Height;
            CommonData.m_ProjInfo.windowInfo.WindowSize.Width = Width;
        }

        /// <summary>
        /// ProjectInfoのスクロールバーの状態を設定する
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void WindowSetScrollBarCondition(int X, int Y)
        {
            CommonData.m_ProjInfo.windowInfo.ScrollBarPosition.X = X;
            CommonData.m_ProjInfo.windowInfo.ScrollBarPosition.Y = Y;
        }

        /// <summary>
        /// ZoomNumを設定する
        /// </summary>
        /// <param name="Num"></param>
        public void WindowSetZoomNum(int Num)
        {
            CommonData.m_ProjInfo.windowInfo.ZoomNum = Num;
        }

        /// <summary>
        /// FileDialogのCurrentPathに指定のパスを設定する。
        /// </summary>
        /// <param name="Path"></param>
        public void WindowSetCurrentPathWithFileDialog(string Path)
        {
            CommonData.m_ProjInfo.windowInfo.FileDialog.CurrentPath = Path;
        }

        /// <summary>
        /// ProjectInfoのCurrentPathに指定のパスを設定する
        /// </summary>
        /// <param name="Path"></param>
        public void WindowSetCurrentPathWithProjectDialog(string Path)
        {
            CommonData.m_ProjInfo.windowInfo.ProjectDialog.CurrentPath = Path;
        }

        /// <summary>
        /// ProjectInfoのグラフの大きさを一括設定する
        /// </summary>
        /// <param name="IsLarge"></param>
        /// <param name="IsMiddle"></param>
        /// <param name="IsSmall"></param>
        public void WindowSetAllGraphSize(bool IsLarge, bool IsMiddle, bool IsSmall)
        {
            // The three flags are stored as given. Nothing here makes sure that only one size is
            // selected.
            CommonData.m_ProjInfo.windowInfo.allsetGraph.IsGraphSizeLarge = IsLarge;
            CommonData.m_ProjInfo.windowInfo.allsetGraph.IsGraphSizeMiddle = IsMiddle;
            CommonData.m_ProjInfo.windowInfo.allsetGraph.IsGraphSizeSmall = IsSmall;
        }

        /// <summary>
        /// ProjectInfoのcalibrateのスクロールバーを設定する
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void WindowSetAllCalibrateScrollBarIdx(int X, int Y)
        {
            CommonData.m_ProjInfo.windowInfo.AllSetCalibrate.ScrollBarIndex.X = X;
            CommonData.m_ProjInfo.windowInfo.AllSetCalibrate.ScrollBarIndex.Y = Y;
        }

        /// <summary>
        /// ProjectInfoのanalysisのスクロールバーを設定する
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void WindowSetAllAnalysisScrollBarIdx(int X, int Y)
        {
            CommonData.m_ProjInfo.windowInfo.AllSetAnalysis.ScrollBarIndex.X = X;
            CommonData.m_ProjInfo.windowInfo.AllSetAnalysis.ScrollBarIndex.Y = Y;
        }

        /// <summary>
        /// ProjectInfoのtemplateReadの状態を設定する
        /// </summary>
        /// <param name="IsGraph"></param>
        /// <param name="IsList"></param>
        public void WindowSetTemplateRead(bool IsGraph, bool IsList)
        {
            CommonData.m_ProjInfo.windowInfo.IsGraphTemplateRead = IsGraph;
            CommonData.m_ProjInfo.windowInfo.IsListTemplateRead = IsList;
        }

        /// <summary>
        /// ProjectInfoのtemplateWriteの状態を設定する
        /// </summary>
        /// <param name="IsGraph"></param>
        /// <param name="IsList"></param>
        public void WindowSetTemplateWrite(bool IsGraph, bool IsList)
        {
            CommonData.m_ProjInfo.windowInfo.IsGraphTemplateWrite = IsGraph;
            CommonData.m_ProjInfo.windowInfo.IsListTemplateWrite = IsList;
        }
        
        /// <summary>
        /// Sets the wave file data first, then merges each temp file entry by InfanticideNum.
        /// </summary>
        public void WindowSetGraphControl(string GraphKey, CommonConst.GraphControl value)
        {
            // value.GraphKey is ignored. The GraphKey argument decides which control is created or
            // updated.
            WindowSetGraphControl(GraphKey, value.ChannelNum, value.WaveFilePath, value.WaveFileName);
            foreach (var volValue in value.tempFileInfo)
            {
                // Runs after the control exists, because WindowSetTempFileInfo changes nothing for
                // a key with no graph control.
                WindowSetTempFileInfo(GraphKey, volValue.InfanticideNum, volValue.TempFilePath, volValue.TempFileName);
            }
        }

        /// <summary>
        /// Convenience form that stores the wave file data and one temp file entry in a single
        /// call.
        /// </summary>
        public void WindowSetGraphControl(string GraphKey, int ChannelNum, string WaveFilePath, string WaveFileName, 
                                            int InfanticideNum, string TempFilePath, string TempFileName)
        {
            WindowSetGraphControl(GraphKey, ChannelNum, WaveFilePath, WaveFileName);
            WindowSetTempFileInfo(GraphKey, InfanticideNum, TempFilePath, TempFileName);
        }

        /// <summary>
        /// The matched element is read, changed and written back, so a changed copy replaces the
        /// one in the list. New entries start with an empty temp file list. The tempFileInfo of an
        /// existing entry is left as it is.
        /// </summary>
        public void WindowSetGraphControl(string GraphKey, int ChannelNum, string WaveFilePath, string WaveFileName)
        {
            bool keyExists = false;
            CommonConst.GraphControl tmp = new CommonConst.GraphControl();

            // graphControl must already exist. InitializeInfoWindow creates it as an empty list.
            for (int i = 0; i < CommonData.m_ProjInfo.windowInfo.graphControl.Count; i++)
            {
                // graphのkeyが既に存在するか判定する
                if (CommonData.m_ProjInfo.windowInfo.graphControl[i].GraphKey == GraphKey)
                {
                    //存在する場合は置き換える
                    keyExists = true;
                    tmp = CommonData.m_ProjInfo.windowInfo.graphControl[i];
                    tmp.ChannelNum = ChannelNum;
                    tmp.WaveFilePath = WaveFilePath;
                    tmp.WaveFileName = WaveFileName;
                    CommonData.m_ProjInfo.windowInfo.graphControl[i] = tmp;

                    // Stops at the first match, so only one control for the key is updated.
                    break;
                }
            }

            // graphのkeyが存在しない場合は追加する
            if (keyExists == false)
            {
                tmp.GraphKey = GraphKey;
                tmp.ChannelNum = ChannelNum;
                tmp.WaveFilePath = WaveFilePath;
                tmp.WaveFileName = WaveFileName;
                tmp.tempFileInfo = new List<CommonConst.TempFileInfo>();
                CommonData.m_ProjInfo.windowInfo.graphControl.Add(tmp);
            }
        }
        /// <summary>
        /// Replaces the entry with the same InfanticideNum or appends a new one, for every graph
        /// control with the key. An unknown key changes nothing.
        /// </summary>
        public void WindowSetTempFileInfo(string GraphKey, int InfanticideNum, string FilePath, string FileName)
        {
            bool matchInfanticide = false;
            CommonConst.TempFileInfo tmp = new CommonConst.TempFileInfo();

            for (int i = 0; i < CommonData.m_ProjInfo.windowInfo.graphControl.Count; i++)
            {
                // graph　keyが一致しているものを泣く場合
                if (CommonData.m_ProjInfo.windowInfo.graphControl[i].GraphKey == GraphKey)
                {
                    for (int j = 0; j < CommonData.m_ProjInfo.windowInfo.graphControl[i].tempFileInfo.Count; j++)
                    {
                        // InfanticideNum is the key inside a control's temp list. A match replaces
                        // the whole entry with the new path and name.
                        if (CommonData.m_ProjInfo.windowInfo.graphControl[i].tempFileInfo[j].InfanticideNum == InfanticideNum)
                        {
                            matchInfanticide = true;
                            tmp.InfanticideNum = InfanticideNum;
                            tmp.TempFilePath = FilePath;
                            tmp.TempFileName = FileName;
                            CommonData.m_ProjInfo.windowInfo.graphControl[i].tempFileInfo[j] = tmp;

                            break;
                        }
                    }

                    if (matchInfanticide == false)
                    {
                        tmp.InfanticideNum = InfanticideNum;
                        tmp.TempFilePath = FilePath;
                        tmp.TempFileName = FileName;
                        // Example: entries 1 and 2 exist. InfanticideNum 3 is appended as the
                        // third entry, while 2 replaces the existing entry 2 in place.
                        CommonData.m_ProjInfo.windowInfo.graphControl[i].tempFileInfo.Add(tmp);
                    }
                }
            }
        }

        // windowInfoのWindowSetGraphControl終了
        //ここからはwaveGraphInfo
        /// <summary>
        /// ProjectInfoのscrollBarPositionを設定する
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void ProjectSetScrollBarIndex(string GraphKey, int X, int Y)
        {
            CommonConst.InfoWaveGraph value;
            // MargeGraphInfo keys the write-back on value.GraphKey, which comes from the entry
            // that GetInfoWaveGraph found.
            value = GetInfoWaveGraph(GraphKey);
            value.ScrollBarIndex.X = X;
            value.ScrollBarIndex.Y = Y;
            MargeGraphInfo(value);
        }

        /// <summary>
        /// ProjectInfoのpainSettingを設定する
        /// </summary>
        /// <param name="ChannelName"></param>
        /// <param name="IsExistsCalibrate"></param>
        /// <param name="SamplingRate"></param>
        /// <param name="IsActiveCalibrate"></param>
        /// <param name="IsActiveAnalysis"></param>
        /// <param name="IsActiveGraph"></param>
        public void ProjectSetPainSetting(string GraphKey, string ChannelName, bool IsExistsCalibrate, double SamplingRate, bool IsActiveCalibrate, bool IsActiveAnalysis, bool IsActiveGraph)
        {
            CommonConst.InfoWaveGraph value;
            value = GetInfoWaveGraph(GraphKey);
            // All six pain setting fields are overwritten. The rest of the entry is written back
            // as it was read.
            value.painSetting.ChannelName = ChannelName;
            value.painSetting.IsExistsCalibrate = IsExistsCalibrate;
            value.painSetting.SamplingRate = SamplingRate;
            value.painSetting.IsActiveCalibrate = IsActiveCalibrate;
            value.painSetting.IsActiveAnalysis = IsActiveAnalysis;
            value.painSetting.IsActiveGraph = IsActiveGraph;
            MargeGraphInfo(value);
        }
        /// <summary>
        /// Sets only the first six CalibrateInfo fields. NumSelect, SelectedGraph and the Execed
        /// fields keep their stored values.
        /// </summary>
        public void ProjectSetInputSensitivity(string GraphKey, bool IsTypeAC, bool IsTypeDC, string Num, string Unit, string dBBasicNum, string dBBasicUnit)
        {
            CommonConst.InfoWaveGraph value;
            value = GetInfoWaveGraph(GraphKey);
            value.panelCalibrate.InputSensitivity.IsTypeAC = IsTypeAC;
            value.panelCalibrate.InputSensitivity.IsTypeDC = IsTypeDC;
            value.panelCalibrate.InputSensitivity.Num = Num;
            value.panelCalibrate.InputSensitivity.Unit = Unit;
            value.panelCalibrate.InputSensitivity.dBBasicNum = dBBasicNum;
            value.panelCalibrate.InputSensitivity.dBBasicUnit = dBBasicUnit;
            MargeGraphInfo(value);
        }
        /// <summary>
        /// Same fields as ProjectSetInputSensitivity, applied to the CaribrationSignal block.
        /// </summary>
        public void ProjectSetCaribrationSignal(string GraphKey, bool IsTypeAC, bool IsTypeDC, string Num, string Unit, string dBBasicNum, string dBBasicUnit)
        {
            CommonConst.InfoWaveGraph value;
            value = GetInfoWaveGraph(GraphKey);
            value.panelCalibrate.CaribrationSignal.IsTypeAC = IsTypeAC;
            value.panelCalibrate.CaribrationSignal.IsTypeDC = IsTypeDC;
            value.panelCalibrate.CaribrationSignal.Num = Num;
            value.panelCalibrate.CaribrationSignal.Unit = Unit;
            value.panelCalibrate.CaribrationSignal.dBBasicNum = dBBasicNum;
            value.panelCalibrate.CaribrationSignal.dBBasicUnit = dBBasicUnit;
            MargeGraphInfo(value);
        }
        /// <summary>
        /// All three SignalDetail strings are replaced as text. No number parsing happens here.
        /// </summary>
        public void ProjectSetSignalDetail(string GraphKey, string bNum, string FullScaleCalibrate, string FullScaleMessure)
        {
            CommonConst.InfoWaveGraph value;
            value = GetInfoWaveGraph(GraphKey);
            value.panelCalibrate.signalDetail.bNum = bNum;
            value.panelCalibrate.signalDetail.FullScaleCalibrate = FullScaleCalibrate;
            value.panelCalibrate.signalDetail.FullScaleMessure = FullScaleMessure;
            MargeGraphInfo(value);
        }
        
        /// <summary>
        /// 構造体RangeInfoをnewして返す。
        /// </summary>
        public void InitializeRangeInfo(ref CommonConst.RangeInfo value)
        {
            value = new CommonConst.RangeInfo();
            value.RangeStart = 0;
            value.RangeEnd = 0;
        }
        
        /// <summary>
        /// 構造体CustomDialogInfoをnewして返す。
        /// </summary>
        public void InitializeCustomDialogInfo(ref CommonConst.CustomDialogInfo value)
        {
            // The Initialize methods replace the target through ref and fill strings with
            // string.Empty and lists with new lists, so later code can call string methods and
            // Count without null checks.
            value = new CommonConst.CustomDialogInfo();
            value.CurrentPath = string.Empty;
            value.InitializePath = string.Empty;
        }
        
        /// <summary>
        /// 構造体AllSetGraphをnewして返す。
        /// </summary>
        public void InitializeAllSetGraph(ref CommonConst.AllSetGraph value)
        {
            value = new CommonConst.AllSetGraph();
            value.IsGraphSizeLarge = false;
            value.IsGraphSizeMiddle = false;
            value.IsGraphSizeSmall = false;
        }
        
        /// <summary>
        /// 構造体AllSetInfoをnewして返す。
        /// </summary>
        public void InitializeAllSetInfo(ref CommonConst.AllSetInfo value)
        {
            value = new CommonConst.AllSetInfo();
            value.ScrollBarIndex = new System.Drawing.Point(0, 0);
        }
        
        /// <summary>
        /// 構造体OverWriteGraphをnewして返す。
        /// </summary>
        public void InitializeOverWriteGraph(ref CommonConst.OverWriteGraph value)
        {
            value = new CommonConst.OverWriteGraph();
            value.ActiveGraph = 0;
            value.CursorPointOCT = 0.0;
            value.CursorPointFFT = 0.0;
            value.FrequencyRangeOCT = 0;
            value.FrequencyRangeFFT = 0;
            value.FrequencyUpper = 0.0;
            value.FrequencyLower = 0.0;
            value.Logarithm = 0;
        }

        /// <summary>
        /// プロジェクト内に保存されている、OverWriteGraph情報を取得する
        /// </summary>
        /// <returns></returns>
        public CommonConst.OverWriteGraph GetOverWriteGraph()
        {
            var retVal = new CommonConst.OverWriteGraph();
            // Returns windowInfo.overWriteGraph as stored. SetOverWriteGraph is the counterpart
            // that fills it from text.
            retVal = CommonData.m_ProjInfo.windowInfo.overWriteGraph;
            return retVal;
        }

        /// <summary>
        /// Every field arrives as text and is parsed below. The whole stored block is then
        /// replaced.
        /// </summary>
        public void SetOverWriteGraph(
            string ActiveGraph,
            string CursorPointOCT,
            string CursorPointFFT,
            string FrequencyRangeOCT,
            string FrequencyRangeFFT,
            string FrequencyUpper,
            string FrequencyLower,
            string Logarithm)
        {
            var value = new CommonConst.OverWriteGraph();

            // Values that do not parse are left at their zero defaults, because TryParse writes 0
            // on failure.
            int.TryParse(ActiveGraph, out value.ActiveGraph);
            VenusCore.Gears.Parameters.Extends.TryParseDouble(CursorPointOCT, ref value.CursorPointOCT);
            VenusCore.Gears.Parameters.Extends.TryParseDouble(CursorPointFFT, ref value.CursorPointFFT);
            int.TryParse(FrequencyRangeOCT, out value.FrequencyRangeOCT);
            int.TryParse(FrequencyRangeFFT, out value.FrequencyRangeFFT);
            VenusCore.Gears.Parameters.Extends.TryParseDouble(FrequencyUpper, ref value.FrequencyUpper);
            VenusCore.Gears.Parameters.Extends.TryParseDouble(FrequencyLower, ref value.FrequencyLower);
            int.TryParse(Logarithm, out value.Logarithm);

            // The block is replaced as a whole, so no field keeps its earlier value. Each field
            // comes from its argument or falls back to zero.
            CommonData.m_ProjInfo.windowInfo.overWriteGraph = value;
        }

        public void InitializeSaveTypeSelect(ref CommonConst.SaveTypeSelect value)
        {
            value = new CommonConst.SaveTypeSelect();
            value.SaveType = 0;
            value.SaveTargetSelect = 0;
            value.MakeCalcFileRealTime = 0;
            value.CalcSpanNumRealTime = 0;
            value.CalcSpanUnitRealTime = 0;
        }

        /// <summary>
        /// プロジェクト内に保存されている、SaveTypeSelect情報を取得する
        /// ※preferencesの設定ではなく、プロジェクトごとに持つ保存方法設定情報
        /// </summary>
        /// <returns></returns>
        public CommonConst.SaveTypeSelect GetSaveTypeSelect()
        {
            var retVal = new CommonConst.SaveTypeSelect();
            retVal = CommonData.m_ProjInfo.windowInfo.saveTypeSelect;
            return retVal;
        }

        /// <summary>
        /// プロジェクト内の、SaveTypeSelect情報にセットする
        /// ※preferencesの設定ではなく、プロジェクトごとに持つ保存方法設定情報
        /// </summary>
        /// <returns></returns>
        public void SetSaveTypeSelect(string SaveType,
            string SaveTargetSelect,
            string MakeCalcFileRealTime,
            string CalcSpanNumRealTime,
            string CalcSpanUnitRealTime)
        {
            var value = new CommonConst.SaveTypeSelect();

            // Unparsable text stores 0 for that field.
            int.TryParse(SaveType, out value.SaveType);
            int.TryParse(SaveTargetSelect, out value.SaveTargetSelect);
            int.TryParse(MakeCalcFileRealTime, out value.MakeCalcFileRealTime);
            int.TryParse(CalcSpanNumRealTime, out value.CalcSpanNumRealTime);
            int.TryParse(CalcSpanUnitRealTime, out value.CalcSpanUnitRealTime);

            CommonData.m_ProjInfo.windowInfo.saveTypeSelect = value;
        }

        /// <summary>
        ///構造体ModeOperationをnewして返す。
        /// </summary>
        public void InitializeModeOperation(ref CommonConst.ModeOperation value)
        {
            value = new CommonConst.ModeOperation();
            value.TimeRateN1 = 0;
            value.TimeRateN2 = 0;
            value.TimeRateN3 = 0;
            value.TimeRateN4 = 0;
            // TimeRateN5 is the only double of the five rates. SetModeOperation parses it with
            // TryParseDouble, and the others with int.TryParse.
            value.TimeRateN5 = 0.0;
        }

        /// <summary>
        /// プロジェクト内に保存されている、ModeOperation情報を取得する
        /// </summary>
        /// <returns></returns>
        public CommonConst.ModeOperation GetModeOperation()
        {
            var retVal = new CommonConst.ModeOperation();
            retVal = CommonData.m_ProjInfo.windowInfo.optionSetting.Operation;
            return retVal;
        }

        /// <summary>
        /// プロジェクト内の、ModeOperation情報にセットする
        /// </summary>
        /// <returns></returns>
        public void SetModeOperation(string TimeRateN1,
            string TimeRateN2,
            string TimeRateN3,
            string TimeRateN4,
            string TimeRateN5)
        {
            var value = new CommonConst.ModeOperation();
            
            // int.TryParse sets the out field to 0 on failure, so empty or non-numeric text stores
            // 0.
            int.TryParse(TimeRateN1, out value.TimeRateN1);
            int.TryParse(TimeRateN2, out value.TimeRateN2);
            int.TryParse(TimeRateN3, out value.TimeRateN3);
            int.TryParse(TimeRateN4, out value.TimeRateN4);
            // The fifth rate goes through the same Extends helper used by ChangeFormStyle and
            // GetFftPoaIndex, not through double.TryParse.
            VenusCore.Gears.Parameters.Extends.TryParseDouble(TimeRateN5, ref value.TimeRateN5);

            CommonData.m_ProjInfo.windowInfo.optionSetting.Operation = value;
        }

        /// <summary>
        /// 構造体 ModeMarker をnewして返す。
        /// </summary>
        public void InitializeModeMarker(ref CommonConst.ModeMarker value)
        {
            value = new CommonConst.ModeMarker();
            value.MarkerTypeNameIn01 = string.Empty;
            value.MarkerTypeNameIn02 = string.Empty;
            value.MarkerTypeNameIn03 = string.Empty;
            value.MarkerTypeNameIn04 = string.Empty;
            value.MarkerTypeNameIn05 = string.Empty;
            value.MarkerTypeNameIn06 = string.Empty;
            value.MarkerTypeNameIn07 = string.Empty;
            value.MarkerTypeNameIn08 = string.Empty;
            value.MarkerTypeNameIn09 = string.Empty;
            value.MarkerTypeNameIn10 = string.Empty;
        }

        /// <summary>
        /// プロジェクト内に保存されている、ModeMarker情報を取得する
        /// </summary>
        /// <returns></returns>
        public CommonConst.ModeMarker GetModeMarker()
        {
            var retVal = new CommonConst.ModeMarker();
            retVal = CommonData.m_ProjInfo.windowInfo.optionSetting.Marker;
            return retVal;
        }

        /// <summary>
        /// プロジェクト内の、ModeMarker情報にセットする
        /// </summary>
        /// <returns></returns>
        public void SetModeMarker(string MarkerTypeNameIn01,
            string MarkerTypeNameIn02,
            string MarkerTypeNameIn03,
            string MarkerTypeNameIn04,
            string MarkerTypeNameIn05,
            string MarkerTypeNameIn06,
            string MarkerTypeNameIn07,
            string MarkerTypeNameIn08,
            string MarkerTypeNameIn09,
            string MarkerTypeNameIn10)
        {
            // Marker names are stored as given, null included. Unlike the numeric setters, nothing
            // is parsed.
            var value = new CommonConst.ModeMarker();
            value.MarkerTypeNameIn01 = MarkerTypeNameIn01;
            value.MarkerTypeNameIn02 = MarkerTypeNameIn02;
            value.MarkerTypeNameIn03 = MarkerTypeNameIn03;
            value.MarkerTypeNameIn04 = MarkerTypeNameIn04;
            value.MarkerTypeNameIn05 = MarkerTypeNameIn05;
            value.MarkerTypeNameIn06 = MarkerTypeNameIn06;
            value.MarkerTypeNameIn07 = MarkerTypeNameIn07;
            value.MarkerTypeNameIn08 = MarkerTypeNameIn08;
            value.MarkerTypeNameIn09 = MarkerTypeNameIn09;
            value.MarkerTypeNameIn10 = MarkerTypeNameIn10;

            CommonData.m_ProjInfo.windowInfo.optionSetting.Marker = value;
        }

        /// <summary>
        /// 構造体 ModeColorBar をnewして返す。
        /// </summary>
        public void InitializeModeColorBar(ref CommonConst.ModeColorBar value)
        {
            value = new CommonConst.ModeColorBar();
            value.ColorBarPattern = 0;
        }

        /// <summary>
        /// プロジェクト内に保存されている、ModeColorBar情報を取得する
        /// </summary>
        /// <returns></returns>
        public CommonConst.ModeColorBar GetModeColorBar()
        {
            var retVal = new CommonConst.ModeColorBar();
            retVal = CommonData.m_ProjInfo.windowInfo.optionSetting.ColorBar;
            return retVal;
        }

        /// <summary>
        /// プロジェクト内の、ModeColorBar情報にセットする
        /// </summary>
        /// <returns></returns>
        public void SetModeColorBar(string ColorBarPattern)
        {
            var value = new CommonConst.ModeColorBar();

            // Unparsable text stores 0, the same value that InitializeModeColorBar sets.
            int.TryParse(ColorBarPattern, out value.ColorBarPattern);

            CommonData.m_ProjInfo.windowInfo.optionSetting.ColorBar = value;
        }

        public void InitializeModeDisplayFormat(ref CommonConst.ModeDisplayFormat value)
        {
            value = new CommonConst.ModeDisplayFormat();
            value.DispFormatTime = 0;
            value.DispFormatDate = 0;
            value.DispFormatDecimal = 0;
        }

        /// <summary>
        /// プロジェクト内に保存されている、DisplayFormat情報を取得する
        /// </summary>
        /// <returns></returns>
        public CommonConst.ModeDisplayFormat GetModeDisplayFormat()
        {
            var retVal = new CommonConst.ModeDisplayFormat();
            retVal = CommonData.m_ProjInfo.windowInfo.optionSetting.DisplayFormat;
            return retVal;
        }

        /// <summary>
        /// プロジェクト内の、 DisplayFormat 　情報にセットする
        /// </summary>
        /// <returns></returns>
        public void SetModeDisplayFormat(string DispFormatTime,
            string DispFormatDate,
            string DispFormatDecimal)
        {
            var value = new CommonConst.ModeDisplayFormat();

            // 0 is also the initialized value of each format, so unparsable text leaves the
            // default in place.
            int.TryParse(DispFormatTime, out value.DispFormatTime);
            int.TryParse(DispFormatDate, out value.DispFormatDate);
            int.TryParse(DispFormatDecimal, out value.DispFormatDecimal);

            CommonData.m_ProjInfo.windowInfo.optionSetting.DisplayFormat = value;
        }

        public void InitializeOptionSetting(ref CommonConst.OptionSetting value)
        {
            value = new CommonConst.OptionSetting();
            InitializeModeOperation(ref value.Operation);
            InitializeModeMarker(ref value.Marker);
            InitializeModeColorBar(ref value.ColorBar);
            InitializeModeDisplayFormat(ref value.DisplayFormat);
        }

        public CommonConst.OptionSetting GetOptionSetting()
        {
            var retVal = new CommonConst.OptionSetting();
            retVal = CommonData.m_ProjInfo.windowInfo.optionSetting;
            return retVal;
        }

        public void SetOptionSetting(CommonConst.ModeOperation Operation,
            CommonConst.ModeMarker Marker,
            CommonConst.ModeColorBar ColorBar,
            CommonConst.ModeDisplayFormat DisplayFormat)
        {
            // All four parts are replaced at once. To change only one, read the others with
            // GetOptionSetting first and pass them back.
            var value = new CommonConst.OptionSetting();

            value.Operation = Operation;
            value.Marker = Marker;
            value.ColorBar = ColorBar;
            value.DisplayFormat = DisplayFormat;

            CommonData.m_ProjInfo.windowInfo.optionSetting = value;
        }

        public void InitializeGraphControl(ref CommonConst.GraphControl value)
        {
            value = new CommonConst.GraphControl();
            value.GraphKey = string.Empty;
            value.ChannelNum = 0;
            value.WaveFilePath = string.Empty;
            value.WaveFileName = string.Empty;
            // tempFileInfo gets a new empty list, so WindowSetTempFileInfo and AddTempFileInfo can
            // add to it at once.
            value.tempFileInfo = new List<CommonConst.TempFileInfo>();
        }

        /// <summary>
        /// List<CommonConst.GraphControl> からGraphKeyのインデックスを取得する
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private int GetIndexWithKey(string GraphKey, List<CommonConst.GraphControl> list)
        {
            int key = -1;

            // The first match wins. The result is -1 when the key is absent or the list is empty.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].GraphKey == GraphKey)
                {
                    key = i;
                    break;
                }
            }

            return key;
        }

        /// <summary>
        /// GetGraphControl(int Index)
        /// Indexから、CommonConst.GraphControl構造体を返す
        /// GetGraphControl(string GraphKey)
        /// GraphKeyから、CommonConst.GraphControl構造体を返す
        /// </summary>
        /// <returns></returns>
        public CommonConst.GraphControl GetGraphControl(int Index)
        {
            CommonConst.GraphControl sub = new CommonConst.GraphControl();

            // キー情報を検索して、必要な情報をsubに格納する
            if (CanProjectInfoAccess())
            {
                // GraphKeyキーから検索する
                sub = CommonData.m_ProjInfo.windowInfo.graphControl[Index];
            }

            // When wavegraphInfo is empty the lookup is skipped, and a new GraphControl is
            // returned that has not been through InitializeGraphControl.
            return sub;
        }
        public CommonConst.GraphControl GetGraphControl(string GraphKey)
        {
            // The key is mapped to an index first. GetIndexWithKey gives -1 for an unknown key.
            return GetGraphControl(GetIndexWithKey(GraphKey, CommonData.m_ProjInfo.windowInfo.graphControl));
        }

        /// <summary>
        /// GraphKeyからCommonConst.GraphControl構造体を上書きします
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <param name="value"></param>
        public void SetGraphControl(string GraphKey, CommonConst.GraphControl value)
        {
            int iIndex = GetIndexWithKey(GraphKey, CommonData.m_ProjInfo.windowInfo.graphControl);
            // Replaces the whole control, temp file list included. The key must already exist in
            // graphControl.
            CommonData.m_ProjInfo.windowInfo.graphControl[iIndex] = value;
        }

        /// <summary>
        /// value の値を GraphKeyからCommonConst.GraphControl構造体にマージします。
        /// GraphKeyのデータがあれば、一件削除して追加します。
        /// GraphKeyのデータがなければ、追加します。
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <param name="value"></param>
        public void MargeGraphControl(string GraphKey, CommonConst.GraphControl value)
        {
            bool bDataExist = false;

            foreach (CommonConst.GraphControl gc in CommonData.m_ProjInfo.windowInfo.graphControl)
            {
                if (gc.GraphKey == GraphKey)
                {
                    bDataExist = true;
                    break;
                }
            }

            if (bDataExist)
            {
                // DeleteGraphControl removes every control with the key, so duplicates collapse
                // into the one added below.
                DeleteGraphControl(GraphKey);
            }

            // The merged control moves to the end of the list instead of keeping its old position.
            AddGraphControl(value);
        }

        /// <summary>
        /// valueの値を CommonConst.GraphControl構造体に追加します
        /// </summary>
        /// <param name="value"></param>
        public void AddGraphControl(CommonConst.GraphControl value)
        {
            CommonData.m_ProjInfo.windowInfo.graphControl.Add(value);
        }

        /// <summary>
        /// GraphKeyからCommonConst.GraphControl構造体を削除します
        /// </summary>
        /// <param name="GraphKey"></param>
        public void DeleteGraphControl(string GraphKey)
        {
            // RemoveAll deletes every match. An unknown key changes nothing.
            CommonData.m_ProjInfo.windowInfo.graphControl.RemoveAll(t => t.GraphKey == GraphKey);
        }
        
        public void InitializeTempFileInfo(ref CommonConst.TempFileInfo value)
        {
            value = new CommonConst.TempFileInfo();
            value.InfanticideNum = 0;
            value.TempFilePath = string.Empty;
            value.TempFileName = string.Empty;
        }

        /// <summary>
        /// List<CommonConst.TempFileInfo> からInfanticideNumのインデックスを取得する
        /// </summary>
        /// <param name="InfanticideNum"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private int GetIndexWithKey(int InfanticideNum, List<CommonConst.TempFileInfo> list)
        {
            int key = -1;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].InfanticideNum == InfanticideNum)
                {
                    key = i;
                    break;
                }
            }

            return key;
        }


        /// <summary>
        /// GraphKeyとInfanticideNumからCommonConst.TempFileInfo構造体を取得します
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <param name="InfanticideNum"></param>
        public CommonConst.TempFileInfo GetTempFileInfo(string GraphKey, int InfanticideNum)
        {
            // 戻り値を初期化
            CommonConst.TempFileInfo sub = new CommonConst.TempFileInfo();

            // キー情報を検索して、必要な情報をsubに格納する
            CommonConst.GraphControl gr;
            // The control is found by key, then the entry by InfanticideNum. Both must exist,
            // because the found indexes are used directly.
            gr = GetGraphControl(GraphKey);

            // テンポラリーパスを検索
            int TempPathIndex = GetIndexWithKey(InfanticideNum, gr.tempFileInfo);
            // The three fields are copied into a new value built above, instead of returning the
            // stored element.
            sub.InfanticideNum = gr.tempFileInfo[TempPathIndex].InfanticideNum;
            sub.TempFileName = gr.tempFileInfo[TempPathIndex].TempFileName;
            sub.TempFilePath = gr.tempFileInfo[TempPathIndex].TempFilePath;

            return sub;
        }

        /// <summary>
        /// TempFilePath listの更新 (数値指定で更新)
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <param name="value"></param>
        public void SetTempFileInfo(string GraphKey, CommonConst.TempFileInfo value)
        {
            // tempPathを検索
            int iIndex;
            iIndex = GetIndexWithKey(GraphKey, CommonData.m_ProjInfo.windowInfo.graphControl);
            int iTempPathIndex;
            // Both the control and the entry are located by key. The entry is replaced in place
            // and keeps its position.
            iTempPathIndex = GetIndexWithKey(value.InfanticideNum, CommonData.m_ProjInfo.windowInfo.graphControl[iIndex].tempFileInfo);

            // 一致したら
            CommonData.m_ProjInfo.windowInfo.graphControl[iIndex].tempFileInfo[iTempPathIndex] = value;
        }

        /// <summary>
        /// value の値を GraphKeyからCommonConst.TempFileInfo構造体にマージします。
        /// GraphKeyのデータがあれば、一件削除して追加します。
        /// GraphKeyのデータがなければ、追加します。
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <param name="value"></param>
        public void MargeTempFileInfo(string GraphKey, CommonConst.TempFileInfo value)
        {
            bool bDataExist = false;

            // TempPath listの更新
            int iIndex;
            iIndex = GetIndexWithKey(GraphKey, CommonData.m_ProjInfo.windowInfo.graphControl);

            foreach (CommonConst.TempFileInfo tp in CommonData.m_ProjInfo.windowInfo.graphControl[iIndex].tempFileInfo)
            {
                if (tp.InfanticideNum == value.InfanticideNum)
                {
                    bDataExist = true;
                    break;
                }
            }

            if (bDataExist)
            {
                // Every entry with that InfanticideNum is removed first. The add below appends
                // value, so the entry moves to the end of the temp list.
                DeleteTempFileInfo(GraphKey, value);
            }

            AddTempFileInfo(GraphKey, value);
        }

        /// <summary>
        /// valueの値を CommonConst.TempFileInfo構造体に追加します
        /// </summary>
        /// <param name="value"></param>
        public void AddTempFileInfo(string GraphKey, CommonConst.TempFileInfo value)
        {
            int iIndex = GetIndexWithKey(GraphKey, CommonData.m_ProjInfo.windowInfo.graphControl);
            // Appends without checking for an existing InfanticideNum. MargeTempFileInfo is the
            // form that avoids duplicates.
            CommonData.m_ProjInfo.windowInfo.graphControl[iIndex].tempFileInfo.Add(value);
        }

        /// <summary>
        /// valueからCommonConst.TempFileInfo構造体を削除します
        /// </summary>
        /// <param name="GraphKey"></param>
        public void DeleteTempFileInfo(string GraphKey, CommonConst.TempFileInfo value)
        {
            int iIndex = GetIndexWithKey(GraphKey, CommonData.m_ProjInfo.windowInfo.graphControl);

            // Only InfanticideNum is used for matching. The path and name in value are ignored.
            CommonData.m_ProjInfo.windowInfo.graphControl[iIndex].tempFileInfo.RemoveAll(t => t.InfanticideNum == value.InfanticideNum);
        }
        
        public void InitializeInfoWindow(ref CommonConst.InfoWindow value)
        {
            value = new CommonConst.InfoWindow();
            value.ScreenPosition = new System.Drawing.Point(0, 0);
            value.WindowSize = new System.Drawing.Size(0, 0);
            value.ScrollBarPosition = new System.Drawing.Point(0, 0);
            value.FuncListMaximum = false;
            value.ActiveFuncIndex = 0;
            value.VolumeNum = 0;
            value.ZoomNum = 0;
            value.ProjectModify = 0;
            value.ToolBarDisplay = 0;
            value.SettingPanelDisplay = 0;
            value.OpeResultListDisplay = 0;
            value.PlayCondition = 0;
            value.VenusVersion = string.Empty;
            value.UserMarkerCondition = 0;
            // The nested blocks are filled by their own Initialize methods through ref, so each
            // starts with empty strings, zero indexes and new lists.
            InitializeCustomDialogInfo(ref value.FileDialog);
            InitializeCustomDialogInfo(ref value.ProjectDialog);
            InitializeAllSetGraph(ref value.allsetGraph);
            InitializeAllSetInfo(ref value.AllSetCalibrate);
            InitializeAllSetInfo(ref value.AllSetAnalysis);
            value.IsGraphTemplateRead = false;
            value.IsListTemplateRead = false;
            value.IsGraphTemplateWrite = false;
            value.IsListTemplateWrite = false;
            // graphControl starts empty. WindowSetGraphControl and AddGraphControl add to it.
            value.graphControl = new List<CommonConst.GraphControl>();
            value.TemplateCount = 0;
            value.TemplateName = 0;
            value.UseCalibrate = 0;
            value.WaveFileReadType = 0;
            value.IsNeedWaveFileCopy = 0;
            InitializeOverWriteGraph(ref value.overWriteGraph);
            InitializeSaveTypeSelect(ref value.saveTypeSelect);
            InitializeOptionSetting(ref value.optionSetting);
        }

        public void InitializeInfoTextOutputDialog(ref CommonConst.InfoTextOutputDialog value)
        {
            value = new CommonConst.InfoTextOutputDialog();
            value.SelectedCode = string.Empty;
            value.SelectedType = string.Empty;
        }

        public void InitializePainSetting(ref CommonConst.PainSetting value)
        {
            // Defaults are an empty channel name, a zero sampling rate and all flags false.
            // GetSamplingRate turns this zero into "0".
            value = new CommonConst.PainSetting();
            value.ChannelName = string.Empty;
            value.IsExistsCalibrate = false;
            value.SamplingRate = 0.0;
            value.IsActiveCalibrate = false;
            value.IsActiveAnalysis = false;
            value.IsActiveGraph = false;
        }

        /// <summary>
        /// テンプレートのペイン設定情報の取得
        /// </summary>
        /// <param name="GraphKey"></param>
        /// <returns></returns>
        public CommonConst.PainSetting GetPainSetting(string GraphKey)
        {
            // GraphKeyキーから検索する
            CommonConst.PainSetting OutPainSetting = new CommonConst.PainSetting();
            InitializePainSetting(ref OutPainSetting);
            // The result is the painSetting of GetInfoWaveGraph's entry, which for an unknown key
            // is the initialized default.
            OutPainSetting = GetInfoWaveGraph(GraphKey).painSetting;
            return OutPainSetting;
        }

        public void InitializeCalibrateInfo(ref CommonConst.CalibrateInfo value)
        {
            value = new CommonConst.CalibrateInfo();
            value.IsTypeAC = false;
            value.IsTypeDC = false;
            value.Num = string.Empty;
            value.Unit = string.Empty;
            value.dBBasicNum = string.Empty;
            value.dBBasicUnit = string.Empty;
            value.NumSelect = 0;
            value.SelectedGraph = 0;
            value.NumRmsOrAve = 0.0;
            value.ExecedNumInputType = 0;
            value.ExecedUnitSelect = 0;
            value.ExecedUnit = string.Empty;
            value.dBBasicNumSelect = 0;
        }

        public void InitializeSignalDetail(ref CommonConst.SignalDetail value)
        {
            value = new CommonConst.SignalDetail();
            value.bNum = string.Empty;
            value.FullScaleCalibrate = string.Empty;
            value.FullScaleMessure = string.Empty;
        }

        public void InitializePanelCalibrate(ref CommonConst.PanelCalibrate value)
        {
            value = new CommonConst.PanelCalibrate();
            value.MeasureUnit =  string.Empty;
            value.IsMeasureSensitivity = false;
            value.IsMeasureSignal = false;
            // Both calibration blocks have the CalibrateInfo type, so they share one Initialize
            // method.
            InitializeCalibrateInfo(ref value.InputSensitivity);
            InitializeCalibrateInfo(ref value.CaribrationSignal);
            InitializeSignalDetail(ref value.signalDetail);
            value.IsChecked = false;
            value.IsExistsGraph = 0;
            value.IsExistsLasTime = 0;
        }

        public CommonConst.PanelCalibrate GetPanelCalibrate(string GraphKey)
        {
            CommonConst.PanelCalibrate OutPanelCalibrate = new CommonConst.PanelCalibrate();
            InitializePanelCalibrate(ref OutPanelCalibrate);
            OutPanelCalibrate = GetInfoWaveGraph(GraphKey).panelCalibrate;
            return OutPanelCalibrate;
        }
        /// <summary>
        /// The three calibration sub-blocks are merged first. The remaining fields are then set on
        /// a fresh copy so those merges are not lost.
        /// </summary>
        public void ProjectSetPanelCalibrate(string GraphKey, CommonConst.PanelCalibrate value)
        {
            // Each of these calls fetches and merges the entry on its own, so the key is looked up
            // four times in all, once per step.
            ProjectSetInputSensitivity(GraphKey, value.InputSensitivity.IsTypeAC, value.InputSensitivity.IsTypeDC, value.InputSensitivity.Num, value.InputSensitivity.Unit, value.InputSensitivity.dBBasicNum, value.InputSensitivity.dBBasicUnit);
            ProjectSetCaribrationSignal(GraphKey, value.CaribrationSignal.IsTypeAC, value.CaribrationSignal.IsTypeDC, value.CaribrationSignal.Num, value.CaribrationSignal.Unit, value.CaribrationSignal.dBBasicNum, value.CaribrationSignal.dBBasicUnit);
            ProjectSetSignalDetail(GraphKey, value.signalDetail.bNum, value.signalDetail.FullScaleCalibrate, value.signalDetail.FullScaleMessure);
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // Only these six top-level fields are taken from value here. The three sub-blocks were
            // already stored by the calls above.
            tmp_InfoWaveGraph.panelCalibrate.MeasureUnit = value.MeasureUnit;
            tmp_InfoWaveGraph.panelCalibrate.IsMeasureSensitivity = value.IsMeasureSensitivity;
            tmp_InfoWaveGraph.panelCalibrate.IsMeasureSignal = value.IsMeasureSignal;
            tmp_InfoWaveGraph.panelCalibrate.IsChecked = value.IsChecked;
            tmp_InfoWaveGraph.panelCalibrate.IsExistsGraph = value.IsExistsGraph;
            tmp_InfoWaveGraph.panelCalibrate.IsExistsLasTime = value.IsExistsLasTime;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }
        
        public void InitializeAnlysisTypeTime(ref CommonConst.AnlysisTypeTimeInfo value)
        {
            value = new CommonConst.AnlysisTypeTimeInfo();
            value.FrequencyDignity = string.Empty;
        }

        public void InitializeLevelWave(ref CommonConst.LevelWave value)
        {
            value = new CommonConst.LevelWave();
            value.FrequencyDignity = string.Empty;
            value.TimeDignity = string.Empty;
        }

        public void InitializeAnalysisTime(ref CommonConst.AnalysisTime value)
        {
            value = new CommonConst.AnalysisTime();
            value.AnalysisType = string.Empty;
            InitializeAnlysisTypeTime(ref value.anlysisTypeTime);
            InitializeLevelWave(ref value.levelWave);
        }
        
        /// <summary>
        /// ProjectInfoのAnalysis情報を設定する(Wave解析時)
        /// </summary>
        /// <param name="value"></param>
        public void ProjectSetPanelAnalysisAnalysisTime(string GraphKey, CommonConst.AnalysisTime value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // Both nested blocks are stored, whatever AnalysisType holds.
            tmp_InfoWaveGraph.panelAnalysis.analysisTime.AnalysisType = value.AnalysisType;
            tmp_InfoWaveGraph.panelAnalysis.analysisTime.anlysisTypeTime.FrequencyDignity = value.anlysisTypeTime.FrequencyDignity;
            tmp_InfoWaveGraph.panelAnalysis.analysisTime.levelWave.FrequencyDignity = value.levelWave.FrequencyDignity;
            tmp_InfoWaveGraph.panelAnalysis.analysisTime.levelWave.TimeDignity = value.levelWave.TimeDignity;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeOctaveBandAnalysisPA(ref CommonConst.OctaveBandAnalysisPA value)
        {
            value = new CommonConst.OctaveBandAnalysisPA();
            value.BandRange = string.Empty;
            value.FrequencyDignity = string.Empty;
            value.TimeDignity = string.Empty;
            value.MaxType = string.Empty;
            value.POA = string.Empty;
            value.POA_Upper = string.Empty;
            value.POA_Lower = string.Empty;
            value.POA_UpperSP = 0;
            // POA_UpperSP and POA_LowerSP are numbers, while the other POA fields are text.
            value.POA_LowerSP = 0;
        }

        public void InitializeFFTAnalysisPA(ref CommonConst.FFTAnalysisPA value)
        {
            value = new CommonConst.FFTAnalysisPA();
            value.FrequencyDignity = string.Empty;
            value.WindowFunction = string.Empty;
            value.ConstAnalysis = string.Empty;
            value.OverRap = string.Empty;
            value.AverageCount = string.Empty;
            value.POA = string.Empty;
            value.POA_Upper = string.Empty;
            value.POA_Lower = string.Empty;            
            value.PowerPSD = string.Empty;
            value.PeqkRMS = string.Empty;
            value.PowerMag = string.Empty;
            // MaxType is numeric here but text in OctaveBandAnalysisPA, so the two are initialized
            // differently.
            value.MaxType = 0;
        }

        public void InitializeAnalysisFrequency(ref CommonConst.AnalysisFrequency value)
        {
            value = new CommonConst.AnalysisFrequency();
            value.AnalysisType = string.Empty;
            InitializeOctaveBandAnalysisPA(ref value.octaveBandAnalysisPA);
            InitializeFFTAnalysisPA(ref value.fftAnalysisPA);
        }

        /// <summary>
        /// ProjectInfoのAnalysis情報を設定する(Wave解析時)
        /// </summary>
        /// <param name="value"></param>
        public void ProjectSetPanelAnalysisAnalysisFrequency(string GraphKey, CommonConst.AnalysisFrequency value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // Copies every octave and FFT field, so both sets of settings are kept whichever
            // analysis type is active.
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.AnalysisType = value.AnalysisType;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.BandRange = value.octaveBandAnalysisPA.BandRange;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.FrequencyDignity = value.octaveBandAnalysisPA.FrequencyDignity;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.TimeDignity = value.octaveBandAnalysisPA.TimeDignity;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.MaxType = value.octaveBandAnalysisPA.MaxType;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.POA = value.octaveBandAnalysisPA.POA;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.POA_Upper = value.octaveBandAnalysisPA.POA_Upper;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.POA_Lower = value.octaveBandAnalysisPA.POA_Lower;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.POA_UpperSP = value.octaveBandAnalysisPA.POA_UpperSP;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.octaveBandAnalysisPA.POA_LowerSP = value.octaveBandAnalysisPA.POA_LowerSP;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.FrequencyDignity = value.fftAnalysisPA.FrequencyDignity;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.WindowFunction = value.fftAnalysisPA.WindowFunction;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.ConstAnalysis = value.fftAnalysisPA.ConstAnalysis;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.OverRap = value.fftAnalysisPA.OverRap;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.AverageCount = value.fftAnalysisPA.AverageCount;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.POA = value.fftAnalysisPA.POA;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.POA_Upper = value.fftAnalysisPA.POA_Upper;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.POA_Lower = value.fftAnalysisPA.POA_Lower;   
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.PowerPSD = value.fftAnalysisPA.PowerPSD;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.PeqkRMS = value.fftAnalysisPA.PeqkRMS;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.PowerMag = value.fftAnalysisPA.PowerMag;
            tmp_InfoWaveGraph.panelAnalysis.analysisFrequency.fftAnalysisPA.MaxType = value.fftAnalysisPA.MaxType;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeFilter(ref CommonConst.Filter value)
        {
            value = new CommonConst.Filter();
            value.HPF = string.Empty;
            value.LPF = string.Empty;
            value.CalculusFilter = 0;
            value.HPF_Next = 0;
            value.LPF_Next = 0;
        }

        public void InitializePanelAnalysis(ref CommonConst.PanelAnalysis value)
        {
            value = new CommonConst.PanelAnalysis();
            value.IsTime = false;
            value.IsFrequency = false;
            InitializeAnalysisTime(ref value.analysisTime);
            InitializeAnalysisFrequency(ref value.analysisFrequency);
            InitializeFilter(ref value.filter);
            value.IsChecked = false;
            value.IsExistsGraph = 0;
        }

        public CommonConst.PanelAnalysis GetPanelAnalysis(string GraphKey)
        {
            CommonConst.PanelAnalysis OutValue = new CommonConst.PanelAnalysis();
            InitializePanelAnalysis(ref OutValue);
            OutValue = GetInfoWaveGraph(GraphKey).panelAnalysis;
            return OutValue;
        }
        /// <summary>
        /// The time and frequency parts are stored before the entry is read again, so the later
        /// merge keeps them.
        /// </summary>
        public void ProjectSetPanelAnalysis(string GraphKey, CommonConst.PanelAnalysis value)
        {
            ProjectSetPanelAnalysisAnalysisTime(GraphKey, value.analysisTime);
            ProjectSetPanelAnalysisAnalysisFrequency(GraphKey, value.analysisFrequency);
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            tmp_InfoWaveGraph.panelAnalysis.IsTime = value.IsTime;
            tmp_InfoWaveGraph.panelAnalysis.IsFrequency = value.IsFrequency;
            // The filter fields have no sub-setter, so they are set here together with the panel
            // flags.
            tmp_InfoWaveGraph.panelAnalysis.filter.HPF = value.filter.HPF;
            tmp_InfoWaveGraph.panelAnalysis.filter.LPF = value.filter.LPF;
            tmp_InfoWaveGraph.panelAnalysis.filter.CalculusFilter = value.filter.CalculusFilter;
            tmp_InfoWaveGraph.panelAnalysis.filter.HPF_Next = value.filter.HPF_Next;
            tmp_InfoWaveGraph.panelAnalysis.filter.LPF_Next = value.filter.LPF_Next;
            tmp_InfoWaveGraph.panelAnalysis.IsChecked = value.IsChecked;
            tmp_InfoWaveGraph.panelAnalysis.IsExistsGraph = value.IsExistsGraph;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeAxisInfoY(ref CommonConst.AxisInfoY value)
        {
            value = new CommonConst.AxisInfoY();
            value.AxisLabel = string.Empty;
            value.Scale = string.Empty;
            value.Upper = string.Empty;
            value.Lower = string.Empty;
            value.DisplaydB = 0;
        }

        public void InitializeGraphTimePG(ref CommonConst.GraphTimePG value)
        {
            value = new CommonConst.GraphTimePG();
            value.AxisLabelX = string.Empty;
            InitializeAxisInfoY(ref value.axisInfoY);
        }
        
        /// <summary>
        /// ProjectInfoのpanelGraph（測定点画面表示）のgraphTime情報を設定する（値インプット時）
        /// </summary>
        /// <param name="value"></param>
        public void ProjectSetPanelGraphGraphTime(string GraphKey, CommonConst.GraphTimePG value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // The X axis label and all five Y axis fields are replaced.
            tmp_InfoWaveGraph.panelGraph.graphTime.AxisLabelX = value.AxisLabelX;
            tmp_InfoWaveGraph.panelGraph.graphTime.axisInfoY.AxisLabel = value.axisInfoY.AxisLabel;
            tmp_InfoWaveGraph.panelGraph.graphTime.axisInfoY.Scale = value.axisInfoY.Scale;
            tmp_InfoWaveGraph.panelGraph.graphTime.axisInfoY.Upper = value.axisInfoY.Upper;
            tmp_InfoWaveGraph.panelGraph.graphTime.axisInfoY.Lower = value.axisInfoY.Lower;
            tmp_InfoWaveGraph.panelGraph.graphTime.axisInfoY.DisplaydB = value.axisInfoY.DisplaydB;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeOctaveBandAnalysisPG(ref CommonConst.OctaveBandAnalysisPG value)
        {
            value = new CommonConst.OctaveBandAnalysisPG();
            value.FrequencyRange = string.Empty;
        }

        public void InitializeFFTAnalysisPG(ref CommonConst.FFTAnalysisPG value)
        {
            value = new CommonConst.FFTAnalysisPG();
            value.FrequencyRange = string.Empty;
            value.Upper = string.Empty;
            value.Lower = string.Empty;
            value.IsLogarithm = string.Empty;
        }

        public void InitializeGraphFrequencyPG(ref CommonConst.GraphFrequencyPG value)
        {
            value = new CommonConst.GraphFrequencyPG();
            InitializeOctaveBandAnalysisPG(ref value.octaveBandAnalysisPGX);
            InitializeFFTAnalysisPG(ref value.fftAnalysisPGX);
            InitializeAxisInfoY(ref value.axisInfoY);
        }

        /// <summary>
        /// ProjectInfoのpanelGraph（測定点画面表示）のgraphFrequency情報を設定する（値インプット時）
        /// </summary>
        /// <param name="value"></param>
        public void ProjectSetPanelGraphGraphFrequency(string GraphKey, CommonConst.GraphFrequencyPG value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // The octave X axis stores only FrequencyRange. The FFT X axis also stores its bounds
            // and its log flag, all as text.
            tmp_InfoWaveGraph.panelGraph.graphFrequency.octaveBandAnalysisPGX.FrequencyRange = value.octaveBandAnalysisPGX.FrequencyRange;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.fftAnalysisPGX.FrequencyRange = value.fftAnalysisPGX.FrequencyRange;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.fftAnalysisPGX.Upper = value.fftAnalysisPGX.Upper;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.fftAnalysisPGX.Lower = value.fftAnalysisPGX.Lower;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.fftAnalysisPGX.IsLogarithm = value.fftAnalysisPGX.IsLogarithm;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.axisInfoY.AxisLabel = value.axisInfoY.AxisLabel;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.axisInfoY.Scale = value.axisInfoY.Scale;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.axisInfoY.Upper = value.axisInfoY.Upper;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.axisInfoY.Lower = value.axisInfoY.Lower;
            tmp_InfoWaveGraph.panelGraph.graphFrequency.axisInfoY.DisplaydB = value.axisInfoY.DisplaydB;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializePanelGraph(ref CommonConst.PanelGraph value)
        {
            value = new CommonConst.PanelGraph();
            value.IsTime = false;
            value.IsFrequency = false;
            InitializeGraphTimePG(ref value.graphTime);
            InitializeGraphFrequencyPG(ref value.graphFrequency);
            value.IsChecked = false;
            value.IsExistsGraph = 0;
        }

        public CommonConst.PanelGraph GetPanelGraph(string GraphKey)
        {
            CommonConst.PanelGraph OutValue = new CommonConst.PanelGraph();
            InitializePanelGraph(ref OutValue);
            OutValue = GetInfoWaveGraph(GraphKey).panelGraph;
            return OutValue;
        }
        /// <summary>
        /// The graph time and frequency parts are merged first, then the flags on a re-read copy.
        /// </summary>
        public void ProjectSetPanelGraph(string GraphKey, CommonConst.PanelGraph value)
        {
            ProjectSetPanelGraphGraphTime(GraphKey, value.graphTime);
            ProjectSetPanelGraphGraphFrequency(GraphKey, value.graphFrequency);
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            tmp_InfoWaveGraph.panelGraph.IsTime = value.IsTime;
            tmp_InfoWaveGraph.panelGraph.IsFrequency = value.IsFrequency;
            tmp_InfoWaveGraph.panelGraph.IsChecked = value.IsChecked;
            tmp_InfoWaveGraph.panelGraph.IsExistsGraph = value.IsExistsGraph;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeGraphTimeGP(ref CommonConst.GraphTimeGP value)
        {
            value = new CommonConst.GraphTimeGP();
            InitializeRangeInfo(ref value.RangeBand);
            InitializeRangeInfo(ref value.Cursor);
            InitializeRangeInfo(ref value.MonitorSelect);
            InitializeRangeInfo(ref value.CalculateRange);
            // The four ranges start at 0 to 0 through InitializeRangeInfo, and IsZoom starts at 0.
            value.IsZoom = 0;
        }
        
        /// <summary>
        /// ProjectInfoのgraphPainのgraphTime情報を設定する（値インプット時）
        /// </summary>
        /// <param name="value"></param>
        public void ProjectSetGraphPainGraphTime(string GraphKey, CommonConst.GraphTimeGP value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // Ranges are copied field by field, start and end separately. Nothing here makes start
            // precede end.
            tmp_InfoWaveGraph.graphPain.graphTime.RangeBand.RangeStart = value.RangeBand.RangeStart;
            tmp_InfoWaveGraph.graphPain.graphTime.RangeBand.RangeEnd = value.RangeBand.RangeEnd;
            tmp_InfoWaveGraph.graphPain.graphTime.Cursor.RangeStart = value.Cursor.RangeStart;
            tmp_InfoWaveGraph.graphPain.graphTime.Cursor.RangeEnd = value.Cursor.RangeEnd;
            tmp_InfoWaveGraph.graphPain.graphTime.CalculateRange.RangeStart = value.CalculateRange.RangeStart;
            tmp_InfoWaveGraph.graphPain.graphTime.CalculateRange.RangeEnd = value.CalculateRange.RangeEnd;
            tmp_InfoWaveGraph.graphPain.graphTime.IsZoom = value.IsZoom;
            tmp_InfoWaveGraph.graphPain.graphTime.MonitorSelect.RangeStart = value.MonitorSelect.RangeStart;
            tmp_InfoWaveGraph.graphPain.graphTime.MonitorSelect.RangeEnd = value.MonitorSelect.RangeEnd;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeGraphFrequencyGP(ref CommonConst.GraphFrequencyGP value)
        {
            value = new CommonConst.GraphFrequencyGP();
            InitializeRangeInfo(ref value.RangeBand);
            InitializeRangeInfo(ref value.Cursor);
            value.CursorPointOCT = 0.0;
            value.CursorPointFFT = 0.0;
            value.CalculateTypeOCT = 0;
            value.CalculateTypeFFT = 0;
        }

        /// <summary>
        /// ProjectInfoのgraphPainのgraphFrequency情報を設定する（値インプット時）
        /// </summary>
        /// <param name="value"></param>
        public void ProjectSetGraphPainGraphFrequency(string GraphKey, CommonConst.GraphFrequencyGP value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            // Both cursor points and both calculate types are stored, for octave and FFT together.
            tmp_InfoWaveGraph.graphPain.graphFrequency.RangeBand.RangeStart = value.RangeBand.RangeStart;
            tmp_InfoWaveGraph.graphPain.graphFrequency.RangeBand.RangeEnd = value.RangeBand.RangeEnd;
            tmp_InfoWaveGraph.graphPain.graphFrequency.Cursor.RangeStart = value.Cursor.RangeStart;
            tmp_InfoWaveGraph.graphPain.graphFrequency.Cursor.RangeEnd = value.Cursor.RangeEnd;
            tmp_InfoWaveGraph.graphPain.graphFrequency.CursorPointOCT = value.CursorPointOCT;
            tmp_InfoWaveGraph.graphPain.graphFrequency.CursorPointFFT = value.CursorPointFFT;
            tmp_InfoWaveGraph.graphPain.graphFrequency.CalculateTypeOCT = value.CalculateTypeOCT;
            tmp_InfoWaveGraph.graphPain.graphFrequency.CalculateTypeFFT = value.CalculateTypeFFT;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeGraphPain(ref CommonConst.GraphPain value)
        {
            value = new CommonConst.GraphPain();
            value.StatusDisplay = false;
            value.StatusSynchro = false;
            value.SortIndex = 0;
            value.IsHPF = false;
            value.IsLPF = false;
            value.IsDispTime = false;
            value.IsDispFrequency = false;
            InitializeGraphTimeGP(ref value.graphTime);
            InitializeGraphFrequencyGP(ref value.graphFrequency);
            // graphPain has its own MonitorSelect besides the one inside graphTime, and both are
            // initialized to 0 to 0.
            InitializeRangeInfo(ref value.MonitorSelect);
            InitializeRangeInfo(ref value.MonitorDisplay);
            value.CalcFrequencyType = 0;
            value.CalcCalculusType = 0;
        }

        public CommonConst.GraphPain GetGraphPain(string GraphKey)
        {
            CommonConst.GraphPain OutValue = new CommonConst.GraphPain();
            InitializeGraphPain(ref OutValue);
            OutValue = GetInfoWaveGraph(GraphKey).graphPain;
            return OutValue;
        }
        /// <summary>
        /// The sub-blocks are merged before re-reading, so the final write keeps the time and
        /// frequency ranges.
        /// </summary>
        public void ProjectSetGraphPain(string GraphKey, CommonConst.GraphPain value)
        {
            ProjectSetGraphPainGraphTime(GraphKey, value.graphTime);
            ProjectSetGraphPainGraphFrequency(GraphKey, value.graphFrequency);
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = new CommonConst.InfoWaveGraph();
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            tmp_InfoWaveGraph.graphPain.StatusDisplay = value.StatusDisplay;
            tmp_InfoWaveGraph.graphPain.StatusSynchro = value.StatusSynchro;
            tmp_InfoWaveGraph.graphPain.SortIndex = value.SortIndex;
            tmp_InfoWaveGraph.graphPain.IsHPF = value.IsHPF;
            tmp_InfoWaveGraph.graphPain.IsLPF = value.IsLPF;
            tmp_InfoWaveGraph.graphPain.IsDispTime = value.IsDispTime;
            tmp_InfoWaveGraph.graphPain.IsDispFrequency = value.IsDispFrequency;
            // This is the graphPain-level MonitorSelect. graphTime.MonitorSelect was already
            // stored by ProjectSetGraphPainGraphTime.
            tmp_InfoWaveGraph.graphPain.MonitorSelect.RangeStart = value.MonitorSelect.RangeStart;
            tmp_InfoWaveGraph.graphPain.MonitorSelect.RangeEnd = value.MonitorSelect.RangeEnd;
            tmp_InfoWaveGraph.graphPain.MonitorDisplay.RangeStart = value.MonitorDisplay.RangeStart;
            tmp_InfoWaveGraph.graphPain.MonitorDisplay.RangeEnd = value.MonitorDisplay.RangeEnd;
            tmp_InfoWaveGraph.graphPain.CalcFrequencyType = value.CalcFrequencyType;
            tmp_InfoWaveGraph.graphPain.CalcCalculusType = value.CalcCalculusType;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeListInfoStandard(ref CommonConst.ListInfoStandard value)
        {
            value = new CommonConst.ListInfoStandard();
            value.ColumnsName = string.Empty;
            value.ColumnsData = string.Empty;
        }

        public void InitializeListInfoBandLevel(ref CommonConst.ListInfoStandard value)
        {
            value = new CommonConst.ListInfoStandard();
            value.ColumnsName = string.Empty;
            value.ColumnsData = string.Empty;
            // Differs from InitializeListInfoStandard only in also clearing Checked.
            value.Checked = false;
        }
        
        public void InitializeListCursor(ref CommonConst.ListCursor value)
        {
            value = new CommonConst.ListCursor();
            value.ScrollBarIndex = new System.Drawing.Point(0, 0);
            // There are six lists, one for each ANALYSIS_TYPE handled by the cursor list switches.
            value.AnlysisTypeTime = new List<CommonConst.ListInfoStandard>();
            value.LevelWave = new List<CommonConst.ListInfoStandard>();
            value.BandLevel = new List<CommonConst.ListInfoStandard>();
            value.Spectrogram = new List<CommonConst.ListInfoStandard>();
            value.OctaveBandAnalysis = new List<CommonConst.ListInfoStandard>();
            value.FFTAnalysis = new List<CommonConst.ListInfoStandard>();
        }

        /// <summary>
        /// The list entries are merged by ColumnsName, not replaced, so stored columns missing from
        /// value remain.
        /// </summary>
        public void SetListCursor(string GraphKey, CommonConst.ListCursor value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            tmp_InfoWaveGraph.settingList.listCursor.ScrollBarIndex.X = value.ScrollBarIndex.X;
            tmp_InfoWaveGraph.settingList.listCursor.ScrollBarIndex.Y = value.ScrollBarIndex.Y;
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCursor.AnlysisTypeTime, value.AnlysisTypeTime);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCursor.LevelWave, value.LevelWave);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCursor.BandLevel, value.BandLevel);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCursor.Spectrogram, value.Spectrogram);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCursor.OctaveBandAnalysis, value.OctaveBandAnalysis);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCursor.FFTAnalysis, value.FFTAnalysis);
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        /// <summary>
        /// Returns listCursor as held by the entry. MargeListCursor merges into its lists and
        /// passes it back to SetListCursor.
        /// </summary>
        public CommonConst.ListCursor GetListCursor(string GraphKey)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            return tmp_InfoWaveGraph.settingList.listCursor;
        }

        /// <summary>
        /// An unknown key gives an empty list here, because GetInfoWaveGraph falls back to an
        /// initialized entry instead of an index.
        /// </summary>
        public List<CommonConst.ListInfoStandard> GetListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType)
        {
            List<CommonConst.ListInfoStandard> value = new List<CommonConst.ListInfoStandard>();
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCursor.AnlysisTypeTime);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCursor.LevelWave);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCursor.BandLevel);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCursor.Spectrogram);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCursor.OctaveBandAnalysis);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCursor.FFTAnalysis);
                    break;
            }
            return value;
        }

        /// <summary>
        /// カーソルの解析結果一覧を追加する
        /// </summary>
        /// <param name="value"></param>
        public void AddListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, List<CommonConst.ListInfoStandard> list)
        {
            // キー情報を検索してリストの数を調査
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            List<CommonConst.ListInfoStandard> Backup = new List<CommonConst.ListInfoStandard>();
            
            
            // もしリストのValueが存在しないとき、余剰を作る
            Backup = GetSettingListCursor(GraphKey, ListType);
            // Backup holds the stored entries followed by list. Merging it back replaces the
            // stored entries by themselves, then adds or replaces from list, so the later entry
            // wins on an equal ColumnsName.
            Backup.AddRange(list);

            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.AnlysisTypeTime, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.LevelWave, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.BandLevel, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.Spectrogram, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.OctaveBandAnalysis, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.FFTAnalysis, Backup);
                    break;
            }
        }

        /// <summary>
        /// カーソルの解析結果一覧を上書きする
        /// </summary>
        /// <param name="value"></param>
        public void MargeListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, CommonConst.ListInfoStandard value)
        {
            //// キー情報を検索してリストの数を調査
            GetIndexFromInfoWaveGraph(GraphKey);
            bool Exists = false;

            // 追加するデータを生成
            List<CommonConst.ListInfoStandard> Backup = new List<CommonConst.ListInfoStandard>();
            // The single value is wrapped in a list so the list-based merge helpers can take it.
            Backup.Add(value);

            // Keyが存在するか確認
            List<CommonConst.ListInfoStandard> StoreList = GetSettingListCursor(GraphKey, ListType);
            // Existence is tested by ColumnsName on a copy of the stored list. The branch below
            // then picks replace or append.
            foreach (CommonConst.ListInfoStandard Checker in StoreList)
            {
                if (Checker.ColumnsName == value.ColumnsName)
                {
                    Exists = true;
                    break;
                }
            }

            if (Exists)
            {
                // The lists inside listCursor are shared with the stored entry, so the merge below
                // already changes the project before SetListCursor merges again.
                CommonConst.ListCursor listCursor = GetListCursor(GraphKey);

                switch (ListType)
                {
                    case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                        MargeListInfoStandard(listCursor.AnlysisTypeTime, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                        MargeListInfoStandard(listCursor.LevelWave, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                        MargeListInfoStandard(listCursor.BandLevel, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                        MargeListInfoStandard(listCursor.Spectrogram, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                        MargeListInfoStandard(listCursor.OctaveBandAnalysis, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                        MargeListInfoStandard(listCursor.FFTAnalysis, Backup);
                        break;
                }

                // SetListCursor merges every list of listCursor by ColumnsName and writes the
                // entry back through MargeGraphInfo, together with the scroll index read with it.
                SetListCursor(GraphKey, listCursor);
            }
            else
            {
                // A new column goes through AddListCursor, which appends it to the stored list for
                // ListType.
                AddListCursor(GraphKey, ListType, Backup);
            }
        }
        /// <summary>
        /// Values are merged in list order, so a later value with the same ColumnsName overwrites
        /// an earlier one.
        /// </summary>
        public void MargeListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, List<CommonConst.ListInfoStandard> list)
        {
            foreach (var value in list)
            {
                MargeListCursor(GraphKey, ListType, value);
            }
        }
        /// <summary>
        /// Removes each stored entry by value equality, one by one. The list being iterated is a
        /// copy, so removing from the project list during the loop is allowed.
        /// </summary>
        public void DeleteListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType)
        {
            List<CommonConst.ListInfoStandard> Backup = new List<CommonConst.ListInfoStandard>();
            Backup = GetSettingListCursor(GraphKey, ListType);

            DeleteListCursor(GraphKey, ListType, Backup);
        }
        public void DeleteListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, List<CommonConst.ListInfoStandard> list)
        {
            foreach (var backup in list)
            {
                DeleteListCursor(GraphKey, ListType, backup);
            }
        }

        /// <summary>
        /// カーソルの解析結果一覧を削除する
        /// </summary>
        /// <param name="value"></param>
        public void DeleteListCursor(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, CommonConst.ListInfoStandard value)
        {
            // List.Remove drops only the first entry equal to value. If none is equal, nothing
            // changes.
            int key = GetIndexFromInfoWaveGraph(GraphKey);

            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.AnlysisTypeTime.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.LevelWave.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.BandLevel.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.Spectrogram.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.OctaveBandAnalysis.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCursor.FFTAnalysis.Remove(value);
                    break;
            }
        }

        public void InitializeListCalucrate(ref CommonConst.ListCalucrate value)
        {
            value = new CommonConst.ListCalucrate();
            value.ScrollBarIndex = new System.Drawing.Point(0, 0);
            value.AnlysisTypeTime = new List<CommonConst.ListInfoStandard>();
            value.LevelWave = new List<CommonConst.ListInfoStandard>();
            value.BandLevel = new List<CommonConst.ListInfoStandard>();
            value.Spectrogram = new List<CommonConst.ListInfoStandard>();
            value.OctaveBandAnalysis = new List<CommonConst.ListInfoStandard>();
            value.FFTAnalysis = new List<CommonConst.ListInfoStandard>();
        }

        /// <summary>
        /// Same merge as SetListCursor, applied to listCalucrate: the scroll index is replaced and
        /// the six lists are merged by ColumnsName.
        /// </summary>
        public void SetListCalucrate(string GraphKey, CommonConst.ListCalucrate value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            tmp_InfoWaveGraph.settingList.listCalucrate.ScrollBarIndex.X = value.ScrollBarIndex.X;
            tmp_InfoWaveGraph.settingList.listCalucrate.ScrollBarIndex.Y = value.ScrollBarIndex.Y;
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCalucrate.AnlysisTypeTime, value.AnlysisTypeTime);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCalucrate.LevelWave, value.LevelWave);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCalucrate.BandLevel, value.BandLevel);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCalucrate.Spectrogram, value.Spectrogram);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCalucrate.OctaveBandAnalysis, value.OctaveBandAnalysis);
            MargeListInfoStandard(tmp_InfoWaveGraph.settingList.listCalucrate.FFTAnalysis, value.FFTAnalysis);
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public CommonConst.ListCalucrate GetListCalucrate(string GraphKey)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            return tmp_InfoWaveGraph.settingList.listCalucrate;
        }

        /// <summary>
        /// Returns a copy of one calculation list. An unknown key gives an empty list through
        /// GetInfoWaveGraph's fallback.
        /// </summary>
        public List<CommonConst.ListInfoStandard> GetListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType)
        {
            List<CommonConst.ListInfoStandard> value = new List<CommonConst.ListInfoStandard>();
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCalucrate.AnlysisTypeTime);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCalucrate.LevelWave);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCalucrate.BandLevel);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCalucrate.Spectrogram);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCalucrate.OctaveBandAnalysis);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    value.AddRange(tmp_InfoWaveGraph.settingList.listCalucrate.FFTAnalysis);
                    break;
            }
            return value;
        }

        public void AddListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, List<CommonConst.ListInfoStandard> list)
        {
            // キー情報を検索してリストの数を調査
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            List<CommonConst.ListInfoStandard> Backup = new List<CommonConst.ListInfoStandard>();
            
            // もしリストのValueが存在しないとき、余剰を作る

            Backup = GetSettingListCalucrate(GraphKey, ListType);
            // Same stored-then-new merge as AddListCursor. For example, stored A1 with list A2, B1
            // ends as A2, B1.
            Backup.AddRange(list);

            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.AnlysisTypeTime, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.LevelWave, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.BandLevel, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.Spectrogram, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.OctaveBandAnalysis, Backup);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    MargeListInfoStandard(CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.FFTAnalysis, Backup);
                    break;
            }
        }
        /// <summary>
        /// Same flow as MargeListCursor for the calculation result lists.
        /// </summary>
        public void MargeListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, CommonConst.ListInfoStandard value)
        {
            //// キー情報を検索してリストの数を調査
            GetIndexFromInfoWaveGraph(GraphKey);
            bool Exists = false;

            // 追加するデータを生成
            List<CommonConst.ListInfoStandard> Backup = new List<CommonConst.ListInfoStandard>();
            Backup.Add(value);

            // Keyが存在するか確認
            List<CommonConst.ListInfoStandard> StoreList = GetSettingListCalucrate(GraphKey, ListType);
            foreach (CommonConst.ListInfoStandard Checker in StoreList)
            {
                if (Checker.ColumnsName == value.ColumnsName)
                {
                    Exists = true;
                    break;
                }
            }

            if (Exists)
            {
                // listCalucrate is fetched only after the existence test and is merged before
                // SetListCalucrate writes it back.
                CommonConst.ListCalucrate listCalucrate = GetListCalucrate(GraphKey);

                switch (ListType)
                {
                    case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                        MargeListInfoStandard(listCalucrate.AnlysisTypeTime, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                        MargeListInfoStandard(listCalucrate.LevelWave, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                        MargeListInfoStandard(listCalucrate.BandLevel, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                        MargeListInfoStandard(listCalucrate.Spectrogram, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                        MargeListInfoStandard(listCalucrate.OctaveBandAnalysis, Backup);
                        break;
                    case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                        MargeListInfoStandard(listCalucrate.FFTAnalysis, Backup);
                        break;
                }

                SetListCalucrate(GraphKey, listCalucrate);
            }
            else
            {
                AddListCalucrate(GraphKey, ListType, Backup);
            }
        }
        /// <summary>
        /// Values are merged one at a time, in list order.
        /// </summary>
        public void MargeListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, List<CommonConst.ListInfoStandard> list)
        {
            foreach (var value in list)
            {
                MargeListCalucrate(GraphKey, ListType, value);
            }
        }
        /// <summary>
        /// Deletes every stored entry of the chosen list by iterating a copy from
        /// GetSettingListCalucrate while removing from the stored list.
        /// </summary>
        public void DeleteListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType)
        {
            List<CommonConst.ListInfoStandard> Backup = new List<CommonConst.ListInfoStandard>();
            Backup = GetSettingListCalucrate(GraphKey, ListType);

            DeleteListCalucrate(GraphKey, ListType, Backup);
        }
        public void DeleteListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, List<CommonConst.ListInfoStandard> list)
        {
            foreach (var Backup in list)
            {
                DeleteListCalucrate(GraphKey, ListType, Backup);
            }
        }
        public void DeleteListCalucrate(string GraphKey, CommonConst.ANALYSIS_TYPE ListType, CommonConst.ListInfoStandard value)
        {
            int key = GetIndexFromInfoWaveGraph(GraphKey);

            switch (ListType)
            {
                case CommonConst.ANALYSIS_TYPE.TIME_SIGN:
                    // Remove drops the first entry equal to value, the same rule as
                    // DeleteListCursor.
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.AnlysisTypeTime.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_LEVEL:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.LevelWave.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_BAND:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.BandLevel.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.TIME_SPECTRO:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.Spectrogram.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_OCT:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.OctaveBandAnalysis.Remove(value);
                    break;
                case CommonConst.ANALYSIS_TYPE.FRE_FFT:
                    CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listCalucrate.FFTAnalysis.Remove(value);
                    break;
            }
        }
        
        /// <summary>
        /// ColorRGB starts with 2 elements.
        /// </summary>
        public void InitializeCustomMarkerInfo(ref CommonConst.CustomMarkerInfo value)
        {
            value = new CommonConst.CustomMarkerInfo();
            value.MarkerName = string.Empty;
            InitializeRangeInfo(ref value.MarkerBand);
            value.Comment = string.Empty;
            value.ColorRGB = new int[2];
            value.MarkerCount = 0;
            value.ActiveMarker = 0;
            value.MarkerType = string.Empty;
        }

        public void InitializeListMarker(ref CommonConst.ListMarker value)
        {
            value = new CommonConst.ListMarker();
            value.ScrollBarIndex = new System.Drawing.Point(0, 0);
            value.SortType = 0;
            value.MarkerList = new List<CommonConst.CustomMarkerInfo>();
        }

        /// <summary>
        /// The marker list is cleared and refilled so that no marker from before the update
        /// remains.
        /// </summary>
        public void SetListMarker(string GraphKey, CommonConst.ListMarker value)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            
            tmp_InfoWaveGraph.settingList.listMarker.ScrollBarIndex.X = value.ScrollBarIndex.X;
            tmp_InfoWaveGraph.settingList.listMarker.ScrollBarIndex.Y = value.ScrollBarIndex.Y;
            tmp_InfoWaveGraph.settingList.listMarker.SortType = value.SortType;
            
            // カウントを更新する。（更新前のデータが残らないように一度クリアする）
            List<CommonConst.CustomMarkerInfo> newMarkerList = new List<CommonConst.CustomMarkerInfo>(value.MarkerList);
            // The copy is taken before Clear, so passing the stored list itself as
            // value.MarkerList still refills it instead of leaving it empty.
            tmp_InfoWaveGraph.settingList.listMarker.MarkerList.Clear();
            for (int marcount = 0; marcount < newMarkerList.Count; marcount++)
            {
                tmp_InfoWaveGraph.settingList.listMarker.MarkerList.Add(newMarkerList[marcount]);
            }

            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        /// <summary>
        /// Returns the entry's listMarker. MargeListMarker edits its MarkerList and hands it to
        /// SetListMarker.
        /// </summary>
        public CommonConst.ListMarker GetListMarker(string GraphKey)
        {
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            return tmp_InfoWaveGraph.settingList.listMarker;
        }

        /// <summary>
        /// Appends without checking names, so duplicate marker names can build up. Callers that
        /// need replacement use MargeListMarker.
        /// </summary>
        public void AddListMarker(string GraphKey, List<CommonConst.CustomMarkerInfo> value)
        {
            // ユーザーマーカー一覧に追加する
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listMarker.MarkerList.AddRange(value);
        }

        /// <summary>
        /// Markers are matched by MarkerName. A match replaces the first marker with that name;
        /// otherwise the marker is appended.
        /// </summary>
        public void MargeListMarker(string GraphKey, CommonConst.CustomMarkerInfo value)
        {
            // GraphKeyがデータに存在するかを判定
            bool Exists = false;
            List<CommonConst.CustomMarkerInfo> AddMargeList = new List<CommonConst.CustomMarkerInfo>();
            AddMargeList.Add(value);

            // GetListMarker goes through GetInfoWaveGraph, so an unknown key sees an empty marker
            // list, and the marker takes the AddListMarker path.
            foreach (CommonConst.CustomMarkerInfo existCheck in GetListMarker(GraphKey).MarkerList)
            {
                if (existCheck.MarkerName == value.MarkerName)
                {
                    Exists = true;
                    break;
                }
            }

            // GraphKeyが存在するか判定
            if (Exists)
            {
                CommonConst.ListMarker listMarker = GetListMarker(GraphKey);

                for (int i = 0; i < listMarker.MarkerList.Count; i++)
                {
                    if (listMarker.MarkerList[i].MarkerName == value.MarkerName)
                    {
                        listMarker.MarkerList[i] = value;
                        break;
                    }
                }

                // SetListMarker copies MarkerList before clearing it, which keeps this edit even
                // when both lists are the same object.
                SetListMarker(GraphKey, listMarker);
            }
            else
            {
                AddListMarker(GraphKey, AddMargeList);
            }
        }
        
        /// <summary>
        /// マーカー一覧を更新
        /// </summary>
        /// <param name="list"></param>
        public void MargeListMarker(string GraphKey, List<CommonConst.CustomMarkerInfo> list)
        {
            foreach (var value in list)
            {
                MargeListMarker(GraphKey, value);
            }
        }

        /// <summary>
        /// Removes only the first marker with a matching name. An unknown name changes nothing.
        /// </summary>
        public void DeleteListMarker(string GraphKey, CommonConst.CustomMarkerInfo value)
        {
            // GraphKeyに該当する情報を登録されているユーザーマーカー情報を削除する
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            int MarkerNum = -1;
            for (int i = 0; i < CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listMarker.MarkerList.Count; i++)
            {
                if (CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listMarker.MarkerList[i].MarkerName == value.MarkerName)
                {
                    MarkerNum = i;
                    break;
                }
            }
            if (MarkerNum > -1)
            {
                CommonData.m_ProjInfo.wavegraphInfo[key].settingList.listMarker.MarkerList.RemoveAt(MarkerNum);
            }
        }

        /// <summary>
        /// マーカー一覧から削除
        /// </summary>
        /// <param name="list"></param>
        public void DeleteListMarker(string GraphKey, List<CommonConst.CustomMarkerInfo> list)
        {
            foreach (var value in list)
            {
                DeleteListMarker(GraphKey, value);
            }
        }

        /// <summary>
        /// Iterates a copy of the stored list while removing from the stored list.
        /// </summary>
        public void DeleteListMarker(string GraphKey)
        {
            DeleteListMarker(GraphKey, GetListMarker(GraphKey).MarkerList.ToList());
        }

        public void InitializeSettingList(ref CommonConst.SettingList value)
        {
            value = new CommonConst.SettingList();
            value.IsActiveCursor = false;
            value.IsActiveCalucrate = false;
            value.IsActiveMarker = false;
            value.DispBandLevelGraph = 0;
            // Each of the three lists is built by its own Initialize method, so all collections
            // start empty and not null.
            InitializeListCursor(ref value.listCursor);
            InitializeListCalucrate(ref value.listCalucrate);
            InitializeListMarker(ref value.listMarker);
        }

        public CommonConst.SettingList GetSettingList(string GraphKey)
        {
            CommonConst.SettingList OutValue = new CommonConst.SettingList();
            InitializeSettingList(ref OutValue);
            OutValue = GetInfoWaveGraph(GraphKey).settingList;
            return OutValue;
        }
        public void ProjectSetSettingList(string GraphKey, CommonConst.SettingList value)
        {
            // The three list blocks are stored first, each with its own read and merge. The flags
            // are then set on a new read of the entry.
            SetListCursor(GraphKey, value.listCursor);
            SetListCalucrate(GraphKey, value.listCalucrate);
            // SetListMarker replaces the markers wholesale, while the cursor and calculation lists
            // above are merged by ColumnsName.
            SetListMarker(GraphKey, value.listMarker);
            CommonConst.InfoWaveGraph tmp_InfoWaveGraph;
            tmp_InfoWaveGraph = GetInfoWaveGraph(GraphKey);
            tmp_InfoWaveGraph.settingList.IsActiveCursor = value.IsActiveCursor;
            tmp_InfoWaveGraph.settingList.IsActiveCalucrate = value.IsActiveCalucrate;
            tmp_InfoWaveGraph.settingList.IsActiveMarker = value.IsActiveMarker;
            tmp_InfoWaveGraph.settingList.DispBandLevelGraph = value.DispBandLevelGraph;
            MargeGraphInfo(tmp_InfoWaveGraph);
        }

        public void InitializeInfoWaveGraph(ref CommonConst.InfoWaveGraph value)
        {
            value = new CommonConst.InfoWaveGraph();
            value.GraphKey = string.Empty;
            value.GraphListMaximum = false;
            value.GraphType = 0;
            value.ScrollBarIndex = new System.Drawing.Point(0, 0);
            value.IsActive = false;
            value.GraphName = string.Empty;
            InitializePainSetting(ref value.painSetting);
            InitializePanelCalibrate(ref value.panelCalibrate);
            InitializePanelAnalysis(ref value.panelAnalysis);
            InitializePanelGraph(ref value.panelGraph);
            InitializeGraphPain(ref value.graphPain);
            InitializeSettingList(ref value.settingList);
            // panelCalibrateRef is initialized the same way as panelCalibrate.
            InitializePanelCalibrate(ref value.panelCalibrateRef);
        }

        public void DeleteInfoWaveGraph(string GraphKey)
        {
            int key = GetIndexFromInfoWaveGraph(GraphKey);
            // Removes only the wave graph entry. graphControl entries with that key stay in
            // windowInfo.
            CommonData.m_ProjInfo.wavegraphInfo.RemoveAt(key);
        }

        public void AddInfoWaveGraph(CommonConst.InfoWaveGraph value)
        {
            CommonData.m_ProjInfo.wavegraphInfo.Add(value);
        }

        /// <summary>
        /// グラフのキーをもつデータをリストの末尾にコピーします
        /// </summary>
        /// <param name="orgGraphKey"></param>
        /// <param name="NewGraphKey"></param>
        public void CopyInfoWaveGraph(string orgGraphKey, string NewGraphKey)
        {
            int key = GetIndexFromInfoWaveGraph(orgGraphKey);
            CommonConst.InfoWaveGraph tmp_WaveGraph = new CommonConst.InfoWaveGraph();

            // Every field except GraphKey comes from the original entry.
            tmp_WaveGraph = CommonData.m_ProjInfo.wavegraphInfo[key];
            tmp_WaveGraph.GraphKey = NewGraphKey;
            // Appended at the end. Nothing checks whether NewGraphKey is already in use.
            CommonData.m_ProjInfo.wavegraphInfo.Add(tmp_WaveGraph);
        }
        
        /// <summary>
        /// Resets the shared project through the ref overload, which also adds the default graph
        /// entry.
        /// </summary>
        public void InitializeVenusProjectInfo()
        {
            InitializeVenusProjectInfo(ref CommonData.m_ProjInfo);
        }

        /// <summary>
        /// A new project starts with one default graph entry whose GraphKey is empty.
        /// </summary>
        public void InitializeVenusProjectInfo(ref CommonConst.VenusProjectInfo value)
        {
            value = new CommonConst.VenusProjectInfo();
            InitializeInfoWindow(ref value.windowInfo);
            InitializeInfoTextOutputDialog(ref value.outputInfo);
            value.wavegraphInfo = new List<CommonConst.InfoWaveGraph>();
            CommonConst.InfoWaveGraph wg = new CommonConst.InfoWaveGraph();
            InitializeInfoWaveGraph(ref wg);
            value.wavegraphInfo.Add(wg);
        }

        #endregion "m_ProjInfo"

        #region "immitation class"
        /// <summary>
        /// Noが等しいチャンネルコンテキストを返す。
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        public ChannelContext GetNoToChannelContext(int no)
        {
            foreach(var ch in Core.Instance.Project.ChContexts)
            {
                // Every parameter must be a Template, or the cast throws. The first channel with
                // the number wins.
                if(((Template)ch.Parameter).No == no)
                {
                    return ch;
                }
            }
            // null when no channel has that number.
            return null;
        }
        #endregion "immitation class"

        #region "色関係のマップへの変換"

        /// <summary>
        /// Unknown weightings return an empty key.
        /// </summary>
        public string GetKeyFrequencyWeightProcessIcon(FrequencyWeighting fw)
        {
            string retKey = string.Empty;
            
            switch (fw) {
                case FrequencyWeighting.A:
                    retKey = "FrequencyWeightProcessA";
                    break;
                case FrequencyWeighting.C:
                    retKey = "FrequencyWeightProcessC";
                    break;
                case FrequencyWeighting.CtoA:
                    retKey = "FrequencyWeightProcessCtoA";
                    break;
                case FrequencyWeighting.G:
                    retKey = "FrequencyWeightProcessG";
                    break;
                case FrequencyWeighting.LvV:
                    // LvV maps to a key ending in Lvz and LvH to one ending in Lvxy, so these keys
                    // do not follow the enum names.
                    retKey = "FrequencyWeightProcessLvz";
                    break;
                case FrequencyWeighting.LvH:
                    retKey = "FrequencyWeightProcessLvxy";
                    break;
            }

            return retKey;
        }

        /// <summary>
        /// Null and unknown values return an empty key.
        /// </summary>
        public string GetKeyIntegralDifferentialIcon(IntegralDifferential? id)
        {
            string retKey = string.Empty;

            if(id == null)
            {
                return retKey;
            }

            switch (id)
            {
                case IntegralDifferential.Differential1:
                    retKey = "Differential1";
                    break;
                case IntegralDifferential.Differential2:
                    retKey = "Differential2";
                    break;
                case IntegralDifferential.Integral1:
                    retKey = "Integral1";
                    break;
                case IntegralDifferential.Integral2:
                    retKey = "Integral2";
                    break;
            }

            return retKey;
        }
        #endregion "色関係のマップへの変換"

        #region "checkRange"

        /// <summary>
        /// 秒数取得 
        /// </summary>
        /// <param name="ctxt"></param>
        /// <param name="prm"></param>
        /// <param name="startSeconds"></param>
        /// <param name="endSeconds"></param>
        /// <returns></returns>
        public bool Is100MilliSecondsIncludeRange(DateTime baseTime, ICalcParameter prm, long s, long e)
        {
            var start = s;
            var end = e;

            // Tick Start End反転
            if (end < start)
            {
                // The swap makes reversed ranges behave like forward ones, so (500, 200) is
                // checked as (200, 500).
                var tmp = start;
                start = end;
                end = tmp;
            }

            // The time context follows prm.TimeAnalyzeType. A type with no case in
            // GetTimeDatacontext yields null.
            var timeCtxt = GetTimeDatacontext(prm, prm.TimeAnalyzeType);
            var freqCtxt = GetFreqDataContext(prm, prm.FreqAnalyzeType);

            var timeOver = timeCtxt.ExistsPoint(start, end);
            var freqOver = (freqCtxt == null) ? true : freqCtxt.ExistsPoint(start, end);

            // Both sides must have a point in the range for the result to be true. Unlike
            // IsPointInRange, synchronized channels are not checked here.
            if (!timeOver || !freqOver)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 秒数取得 
        /// </summary>
        /// <param name="ctxt"></param>
        /// <param name="prm"></param>
        /// <param name="startSeconds"></param>
        /// <param name="endSeconds"></param>
        /// <returns></returns>
        public bool Is100MilliSecondsIncludeRange(ChannelContext ctxt, ICalcParameter prm, long s, long e)
        {
            bool retVal = true;
            long start = s;
            long end = e;

            // Tick Start End反転
            if (end < start)
            {
                long tmp = start;
                start = end;
                end = tmp;
            }

            // 基準ソースをBaseとして他のソースのレンジを算出します
            VenusCommon.Controllers.VenusSynchro.Instance.GetIRangeFromTicks(ctxt.Parameter.BaseTime, start, end);

            // チェック
            if (!GetInstance().IsPointInRange(ctxt, prm, start, end, false))
            {
                // The check uses the default options: not the result-compare mode, with the
                // intersection handling for sync channels.
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Only FFT parameters are checked, using the Gv analysis settings when that is enabled and
        /// the normal settings otherwise. The result is false as soon as one of them yields no
        /// frame in the tick range. An empty or FFT-free set returns true.
        /// </summary>
        public bool IsExistsAverageCount(Parameter[] prms, long startTicks, long endTicks)
        {
            // The filter reassigns only the local prms, so the caller's array is untouched.
            prms = prms.Where(x => (x.GvAnalysis.IsEnabled ? x.GvAnalysis.FreqAnalysisType : x.Analysis.FreqAnalysisType) == FreqAnalysisType.FFT).ToArray();
            foreach (var prm in prms)
            {
                var frameLength = prm.GvAnalysis.IsEnabled ? prm.GvAnalysis.FrameLength : prm.Analysis.FrameLength;
                var overLapLength = prm.GvAnalysis.IsEnabled ? prm.GvAnalysis.OverlapLength : prm.Analysis.OverlapLength;
                var windowType = prm.GvAnalysis.IsEnabled ? prm.GvAnalysis.WindowType : prm.Analysis.WindowType;
                // The frame count is computed from frame length, overlap, sampling rate, window
                // and the monitor range within the ticks. A count of 0 or less fails the whole
                // set.
                var c = Functions.GetFrameNum(frameLength, overLapLength, prm.SamplingRate, windowType, prm.MonitorSelectRange, startTicks, endTicks);
                if (c <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the seconds covered by two linear points, or 0 if no linear context is made.
        /// </summary>
        public double GetLeastPointsSeconds(ChannelContext ctxt)
        {
            var prm = (Parameter)ctxt.Parameter;
            var oneDataSecOfTime = 0.0;
            // Wave always maps to LinearData in GetTimeDatacontext, so tmp is a linear context and
            // two points give the shortest time span.
            var tmp = GetTimeDatacontext(prm.ToCalcParameter(ctxt.Project), TimeAnalysisType.Wave);

            tmp.ToMaybe().On(x => oneDataSecOfTime = x.PointsToSecondsRange(2));

            return oneDataSecOfTime;
        }

        /// <summary>
        /// 点数を秒数に換算する
        /// </summary>
        /// <param name="points"></param>
        /// <param name="prm"></param>
        /// <param name="isCalibRange"></param>
        /// <returns></returns>
        public double PointsToSecondsRange(long points, ICalcParameter prm, bool isCalibRange = false)
        {
            var oneDataSecOfTime = 0.0;
            var oneDataSecOfFreq = 0.0;
            CalcData fftCtxt, timeCtxt;
            if (isCalibRange)
            {
                // Calibration uses the raw wave data with no frequency context, so only the time
                // side gives seconds.
                timeCtxt = GetTimeDatacontext(prm, TimeAnalysisType.Wave);
                fftCtxt = GetFreqDataContext(prm, FreqAnalysisType.None);
            }
            else
            {
                timeCtxt = GetTimeDatacontext(prm, prm.TimeAnalyzeType);
                fftCtxt = GetFreqDataContext(prm, prm.FreqAnalyzeType);
            }

            timeCtxt.ToMaybe().On(x => oneDataSecOfTime = x.PointsToSecondsRange(points));
            fftCtxt.ToMaybe().On(x => oneDataSecOfFreq = x.PointsToSecondsRange(points));

            // Returns the larger of the two durations, and a missing context gives 0. For example,
            // time 0.5 s and frequency 1.0 s give 1.0 s.
            return Math.Max(oneDataSecOfTime, oneDataSecOfFreq);
        }

        /// <summary>
        /// Checks every other channel marked IsSync against the same tick range, converted into
        /// that channel's own time base. It stops at the first one whose time or frequency data has
        /// no points in the range. Channels that are not sync are never checked.
        /// </summary>
        private bool IsPointInRangeSyncGraphs(ChannelContext ctxt, long start, long end,
                                              bool isCalcRange /* Result比較 */,
                                              bool isUseInterSectionRange /* Syncグラフが変換範囲から溢れてしまう時、その溢れた秒数を短縮する処置 */)
        {
            var retVal = true;
            foreach (var ch in Core.Instance.Project.ChContexts)
            {
                // ctxt itself is skipped by reference comparison, so it is never checked against
                // itself.
                if (ch != ctxt && ch.Parameter.IsSync)
                {
                    // 異なる波形、基準波形と同期波形の範囲を算出
                    var s = start; var e = end;

                    // Syncグラフが変換範囲から溢れてしまう時、その溢れた秒数を短縮する処置に必要なもの。
                    if (isUseInterSectionRange)
                    {
                        // 範囲を取得
                        var ictxt = VenusCommon.Controllers.VenusSynchro.Instance.GetIRangeStartToRelative(ch.Parameter);
                        // These give the relative range start and end for the other channel
                        // (ictxt, ictxt2) and for ctxt (rangectxt, rangectxt2).
                        var ictxt2 = VenusCommon.Controllers.VenusSynchro.Instance.GetIRangeEndToRelative(ch.Parameter);

                        var rangectxt = VenusCommon.Controllers.VenusSynchro.Instance.GetIRangeStartToRelative(ctxt.Parameter);
                        var rangectxt2 = VenusCommon.Controllers.VenusSynchro.Instance.GetIRangeEndToRelative(ctxt.Parameter);

                        // 例）
                        // 0 ---------------------------------------------------- 3600
                        // --ctxt-------(startValue)
                        //
                        // --sctxt-(IRangeStartToRelative)

                        //変換する範囲の始めに対して変換する波形の開始時間とctrxtの開始時間との差を足して算出。
                        s = ictxt - (rangectxt - start);
                        // Each bound keeps its distance from ctxt's range bound. With ctxt's start
                        // at 100, start at 150 and the other channel's start at 40: s = 40 − (100
                        // − 150) = 90.
                        e = ictxt2 - (rangectxt2 - end);
                    }
                    else
                    {
                        
                        // SyncグラフのレンジをBaseのレンジからコンバートします。（絶対レンジを算出）
                        var range = VenusCommon.Controllers.VenusSynchro.Instance.GetConversionIRange(ch.Parameter.BaseTime, ctxt.Parameter.BaseTime, s, e);
                        // Without intersection handling, the two base times and the tick range go
                        // to VenusSynchro's conversion, and its result gives s and e.
                        s = range.Start;
                        e = range.End;                        
                    }

                    // Syncグラフが範囲外ではないか判定
                    CalcData timeCtxt, fftCtxt;
                    // The other channel's own analysis type, through AnalysisOrGvAnalysis, is
                    // used, not the type of prm.
                    timeCtxt = GetTimeDatacontext(ch.Parameter.ToCalcParameter(ch.Project), ch.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType);

                    bool timeOver;
                    // In result-compare mode the range must contain at least one point, so
                    // PointInRange must be greater than zero. In the other mode ExistsPoint
                    // decides.
                    if (isCalcRange)
                    {
                        timeOver = timeCtxt.PointInRange(s, e) > 0 ? true : false;
                    }
                    else
                    {
                        timeOver = timeCtxt.ExistsPoint(s, e);
                    }

                    fftCtxt = GetFreqDataContext(ch.Parameter.ToCalcParameter(ch.Project), ch.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType);
                    // A null frequency context means no frequency analysis is set, so only the
                    // time side can fail the check.
                    var freqOver = (fftCtxt == null) ? true : (isCalcRange ? (fftCtxt.PointInRange(s, e) > 0 ? true : false) : fftCtxt.ExistsPoint(s, e));

                    if (!timeOver || !freqOver)
                    {
                        retVal = false;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ctxt"></param>
        /// <param name="prm"></param>
        /// <param name="start">相対初期値tick</param>
        /// <param name="end">相対終了tick</param>
        /// <param name="timeType">時間解析の種類</param>
        /// <param name="freqType">周波数解析の種類</param>
        /// <returns></returns>
        public bool IsPointInRange(ChannelContext ctxt, 
                                   ICalcParameter prm, 
                                   long start, 
                                   long end, 
                                   TimeAnalysisType timeType,
                                   FreqAnalysisType freqType)
        {
            var retVal = true;
            CalcData timeCtxt, fftCtxt;
            // The time and frequency types come from the arguments, not from prm.
            timeCtxt = GetTimeDatacontext(prm, timeType);
            fftCtxt = GetFreqDataContext(prm, freqType);

            var timeOver = timeCtxt.ExistsPoint(start, end);
            var freqOver = (fftCtxt == null) ? true : fftCtxt.ExistsPoint(start, end);
            
            if (!timeOver || !freqOver)
            {
                retVal = false;                
            }

            // The sync check runs only when this channel's own range already passed, so a failure
            // here is never overwritten by the sync result.
            if (retVal)
            {
                // syncグラフの点数を調査し、点数的にOver判定の場合下記の関数に移る
                if (ctxt.Parameter.IsSync)
                {
                    // Value取得
                    retVal = IsPointInRangeSyncGraphs(ctxt, start, end, false, true);
                }
            }

            // The sync check in this overload always uses the non-compare mode with intersection
            // handling.
            return retVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="conta"></param>
        /// <param name="start">相対初期値tick</param>
        /// <param name="end">相対終了tick</param>
        /// <param name="isCalcRange">確認画面等だけで使用する。
        /// ZoomOutした際に結果比較画面の範囲取得（）</param>
        /// <param name="isUseInterSectionRange">SyncgraphがRangeからExitsしたとき使用するパラメータ</param>
        /// <returns></returns>
        public bool IsPointInRange(ChannelContext ctxt, ICalcParameter prm, long start, long end,
                                   bool isCalcRange /* Result比較 */ = false,
                                   bool isUseInterSectionRange /* Syncグラフが変換範囲から溢れてしまう時、その溢れた秒数を短縮する処置 */ = true,
                                   bool isCalibRange = false)
        {
            var retVal = true;
            CalcData timeCtxt, fftCtxt;

            // Calibration ranges are measured on raw linear samples only, so the frequency context
            // is null and passes.
            if (isCalibRange)
            {
                timeCtxt = GetTimeDatacontext(prm, TimeAnalysisType.Wave);
                fftCtxt = GetFreqDataContext(prm, FreqAnalysisType.None);
            }
            else
            {
                // Otherwise the analysis types come from prm itself.
                timeCtxt = GetTimeDatacontext(prm, prm.TimeAnalyzeType);
                fftCtxt = GetFreqDataContext(prm, prm.FreqAnalyzeType);
            }

            bool timeOver;
            if (isCalcRange)
            {
                // The result-compare mode needs PointInRange above 0. The other modes ask
                // ExistsPoint.
                timeOver = timeCtxt.PointInRange(start, end) > 0 ? true : false;
            }
            else
            {
                timeOver = timeCtxt.ExistsPoint(start, end);
            }

            // The same rule applies to the frequency side, and a null context passes.
            bool freqOver = (fftCtxt == null) ? true : (isCalcRange ? (fftCtxt.PointInRange(start, end) > 0 ? true : false) : fftCtxt.ExistsPoint(start, end));
          
            if (!timeOver || !freqOver)
            {
                retVal = false;
            }

            if (retVal)
            {
                // syncグラフの点数を調査し、点数的にOver判定の場合下記の関数に移る
                if (ctxt.Parameter.IsSync)
                {
                    // Value取得
                    retVal = IsPointInRangeSyncGraphs(ctxt, start, end, isCalcRange, isUseInterSectionRange);
                }
            }

            // isCalcRange and isUseInterSectionRange are passed on to the sync check. isCalibRange
            // is not, so sync channels use their own analysis types.
            return retVal;
        }

        /// <summary>
        /// 引数で指定したコンテキスト以外のSyncなコンテキストを配列で返します。
        /// </summary>
        /// <param name="ctxt"></param>
        /// <returns></returns>
        public ChannelContext[] GetSyncContexts(ChannelContext ctxt)
        {
            if (!ctxt.Parameter.IsSync)
            {
                // A channel that is not sync has no sync partners, so an empty array is returned
                // even when other channels are sync.
                return new ChannelContext[] { };
            }

            // The reference comparison excludes ctxt, and the order follows Project.ChContexts.
            var retVal = Core.Instance.Project.ChContexts.Where(x => (x.Parameter.IsSync && x != ctxt)).ToArray();

            return retVal;
        }

        /// <summary>
        /// Gv time analysis is mapped to LinearData like Linear. Any other type returns null, and
        /// callers that call ExistsPoint on the result without a check then throw.
        /// </summary>
        private CalcData GetTimeDatacontext(ICalcParameter prm, TimeAnalysisType type)
        {
            CalcData retVal = null;
            switch (type)
            {
                case TimeAnalysisType.Wave:
                    // Wave and AccRms both read linear sample data.
                    retVal = new LinearData(prm);
                    break;
                case TimeAnalysisType.AccRms:
                    retVal = new LinearData(prm);
                    break;
                case TimeAnalysisType.Level:
                    retVal = new LevelData(prm);
                    break;
                case TimeAnalysisType.BandLevel:
                    // Band level over time uses octave data, and Spectrogram uses FFT data.
                    retVal = new OctaveData(prm);
                    break;
                case TimeAnalysisType.Spectrogram:
                    retVal = new FFTData(prm);
                    break;
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// None and unknown types return null, which the range checks treat as "frequency side
        /// passes".
        /// </summary>
        private CalcData GetFreqDataContext(ICalcParameter prm, FreqAnalysisType type)
        {
            CalcData retVal = null;
            switch (type)
            {
                case FreqAnalysisType.OCT:
                    retVal = new OctaveData(prm);
                    break;
                case FreqAnalysisType.FFT:
                    retVal = new FFTData(prm);
                    break;
                case FreqAnalysisType.None:
                    break;
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// CalcRange is in ticks of 100 ns, so 600000000 ticks is 60 s. A range shorter than one
        /// minute returns false; a null context returns true.
        /// </summary>
        public bool IsOneMinuteCalcRange(ChannelContext ctxt)
        {
            if (ctxt != null)
            {
                // End minus Start is in ticks. A range from 0 to 599,999,999 is just under a
                // minute and returns false.
                var range = ctxt.Parameter.TimeGraphCalcRange;

                // CalcRangeが１分以下ならリソースの制限に引っかかるので処理しない。
                if (range.End - ctxt.Parameter.TimeGraphCalcRange.Start < 600000000)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// val より大きい最初の値を配列から取得します。
        /// </summary>
        /// <param name="val">対象の値</param>
        /// <param name="values">配列</param>
        /// <returns>次に大きな値</returns>
        public double GetNextUpperVal(double val, double[] values)
        {
            double retVal = 0;
            // Array.Sort sorts the caller's array in place, so the caller sees it in ascending
            // order afterwards.
            Array.Sort(values);
            var mby = values.FirstOrNothing(x => x > val);
            if(mby.IsNothing)
            {
                // With no value above val, the largest is returned. Val 9 with {1, 5, 8} gives 8,
                // and val 5 gives 8, not 5. An empty array makes Last throw.
                retVal = values.Last();
            }
            else
            {
                retVal = mby.Return(0);
            }
            return retVal;
        }

        /// <summary>
        /// val より小さい最初の値を配列から取得します。
        /// </summary>
        /// <param name="val">対象の値</param>
        /// <param name="values">配列</param>
        /// <returns>次に小さな値</returns>
        public double GetNextLowerVal(double val, double[] values)
        {
            double retVal = 0;
            Array.Sort(values);
            // Enumerable.Reverse gives a deferred descending view. The array itself stays in the
            // ascending order from the sort.
            var values_values = values.Reverse();
            var mby = values_values.FirstOrNothing(x => x < val);
            if(mby.IsNothing)
            {
                // With nothing below val, the last of the reversed view, the smallest value, is
                // returned. Val 1 with {1, 5, 8} gives 1, and val 6 gives 5.
                retVal = values_values.Last();
            }
            else
            {
                retVal = mby.Return(0);
            }
            return retVal;
        }


        #endregion "checkRange"
    }
}
