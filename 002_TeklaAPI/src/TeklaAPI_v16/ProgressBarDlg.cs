using System.Windows.Forms;

namespace TeklaAPI_v16
{
    /// <summary>
    /// Shows how many of the views have been updated.
    /// </summary>
    public class ProgressBarDlg : Form
    {
        private readonly ProgressBar progressBar = new ProgressBar();

        public ProgressBarDlg()
        {
            Text = "TeklaAPI";
            progressBar.Dock = DockStyle.Fill;
            Controls.Add(progressBar);
        }

        public void SetProgressBarMax(int nMax)
        {
            progressBar.Maximum = nMax;
        }

        /// Advances the bar by nSteps
        public void SetProgressBar(int nSteps)
        {
            progressBar.Increment(nSteps);
        }
    }
}
