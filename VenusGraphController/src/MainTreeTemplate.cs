/*
 * An empty user control whose layout comes only from InitializeComponent.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public partial class mainTreeTemplate : UserControl
    {
        public mainTreeTemplate()
        {
            InitializeComponent();
        }
    }
}
