using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PririNix.Welbelor.Win
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            LblVersion.Text = string.Format("Version: {0}", version);
            System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);
            LbCopyright.Text = myFileVersionInfo.LegalCopyright;
            Text = myFileVersionInfo.ProductName;

            LbZalvaren.Font = new System.Drawing.Font("Lucida Console", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

            ReallyCenterToScreen();
        }

        //This CenterToScreeen() works best upon Form show
        //and takes into account which screen we are on as well as the task bar.
        protected void ReallyCenterToScreen()
        {
            // The working area leaves out the task bar. For a 1920-wide area at X=0 and a form 836
            // pixels wide, X is (1920-836)/2=542; Math.Max keeps the top-left corner inside the
            // area when the form is larger than it.
            Screen screen = Screen.FromControl(this);
            Rectangle area = screen.WorkingArea;
            this.Location = new System.Drawing.Point()
            {
                X = Math.Max(area.X, area.X + (area.Width - this.Width) / 2),
                Y = Math.Max(area.Y, area.Y + (area.Height - this.Height) / 2)
            };
        }

        private void BtFermer_Click(object sender, EventArgs e)
        {
            Close();
        }
    }   
}
