using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using _SoltaNo.Base.Help;
using TELVONIA.Common;
using TELVONIA.Common.DTO;

namespace TELVONIA.ContractSoft
{
    /// <summary>
    /// 新建向导：从服务器选择合同条目和工作目录，创建项目
    /// </summary>
    public class ProjectWizardForm : Form
    {
        private ListView lv_Contracts = new ListView();
        private TextBox txt_WorkPath = new TextBox();

        public ProjectWizardForm()
        {
            Text = "新建";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(640, 380);

            lv_Contracts.View = View.Details;
            lv_Contracts.FullRowSelect = true;
            lv_Contracts.MultiSelect = false;
            lv_Contracts.HideSelection = false;
            lv_Contracts.Location = new Point(10, 10);
            lv_Contracts.Size = new Size(620, 280);
            lv_Contracts.Columns.Add("合同名称", 200);
            lv_Contracts.Columns.Add("条目", 160);
            lv_Contracts.Columns.Add("合同模板", 180);
            lv_Contracts.Columns.Add("版本", 70);
            Controls.Add(lv_Contracts);

            Controls.Add(new Label { Text = "工作目录：", Location = new Point(10, 305), Size = new Size(80, 20) });
            txt_WorkPath.Location = new Point(90, 302);
            txt_WorkPath.Width = 460;
            txt_WorkPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Controls.Add(txt_WorkPath);
            Button btn_Browse = new Button { Text = "浏览...", Location = new Point(560, 300), Size = new Size(70, 26) };
            btn_Browse.Click += btn_Browse_Click;
            Controls.Add(btn_Browse);

            Button btn_OK = new Button { Text = "确定", Location = new Point(460, 340), Size = new Size(80, 28) };
            btn_OK.Click += btn_OK_Click;
            Button btn_Cancel = new Button { Text = "取消", Location = new Point(550, 340), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            Load += ProjectWizardForm_Load;
        }

        /// <summary>
        /// 加载服务器上的合同条目
        /// </summary>
        private void ProjectWizardForm_Load(object sender, EventArgs e)
        {
            try
            {
                string json = HttpHelp.Get(ApiHelper.GetProjectItemListConnections(), new Dictionary<string, string>());
                ApiResult<PageData<ContractDTO>> result = JsonConvert.DeserializeObject<ApiResult<PageData<ContractDTO>>>(json);
                foreach (ContractDTO contract in result.data.Data)
                {
                    ListViewItem item = new ListViewItem(new string[] { contract.Name, contract.ItemName, contract.ContractTemplateName, contract.Version });
                    item.Tag = contract;
                    lv_Contracts.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "ProjectWizardForm-ProjectWizardForm_Load", "", "", "", "", ex);
                MessageBox.Show("获取合同列表出错,请检查网络资源或联系系统管理员！");
            }
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txt_WorkPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txt_WorkPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (lv_Contracts.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择合同");
                return;
            }
            if (!Directory.Exists(txt_WorkPath.Text))
            {
                MessageBox.Show("请选择工作目录");
                return;
            }
            ContractDTO contract = (ContractDTO)lv_Contracts.SelectedItems[0].Tag;
            try
            {
                TXBuilder.project = new ProjectInfo { templateGuid = contract.ContractTemplateAguid };
                TXBuilder.bidGuid = contract.ItemAguid;
                TXBuilder.webTemplateGuid = contract.ContractTemplateAguid;
                TXBuilder.openType = "Create";
                TXBuilder.CreateProject(txt_WorkPath.Text, contract);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "ProjectWizardForm-btn_OK_Click", "", "", "", "", ex);
                MessageBox.Show("新建项目出错：" + ex.Message);
            }
        }
    }
}
