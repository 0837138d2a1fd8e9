/*
 * BasePage is a base UserControl for pages: it hooks VisibleChanged to an overridable handler and
 * exposes the global main form.
 */
namespace BelsaVo.WelsaVel {
  using BelsaVo;
  using System;
  using System.Windows.Forms;

  public class BasePage : UserControl {
    protected MainForm MainForm { get { return (MainForm)Gbl.MainForm; } }
    public BasePage() {
      VisibleChanged += BasePage_VisibleChanged;
    }
    protected virtual void BasePage_VisibleChanged(object sender, EventArgs e) {

    }
  }
}
