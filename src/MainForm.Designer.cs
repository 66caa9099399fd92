/*
 * Declares the MainForm controls and builds the layout in InitializeComponent, taking most sizes,
 * texts and positions from the form's resources. Toolbar buttons share the menu handlers for open,
 * save, save selection and about. The compute button and the picture's context-menu item both call
 * testToolStripMenuItem_Click. Mouse down and up on the picture box go to the same handlers as the
 * form's own. The right panel of splitContainerPicturing has a fixed size, and its SizeChanged
 * repositions the scale labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Geoids
{
    public partial class MainForm
    {
       /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem temToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerPicturing;
        private System.Windows.Forms.SplitContainer SplitContainerLeft;
        /// <summary>
        /// HeaderGrid shows the GeoidHeader of the whole grid; GridSelection shows headerSelection
        /// and is visible only while a selection exists, which ActiveFonction requires before
        /// enabling selection saving.
        /// </summary>
        private System.Windows.Forms.PropertyGrid HeaderGrid;
        private System.Windows.Forms.ToolStrip toolStripHeader;
        private System.Windows.Forms.PropertyGrid GridSelection;
        private System.Windows.Forms.ToolStrip toolStripSelection;
        private System.Windows.Forms.PictureBox pictureBoxColorScale;
        private System.Windows.Forms.ToolStripLabel toolStripLabelHeader;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSelection;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonCompute;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAbout;
        /// <summary>
        /// Receives the height image with coastlines; its context menu holds toolStripMenuItem2,
        /// which starts a lookup at the clicked place.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxHeightImage;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLatitudeLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLatitudeValue;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLongitudeLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLongitudeValue;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// level0 is the top label (maximum) and level5 the bottom one (minimum); DisplayScale
        /// fills all six.
        /// </summary>
        private System.Windows.Forms.Label level0;
        private System.Windows.Forms.Label level5;
        private System.Windows.Forms.Label level4;
        private System.Windows.Forms.Label level3;
        private System.Windows.Forms.Label level2;
        private System.Windows.Forms.Label level1;
        private System.Windows.Forms.ToolStripMenuItem quitterToolStripMenuItem;
        /// <summary>
        /// ProgressBar and TypeProgress share the status strip with the coordinate labels and are
        /// shown only during long operations.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar ProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel TypeProgress;
        private System.Windows.Forms.ContextMenuStrip pictureBoxContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
   
   
   
         /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components such as the picture's context menu,
			// which are disposed with the form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.SplitContainerLeft = new System.Windows.Forms.SplitContainer();
            this.HeaderGrid = new System.Windows.Forms.PropertyGrid();
            this.toolStripHeader = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelHeader = new System.Windows.Forms.ToolStripLabel();
            this.GridSelection = new System.Windows.Forms.PropertyGrid();
            this.toolStripSelection = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelSelection = new System.Windows.Forms.ToolStripLabel();
            this.splitContainerPicturing = new System.Windows.Forms.SplitContainer();
            this.pictureBoxHeightImage = new System.Windows.Forms.PictureBox();
            this.pictureBoxContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.level4 = new System.Windows.Forms.Label();
            this.level3 = new System.Windows.Forms.Label();
            this.level2 = new System.Windows.Forms.Label();
            this.level1 = new System.Windows.Forms.Label();
            this.level5 = new System.Windows.Forms.Label();
            this.level0 = new System.Windows.Forms.Label();
            this.pictureBoxColorScale = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.temToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelLatitudeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelLatitudeValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelLongitudeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelLongitudeValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.ProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.TypeProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCompute = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.SplitContainerLeft.Panel1.SuspendLayout();
            this.SplitContainerLeft.Panel2.SuspendLayout();
            this.SplitContainerLeft.SuspendLayout();
            this.toolStripHeader.SuspendLayout();
            this.toolStripSelection.SuspendLayout();
            this.splitContainerPicturing.Panel1.SuspendLayout();
            this.splitContainerPicturing.Panel2.SuspendLayout();
            this.splitContainerPicturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeightImage)).BeginInit();
            this.pictureBoxContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScale)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.SplitContainerLeft);
            resources.ApplyResources(this.splitContainerMain.Panel1, "splitContainerMain.Panel1");
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerPicturing);
            resources.ApplyResources(this.splitContainerMain.Panel2, "splitContainerMain.Panel2");
            // 
            // SplitContainerLeft
            // 
            this.SplitContainerLeft.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.SplitContainerLeft, "SplitContainerLeft");
            this.SplitContainerLeft.Name = "SplitContainerLeft";
            // 
            // SplitContainerLeft.Panel1
            // 
            this.SplitContainerLeft.Panel1.BackColor = System.Drawing.SystemColors.Window;
            this.SplitContainerLeft.Panel1.Controls.Add(this.HeaderGrid);
            this.SplitContainerLeft.Panel1.Controls.Add(this.toolStripHeader);
            resources.ApplyResources(this.SplitContainerLeft.Panel1, "SplitContainerLeft.Panel1");
            // 
            // SplitContainerLeft.Panel2
            // 
            this.SplitContainerLeft.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.SplitContainerLeft.Panel2.Controls.Add(this.GridSelection);
            this.SplitContainerLeft.Panel2.Controls.Add(this.toolStripSelection);
            resources.ApplyResources(this.SplitContainerLeft.Panel2, "SplitContainerLeft.Panel2");
            // 
            // HeaderGrid
            // 
            this.HeaderGrid.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.HeaderGrid, "HeaderGrid");
            this.HeaderGrid.Name = "HeaderGrid";
            this.HeaderGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.HeaderGrid.ToolbarVisible = false;
            // 
            // toolStripHeader
            // 
            this.toolStripHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelHeader});
            resources.ApplyResources(this.toolStripHeader, "toolStripHeader");
            this.toolStripHeader.Name = "toolStripHeader";
            // 
            // toolStripLabelHeader
            // 
            this.toolStripLabelHeader.Name = "toolStripLabelHeader";
            resources.ApplyResources(this.toolStripLabelHeader, "toolStripLabelHeader");
            // 
            // GridSelection
            // 
            this.GridSelection.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.GridSelection, "GridSelection");
            this.GridSelection.Name = "GridSelection";
            this.GridSelection.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.GridSelection.ToolbarVisible = false;
            // 
            // toolStripSelection
            // 
            this.toolStripSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelSelection});
            resources.ApplyResources(this.toolStripSelection, "toolStripSelection");
            this.toolStripSelection.Name = "toolStripSelection";
            // 
            // toolStripLabelSelection
            // 
            this.toolStripLabelSelection.Name = "toolStripLabelSelection";
            resources.ApplyResources(this.toolStripLabelSelection, "toolStripLabelSelection");
            // 
            // splitContainerPicturing
            // 
            resources.ApplyResources(this.splitContainerPicturing, "splitContainerPicturing");
            this.splitContainerPicturing.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerPicturing.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerPicturing.Name = "splitContainerPicturing";
            // 
            // splitContainerPicturing.Panel1
            // 
            this.splitContainerPicturing.Panel1.Controls.Add(this.pictureBoxHeightImage);
            resources.ApplyResources(this.splitContainerPicturing.Panel1, "splitContainerPicturing.Panel1");
            // 
            // splitContainerPicturing.Panel2
            // 
            this.splitContainerPicturing.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerPicturing.Panel2.Controls.Add(this.level4);
            this.splitContainerPicturing.Panel2.Controls.Add(this.level3);
            this.splitContainerPicturing.Panel2.Controls.Add(this.level2);
            this.splitContainerPicturing.Panel2.Controls.Add(this.level1);
            this.splitContainerPicturing.Panel2.Controls.Add(this.level5);
            this.splitContainerPicturing.Panel2.Controls.Add(this.level0);
            this.splitContainerPicturing.Panel2.Controls.Add(this.pictureBoxColorScale);
            resources.ApplyResources(this.splitContainerPicturing.Panel2, "splitContainerPicturing.Panel2");
            this.splitContainerPicturing.Panel2.SizeChanged += new System.EventHandler(this.splitContainerPicturing_Panel2_SizeChanged);
            // 
            // pictureBoxHeightImage
            // 
            resources.ApplyResources(this.pictureBoxHeightImage, "pictureBoxHeightImage");
            this.pictureBoxHeightImage.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeightImage.ContextMenuStrip = this.pictureBoxContextMenuStrip;
            this.pictureBoxHeightImage.Name = "pictureBoxHeightImage";
            this.pictureBoxHeightImage.TabStop = false;
            this.pictureBoxHeightImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHeightImage_MouseMove);
            this.pictureBoxHeightImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.pictureBoxHeightImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.pictureBoxHeightImage.SizeChanged += new System.EventHandler(this.pictureBoxHeightImage_SizeChanged);
            // 
            // pictureBoxContextMenuStrip
            // 
            this.pictureBoxContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2});
            this.pictureBoxContextMenuStrip.Name = "mapContextMenuStrip";
            resources.ApplyResources(this.pictureBoxContextMenuStrip, "pictureBoxContextMenuStrip");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // level4
            // 
            resources.ApplyResources(this.level4, "level4");
            this.level4.Name = "level4";
            // 
            // level3
            // 
            resources.ApplyResources(this.level3, "level3");
            this.level3.Name = "level3";
            // 
            // level2
            // 
            resources.ApplyResources(this.level2, "level2");
            this.level2.Name = "level2";
            // 
            // level1
            // 
            resources.ApplyResources(this.level1, "level1");
            this.level1.AutoEllipsis = true;
            this.level1.Name = "level1";
            // 
            // level5
            // 
            resources.ApplyResources(this.level5, "level5");
            this.level5.Name = "level5";
            // 
            // level0
            // 
            resources.ApplyResources(this.level0, "level0");
            this.level0.Name = "level0";
            // 
            // pictureBoxColorScale
            // 
            resources.ApplyResources(this.pictureBoxColorScale, "pictureBoxColorScale");
            this.pictureBoxColorScale.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxColorScale.Name = "pictureBoxColorScale";
            this.pictureBoxColorScale.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.temToolStripMenuItem,
            this.toolStripMenuItem1});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveSelectionToolStripMenuItem,
            this.quitterToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // saveSelectionToolStripMenuItem
            // 
            resources.ApplyResources(this.saveSelectionToolStripMenuItem, "saveSelectionToolStripMenuItem");
            this.saveSelectionToolStripMenuItem.Name = "saveSelectionToolStripMenuItem";
            this.saveSelectionToolStripMenuItem.Click += new System.EventHandler(this.SaveSelectionToolStripMenuItem_Click);
            // 
            // quitterToolStripMenuItem
            // 
            this.quitterToolStripMenuItem.Name = "quitterToolStripMenuItem";
            resources.ApplyResources(this.quitterToolStripMenuItem, "quitterToolStripMenuItem");
            this.quitterToolStripMenuItem.Click += new System.EventHandler(this.quitterToolStripMenuItem_Click);
            // 
            // temToolStripMenuItem
            // 
            this.temToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testToolStripMenuItem});
            this.temToolStripMenuItem.Name = "temToolStripMenuItem";
            resources.ApplyResources(this.temToolStripMenuItem, "temToolStripMenuItem");
            // 
            // testToolStripMenuItem
            // 
            resources.ApplyResources(this.testToolStripMenuItem, "testToolStripMenuItem");
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelLatitudeLabel,
            this.toolStripStatusLabelLatitudeValue,
            this.toolStripStatusLabelLongitudeLabel,
            this.toolStripStatusLabelLongitudeValue,
            this.ProgressBar,
            this.TypeProgress});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Stretch = false;
            // 
            // toolStripStatusLabelLatitudeLabel
            // 
            this.toolStripStatusLabelLatitudeLabel.Name = "toolStripStatusLabelLatitudeLabel";
            resources.ApplyResources(this.toolStripStatusLabelLatitudeLabel, "toolStripStatusLabelLatitudeLabel");
            // 
            // toolStripStatusLabelLatitudeValue
            // 
            this.toolStripStatusLabelLatitudeValue.Name = "toolStripStatusLabelLatitudeValue";
            resources.ApplyResources(this.toolStripStatusLabelLatitudeValue, "toolStripStatusLabelLatitudeValue");
            // 
            // toolStripStatusLabelLongitudeLabel
            // 
            this.toolStripStatusLabelLongitudeLabel.Name = "toolStripStatusLabelLongitudeLabel";
            resources.ApplyResources(this.toolStripStatusLabelLongitudeLabel, "toolStripStatusLabelLongitudeLabel");
            // 
            // toolStripStatusLabelLongitudeValue
            // 
            this.toolStripStatusLabelLongitudeValue.Name = "toolStripStatusLabelLongitudeValue";
            resources.ApplyResources(this.toolStripStatusLabelLongitudeValue, "toolStripStatusLabelLongitudeValue");
            // 
            // ProgressBar
            // 
            this.ProgressBar.Name = "ProgressBar";
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            // 
            // TypeProgress
            // 
            this.TypeProgress.Name = "TypeProgress";
            resources.ApplyResources(this.TypeProgress, "TypeProgress");
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator1,
            this.toolStripButtonSaveAs,
            this.toolStripSeparator2,
            this.toolStripButtonCompute,
            this.toolStripSeparator3,
            this.toolStripButtonAbout});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonOpen, "toolStripButtonOpen");
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonSave, "toolStripButtonSave");
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonSaveAs
            // 
            this.toolStripButtonSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonSaveAs, "toolStripButtonSaveAs");
            this.toolStripButtonSaveAs.Name = "toolStripButtonSaveAs";
            this.toolStripButtonSaveAs.Click += new System.EventHandler(this.SaveSelectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonCompute
            // 
            this.toolStripButtonCompute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonCompute, "toolStripButtonCompute");
            this.toolStripButtonCompute.Name = "toolStripButtonCompute";
            this.toolStripButtonCompute.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonAbout
            // 
            this.toolStripButtonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAbout, "toolStripButtonAbout");
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.SplitContainerLeft.Panel1.ResumeLayout(false);
            this.SplitContainerLeft.Panel1.PerformLayout();
            this.SplitContainerLeft.Panel2.ResumeLayout(false);
            this.SplitContainerLeft.Panel2.PerformLayout();
            this.SplitContainerLeft.ResumeLayout(false);
            this.toolStripHeader.ResumeLayout(false);
            this.toolStripHeader.PerformLayout();
            this.toolStripSelection.ResumeLayout(false);
            this.toolStripSelection.PerformLayout();
            this.splitContainerPicturing.Panel1.ResumeLayout(false);
            this.splitContainerPicturing.Panel2.ResumeLayout(false);
            this.splitContainerPicturing.Panel2.PerformLayout();
            this.splitContainerPicturing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeightImage)).EndInit();
            this.pictureBoxContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScale)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

       
    }
}
