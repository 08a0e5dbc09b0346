/*
 * A Windows form that drives one shared Odb2GbrModel. On load it starts the service and
 * initialises the model. Choosing a folder fills the step list and the layer checklist. Convert
 * copies the checked layers into the model and runs OdbToGerber on a background worker, whose
 * progress moves the bar and whose completion shows an exception, a nonzero status code, or the
 * output path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Odb2Gbr.Model;

namespace Odb2Gbr
{
    public partial class MainForm : Form
    {
        private Odb2GbrModel model = new Odb2GbrModel();

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 啟動服務並初始化
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Odb2GbrModel.StartService();
            model.Init();
            lblStatus.Text = "初始化狀態:" + model.initStatus;
        }

        /// <summary>
        /// 選擇料號,列出Step和Layer
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            txtPath.Text = folderBrowserDialog.SelectedPath;
            model.SetOdbPath(folderBrowserDialog.SelectedPath);
            cmbStep.DataSource = model.Steps;
            // The list is cleared before the null check, so a folder that yields no layer names
            // leaves it empty instead of showing the previous job's layers.
            clbLayers.Items.Clear();
            if (model.LayerNames != null)
            {
                clbLayers.Items.AddRange(model.LayerNames.ToArray());
            }
        }

        private void cmbStep_SelectedIndexChanged(object sender, EventArgs e)
        {
            model.CurrentStep = cmbStep.SelectedItem as string;
        }

        /// <summary>
        /// 轉換已勾選的Layer
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            // Empties the earlier selection so layers checked for a previous run are not converted
            // again.
            model.Clear();
            foreach (var item in clbLayers.CheckedItems)
            {
                model.SelectedLayerNames.Add(item.ToString());
            }
            progressBar.Value = 0;
            // The progress handler sets Value to ProgressPercentage + 1, so two layers reporting 0
            // and 1 give values 1 and 2, which fills the bar.
            progressBar.Maximum = model.SelectedLayerNames.Count;
            btnConvert.Enabled = false;
            // The button stays disabled until RunWorkerCompleted, so a second run cannot start
            // while the worker is busy.
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is passed in so the model can report progress through it, and the
            // returned status code becomes e.Result.
            e.Result = model.OdbToGerber(sender);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage + 1;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnConvert.Enabled = true;
            if (e.Error != null)
            {
                lblStatus.Text = "輸出料號出錯:" + e.Error.Message;
            }
            else if ((int)e.Result != 0)
            {
                lblStatus.Text = "輸出料號出錯,狀態碼:" + e.Result;
            }
            else
            {
                lblStatus.Text = "輸出完成,位置:" + model.OutputPath;
            }
        }
    }
}
