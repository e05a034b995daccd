using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// The reply handling the dialogs of this folder share, done as DlgNewFile and DlgGroup do it.
    /// </summary>
    internal static class DialogReply
    {
        /// <summary>
        /// The successful reply of a finished worker, or null: after an error (logged and shown), once the dialog is closed, or for a
        /// failed reply (see Check).
        /// </summary>
        public static ResultResponse Get(Form dlg, RunWorkerCompletedEventArgs e, ILog log)
        {
            if (dlg.IsDisposed)
            {
                return null;
            }
            if (e.Error != null)
            {
                log.Info(e.Error.Message, e.Error);
                CommonUtils.ShowMessageBox(e.Error.Message, MyMessageBoxIcon.Error, dlg);
                return null;
            }
            return Check(dlg, e.Result as ResultResponse);
        }

        /// <summary>
        /// A failed reply gives null: msg "未登录" with data 20000006 signs the user out, any other failure shows its message.
        /// </summary>
        public static ResultResponse Check(Form dlg, ResultResponse result)
        {
            if (result == null || result.success)
            {
                return result;
            }
            if ("未登录".Equals(result.msg) && "20000006".Equals(CommonUtils.ObjToString(result.data)))
            {
                //触发登出
                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
            }
            else
            {
                CommonUtils.ShowMessageBox(result.msg, MyMessageBoxIcon.Error, dlg);
            }
            return null;
        }

        /// <summary>
        /// The rows of a list reply: data itself when it is an array, else the array under "datas".
        /// </summary>
        public static List<JObject> Rows(ResultResponse result)
        {
            JToken data = result == null ? null : result.data as JToken;
            if (data is JObject)
            {
                data = data["datas"];
            }
            return data is JArray ? data.Children().OfType<JObject>().ToList() : new List<JObject>();
        }
    }
}
