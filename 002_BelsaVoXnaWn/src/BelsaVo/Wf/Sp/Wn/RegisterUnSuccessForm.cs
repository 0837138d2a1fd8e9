/*
 * Windows Forms dialog for a failed registration, with a message label callers can set. OK is the
 * Enter-key accept button and closes with DialogResult.OK; the link opens a web page.
 */
namespace BelsaVo.Wf.Sp.Wn
{
  public class RegisterUnSuccessForm : BelsaVo.Wf.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnOk;
    public System.Windows.Forms.Label lblMessage;
    private System.Windows.Forms.LinkLabel linkLabel1;

    public RegisterUnSuccessForm()
    {
      this.InitializeComponent();
      // Puts the global message-box title and a dash before the designer title.
      this.Text = BelsaVo.Gbl.MessageBoxTitle + " - " + this.Text;
    }

    private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      BelsaVo.Gbl.ConnectUrl("http://www.vendor.example");
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (BelsaVo.Wf.Sp.Wn.RegisterUnSuccessForm));
      this.lblMessage = new System.Windows.Forms.Label();
      this.btnOk = new System.Windows.Forms.Button();
      this.linkLabel1 = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      this.lblMessage.BackColor = System.Drawing.Color.Transparent;
      componentResourceManager.ApplyResources(this.lblMessage, "lblMessage");
      this.lblMessage.Name = "lblMessage";
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      componentResourceManager.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      componentResourceManager.ApplyResources(this.linkLabel1, "linkLabel1");
      this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.TabStop = true;
      this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
      this.AcceptButton = this.btnOk;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackgroundImage = (System.Drawing.Image) (System.Drawing.Bitmap) BelsaVo.R.充值失败;
      componentResourceManager.ApplyResources(this, "$this");
      this.Controls.Add(this.linkLabel1);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.lblMessage);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RegisterUnSuccessForm";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
