/*
 * Thin WinForms subclasses: a label that auto-sizes with middle-left text by default, a
 * transparent-background label built on it, and an empty rich text box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
	public class Label : System.Windows.Forms.Label
	{
		/// <summary>
		/// The DefaultValue attributes match the constructor's settings, so the designer does not
		/// write them out.
		/// </summary>
		[System.ComponentModel.DefaultValue(ContentAlignment.MiddleLeft)]
		public override ContentAlignment TextAlign
		{
			get
			{
				return base.TextAlign;
			}
			set
			{
				base.TextAlign = value;
			}
		}

		[DefaultValue(true)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
			}
		}

		public Label()
		{
			TextAlign = ContentAlignment.MiddleLeft;
			AutoSize = true;
		}

	}

	/// <summary>
	/// 透明标签
	/// </summary>
	public class GsTransparentLabel : Label
	{
		public GsTransparentLabel()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// UpdateStyles applies the changed style bit to the existing control.
			this.UpdateStyles();
		}


	}

	public class RichTextBox : System.Windows.Forms.RichTextBox
	{


		public RichTextBox()
		{
		}





	}

}
