/*
 * Borderless, non-top-level form so a host can embed it as a child control. Each of the four
 * actions binds one button and a null action hides it. The Next button's state comes from the exit
 * predicate, but it is re-evaluated only when UpdateCanNext is called: once in the constructor,
 * and afterwards whenever the host calls it after the condition may have changed. The text setters
 * only fill labels and buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.Batch
{
    /// <summary>
    /// 一括設定・ウィザード画面の上部。タイトル、説明、手順(現在の手順を[]で示す)と、
    /// その他(before)/戻る(after)/次へ(forward)/終了(cancel)のボタンを持つ。渡されなかった操作の
    /// ボタンは表示しない。次へボタンは exit が false を返す間は押せない。
    /// </summary>
    public class BatchHead : Form
    {
        private readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Label lblNavi = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly Label lblText = new Label { Dock = DockStyle.Fill };
        private readonly Button btnOther = new Button { AutoSize = true };
        private readonly Button btnReturn = new Button { AutoSize = true };
        private readonly Button btnNext = new Button { AutoSize = true };
        private readonly Button btnEnd = new Button { AutoSize = true };
        /// <summary>
        /// Null means Next is always enabled.
        /// </summary>
        private readonly Func<bool> canNext;

        public BatchHead(Action before, Action after, Action forward, Action cancel, Func<bool> exit = null)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.canNext = exit;
            lblTitle.Font = new Font(Font, FontStyle.Bold);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, FlowDirection = FlowDirection.LeftToRight };
            Bind(buttons, btnOther, before);
            Bind(buttons, btnReturn, after);
            Bind(buttons, btnNext, forward);
            Bind(buttons, btnEnd, cancel);
            // Docking runs from the last-added control back, so the title docks at the very top,
            // the step line below it, the buttons on the right, and the text fills what is left.
            Controls.Add(lblText);
            Controls.Add(buttons);
            Controls.Add(lblNavi);
            Controls.Add(lblTitle);
            UpdateCanNext();
        }

        private static void Bind(FlowLayoutPanel buttons, Button button, Action action)
        {
            // A hidden button is still added to the row so all four keep their positions when
            // shown.
            button.Visible = action != null;
            if (action != null) button.Click += (s, e) => action();
            buttons.Controls.Add(button);
        }

        public void SetTitle(string text) { lblTitle.Text = text; }
        public void SetText(string text) { lblText.Text = text; }
        public void SetOtherText(string text) { btnOther.Text = text; }
        public void SetReturnText(string text) { btnReturn.Text = text; }
        public void SetNextText(string text) { btnNext.Text = text; }
        public void SetEndText(string text) { btnEnd.Text = text; }

        /// <summary>手順の並び(navi)の中で現在の手順(current)を[]で囲んで表示する</summary>
        public void SetNavi(string navi, string current)
        {
            // Example: navi "Select > Set > Save" with current "Set" shows "Select > [Set] >
            // Save"; every occurrence is bracketed, and current must not be empty because
            // String.Replace throws on an empty old value.
            lblNavi.Text = navi.Replace(current, "[" + current + "]");
        }

        public void VisibleNavi(bool visible)
        {
            lblNavi.Visible = visible;
        }

        public void UpdateCanNext()
        {
            // With no predicate Next stays enabled; otherwise it follows the predicate's current
            // answer.
            btnNext.Enabled = canNext == null || canNext();
        }
    }
}
