/*
 * A numeric TextBox that filters keystrokes as they are typed and validates the whole text when
 * focus leaves. WndProc intercepts each character message, builds the text the keystroke would
 * produce with CreateChangedText, and lets it through only if IsValidInput accepts that text. On
 * Leave, the validation routine runs with a fresh CancelEventArgs and stores its Cancel result in
 * IsItemInvalid. Validation lets subscribers revise the parsed value through NumericAdjustRange,
 * reformats the text with CustomNumericFormat, and then lets NumericValidationCheck cancel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using VenusCommon;
using Drameza.CalculationModule;

namespace VenusGraphController.UserControllers
{
    public class FilterTextBox : TextBox
    {
        #region プロパティ

        /// <summary>
        /// フォーマット指定用文字列(入力後に入力文字列を数値書式変換して直される)
        /// </summary>
        public string CustomNumericFormat { get; set; }

        /// <summary>
        /// カスタムで中身が数値とみなされないものの指定
        /// ex) ("---", "+++", "not"など)
        /// </summary>
        public string ExcludeValue { get; set; }

        /// <summary>
        /// 検証結果保持
        /// </summary>
        public bool IsItemInvalid { get; set; }

        /// <summary>
        /// エラーメッセージID(メッセージボックス出力用 指定なしの場合はメッセージ表示なし)
        /// </summary>
        public string ErrorMessageId { get; set; }

        /// <summary>
        /// 最大値
        /// </summary>
        public double MaxValue = double.PositiveInfinity;

        /// <summary>
        /// 最小値
        /// </summary>
        public double MinValue = double.NegativeInfinity;
        #endregion
        #region イベント

        /// <summary>
        /// 数値範囲修正イベント
        /// </summary>
        public event EventHandler<ReviseEventArgs> NumericAdjustRange;
        /// <summary>
        /// 入力値チェックイベント
        /// </summary>
        public event CancelEventHandler NumericValidationCheck;

        #endregion
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FilterTextBox()
        {
            this.Leave += new EventHandler(FilterTextBox_Leave);
        }
        #endregion
        private void FilterTextBox_Leave(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            // The validation routine is called directly from Leave rather than through the
            // Validating event, so the result never stops focus from moving; it is only recorded.
            FilterTextBox_Validating(this, args);
            IsItemInvalid = args.Cancel;
        }

        private void FilterTextBox_Validating(object sender, CancelEventArgs e)
        {
            double dOutput;
            ReviseEventArgs args;
            // 入力値が数値として認識できるか
            if (double.TryParse(this.Text, out dOutput) || (string.IsNullOrEmpty(this.Text)))
            {
                // 数値範囲チェックイベントインスタンス生成
                args = new ReviseEventArgs();
                // With no subscriber, args keeps its default IsRevised of false and the parsed
                // value is used unchanged.
                if (NumericAdjustRange != null)
                {
                    NumericAdjustRange(this, args);
                }
                // 修正値が指定された場合(入力値を強制的に置き換える)
                if (args.IsRevised)
                {
                    // The revised value replaces only dOutput; it reaches Text only when
                    // CustomNumericFormat is set.
                    dOutput = args.RevisedValue;
                }

                // 出力フォーマット変換指示がある場合
                if (!string.IsNullOrEmpty(this.CustomNumericFormat))
                {
                    // Empty text leaves dOutput at 0 because TryParse fails, so it is also written
                    // back in the format: with "F2", empty becomes "0.00" and "3.14159" becomes
                    // "3.14".
                    this.Text = dOutput.ToString(this.CustomNumericFormat);
                }

                // バリデート指示がある場合
                if (NumericValidationCheck != null)
                {
                    // The caller's CancelEventArgs is passed on, so a handler setting Cancel makes
                    // the Leave handler mark the item invalid.
                    NumericValidationCheck(this, e);
                    if (e.Cancel)   // キャンセルの場合
                    {
                        ShowErrorMessage();
                        e.Cancel = true;
                    }
                }
            }
            // 値が空でもなく数値、除外値を指定している値でもない場合
            else if(!string.IsNullOrEmpty(this.Text) && this.Text != this.ExcludeValue)
            {
                // Text exactly equal to ExcludeValue skips both events and the error; any other
                // non-numeric, non-empty text is rejected.
                ShowErrorMessage();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        private void ShowErrorMessage()
        {
            if (!string.IsNullOrEmpty(ErrorMessageId))
            {
                // No message is shown when ErrorMessageId is null or empty, but the Cancel result
                // is still set by the caller.
                MsgBox.Show(ErrorMessageId, MessageBoxButtons.OK, MessageBoxIcon.Stop, "");
            }
        }

        #region FilterTextBox子クラス

        /// <summary>
        /// A NumericAdjustRange handler sets IsRevised and RevisedValue on the instance it receives
        /// to force a new value.
        /// </summary>
        public class ReviseEventArgs : EventArgs
        {
            public ReviseEventArgs()
            {
                IsRevised = false;
            }

            /// <summary>
            /// Creating the args with a value marks it revised at once.
            /// </summary>
            public ReviseEventArgs(double v)
            {
                RevisedValue = v;
                IsRevised= true;
            }

            /// <summary>
            /// 数値が修正済フラグ
            /// </summary>
            public bool IsRevised { get; set; }
            /// <summary>
            /// 修正値
            /// </summary>
            public double RevisedValue { get; set; }
        }

        #endregion
        #region 入力制限
        /// <summary>
        /// 入力値チェック
        /// </summary>
        /// <param name="temp">入力文字列</param>
        /// <returns>値が数値として認識される場合にtrue</returns>
        private bool IsValidInput(string temp)
        {
            // 入力値が数値と認識できるか否か
            double dOutput;
            // Digits, a decimal point and a leading sign pass; a single sign is turned into "-0" or
            // "+0" so that typing a sign can start an entry.
            const NumberStyles numStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign;

            // A lone sign would fail to parse, so it is padded before the check below.
            if (temp.Length == 1)  // 入力文字列が1文字だったら符号とみなす
            {
                if (temp[0] == '-' || temp[0] == '+')
                {
                    temp += "0";
                }
            }
            dOutput = 0.0;
            // These styles reject thousands separators, exponents and whitespace, so "1,000" or
            // "1e3" cannot be typed even though the default parse used on Leave would accept them.
            if (!double.TryParse(temp, numStyle, CultureInfo.CurrentCulture, out dOutput))  // 入力文字列が数値でない場合
            {
                return false;
            }
            // 入力文字列が数値の場合
            return true;
        }

        // 文字が入力された時に他のメッセージをフックして新しい値を生成。数値であるかどうかを判定する処理
        private const int WM_CHAR = 0x0102; // 文字入力時のメッセージID

        /// <summary>
        /// Builds the text that would result from the keystroke: Text "123" with SelectionStart 1
        /// and SelectionLength 1 and input "9" becomes "13", then "193".
        /// </summary>
        private string CreateChangedText(string inputText)
        {
            string temp;

            // 画面に表示されている文字列を変更後の文字列
            temp = Text;
            // キーボードから入力された文字列があったら挿入
            temp = temp.Remove(SelectionStart, SelectionLength);  // 指定した部分(初期が全部)を除いた文字列作成
            // An empty input string means only the selection is removed.
            if (inputText != string.Empty)   // 入力された文字列が空 -- 入力で削除の場合除かれる
            {
                temp = temp.Insert(SelectionStart, inputText); // キー入力の文字を挿入
            }
            return temp;
        }

        protected override void WndProc(ref Message m)
        {
            char input;
            string tempChange;

            switch (m.Msg)
            {
                case WM_CHAR:
                    // For a character message WParam carries the character code.
                    input = (char)m.WParam.ToInt32();

                    // Control characters such as Backspace and Enter always pass, so editing keys
                    // work even when the resulting text would not be numeric.
                    if (!Char.IsControl(input))    // 入力された文字が制御文字(削除、Back、Enterなど)以外の場合
                    {
                        tempChange = this.CreateChangedText(input.ToString());
                        // Not calling base drops the keystroke, so the character never reaches the
                        // box.
                        if (IsValidInput(tempChange))    // 新しい値が適正な場合
                        {
                            base.WndProc(ref m);
                        }
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }

                    break;
                default:
                    // Messages other than character input, such as a paste, are not filtered here,
                    // which is why the Leave check parses the text again.
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion
    }
}
