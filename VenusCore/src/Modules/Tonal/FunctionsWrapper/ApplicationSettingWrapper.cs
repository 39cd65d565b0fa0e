/*
 * Exposes display and analysis settings from an ApplicationSetting through
 * IApplicationSettingWrapper. It gives the date-time text in the configured date format, whether
 * the decimal mark is a dot, and the regression range and tone seek criterion as plain numbers.
 */
using System;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.Tonal.FunctionsWrapper
{
    /// <summary>アプリケーション設定ファンクション ラッパー クラスの機能を提供します。</summary>
    public class ApplicationSettingWrapper : IApplicationSettingWrapper
    {
        private ApplicationSetting appSetting;

        /// <summary>
        /// ApplicationSettingWrapper クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="appSetting">アプリケーション設定。</param>
        public ApplicationSettingWrapper(ApplicationSetting appSetting)
        {
            this.appSetting = appSetting;
        }

        /// <summary>「日時」のフォーマットに従った日付時刻文字列を返します。</summary>
        /// <param name="dateTime">現在の文字列のオブジェクトを反映している日付時刻。</param>
        /// <returns>dateTime に格納された日付と時刻をフォーマットした文字列表記を返します。</returns>
        public string DateTimeFormat(DateTime dateTime)
        {
            // The date part follows the configured display format, and the time is always appended
            // as 24-hour hours and minutes with no seconds.
            return $"{dateTime.ConvertDispFormatDate(appSetting.DialogInfo.DispFormatDate)} {dateTime.ToString("HH:mm")}";
        }

        /// <summary>小数点の表示形式が 0 (ドット) かどうかを示す値を取得します。</summary>
        public bool IsDot
        {
            // A DispFormatDecimal of 0 means the dot; any other value makes this false.
            get { return appSetting.DialogInfo.DispFormatDecimal == 0; }
        }

        /// <summary>回帰範囲を取得します。</summary>
        public double RegressionRange
        {
            get
            {
                // As the chain reads, RegressionRange4, 3 and 2 map to 4, 2 and 1, and any other
                // setting gives 0.75.
                return appSetting.OptionParameter.RegressionRange.ToGuards()
                    .When(VenusCore.Gears.Parameters.RegressionRange.RegressionRange4, 4d)
                    .When(VenusCore.Gears.Parameters.RegressionRange.RegressionRange3, 2d)
                    .When(VenusCore.Gears.Parameters.RegressionRange.RegressionRange2, 1d)
                    .Return(0.75);
            }
        }

        /// <summary>トーン検索閾値を取得します。</summary>
        public double ToneSeekCriterion
        {
            get
            {
                // As the chain reads, ToneSeekCriterion4, 3 and 2 map to 10, 5 and 2, and any
                // other setting gives 1.
                return appSetting.OptionParameter.ToneSeekCriterion.ToGuards()
                    .When(VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion4, 10d)
                    .When(VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion3, 5d)
                    .When(VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion2, 2d)
                    .Return(1d);
            }
        }
    }
}
