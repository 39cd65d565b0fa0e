// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinTabs): tab styles.
namespace Infragistics.Win.UltraWinTabs
{
    public enum TabStyle { Default, VisualStudio, VisualStudio2008 }
}
