/*
 * Shows Go rank titles in a WinForms combo box and converts the selected text to and from a Rank.
 * Setting Content clears the items and, only when Gbl.RunTime is true, refills them from rows and
 * columns of WqData's amateur and professional title tables. Value parses Text with Rank.From
 * after removing a leading "xxxx - " part. Its setter picks the first item whose parsed Rank
 * equals the given value.
 */
using System.Windows.Forms;
using System;
using BelsaVo.Wq;

namespace BelsaVo.Wq
{
    //围棋级别控件
    public class RankComboBox : ComboBox
    {
        public enum ContentType
        {
            无,
            所有级别,
            所有级别包括专业,
            围棋题目,
            围棋题目细分,
        }

        ContentType content;
        public ContentType Content
        {
            get { return content; }
            set
            {
                // Assigning the current value returns at once, so the items are not cleared or
                // rebuilt.
                if (this.content == value) return;
                this.content = value;
                this.Items.Clear();
                // Outside run time the list stays empty, but the new content is already stored.
                if (!Gbl.RunTime)
                {
                    return;
                }
                switch (this.content)
                {
                    case ContentType.所有级别:
                    case ContentType.所有级别包括专业:
                        foreach (var lv in WqData.业余级别称号) this.Items.Add(lv[0]);
                        // Professional titles come after the amateur ones, and both use column 0
                        // of their rows.
                        if (this.content == ContentType.所有级别包括专业) foreach (var lv in WqData.专业级别称号) this.Items.Add(lv[0]);
                        break;
                    case ContentType.围棋题目:
                        // Adds column 5 of rows 5, 10, 15, 20 and 24, then column 4 of rows 25 to
                        // 31, then the literal. That gives 5 + 7 + 1 = 13 items.
                        Items.Add(WqData.业余级别称号[5][5]);
                        Items.Add(WqData.业余级别称号[10][5]);
                        Items.Add(WqData.业余级别称号[15][5]);
                        Items.Add(WqData.业余级别称号[20][5]);
                        Items.Add(WqData.业余级别称号[24][5]);
                        for (int lvKey = 25; lvKey < 32; lvKey++)
                        {
                            Items.Add(WqData.业余级别称号[lvKey][4]);
                        }
                        Items.Add("专业阶段");
                        break;
                    case ContentType.围棋题目细分:
                        foreach (var lv in WqData.业余级别称号) this.Items.Add(lv[4]);
                        Items.Add("专业阶段");
                        break;
                    // ContentType.无 and any unlisted value leave the cleared list empty.
                    default:
                        return;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public Rank Value
        {
            get
            {
                // A four-character text ending in 阶段, such as the "专业阶段" item, is parsed whole.
                if (this.Text.Length == 4 && this.Text.EndsWith("阶段")) return Rank.From(this.Text);
                string txt = this.Text;
                // When " - " starts at index 4, the first 7 characters are dropped: 4 before the
                // separator plus the 3 of " - ". For example, "ABCD - rest" becomes "rest".
                if (txt.IndexOf(" - ") == 4) txt = txt.Substring(7);
                return Rank.From(txt);
            }
            set
            {
                foreach (string item in Items)
                {
                    string rank;
                    // Finding "阶段 - " at index 2 also puts " - " at index 4, so this strips the
                    // same 7 characters as the getter.
                    if (item.IndexOf("阶段 - ") == 2) rank = item.Substring(7);
                    else rank = item;
                    if (Rank.From(rank) == value)
                    {
                        SelectedItem = item;
                        return;
                    }
                }
                // If no item matches, the selection is cleared instead of keeping the old item.
                SelectedIndex = -1;
            }
        }

        public RankComboBox()
        {
            RightToLeft = RightToLeft.No;
        }
    }
}
