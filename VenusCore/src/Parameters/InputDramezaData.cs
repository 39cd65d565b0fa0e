/*
 * Holds dialog and information-window settings as bindable objects. Each property writes its
 * backing field and then raises PropertyChanged through Prism's NotificationObject, naming itself
 * with a lambda. DialogInfoParameter carries five percentile values, ten marker names and three
 * display-format codes; it turns the percentiles into an array and formats numbers by its decimal
 * code. InfoTextOutputDialogParameter keeps the chosen output character code and line-break type.
 * InfoWindowParameter keeps the volume count, version text, template state and marker-edit state.
 * Every setter stores whatever value it gets and raises the event even when the value has not
 * changed.
 */
using Haskellable;
using System;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// ダイアログ情報入力処理用Prameterクラス
    /// </summary>
    public class DialogInfoParameter : NotificationObject
    {
        /// <summary>
        /// 測定間隔のN1
        /// </summary>
        private int timeRateN1;
        /// <summary>
        /// 測定間隔のN2
        /// </summary>
        private int timeRateN2;
        /// <summary>
        /// 測定間隔のN3
        /// </summary>
        private int timeRateN3;   
        /// <summary>
        /// 測定間隔のN4
        /// </summary>
        private int timeRateN4;
        /// <summary>
        /// 測定間隔のN5
        /// </summary>
        private double timeRateN5; 
        /// <summary>
        /// マーカ0の名称
        /// </summary>
        private string markerTypeNameIn01;
        /// <summary>
        /// マーカ1の名称
        /// </summary>
        private string markerTypeNameIn02;
        /// <summary>
        /// マーカ2の名称
        /// </summary>
        private string markerTypeNameIn03;
        /// <summary>
        /// マーカ3の名称
        /// </summary>
        private string markerTypeNameIn04;
        /// <summary>
        /// マーカ4の名称
        /// </summary>
        private string markerTypeNameIn05;
        /// <summary>
        /// マーカ5の名称
        /// </summary>
        private string markerTypeNameIn06;
        /// <summary>
        /// マーカ6の名称
        /// </summary>
        private string markerTypeNameIn07;
        /// <summary>
        /// マーカ7の名称
        /// </summary>
        private string markerTypeNameIn08;
        /// <summary>
        /// マーカ8の名称
        /// </summary>
        private string markerTypeNameIn09;
        /// <summary>
        /// マーカ9の名称
        /// </summary>
        private string markerTypeNameIn10;
        /// <summary>
        /// カラーバーパターン
        /// </summary>
        private int colorBarPattern; 
        /// <summary>
        /// 日付形式(時刻部分)
        /// </summary>
        private int dispFormatTime;
        /// <summary>
        /// 日付形式(日付部分)
        /// </summary>
        private int dispFormatDate;
        /// <summary>
        /// 表示小数点書式
        /// </summary>
        private int dispFormatDecimal;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DialogInfoParameter()
        {
            // These defaults give the percentile set 5, 10, 50, 90, 95, which GetTimeRate returns
            // in that order.
            TimeRateN1 = 5;
            TimeRateN2 = 10;
            TimeRateN3 = 50;
            TimeRateN4 = 90;
            // TimeRateN5 is the only double among the five, so it alone can hold a fractional
            // value such as 99.5.
            TimeRateN5 = 95;
            // Marker names start as empty strings rather than null, so callers can read or trim
            // them before the user edits any of them.
            MarkerTypeNameIn01 = "";
            MarkerTypeNameIn02 = "";
            MarkerTypeNameIn03 = "";
            MarkerTypeNameIn04 = "";
            MarkerTypeNameIn05 = "";
            MarkerTypeNameIn06 = "";
            MarkerTypeNameIn07 = "";
            MarkerTypeNameIn08 = "";
            MarkerTypeNameIn09 = "";
            // ColorBarPattern and the three display-format codes are not set here and keep the int
            // default 0. ToFormat therefore starts in its unchanged, culture-default mode.
            MarkerTypeNameIn10 = "";
        }

        /// <summary>
        /// N1・N2・N3・N4・N5からなるパーセンタイル配列の取得を行う
        /// </summary>
        /// <returns>パーセンタイル配列</returns>
        public double[] GetTimeRate()
        {
            // The four int values widen to double. A new array is built on each call, so changing
            // it leaves the properties untouched. With the defaults the result is {5, 10, 50, 90,
            // 95}.
            return new double[] { TimeRateN1, TimeRateN2, TimeRateN3, TimeRateN4, TimeRateN5 };
        }
        /// <summary>
        /// 測定間隔のN1を取得・設定する（パーセンタイル計算用）
        /// </summary>
        public int TimeRateN1
        {
            get { return timeRateN1; }
            set
            {
                // The field is written before the event is raised, so handlers that read
                // TimeRateN1 see the new value.
                timeRateN1 = value;
                // Raised on every assignment, including one that stores the same value, so bound
                // views refresh each time.
                RaisePropertyChanged(() => TimeRateN1);
            }
        }
        /// <summary>
        /// 測定間隔のN2を取得・設定する（パーセンタイル計算用）
        /// </summary>
        public int TimeRateN2
        {
            get { return timeRateN2; }
            set
            {
                timeRateN2 = value;
                RaisePropertyChanged(() => TimeRateN2);
            }
        }
        /// <summary>
        /// 測定間隔のN3を取得・設定する（パーセンタイル計算用）
        /// </summary>
        public int TimeRateN3
        {
            get { return timeRateN3; }
            set
            {
                timeRateN3 = value;
                RaisePropertyChanged(() => TimeRateN3);
            }
        }
        /// <summary>
        /// 測定間隔のN4を取得・設定する（パーセンタイル計算用）
        /// </summary>
        public int TimeRateN4
        {
            get { return timeRateN4; }
            set
            {
                timeRateN4 = value;
                RaisePropertyChanged(() => TimeRateN4);
            }
        }
        /// <summary>
        /// 測定間隔のN5を取得・設定する（パーセンタイル計算用）
        /// </summary>
        public double TimeRateN5
        {
            get { return timeRateN5; }
            set
            {
                timeRateN5 = value;
                // GetTimeRate reads this property, so a change here shows up in the next array it
                // builds.
                RaisePropertyChanged(() => TimeRateN5);
            }
        }
        /// <summary>
        /// マーカ0の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn01
        {
            get { return markerTypeNameIn01; }
            set
            {
                markerTypeNameIn01 = value;
                // Any string, null included, is stored as given. The constructor's empty string
                // lasts only until the first set.
                RaisePropertyChanged(() => MarkerTypeNameIn01);
            }
        }
        /// <summary>
        /// マーカ1の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn02
        {
            get { return markerTypeNameIn02; }
            set
            {
                markerTypeNameIn02 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn02);
            }
        }
        /// <summary>
        /// マーカ2の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn03
        {
            get { return markerTypeNameIn03; }
            set
            {
                markerTypeNameIn03 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn03);
            }
        }
        /// <summary>
        /// マーカ3の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn04
        {
            get { return markerTypeNameIn04; }
            set
            {
                markerTypeNameIn04 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn04);
            }
        }
        /// <summary>
        /// マーカ4の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn05
        {
            get { return markerTypeNameIn05; }
            set
            {
                markerTypeNameIn05 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn05);
            }
        }
        /// <summary>
        /// マーカ5の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn06
        {
            get { return markerTypeNameIn06; }
            set
            {
                markerTypeNameIn06 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn06);
            }
        }
        /// <summary>
        /// マーカ6の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn07
        {
            get { return markerTypeNameIn07; }
            set
            {
                markerTypeNameIn07 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn07);
            }
        }
        /// <summary>
        /// マーカ7の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn08
        {
            get { return markerTypeNameIn08; }
            set
            {
                markerTypeNameIn08 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn08);
            }
        }
        /// <summary>
        /// マーカ8の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn09
        {
            get { return markerTypeNameIn09; }
            set
            {
                markerTypeNameIn09 = value;
                // Each marker name notifies on its own, so setting all ten raises ten separate
                // events.
                RaisePropertyChanged(() => MarkerTypeNameIn09);
            }
        }
        /// <summary>
        /// マーカ9の名称を取得・設定する
        /// </summary>
        public string MarkerTypeNameIn10
        {
            get { return markerTypeNameIn10; }
            set
            {
                markerTypeNameIn10 = value;
                RaisePropertyChanged(() => MarkerTypeNameIn10);
            }
        }
        /// <summary>
        /// カラーバーパターンを取得・設定する
        /// </summary>
        public int ColorBarPattern
        {
            get { return colorBarPattern; }
            set
            {
                colorBarPattern = value;
                // Stored as a plain int code with no range check; it stays 0 until assigned.
                RaisePropertyChanged(() => ColorBarPattern);
            }
        }
        /// <summary>
        /// 日付形式(時刻部分)を取得・設定する
        /// </summary>
        public int DispFormatTime
        {
            get { return dispFormatTime; }
            set
            {
                dispFormatTime = value;
                RaisePropertyChanged(() => DispFormatTime);
            }
        }
        /// <summary>
        /// 日付形式(日付部分)を取得・設定する
        /// </summary>
        public int DispFormatDate
        {
            get { return dispFormatDate; }
            set
            {
                dispFormatDate = value;
                RaisePropertyChanged(() => DispFormatDate);
            }
        }
        /// <summary>
        /// 表示小数点書式を取得・設定する
        /// </summary>
        public int DispFormatDecimal
        {
            get { return dispFormatDecimal; }
            set
            {
                dispFormatDecimal = value;
                // ToFormat reads this value on each call, so a change takes effect on the next
                // number formatted.
                RaisePropertyChanged(() => DispFormatDecimal);
            }
        }
        /// <summary>
        /// 測定値を指定した小数点文字に変換する
        /// </summary>
        /// <param name="v">測定値</param>
        /// <returns>測定値に変換した文字列</returns>
        public string ToFormat(double v)
        {
            // Code 0 returns the default ToString output of the current culture.
            if (DispFormatDecimal == 0) return v.ToString();

            // Any other code replaces every '.' with ','. Where the culture writes 1234.5 as
            // "1234.5", the result is "1234,5". Where the culture already writes a decimal comma,
            // the text contains no '.' and comes back unchanged.
            return v.ToString().Replace(".",",");
        }

    }

    /// <summary>
    /// ダイアログ情報出力処理用Prameterクラス
    /// </summary>
    public class InfoTextOutputDialogParameter : NotificationObject
    {
        /// <summary>
        /// Backing fields for the output dialog. Both are plain int codes that start at 0 until the
        /// view sets them.
        /// </summary>
        private int selectedCode;
        private int selectedType;

        /// <summary>
        /// 出力文字コードを取得・設定する
        /// </summary>
        public int SelectedCode
        {
            get { return selectedCode; }
            set
            {
                selectedCode = value;
                RaisePropertyChanged(() => SelectedCode);
            }
        }
        /// <summary>
        /// 出力改行コードタイプを取得・設定する
        /// </summary>
        public int SelectedType
        {
            get { return selectedType; }
            set
            {
                selectedType = value;
                // Stores the new code before notifying, in the same order as every other setter
                // here.
                RaisePropertyChanged(() => SelectedType);
            }
        }
    }

    /// <summary>
    /// 情報ウィンドウ処理用Parameterクラス
    /// </summary>
    public class InfoWindowParameter : NotificationObject
    {
        /// <summary>
        /// Backing fields for the information window. The int values start at 0 and venusVersion
        /// starts at null, since this class has no constructor.
        /// </summary>
        private int volumeNum;
        private string venusVersion;
        private int templateCount;
        private int templateName;
        private int markerTypeSelect;

        /// <summary>
        /// volume数を取得・設定する
        /// </summary>
        public int VolumeNum
        {
            get { return volumeNum; }
            set
            {
                // Any int is accepted, zero and negative values included, without a check.
                volumeNum = value;
                RaisePropertyChanged(() => VolumeNum);
            }
        }
        /// <summary>
        /// VENUS Libバージョン情報を取得・設定する
        /// </summary>
        public string VenusVersion
        {
            get { return venusVersion; }
            set
            {
                // The version text is stored exactly as given and stays null until it is first
                // set.
                venusVersion = value;
                RaisePropertyChanged(() => VenusVersion);
            }
        }
        /// <summary>
        /// テンプレートファイルを使用しているか否かを取得・設定する
        /// </summary>
        public int TemplateCount
        {
            get { return templateCount; }
            set
            {
                // This yes/no state is held as an int, not a bool. The setter stores whatever
                // number it is given, and the meaning of each value is left to the code that reads
                // it.
                templateCount = value;
                RaisePropertyChanged(() => TemplateCount);
            }
        }
        /// <summary>
        /// テンプレートファイル名を取得・設定する
        /// </summary>
        public int TemplateName
        {
            get { return templateName; }
            set
            {
                // TemplateName is typed int, so it holds a number and not file-name text.
                templateName = value;
                RaisePropertyChanged(() => TemplateName);
            }
        }
        /// <summary>
        /// マーカ種類編集を行っているか否かを取得・設定する
        /// </summary>
        public int MarkerTypeSelect
        {
            get { return markerTypeSelect; }
            set
            {
                // Uses the same int-for-state pattern as TemplateCount, with 0 until it is first
                // set.
                markerTypeSelect = value;
                RaisePropertyChanged(() => MarkerTypeSelect);
            }
        }
    }
}
