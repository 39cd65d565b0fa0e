/*
 * Holds Name, Text, Enabled and a click Action for a WinForms ToolStripItem, and each setter calls
 * OnPropertyChanged on every assignment, even when the value is unchanged. Bind passes
 * AddPropertyChanged one callback per property, and each callback copies that value onto the given
 * item.
 */
using System;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.CommonControls.ViewModel
{
    public class UserToolStripItemViewModel : IImpleNotifyPropertyChanged
    {
        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                this.OnPropertyChanged(o => o.Name);
            }
        }

        public string Text
        {
            get { return mText; }
            set
            {
                mText = value;
                this.OnPropertyChanged(o => o.Text);
            }
        }

        public bool Enabled
        {
            get { return mEnabled; }
            set
            {
                mEnabled = value;
                this.OnPropertyChanged(o => o.Enabled);
            }
        }
        public Action ClickEvent
        {
            get { return mClickEvent; }
            set
            {
                mClickEvent = value;
                this.OnPropertyChanged(o => o.ClickEvent);
            }
        }

        private System.ComponentModel.PropertyChangedEventHandler mPropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { mPropertyChanged += value; }
            remove { mPropertyChanged -= value; }
        }
        /// <summary>
        /// Exposes the delegate behind PropertyChanged, which outside code cannot read through the
        /// event itself.
        /// </summary>
        public System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler
        {
            get
            {
                return mPropertyChanged;
            }
        }

        private string mName;
        private string mText;
        private bool mEnabled;
        private Action mClickEvent;
        public void Bind(ToolStripItem toolStripItem)
        {
            this.AddPropertyChanged(x => x.Name, x => { toolStripItem.Name = x.Name; });
            this.AddPropertyChanged(x => x.Text, x => { toolStripItem.Text = x.Text; });
            this.AddPropertyChanged(x => x.Enabled, x => { toolStripItem.Enabled = x.Enabled; });
            // Each Bind call captures its own flag, so a bound item subscribes to Click at most
            // once, however often ClickEvent is reassigned.
            bool clickHandlerAdded = false;
            this.AddPropertyChanged(x => x.ClickEvent, x =>
            {
                if (clickHandlerAdded)
                {
                    return;
                }
                clickHandlerAdded = true;
                // The handler reads x.ClickEvent when the click happens, so a later assignment
                // changes what runs without adding another subscription.
                toolStripItem.Click += (s, e) => { x.ClickEvent(); };
            });
        }
    }
}
