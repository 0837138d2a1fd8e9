/*
 * A topmost debug window that shows the screen's sprite tree, shows or hides a sprite through its
 * check box, and edits the selected sprite's position, scale and frame time. Run creates the form
 * and stores it in RunningForm, and closing the form clears that field, so the static helpers
 * return early when no form or selection exists. Selecting a node calls SetValues to copy the
 * sprite's values into the controls. The SettingValues flag stops the ValueChanged handlers from
 * writing those values back, so only user edits reach the sprite.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Xna
{
    public class DebugItemsForm : Form
    {
        /// <summary>
        /// Set by Run and reset to null by Form_FormClosed; the static members use it to reach the
        /// open form.
        /// </summary>
        public static DebugItemsForm RunningForm ;

        private Sprite currentItem ;
        /// <summary>
        /// True while code fills the controls, so the ValueChanged handlers return without touching
        /// the sprite.
        /// </summary>
        private bool SettingValues ;

        private IContainer components = null ;
        private GroupBox groupBox2 ;
        private System.Windows.Forms.Button btn立即刷新 ;
        private GroupBox groupBox3 ;
        private GsNumericUpDown nudV2X ;
        private GsNumericUpDown nudV2Y ;
        private Label label7 ;
        private Label label9 ;
        private SplitContainer splitContainer1 ;
        private TreeView tvItems ;
        private GsNumericUpDown nudScaleX ;
        private Label label8 ;
        private GsNumericUpDown nudScaleY ;
        private Label label14 ;
        private System.Windows.Forms.TextBox tb显示区域 ;
        private ListBox listBoxManagements ;
        private GsNumericUpDown nud动作延时 ;
        private Label label5 ;
        private System.Windows.Forms.TextBox tbCurrentItem ;
        private Label label2 ;
        private System.Windows.Forms.TextBox tbMap ;
        private Label label1 ;

        /// <summary>
        /// Each call creates a new form and replaces the reference held in RunningForm.
        /// </summary>
        public static void Run()
        {
            RunningForm = new DebugItemsForm() ;
            RunningForm.Show() ;
        }

        /// <summary>
        /// Calls are removed unless DEBUG is defined. Adds an overlay ScrnData to the screen
        /// manager whose draw callback outlines the selected sprite's viewport, rounded to whole
        /// pixels. The colour is blue when Gbl.Rand( 3 ) returns 0 and yellow otherwise, and it is
        /// picked again on each run of the callback.
        /// </summary>
        [Conditional( "DEBUG" )]
        public static void ShowCurrentItem()
        {
            if ( RunningForm == null || RunningForm.CurrentItem == null )
            {
                return ;
            }
            ScrnData sd = GameFormBase.GetSd( RunningForm.CurrentItem ) ;
            if ( sd == null )
            {
                return ;
            }
            ScrnData overlay = new ScrnData( GameFormBase.Screen ) ;
            GameFormBase.Sdm.AddCore( overlay ) ;
            overlay.OwnerDrawChanged = true ;
            overlay.Dd = new DrawData( sd.Viewport, dd =>
            {
                RectangleF vp = dd.Viewport ;
                Rectangle rect = new Rectangle( BelsaVo.Gbl.Round( vp.X ), BelsaVo.Gbl.Round( vp.Y ), BelsaVo.Gbl.Round( vp.Width ), BelsaVo.Gbl.Round( vp.Height ) ) ;
                Color color = BelsaVo.Gbl.Rand( 3 ) == 0 ? Color.Blue : Color.Yellow ;
                Sprite.DrawRect( rect, color ) ;
            } ) ;
        }

        /// <summary>
        /// Setting it enables the lower editing panel only when a sprite is selected.
        /// </summary>
        public Sprite CurrentItem
        {
            get { return currentItem ; }
            set
            {
                currentItem = value ;
                splitContainer1.Panel2.Enabled = value != null ;
            }
        }

        /// <summary>
        /// Gives ": " followed by the selected sprite's ScrnData text, or null when there is no
        /// form, no selection or no ScrnData.
        /// </summary>
        public static string CurrentItemMsg
        {
            get
            {
                if ( RunningForm == null || RunningForm.CurrentItem == null )
                {
                    return null ;
                }
                ScrnData sd = GameFormBase.GetSd( RunningForm.CurrentItem ) ;
                if ( sd == null )
                {
                    return null ;
                }
                return ": " + sd ;
            }
        }

        private DebugItemsForm()
        {
            InitializeComponent() ;
            // Puts the form's bottom-right corner on the main form's bottom-right corner.
            this.Location = new Point( BelsaVo.Gbl.MainForm.Bounds.Right - this.Width, BelsaVo.Gbl.MainForm.Bounds.Bottom - this.Height ) ;
            RefreshData() ;
            this.FormClosed += Form_FormClosed ;
            this.Activated += DebugForm_Activated ;
            this.Deactivate += DebugForm_Deactivate ;
            // AfterCheck is attached after the first RefreshData, so checking nodes while the tree
            // is first built does not write Visible back to the sprites.
            tvItems.AfterCheck += tvItems_AfterCheck ;
        }

        private static void Form_FormClosed( object sender, FormClosedEventArgs e )
        {
            RunningForm = null ;
        }
        /// <summary>
        /// The form is more opaque while focused (0.8) than while in the background (0.6).
        /// </summary>
        private void DebugForm_Activated( object sender, EventArgs e )
        {
            this.Opacity = 0.8 ;
        }
        private void DebugForm_Deactivate( object sender, EventArgs e )
        {
            this.Opacity = 0.6 ;
        }

        /// <summary>
        /// Recursive. Adds a node for each sprite in the container and tags the node with the
        /// sprite. Visible sprites get checked nodes, and nested Canvas children are walked in
        /// turn. The current item's node is selected again, so the selection survives a refresh.
        /// </summary>
        private void InitTreeView( Canvas cntr, TreeNodeCollection tnList )
        {
            foreach ( Sprite sp in cntr )
            {
                TreeNode tn = new TreeNode( sp.ToString() ?? sp.Name ) ;
                tnList.Add( tn ) ;
                tn.Tag = sp ;
                if ( sp.Visible )
                {
                    tn.Checked = true ;
                }
                if ( sp is Canvas )
                {
                    InitTreeView( sp as Canvas, tn.Nodes ) ;
                }
                if ( sp == CurrentItem )
                {
                    tvItems.SelectedNode = tn ;
                }
            }
        }

        private void btn立即刷新_Click( object sender, EventArgs e )
        {
            RefreshData() ;
        }

        private void RefreshData()
        {
            tvItems.Nodes.Clear() ;
            InitTreeView( GameFormBase.Screen, tvItems.Nodes ) ;
            // If the previous current item is no longer in the tree, no node was reselected and
            // the selection is cleared.
            if ( tvItems.SelectedNode == null )
            {
                CurrentItem = null ;
            }
            string title = GameFormBase.Screen.ToString() ;
            // The title is cut before ",Count=", so "Screen,Count=5" becomes "Screen". If the
            // marker is missing or at position 0, the full text is kept.
            int p = title.IndexOf( ",Count=" ) ;
            if ( p > 0 )
            {
                title = title.Substring( 0, p ) ;
            }
            this.Text = title ;
        }

        /// <summary>
        /// Ticking or clearing a node's check box shows or hides the tagged sprite.
        /// </summary>
        private void tvItems_AfterCheck( object sender, TreeViewEventArgs e )
        {
            Sprite sp = ( Sprite ) e.Node.Tag ;
            sp.Visible = e.Node.Checked ;
        }

        private void tvItems_AfterSelect( object sender, TreeViewEventArgs e )
        {
            if ( tvItems.SelectedNode == null )
            {
                CurrentItem = null ;
                return ;
            }
            Sprite sp = tvItems.SelectedNode.Tag as Sprite ;
            CurrentItem = sp ;
            SetValues( sp ) ;
        }

        /// <summary>
        /// Fills every control from the sprite, wrapped in SettingValues so no handler writes back.
        /// Without an animator the delay shows 0 and is disabled. The management list is rebuilt
        /// from scratch each time.
        /// </summary>
        private void SetValues( Sprite sp )
        {
            SettingValues = true ;
            AnimationUsingKeyFrames anim = sp.Animator ;
            // A value outside a control's Minimum and Maximum, for example an X position below
            // -1016, is shown at the nearest bound.
            nudV2X.Value = Clamp( nudV2X, ( decimal ) sp.X ) ;
            nudV2Y.Value = Clamp( nudV2Y, ( decimal ) sp.Y ) ;
            nudScaleX.Value = Clamp( nudScaleX, ( decimal ) sp.ScaleX ) ;
            nudScaleY.Value = Clamp( nudScaleY, ( decimal ) sp.ScaleY ) ;
            tbMap.Text = sp.MapWidth + "," + sp.MapHeight ;
            tbCurrentItem.Text = sp.CurrentItem == null ? null : sp.CurrentItem.ToString() ;
            nud动作延时.Value = anim == null ? 0m : Clamp( nud动作延时, ( decimal ) anim.FrameTime ) ;
            nud动作延时.Enabled = anim != null ;
            ScrnData sd = GameFormBase.GetSd( sp ) ;
            tb显示区域.Text = sd == null ? null : sd.ToString() ;
            listBoxManagements.Items.Clear() ;
            foreach ( ActionManagement m in sp.Managements )
            {
                listBoxManagements.Items.Add( m ) ;
            }
            SettingValues = false ;
        }

        /// <summary>
        /// Limits d to the control's range. With nudV2Y's range of -700 to 2000, -900 becomes -700
        /// and 2500 becomes 2000.
        /// </summary>
        private static decimal Clamp( NumericUpDown nud, decimal d )
        {
            return Math.Max( nud.Minimum, Math.Min( nud.Maximum, d ) ) ;
        }

        private void 放置位置_ValueChanged( object sender, EventArgs e )
        {
            if ( SettingValues )
            {
                return ;
            }
            // Both coordinates are written together from the two controls, then the node text is
            // rebuilt from the sprite's ToString.
            CurrentItem.V2 = new PointF( ( float ) nudV2X.Value, ( float ) nudV2Y.Value ) ;
            tvItems.SelectedNode.Text = CurrentItem.ToString() ;
        }

        private void Scale_ValueChanged( object sender, EventArgs e )
        {
            if ( SettingValues )
            {
                return ;
            }
            // If the sprite is uniformly scaled and the controls now differ by exactly one 0.1
            // step, the changed control's value goes to both axes. For example, scale 1 with
            // ScaleX stepped to 1.1 sets Scale to 1.1 and moves ScaleY to 1.1. Otherwise each axis
            // is written on its own.
            if ( CurrentItem.ScaleX == CurrentItem.ScaleY && Math.Abs( nudScaleX.Value - nudScaleY.Value ) == 0.1m )
            {
                decimal v = ( ( NumericUpDown ) sender ).Value ;
                CurrentItem.Scale = ( float ) v ;
                // Keeps the two assignments below from re-entering this handler.
                SettingValues = true ;
                nudScaleX.Value = Clamp( nudScaleX, v ) ;
                nudScaleY.Value = Clamp( nudScaleY, v ) ;
                SettingValues = false ;
            }
            else
            {
                CurrentItem.ScaleX = ( float ) nudScaleX.Value ;
                CurrentItem.ScaleY = ( float ) nudScaleY.Value ;
            }
            tvItems.SelectedNode.Text = CurrentItem.ToString() ;
        }

        private void nud动作延时_ValueChanged( object sender, EventArgs e )
        {
            if ( SettingValues )
            {
                return ;
            }
            // Only a sprite with an animator takes the new frame time, but the node text is
            // refreshed either way.
            AnimationUsingKeyFrames anim = CurrentItem.Animator ;
            if ( anim != null )
            {
                anim.FrameTime = ( float ) nud动作延时.Value ;
            }
            tvItems.SelectedNode.Text = CurrentItem.ToString() ;
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose() ;
            }
            base.Dispose( disposing ) ;
        }

        /// <summary>
        /// Builds and places all controls and wires the position, scale, delay, selection and
        /// refresh events. X accepts -1016 to 2000 and Y -700 to 2000. ScaleX goes up to 1280 and
        /// ScaleY up to 800, both with two decimals, and the delay goes up to 50 in 0.1 steps.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox() ;
            this.tb显示区域 = new System.Windows.Forms.TextBox() ;
            this.btn立即刷新 = new System.Windows.Forms.Button() ;
            this.groupBox3 = new GroupBox() ;
            this.nudV2X = new GsNumericUpDown() ;
            this.nudScaleY = new GsNumericUpDown() ;
            this.nudScaleX = new GsNumericUpDown() ;
            this.nudV2Y = new GsNumericUpDown() ;
            this.label7 = new Label() ;
            this.label14 = new Label() ;
            this.label8 = new Label() ;
            this.label9 = new Label() ;
            this.splitContainer1 = new SplitContainer() ;
            this.tvItems = new TreeView() ;
            this.listBoxManagements = new ListBox() ;
            this.nud动作延时 = new GsNumericUpDown() ;
            this.label5 = new Label() ;
            this.tbCurrentItem = new System.Windows.Forms.TextBox() ;
            this.label2 = new Label() ;
            this.tbMap = new System.Windows.Forms.TextBox() ;
            this.label1 = new Label() ;
            this.groupBox2.SuspendLayout() ;
            this.groupBox3.SuspendLayout() ;
            ( ( ISupportInitialize ) this.nudV2X ).BeginInit() ;
            ( ( ISupportInitialize ) this.nudScaleY ).BeginInit() ;
            ( ( ISupportInitialize ) this.nudScaleX ).BeginInit() ;
            ( ( ISupportInitialize ) this.nudV2Y ).BeginInit() ;
            ( ( ISupportInitialize ) this.splitContainer1 ).BeginInit() ;
            this.splitContainer1.Panel1.SuspendLayout() ;
            this.splitContainer1.Panel2.SuspendLayout() ;
            this.splitContainer1.SuspendLayout() ;
            ( ( ISupportInitialize ) this.nud动作延时 ).BeginInit() ;
            this.SuspendLayout() ;
            //
            // groupBox2
            //
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right ;
            this.groupBox2.Controls.Add( this.tb显示区域 ) ;
            this.groupBox2.Location = new Point( 3, 73 ) ;
            this.groupBox2.Name = "groupBox2" ;
            this.groupBox2.Size = new Size( 360, 38 ) ;
            this.groupBox2.TabIndex = 3 ;
            this.groupBox2.TabStop = false ;
            this.groupBox2.Text = "显示信息ScrnData" ;
            //
            // tb显示区域
            //
            this.tb显示区域.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right ;
            this.tb显示区域.Location = new Point( 0, 12 ) ;
            this.tb显示区域.Name = "tb显示区域" ;
            this.tb显示区域.ReadOnly = true ;
            this.tb显示区域.Size = new Size( 360, 21 ) ;
            this.tb显示区域.TabIndex = 0 ;
            //
            // btn立即刷新
            //
            this.btn立即刷新.Location = new Point( 274, 162 ) ;
            this.btn立即刷新.Name = "btn立即刷新" ;
            this.btn立即刷新.Size = new Size( 89, 23 ) ;
            this.btn立即刷新.TabIndex = 3 ;
            this.btn立即刷新.Text = "立即刷新(&R)" ;
            this.btn立即刷新.UseVisualStyleBackColor = true ;
            this.btn立即刷新.Click += new EventHandler( this.btn立即刷新_Click ) ;
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add( this.tbCurrentItem ) ;
            this.groupBox3.Controls.Add( this.label2 ) ;
            this.groupBox3.Controls.Add( this.tbMap ) ;
            this.groupBox3.Controls.Add( this.label1 ) ;
            this.groupBox3.Controls.Add( this.nudV2X ) ;
            this.groupBox3.Controls.Add( this.nudScaleY ) ;
            this.groupBox3.Controls.Add( this.nudScaleX ) ;
            this.groupBox3.Controls.Add( this.nudV2Y ) ;
            this.groupBox3.Controls.Add( this.label7 ) ;
            this.groupBox3.Controls.Add( this.label14 ) ;
            this.groupBox3.Controls.Add( this.label8 ) ;
            this.groupBox3.Controls.Add( this.label9 ) ;
            this.groupBox3.Location = new Point( 3, 3 ) ;
            this.groupBox3.Name = "groupBox3" ;
            this.groupBox3.Size = new Size( 356, 64 ) ;
            this.groupBox3.TabIndex = 0 ;
            this.groupBox3.TabStop = false ;
            this.groupBox3.Text = "位置与缩放" ;
            //
            // nudV2X
            //
            this.nudV2X.Location = new Point( 57, 13 ) ;
            this.nudV2X.Maximum = 2000m ;
            this.nudV2X.Minimum = -1016m ;
            this.nudV2X.Name = "nudV2X" ;
            this.nudV2X.Size = new Size( 47, 21 ) ;
            this.nudV2X.TabIndex = 0 ;
            this.nudV2X.ValueChanged += new EventHandler( this.放置位置_ValueChanged ) ;
            //
            // nudScaleY
            //
            this.nudScaleY.DecimalPlaces = 2 ;
            this.nudScaleY.Increment = 0.1m ;
            this.nudScaleY.Location = new Point( 309, 14 ) ;
            this.nudScaleY.Maximum = 800m ;
            this.nudScaleY.Name = "nudScaleY" ;
            this.nudScaleY.Size = new Size( 47, 21 ) ;
            this.nudScaleY.TabIndex = 1 ;
            this.nudScaleY.ThousandsSeparator = true ;
            this.nudScaleY.Value = 1m ;
            this.nudScaleY.ValueChanged += new EventHandler( this.Scale_ValueChanged ) ;
            //
            // nudScaleX
            //
            this.nudScaleX.DecimalPlaces = 2 ;
            this.nudScaleX.Increment = 0.1m ;
            this.nudScaleX.Location = new Point( 234, 13 ) ;
            this.nudScaleX.Maximum = 1280m ;
            this.nudScaleX.Name = "nudScaleX" ;
            this.nudScaleX.Size = new Size( 47, 21 ) ;
            this.nudScaleX.TabIndex = 1 ;
            this.nudScaleX.ThousandsSeparator = true ;
            this.nudScaleX.Value = 1m ;
            this.nudScaleX.ValueChanged += new EventHandler( this.Scale_ValueChanged ) ;
            //
            // nudV2Y
            //
            this.nudV2Y.Location = new Point( 132, 13 ) ;
            this.nudV2Y.Maximum = 2000m ;
            this.nudV2Y.Minimum = -700m ;
            this.nudV2Y.Name = "nudV2Y" ;
            this.nudV2Y.Size = new Size( 47, 21 ) ;
            this.nudV2Y.TabIndex = 1 ;
            this.nudV2Y.ValueChanged += new EventHandler( this.放置位置_ValueChanged ) ;
            //
            // label7
            //
            this.label7.AutoSize = true ;
            this.label7.Location = new Point( 12, 18 ) ;
            this.label7.Name = "label7" ;
            this.label7.Size = new Size( 47, 12 ) ;
            this.label7.TabIndex = 0 ;
            this.label7.Text = "位置X：" ;
            //
            // label14
            //
            this.label14.AutoSize = true ;
            this.label14.Location = new Point( 287, 18 ) ;
            this.label14.Name = "label14" ;
            this.label14.Size = new Size( 23, 12 ) ;
            this.label14.TabIndex = 5 ;
            this.label14.Text = "Y：" ;
            //
            // label8
            //
            this.label8.AutoSize = true ;
            this.label8.Location = new Point( 186, 18 ) ;
            this.label8.Name = "label8" ;
            this.label8.Size = new Size( 47, 12 ) ;
            this.label8.TabIndex = 1 ;
            this.label8.Text = "ScaleX:" ;
            //
            // label9
            //
            this.label9.AutoSize = true ;
            this.label9.Location = new Point( 110, 18 ) ;
            this.label9.Name = "label9" ;
            this.label9.Size = new Size( 23, 12 ) ;
            this.label9.TabIndex = 1 ;
            this.label9.Text = "Y：" ;
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = DockStyle.Fill ;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2 ;
            this.splitContainer1.Location = new Point( 0, 0 ) ;
            this.splitContainer1.Name = "splitContainer1" ;
            this.splitContainer1.Orientation = Orientation.Horizontal ;
            this.splitContainer1.Panel1.Controls.Add( this.tvItems ) ;
            this.splitContainer1.Panel2.Controls.Add( this.listBoxManagements ) ;
            this.splitContainer1.Panel2.Controls.Add( this.nud动作延时 ) ;
            this.splitContainer1.Panel2.Controls.Add( this.groupBox3 ) ;
            this.splitContainer1.Panel2.Controls.Add( this.groupBox2 ) ;
            this.splitContainer1.Panel2.Controls.Add( this.btn立即刷新 ) ;
            this.splitContainer1.Panel2.Controls.Add( this.label5 ) ;
            this.splitContainer1.Size = new Size( 366, 459 ) ;
            this.splitContainer1.SplitterDistance = 259 ;
            this.splitContainer1.TabIndex = 0 ;
            //
            // tvItems
            //
            this.tvItems.CheckBoxes = true ;
            this.tvItems.Dock = DockStyle.Fill ;
            this.tvItems.HideSelection = false ;
            this.tvItems.Location = new Point( 0, 0 ) ;
            this.tvItems.Name = "tvItems" ;
            this.tvItems.Size = new Size( 366, 259 ) ;
            this.tvItems.TabIndex = 0 ;
            this.tvItems.AfterSelect += new TreeViewEventHandler( this.tvItems_AfterSelect ) ;
            //
            // listBoxManagements
            //
            this.listBoxManagements.FormattingEnabled = true ;
            this.listBoxManagements.ItemHeight = 12 ;
            this.listBoxManagements.Location = new Point( 3, 118 ) ;
            this.listBoxManagements.Name = "listBoxManagements" ;
            this.listBoxManagements.Size = new Size( 249, 76 ) ;
            this.listBoxManagements.TabIndex = 4 ;
            //
            // nud动作延时
            //
            this.nud动作延时.DecimalPlaces = 2 ;
            this.nud动作延时.Increment = 0.1m ;
            this.nud动作延时.Location = new Point( 316, 118 ) ;
            this.nud动作延时.Maximum = 50m ;
            this.nud动作延时.Name = "nud动作延时" ;
            this.nud动作延时.Size = new Size( 47, 21 ) ;
            this.nud动作延时.TabIndex = 1 ;
            this.nud动作延时.ThousandsSeparator = true ;
            this.nud动作延时.Value = 0.2m ;
            this.nud动作延时.ValueChanged += new EventHandler( this.nud动作延时_ValueChanged ) ;
            //
            // label5
            //
            this.label5.AutoSize = true ;
            this.label5.Location = new Point( 258, 122 ) ;
            this.label5.Name = "label5" ;
            this.label5.Size = new Size( 53, 12 ) ;
            this.label5.TabIndex = 4 ;
            this.label5.Text = "动作延时" ;
            //
            // tbCurrentItem
            //
            this.tbCurrentItem.Location = new Point( 230, 39 ) ;
            this.tbCurrentItem.Name = "tbCurrentItem" ;
            this.tbCurrentItem.ReadOnly = true ;
            this.tbCurrentItem.Size = new Size( 126, 21 ) ;
            this.tbCurrentItem.TabIndex = 9 ;
            //
            // label2
            //
            this.label2.AutoSize = true ;
            this.label2.Location = new Point( 147, 42 ) ;
            this.label2.Name = "label2" ;
            this.label2.Size = new Size( 77, 12 ) ;
            this.label2.TabIndex = 8 ;
            this.label2.Text = "CurrentItem:" ;
            //
            // tbMap
            //
            this.tbMap.Location = new Point( 48, 39 ) ;
            this.tbMap.Name = "tbMap" ;
            this.tbMap.ReadOnly = true ;
            this.tbMap.Size = new Size( 80, 21 ) ;
            this.tbMap.TabIndex = 10 ;
            //
            // label1
            //
            this.label1.AutoSize = true ;
            this.label1.Location = new Point( 13, 42 ) ;
            this.label1.Name = "label1" ;
            this.label1.Size = new Size( 29, 12 ) ;
            this.label1.TabIndex = 7 ;
            this.label1.Text = "Map:" ;
            //
            // DebugItemsForm
            //
            this.AutoScaleDimensions = new SizeF( 6F, 12F ) ;
            this.AutoScaleMode = AutoScaleMode.Font ;
            this.ClientSize = new Size( 366, 459 ) ;
            this.Controls.Add( this.splitContainer1 ) ;
            this.Name = "DebugItemsForm" ;
            this.Opacity = 0.75 ;
            this.StartPosition = FormStartPosition.Manual ;
            this.Text = "元素预览/调整" ;
            this.TopMost = true ;
            this.groupBox2.ResumeLayout( false ) ;
            this.groupBox2.PerformLayout() ;
            this.groupBox3.ResumeLayout( false ) ;
            this.groupBox3.PerformLayout() ;
            ( ( ISupportInitialize ) this.nudV2X ).EndInit() ;
            ( ( ISupportInitialize ) this.nudScaleY ).EndInit() ;
            ( ( ISupportInitialize ) this.nudScaleX ).EndInit() ;
            ( ( ISupportInitialize ) this.nudV2Y ).EndInit() ;
            this.splitContainer1.Panel1.ResumeLayout( false ) ;
            this.splitContainer1.Panel2.ResumeLayout( false ) ;
            this.splitContainer1.Panel2.PerformLayout() ;
            ( ( ISupportInitialize ) this.splitContainer1 ).EndInit() ;
            this.splitContainer1.ResumeLayout( false ) ;
            ( ( ISupportInitialize ) this.nud动作延时 ).EndInit() ;
            this.ResumeLayout( false ) ;
        }

        /// <summary>
        /// A NumericUpDown with one acceleration entry of 5 from 0 seconds, which sets the step
        /// used while an arrow is held.
        /// </summary>
        private class GsNumericUpDown : NumericUpDown
        {
            public GsNumericUpDown()
                : base()
            {
                this.Accelerations.Add( new NumericUpDownAcceleration( 0, 5 ) ) ;
            }
        }
    }
}
