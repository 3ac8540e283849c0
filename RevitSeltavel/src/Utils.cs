using System.Windows.Forms;

namespace RevitSeltavel
{
    public static class Utils
    {
        /// <summary>
        /// Shows a help balloon over the control; title and text are resource keys
        /// </summary>
        public static void ShowHelpToolTip(Control control, string titleKey, string textKey)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.IsBalloon = true;
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ToolTipTitle = SeltavelApplication.GetResourceString(titleKey);
            toolTip.SetToolTip(control, SeltavelApplication.GetResourceString(textKey));
        }
    }
}
