using ENVIS.DAL;
using System.IO.Compression;
using System.Windows.Forms;
using System.ServiceProcess;
using ENVIS.Model;
using System.Net.Http;
using System.DirectoryServices.AccountManagement;
using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;
using QUADETOR.Types;
using DevExpress.Xpo.DB;
using Meziantou.Framework.Win32;
using QUADETOR.Structures;
using static ENVIS.Model.UniPropDesc;
using static System.Windows.Forms.LinkLabel;

namespace ENVIS.Business
{
    public partial class ServiceHome
    {

    }
}
