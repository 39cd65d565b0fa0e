/*
 * Runs a tone audibility analysis by handing channel data to an external executable and loading
 * its CSV results into chart-ready state. Run shows the form and writes the channel data into a
 * Tonal folder under the temp path. It then launches Tonal_audibility.exe from beside the entry
 * assembly and reads three result files. From these it derives the list, axis ranges, extra
 * labels, chart series and legend image, then deletes the folder and calls bind. The single
 * instance is wired once in Create and returned by GetInstance; each Run overwrites the result
 * properties, except the legend image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VenusCore.Gears.Modules.Tonal.FunctionsWrapper;
using VenusCore.Gears.Modules.Tonal.Calculator;
using VenusCore.Gears.Modules.Tonal.Converters;
using VenusCore.Gears.Modules.Tonal.ContextMenuItems;
using VenusCore.Gears.Modules.Tonal.FileReaders;
using VenusCore.Gears.Modules.Tonal.FileWriter;
using VenusCore.Gears.Modules.Tonal.Factory;
using VenusCore.Gears.Modules.Tonal.Factory.LegendMakers;
using VenusCore.Gears.Modules.Tonal.Models;
using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Batch;
using System.IO;
using System.Reflection;
using System.Drawing;
using Steema.TeeChart.Styles;
using System.Globalization;

namespace VenusCore.Gears.Modules.Tonal
{
    /// <summary>
    /// トーン可聴性解析モジュール
    /// </summary>
    public class TonalModule
    {
        /// <summary>
        /// Subfolder of the system temp path used to exchange files with the external executable.
        /// </summary>
        private const string TONAL_FOLDER = "Tonal";
        /// <summary>
        /// File name of the external calculation executable, resolved next to the entry assembly.
        /// </summary>
        private const string ASSEMBLY_NAME = "Tonal_audibility.exe";
        /// <summary>
        /// Passed as the last command-line argument to the executable.
        /// </summary>
        private const string INPUT_FILE_TYPE = "AS-70";
        private const string EXTENSION = "csv";
        /// <summary>
        /// If a file with this name exists in the temp folder after a run, RemoveTempFiles keeps
        /// the folder.
        /// </summary>
        private const string DEBUG_FILE_NAME = "dbg_tonal";

        public static bool IsCalculating = false;
        /// <summary>
        /// The only instance; it stays null until Create runs.
        /// </summary>
        private static TonalModule Instance;

        private ITonalSeriesFactory seriesFactory;

        private ITonalFileReader<ITonalAudibilityColorModel> tonalAudibilityColorReader;
        private ITonalFileReader<ITonalAudibilityResultModel> tonalAudibilityResultReader;
        private ITonalFileReader<ITonalAudibilityTonesModel> tonalAudibilityTonesReader;
        private IBatchLauncher batchLauncher;

        /// <summary>
        /// Computes the X range and extra X labels from the result and color models.
        /// </summary>
        private IRangeCalculator<ITonalAudibilityResultModel, ITonalAudibilityColorModel, IAxisValue> axisXCalculator;
        /// <summary>
        /// Computes the Y range and extra Y labels from the color model and the already computed X
        /// range, so it must run after the X calculator.
        /// </summary>
        private IRangeCalculator<ITonalAudibilityColorModel, IAxisRange<IAxisValue>, IAxisValue> axisYCalculator;

        private ITonalLegendsFactory legendsFactory;
        private IModelConverter<ITonalAudibilityResultModel, IApplicationSettingWrapper, IDataList<IListItem>> listConverter;
        private ISaveGraphToText saveGraphToText;

        /// <summary>
        /// Private so that instances come only from Create, which supplies every collaborator.
        /// </summary>
        private TonalModule(
            ITonalSeriesFactory seriesFactory,
            ITonalLegendsFactory legendsFactory,
            IBatchLauncher batchLauncher,
            ITonalFileReader<ITonalAudibilityColorModel> tonalAudibilityColorReader,
            ITonalFileReader<ITonalAudibilityResultModel> tonalAudibilityResultReader,
            ITonalFileReader<ITonalAudibilityTonesModel> tonalAudibilityTonesReader,
            ISaveGraphToText saveGraphToText,
            IModelConverter<ITonalAudibilityResultModel, IApplicationSettingWrapper, IDataList<IListItem>> listConverter,
            IRangeCalculator<ITonalAudibilityResultModel, ITonalAudibilityColorModel, IAxisValue> axisXCalculator,
            IRangeCalculator<ITonalAudibilityColorModel, IAxisRange<IAxisValue>, IAxisValue> axisYCalculator,
            ToolStripItem[] contextMenuItems,
            ILanguage language)
        {
            this.seriesFactory = seriesFactory;
            this.legendsFactory = legendsFactory;
            this.batchLauncher = batchLauncher;
            this.tonalAudibilityColorReader = tonalAudibilityColorReader;
            this.tonalAudibilityResultReader = tonalAudibilityResultReader;
            this.tonalAudibilityTonesReader = tonalAudibilityTonesReader;
            this.saveGraphToText = saveGraphToText;
            this.listConverter = listConverter;
            this.axisXCalculator = axisXCalculator;
            this.axisYCalculator = axisYCalculator;
            this.ContextMenuItems = contextMenuItems;
            this.Language = language;
        }

        /// <summary>
        /// モジュール実行処理
        /// </summary>
        /// <param name="chContext">Channel Context</param>
        /// <param name="applicationSetting">AS-70 application settings</param>
        /// <param name="showForm">form show action</param>
        /// <param name="bind">Bind action</param>
        public void Run(
            ChannelContext chContext,
            ApplicationSetting applicationSetting,
            Action showForm,
            Action bind)
        {
            // The form is shown before the calculation starts, so it is visible while the external
            // process runs.
            showForm();

            var appSetting = new ApplicationSettingWrapper(applicationSetting);
            var tempFolder = Path.Combine(Path.GetTempPath(), TONAL_FOLDER);
            var modulePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), ASSEMBLY_NAME);

            // The steps depend on each other in this order: data files are written, the executable
            // consumes them, and its result files are read back. If the executable returns a
            // nonzero code, the exception leaves the temp folder in place and bind is not called.
            SaveCalcData(tempFolder, chContext, applicationSetting);
            RunCalculationModule(chContext, appSetting, modulePath, tempFolder);
            ReadResults(tempFolder, appSetting);

            // Deletion happens only after every result has been read into memory.
            RemoveTempFiles(tempFolder);

            // bind runs last, when all result properties are populated.
            bind();
        }

        private void RemoveTempFiles(string tempFolder)
        {
            var debugDataPath = Path.Combine(tempFolder, DEBUG_FILE_NAME);

            // when debug data exists in tempFolder, do nothing.
            if (File.Exists(debugDataPath))
            {
                return;
            }

            Directory.Delete(tempFolder, true);
        }

        private void ReadResults(string tempFolder, IApplicationSettingWrapper appSetting)
        {
            // Each reader parses its own fixed CSV file name from the temp folder.
            this.TonalAudibilityColorModel = tonalAudibilityColorReader.Read(tempFolder);
            this.TonalAudibilityTonesModel = tonalAudibilityTonesReader.Read(tempFolder);
            this.TonalAudibilityResultModel = tonalAudibilityResultReader.Read(tempFolder);

            // Must run before the series are built, because the series factory takes AxisXRange.
            this.UpdateLabels(appSetting);

            var series = seriesFactory.Make(TonalAudibilityColorModel, TonalAudibilityTonesModel, AxisXRange);
            // Series are sorted by ascending ZOrder; with the values set in Create, the range bars
            // (1) come first and the tone markers (5) last.
            this.Series = series.OrderBy(x => x.ZOrder).ToArray();

            // The legend image is built on the first Run only and reused afterwards, since the
            // instance persists between runs.
            if (this.LegendsImage == null)
            {
                // Only series with ShowInLegend set go into the legend; the tone marker template
                // in Create turns it off.
                this.LegendsImage = legendsFactory.Make(series.Where(x => x.ShowInLegend));
            }
        }

        /// <summary>
        /// 表示用プロパティを更新
        /// </summary>
        /// <param name="appSetting">AS70上記設定クラスのラッパー</param>
        public void UpdateLabels(IApplicationSettingWrapper appSetting)
        {
            // Public, so it can be called again with new settings to rebuild the list and axes
            // from the models already loaded, without rerunning the executable.
            var list = listConverter.Convert(TonalAudibilityResultModel, appSetting);
            // Drops the last eight characters, the length of "_FFT.csv", so a name like
            // run1_FFT.csv is shown as run1. Contents shorter than that make Remove throw.
            list.File.Contents = list.File.Contents
                                .Remove(list.File.Contents.Count() - "_FFT.csv".Count())
                                .ToString();
            DataList = list;

            // The X range is computed first because both Y calls take AxisXRange as input.
            AxisXRange = axisXCalculator.CalcRange(TonalAudibilityResultModel, TonalAudibilityColorModel);
            AxisYRange = axisYCalculator.CalcRange(TonalAudibilityColorModel, AxisXRange);
            AxisXLabels = axisXCalculator.CalcAdditionlLabels(TonalAudibilityResultModel, TonalAudibilityColorModel);
            AxisYLabels = axisYCalculator.CalcAdditionlLabels(TonalAudibilityColorModel, AxisXRange);
        }

        private void RunCalculationModule(
            ChannelContext chContext,
            IApplicationSettingWrapper appSetting,
            string modulePath,
            string tempFolder)
        {
            // The executable path is built as in Run: the entry assembly's directory joined with
            // ASSEMBLY_NAME.
            var modulePath2 = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), ASSEMBLY_NAME);
            var arg0 = tempFolder;
            // Gets the CSV path that saveGraphToText reports for the channel.
            var arg1 = saveGraphToText.GetWriteFilePathWrapper(0, chContext, EXTENSION);
            var arg2 = appSetting.RegressionRange.ToString();
            var arg3 = appSetting.ToneSeekCriterion.ToString();
            var arg4 = INPUT_FILE_TYPE;

            // Joining with a quote-space-quote separator and wrapping the ends in quotes produces
            // "a" "b" "c" "d" "e", so arguments containing spaces stay intact.
            var res = batchLauncher.Run(modulePath2, string.Join("\" \"", "\"" + arg0, arg1, arg2, arg3, arg4 + "\""));

            // Any nonzero exit code is treated as a failure and aborts the run.
            if (res != 0)
            {
                var message = new System.Text.StringBuilder();
                message.AppendLine(Language.ErrorMessage);
                message.AppendLine("Received error code=" + res + " from external module");
                // The message numbers the executable path as arg0, so each argN label is one
                // higher than the local variable it prints.
                message.AppendLine("arg0:\"" + modulePath2 + "\"");
                message.AppendLine("arg1:\"" + arg0 + "\"");
                message.AppendLine("arg2:\"" + arg1 + "\"");
                message.AppendLine("arg3:\"" + arg2 + "\"");
                message.AppendLine("arg4:\"" + arg3 + "\"");
                message.AppendLine("arg5:\"" + arg4 + "\"");
                throw new Exception(message.ToString());
            }
        }

        private void SaveCalcData(
            string outputFolder,
            ChannelContext chContext,
            ApplicationSetting applicationSetting)
        {
            // Creates the exchange folder on the first run, or again after RemoveTempFiles has
            // deleted it.
            if (!Directory.Exists(outputFolder))
            {
                Directory.CreateDirectory(outputFolder);
            }

            // Writes the channel data and application settings into the folder for the executable,
            // with an empty string, a no-op callback and false as the remaining arguments.
            saveGraphToText.Save(outputFolder, chContext, applicationSetting, string.Empty, (b) => { }, false);
        }


        /// <summary>
        /// トーン可聴性の色分け結果モデルを取得
        /// </summary>
        public ITonalAudibilityColorModel TonalAudibilityColorModel { get; private set; }

        /// <summary>
        /// トーン可聴性のトーン結果モデルを取得
        /// </summary>
        public ITonalAudibilityTonesModel TonalAudibilityTonesModel { get; private set; }

        /// <summary>
        /// トーン可聴性の解析結果モデルを取得
        /// </summary>
        public ITonalAudibilityResultModel TonalAudibilityResultModel { get; private set; }

        /// <summary>
        /// データリストを取得
        /// </summary>
        public IDataList<IListItem> DataList { get; private set; }

        /// <summary>
        /// X軸の現在の範囲を取得
        /// </summary>
        public IAxisRange<IAxisValue> AxisXRange { get; private set; }

        /// <summary>
        /// Y軸の現在の範囲を取得
        /// </summary>
        public IAxisRange<IAxisValue> AxisYRange { get; private set; }

        /// <summary>
        /// チャートのシリーズを取得
        /// </summary>
        public Series[] Series { get; private set; }

        /// <summary>
        /// チャートの凡例の画像を取得
        /// </summary>
        public Image LegendsImage { get; private set; }

        /// <summary>
        /// X軸の追加目盛り・補助線を取得
        /// </summary>
        public IEnumerable<IAxisValue> AxisXLabels { get; private set; }

        /// <summary>
        /// Y軸の追加目盛り・補助線を取得
        /// </summary>
        public IEnumerable<IAxisValue> AxisYLabels { get; private set; }

        /// <summary>
        /// ContextMenu
        /// </summary>
        public ToolStripItem[] ContextMenuItems { get; private set; }

        /// <summary>
        /// 言語リソース読み込み
        /// </summary>
        public ILanguage Language { get; private set; }
        
        /// <summary>
        /// インスタンスを作る
        /// </summary>
        /// <returns>トーン可聴性解析を行うクラス</returns>
        public static TonalModule Create(Action graphCopyAction, Action listCopyAction, bool isJapanese)
        {
            // Only the first call builds the module. Later calls return the same instance and
            // ignore their copy actions and language flag.
            if (Instance == null)
            {
                // Anonymous palette shared by the series templates; the tone line and regression
                // line use the same blue.
                var colorPallet = new
                {
                    GraphLine = Color.FromArgb(255, 0, 0),
                    ToneLine = Color.FromArgb(0, 0, 255),
                    RegressionLine = Color.FromArgb(0, 0, 255),
                    Range = Color.FromArgb(255, 255, 0),
                    ToneMarker = Color.FromArgb(0, 127, 0)
                };

                // The ZOrder values on these templates decide the drawing order after ReadResults
                // sorts the series.
                var graphLineSeries = new FastLine
                {
                    Color = colorPallet.GraphLine,
                    ColorEach = false,
                    Visible = true,
                    ZOrder = 2,
                    Title = "Spectrum"
                };

                var toneLineSeries = new Points
                {
                    Color = colorPallet.ToneLine,
                    ColorEach = false,
                    Visible = true,
                    Pointer =
                    {
                        Style = Steema.TeeChart.Styles.PointerStyles.Circle,
                        VertSize = 2,
                        HorizSize = 2,
                        Dark3D = false,
                        Draw3D = false,
                    },
                    ZOrder = 4,
                    Title = "Tone level"
                };

                var regressionLineSeries = new FastLine
                {
                    Color = colorPallet.RegressionLine,
                    ColorEach = false,
                    Visible = true,
                    ZOrder = 3,
                    Title = "Regression line"
                };

                // With UseOrigin and an origin of double.MinValue, each bar rises from below any
                // visible minimum up to its value. BarWidthPercent 1 keeps each bar a thin band.
                var rangeSeries = new Bar
                {
                    Color = colorPallet.Range,
                    ColorEach = false,
                    Visible = true,
                    UseOrigin = true,
                    Origin = double.MinValue,
                    Marks =
                    {
                        Visible = false
                    },
                    BarWidthPercent = 1,
                    ZOrder = 1,
                    Title = "Range over 6dB"
                };

                // ShowInLegend is false, so this series is excluded when the legend image is
                // built.
                var toneMarkerSeries = new Points
                {
                    Color = colorPallet.ToneMarker,
                    ColorEach = false,
                    Visible = true,
                    ShowInLegend = false,
                    Pointer =
                    {
                        VertSize = 2,
                        HorizSize = 2,
                        Style = Steema.TeeChart.Styles.PointerStyles.Triangle
                    },
                    LinePen =
                    {
                        Width = 2
                    },
                    ZOrder = 5,
                    Title = string.Empty
                };

                var graphLegendFont = new Font(SystemFonts.DefaultFont.FontFamily, 10.5f);
                var language = new Language(new VenusCore.FileReader.XMLFileRead(), isJapanese);
                // Copies the current culture but forces "." as the decimal separator, so CSV
                // numbers are written and parsed the same way in any locale.
                var culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
                culture.NumberFormat.NumberDecimalSeparator = ".";

                // The converters for the series factory are built without the extra -9999 argument
                // that the file reader converters get.
                var tonalSeriesFactory = new TonalSeriesFactory(
                    new TonalAudibilityColorConverter(new doubleValueConverter(culture)),
                    new TonalAudibilityTonesConverter(new doubleValueConverter(culture)),
                    graphLineSeries,
                    toneLineSeries,
                    regressionLineSeries,
                    rangeSeries,
                    toneMarkerSeries);

                var femTonalLegendsFactory = new TonalLegendsFactory(
                    120, 190,
                    graphLegendFont,
                    new LineLegendMaker(),
                    new PointsLegendMaker(),
                    new BarLegendMaker());

                var abctchLauncher = new BatchLauncher();
                // The three readers load the fixed-name result files that ReadResults reads from
                // the temp folder.
                var tonalAudibilityColorReader = new TonalFileReader<ITonalAudibilityColorModel>("tonal_audibility_color.csv", new TonalAudibilityColorConverter(new doubleValueConverter(culture, -9999)));
                var tonalAudibilityResultReader = new TonalFileReader<ITonalAudibilityResultModel>("tonal_audibility_result.csv", new TonalAudibilityResultConverter(culture, new doubleValueConverter(culture, -9999)));
                var tonalAudibilityTonesReader = new TonalFileReader<ITonalAudibilityTonesModel>("tonal_audibility_tones.csv", new TonalAudibilityTonesConverter(new doubleValueConverter(culture, -9999)));
                // The saver uses a comma as the field separator and the dot-decimal culture.
                var saveGraphToText = new SaveGraphToTextFreqFftWithoutData(',', culture);

                var listConverter = new AudibilityResultToDataListConverter(language);

                var axisXCalculator = new AxisXCalculator();
                // Both converters passed to the facade are identity functions, so real and view
                // values are equal on the Y axis.
                var axisYCalculator = new AxisYCalculator(new AxisValueFactoryFacade(x => x, x => x, AxisValueFactoryType.FluentFeeling));

                // Two menu items, one for copying the graph and one for copying the list, each
                // invoking the action passed to Create.
                var contextMenuItems = new ToolStripItem[2]
                {
                    new TonalToolStripItem(language.MenuItemCopyGraph, graphCopyAction),
                    new TonalToolStripItem(language.MenuItemCopyList, listCopyAction)
                };

                Instance = new TonalModule(
                    tonalSeriesFactory,
                    femTonalLegendsFactory,
                    abctchLauncher,
                    tonalAudibilityColorReader,
                    tonalAudibilityResultReader,
                    tonalAudibilityTonesReader,
                    saveGraphToText,
                    listConverter,
                    axisXCalculator,
                    axisYCalculator,
                    contextMenuItems,
                    language);
            }

            // Returns the cached instance on every call, including the first.
            return Instance;
        }

        /// <summary>
        /// Returns null until Create has been called.
        /// </summary>
        public static TonalModule GetInstance()
        {
            return Instance;
        }
    }
}
