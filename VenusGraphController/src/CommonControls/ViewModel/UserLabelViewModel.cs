/*
 * Holds a Text value for a WinForms Label and calls OnPropertyChanged on every assignment. Bind
 * passes AddPropertyChanged a callback that copies Text onto the given Label.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.CommonControls.ViewModel
{
    public class UserLabelViewModel : IImpleNotifyPropertyChanged
    {
        public string Text
        {
            get { return mText; }
            set
            {
                mText = value;
                this.OnPropertyChanged(o => o.Text);
            }
        }

        private System.ComponentModel.PropertyChangedEventHandler mPropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { mPropertyChanged += value; }
            remove { mPropertyChanged -= value; }
        }
        /// <summary>
        /// Exposes the delegate behind PropertyChanged, because outside its own class a C# event
        /// can only be subscribed to or unsubscribed from, not read.
        /// </summary>
        public System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler
        {
            get
            {
                return mPropertyChanged;
            }
        }
        private string mText;

        public void Bind(Label label)
        {
            this.AddPropertyChanged(x => x.Text, x => { label.Text = x.Text; });
        }
    }
}
