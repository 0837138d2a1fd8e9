/*
 * Appends keyed extra texts to a form's caption after a remembered base title. Each Add updates
 * the stored texts and then rebuilds the whole caption from the base title plus every stored text,
 * in the order AllKeys yields them.
 */
using System;
using System.Collections.Generic;
using BelsaVo;
using System.Windows.Forms;

namespace BelsaVo
{
	public class ExtraTitleManager
	{
		Form Form;
		string Title;
		NameObjectCollection<string> Texts = new NameObjectCollection<string>();

		public ExtraTitleManager(Form form)
		{
			Form = form;
			Title = Form.Text;
			// If the form has no caption yet, its first later caption change becomes the base
			// title, and the handler then unhooks itself.
			if (string.IsNullOrEmpty(Title))
			{
				Form.TextChanged += new EventHandler(form_TextChanged);
			}
		}

		void form_TextChanged(object sender, EventArgs e)
		{
			Title = Form.Text;
			Form.TextChanged -= new EventHandler(form_TextChanged);
		}

		/// <summary>
		/// Calls to this method exist only in DEBUG builds; in other builds they are removed.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public void DebugAdd(string key, string text)
		{
			Add(key, text);
		}

		public void Add(string key, string text)
		{
			// A null key skips the update and only refreshes the caption; a null text removes the
			// key.
			if (key != null)
			{
				if (text == null)
				{
					Texts.Remove(key);
				}
				else
				{
					Texts[key] = text;
				}
			}

			string xFrm = Title;
			foreach (string xKey in Texts.AllKeys)
			{
				string xVal = Texts[xKey];
				if (xVal == null) { continue; }
				// A text of "*" is appended bare and any other text is put in parentheses, e.g.
				// title Editor with texts "a" then "*" gives Editor(a)*.
				xFrm += (xVal == "*" ? xVal : "(" + xVal + ")");
			}

			Form.Text = xFrm;
		}

	}
}
