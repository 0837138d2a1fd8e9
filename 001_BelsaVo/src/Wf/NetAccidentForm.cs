/*
 * Shows one modal dialog when client sockets lose their connection, and gathers every failed
 * socket into one list while that dialog is open. Run creates and shows the dialog, or adds the
 * socket to the dialog that is already showing. The retry button asks each listed socket to
 * reconnect. A success removes the socket from the list, and the dialog closes with OK once the
 * list is empty; a failure re-enables the button. Any dialog result other than OK exits the
 * application.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public partial class NetAccidentForm : Form
    {
        static NetAccidentForm Current;
        public static void Run(ClientSocket so, string errorMsg)
        {
            if (Current == null)
            {
                Current = new NetAccidentForm();
                Current.AddSocket(so);
                DialogResult result = Current.ShowDialog(BelsaVo.Gbl.MainForm);
                // Cleared after the dialog closes, so the next failure opens a fresh dialog
                // instead of adding to a closed one.
                Current = null;
                if (result != DialogResult.OK)
                    Application.Exit();
            }
            else
            {
                Current.AddSocket(so);
            }
        }
        void AddSocket(ClientSocket so)
        {
            SoList.Add(so);
            tb信息.AddMsg("很抱歉！目前无法连接到服务网络" + so.Name2 + "。\r\n请检查设备的网络环境然后重新尝试。");
        }

        List<ClientSocket> SoList = new List<ClientSocket>();

        private NetAccidentForm()
        {
            InitializeComponent();
        }
        private void btn重试_Click(object sender, EventArgs e)
        {
            btn重试.Enabled = false;
            progressBar1.Value = 0;
            progressBar1.Visible = true;
            progressBar1.Value = 100;

            foreach (var so in SoList)
            {
                ClientSocket currSo = so;
                tb信息.AddMsg("正在重新连接......" + currSo.Name2);
                so.ReConnect(() =>
                {
                    tb信息.AddMsg("已重新连接成功。" + currSo.Name2);
                    SoList.Remove(currSo);
                    if (SoList.Count == 0)
                        this.DialogResult = DialogResult.OK;
                }, () =>
                    {
                        tb信息.AddMsg("连接失败。" + currSo.Name2);
                        btn重试.Enabled = true;
                    });
            }
        }
    }
}
