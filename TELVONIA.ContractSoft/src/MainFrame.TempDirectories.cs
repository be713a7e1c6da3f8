/*
 * Holds two static fields shared by every MainFrame instance: a list of directory path strings and
 * a root directory string, both set when the class is first loaded.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using TELVONIA.ContractSoft.Service;
using TELVONIA.FormUI;
using TELVONIA.Common;
using Newtonsoft.Json;
using TELVONIA.Common.Security;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using log4net;
using DevExpress.XtraEditors.Controls;

namespace TELVONIA.ContractSoft
{
    public partial class MainFrame : RibbonForm
    {

        private static List<string> tempDirectories = new List<string>();

        private static string rootDirectory = string.Empty;
    }
}
