namespace TaldeLin
{
    using System.Windows.Forms;

    /// <summary>
    /// One step of the wizard. The page sets whether Next may leave it, and the message shown
    /// when it may not; FrmTaldeLin reads both.
    /// </summary>
    public class WizardPage : UserControl
    {
        public bool IsAllowNext { get; set; }

        public string ErrorString { get; set; }
    }
}
