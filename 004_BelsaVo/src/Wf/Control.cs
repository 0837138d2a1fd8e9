/*
 * Subclasses the WinForms controls under BelsaVo.Wf; most add nothing, and a few change defaults
 * or behavior. ImageButton swaps to a generated checked image, ContextMenuStrip will not open
 * while empty, and LinkLabel takes its link from angle brackets. BirthdayControl chains three
 * combo boxes through SelectedIndexChanged: choosing a year fills the months, and choosing a month
 * rebuilds the days.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;




namespace BelsaVo.Wf {
	public class RichTextBox : System.Windows.Forms.RichTextBox {
		public RichTextBox() { }
	}

	public class Button : System.Windows.Forms.Button {
		public Button() { }
	}

	public class ImageButton : Button {
		/// <summary>
		/// The Image setter stores ImgNormal; ImgChecked is built from it on the first check and
		/// then reused.
		/// </summary>
		Image ImgNormal;
		Image ImgChecked;
		new public Image Image {
			get { return base.Image; }
			set { base.Image = (ImgNormal = value); }
		}

		bool chk;
		public bool Checked {
			get { return chk; }
			set {
				if (chk == value)
					return;
				if (!Enabled)		// 初始时为Disable状态
					return;

				// This line assigns the new value and branches on it. ImgNormal must be a Bitmap
				// for the cast to succeed, and a disabled button ignores any change.
				if (chk = value) {
					if (ImgChecked == null)
						ImgChecked = BmpHelper.Checked32((Bitmap)ImgNormal);
					base.Image = ImgChecked;
				}
				else
					base.Image = ImgNormal;

				Invalidate();
			}
		}
	}


	public class DateTimePicker : System.Windows.Forms.DateTimePicker {
		public DateTimePicker() {
			ImeMode = ImeMode.Disable;		//  设置这个输入法状态不起作用. 只能强制处理WM_IME_SET_CONTEXT消息.
		}
	}

	public class CheckBox : System.Windows.Forms.CheckBox {
		public CheckBox() { }
	}

	public class RadioButton : System.Windows.Forms.RadioButton {
		public RadioButton() {
			AutoSize = true;
		}
	}

	public class ComboBox : System.Windows.Forms.ComboBox {
		public ComboBox() { }
	}

	public class ListBox : System.Windows.Forms.ListBox {
		public ListBox() { }
	}

	public class GroupBox : System.Windows.Forms.GroupBox {
		public GroupBox() { }
	}

	public class ContextMenuStrip : System.Windows.Forms.ContextMenuStrip {
		public ContextMenuStrip() {
			Opacity = 0.85;
		}

		public ContextMenuStrip(System.ComponentModel.IContainer cont)
			: base(cont) {
			Opacity = 0.85;
		}

		protected override void OnOpening(CancelEventArgs e) {
			// Calling the base first lets Opening handlers add items before the emptiness check.
			base.OnOpening(e);
			e.Cancel = Items.Count == 0;		// force not to show ContextMenu if Item.Count==0
		}
	} 

	public class TabControl : System.Windows.Forms.TabControl {
		public TabControl() { }
	}

	public class DataGridView : System.Windows.Forms.DataGridView {
		public DataGridView() { }
	}

	public class ToolTip : System.Windows.Forms.ToolTip {
		public ToolTip() { }
		public ToolTip(System.ComponentModel.IContainer cont) : base(cont) { }
	}

	public class NumericUpDown : System.Windows.Forms.NumericUpDown {
		public NumericUpDown() {
			Accelerations.Add(new NumericUpDownAcceleration(0, 5));
		}
	}

	public class UserControl : System.Windows.Forms.UserControl {
		public UserControl() { }
	}

	public class Timer : System.Windows.Forms.Timer {
		public Timer() { }
		public Timer(IContainer cont) : base(cont) { }
	}

	public class LinkLabel : System.Windows.Forms.LinkLabel {
		string linkText;
		// 可以通过用<>括起来的方式指定. 例如 -> "我的<完整名单>"
		public string LinkText {
			get { return linkText; }
			set {
				if (linkText == value)
					return;
				linkText = value;
				// Uses the first < and the first >. If < is missing or not before >, the text is
				// shown plainly with an empty LinkArea. For "我的<完整名单>", l=2 and r=7, so Text is
				// "我的完整名单" and LinkArea(2, 4) covers the bracketed part.
				int l = linkText.IndexOf("<");
				int r = linkText.IndexOf(">");
				if (l < 0 || l >= r) {
					Text = linkText;
					LinkArea = new LinkArea();
				}
				else {
					Text = linkText.Substring(0, l) + linkText.Substring(l + 1, r - l - 1) + linkText.Substring(r + 1);
					LinkArea = new LinkArea(l, r - l - 1);
				}
			}
		}

		/// <summary>
		/// DefaultValue(true) matches the constructor, so the designer does not serialize AutoSize
		/// while it is true.
		/// </summary>
		[DefaultValue(true)]
		public override bool AutoSize {
			
			get {
				return base.AutoSize;
			}
			set {
				base.AutoSize = value;
			}
		}

		public LinkLabel() {
			AutoSize = true;
			TextAlign = ContentAlignment.MiddleLeft;
		}
	}


	public class BirthdayControl : UserControl {
		Label label1;
		Label label2;
		Label label3;
		ComboBox cbo年;
		ComboBox cbo月;
		ComboBox cbo日;

		public DateTime Value {
			get {
				// A combo without a parsable number gives default(DateTime), which equals
				// DateTime.MinValue, the value the setter ignores.
				int nian;
				if (!int.TryParse(cbo年.Text, out nian))
					return new DateTime();
				int yue;
				if (!int.TryParse(cbo月.Text, out yue))
					return new DateTime();
				int ri;
				if (!int.TryParse(cbo日.Text, out ri))
					return new DateTime();
				return new DateTime(nian, yue, ri);
			}
			set {
				if (value == DateTime.MinValue)
					return;

				// The order matters: the year event fills the month list, and the month event
				// fills the day list, before the next index is set. A year not in the list (this
				// year) leaves month and day alone, as NewUserForm.Set生日 does.
				cbo年.SelectedItem = value.Year;
				if (!value.Year.Equals(cbo年.SelectedItem))
					return;
				cbo月.SelectedIndex = value.Month - 1;
				cbo日.SelectedIndex = value.Day - 1;
			}
		}

		public BirthdayControl() {
			InitializeComponent();

			// Years run from last year down to 1920, newest first; the current year is not
			// offered.
			for (int i = DateTime.Today.Year - 1; i >= 1920; --i) {
				cbo年.Items.Add(i);
			}
			cbo年.SelectedIndexChanged += cbo年_SelectedIndexChanged;
			cbo月.SelectedIndexChanged += cbo月_SelectedIndexChanged;
		}

		void cbo年_SelectedIndexChanged(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(cbo年.Text)) {
				cbo月.Items.Clear();
				return;
			}

			// The first year chosen fills months 1–12 without selecting one. Later year changes
			// rebuild the day list, because February depends on the year.
			if (cbo月.Items.Count == 0) {
				for (int z = 1; z <= 12; ++z) {
					cbo月.Items.Add(z);
				}
			}
			else
				cbo月_SelectedIndexChanged(cbo月, EventArgs.Empty);
		}

		void cbo月_SelectedIndexChanged(object sender, EventArgs e) {
			// The old day is saved before the list is cleared so it can be selected again. A day
			// the new month lacks falls back to the month's last day, so 31 becomes 30 for April.
			string day = cbo日.Text;
			cbo日.Items.Clear();
			if (string.IsNullOrEmpty(cbo月.Text))
				return;

			int year = Convert.ToInt32(cbo年.Text);
			int mon = Convert.ToInt32(cbo月.Text);
			int count = DateTime.DaysInMonth(year, mon);
			for (int z = 1; z <= count; ++z) {
				cbo日.Items.Add(z);
			}
			if (string.IsNullOrEmpty(day))
				return;

			if (!cbo日.Items.Contains(Convert.ToInt32(day))) {
				cbo日.SelectedIndex = count - 1;
				return;
			}
			cbo日.SelectedIndex = Convert.ToInt32(day) - 1;
		}

		public void Clear() {
			cbo年.SelectedItem = null;
			cbo月.SelectedItem = null;
			cbo日.SelectedItem = null;
		}

		/// <summary>
		/// Lays out three drop-down-only combos in one 215×20 row, each followed by its 年, 月 or 日
		/// label. DropDownList limits the text to list items, so the parses in Value succeed once
		/// each combo has a selection.
		/// </summary>
		void InitializeComponent() {
			cbo年 = new ComboBox();
			label1 = new Label();
			label2 = new Label();
			cbo月 = new ComboBox();
			label3 = new Label();
			cbo日 = new ComboBox();
			SuspendLayout();
			// cbo年
			cbo年.DropDownStyle = ComboBoxStyle.DropDownList;
			cbo年.Font = new Font("宋体", 9F);
			cbo年.FormattingEnabled = true;
			cbo年.ImeMode = ImeMode.Close;
			cbo年.Location = new Point(0, 0);
			cbo年.Name = "cbo年";
			cbo年.Size = new Size(61, 20);
			cbo年.TabIndex = 0;
			// label1
			label1.Location = new Point(67, 3);
			label1.Name = "label1";
			label1.Size = new Size(17, 12);
			label1.TabIndex = 1;
			label1.Text = "年";
			label1.TextAlign = ContentAlignment.MiddleLeft;
			// cbo月
			cbo月.DropDownStyle = ComboBoxStyle.DropDownList;
			cbo月.Font = new Font("宋体", 9F);
			cbo月.FormattingEnabled = true;
			cbo月.ImeMode = ImeMode.Close;
			cbo月.Location = new Point(90, 0);
			cbo月.Name = "cbo月";
			cbo月.Size = new Size(35, 20);
			cbo月.TabIndex = 2;
			// label2
			label2.Location = new Point(131, 3);
			label2.Name = "label2";
			label2.Size = new Size(17, 12);
			label2.TabIndex = 3;
			label2.Text = "月";
			label2.TextAlign = ContentAlignment.MiddleLeft;
			// cbo日
			cbo日.DropDownStyle = ComboBoxStyle.DropDownList;
			cbo日.Font = new Font("宋体", 9F);
			cbo日.FormattingEnabled = true;
			cbo日.ImeMode = ImeMode.Close;
			cbo日.Location = new Point(154, 0);
			cbo日.Name = "cbo日";
			cbo日.Size = new Size(35, 20);
			cbo日.TabIndex = 4;
			// label3
			label3.Location = new Point(195, 3);
			label3.Name = "label3";
			label3.Size = new Size(17, 12);
			label3.TabIndex = 5;
			label3.Text = "日";
			label3.TextAlign = ContentAlignment.MiddleLeft;
			// BirthdayControl
			Controls.Add(label3);
			Controls.Add(cbo日);
			Controls.Add(label2);
			Controls.Add(cbo月);
			Controls.Add(label1);
			Controls.Add(cbo年);
			Name = "BirthdayControl";
			Size = new Size(215, 20);
			ResumeLayout(false);
			PerformLayout();
		}
	}

}
