/*
 * Loads a geoid height grid, draws it as a coloured bitmap with coastlines, and lets the user drag
 * a rectangle to save part of the grid or to look up heights. Opening picks a CommonStream
 * subclass from the file extension and reads the file. Non-GEO input is rewritten to a temporary
 * .geo file. The colour scale, the bitmap and the PictureGeodataTranslator (pixels to
 * latitude/longitude and back) are then built. The selection is kept both as a picture rectangle
 * and as geographic bounds, so resize and move handlers can rebuild the frame from those bounds.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using Geoids.Properties;

namespace Geoids
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// commonStream is the grid on display; commonStreamTmp is the one being loaded. It becomes
        /// commonStream only after its image has been built, so a failed open leaves the previous
        /// grid current.
        /// </summary>
        CommonStream commonStream, commonStreamTmp;

        /// <summary>
        /// Geographic bounds of the last dragged selection; the resize and move handlers put the
        /// frame back at its west/north corner.
        /// </summary>
        Selection selectionGrid = new Selection();

        /// <summary>
        /// Converts between picture pixels and geographic coordinates; it stays null until the
        /// first image is created, which is why the mouse handlers test it first.
        /// </summary>
        PictureGeodataTranslator pictureGeodataTransl;
        ColorScale colorScale;

        /// <summary>
        /// True only between a left-button MouseDown that starts a frame and the next MouseUp;
        /// MouseMove updates the frame and Paint draws it only while it is set.
        /// </summary>
        private bool selectionActivated = false;
        private FrameSelectionIntoControl selectionIntoPicture;
        private HeaderSelection headerSelection = new HeaderSelection();

        /// <summary>
        /// Height bitmap at compressed size without coastlines, kept so resize handlers can draw
        /// coastlines onto a fresh scaled copy.
        /// </summary>
        Bitmap bitmapHeight;
        GeoidHeader gridHeader;

        Polyline polyline;

        bool displaySelection;
        /// <summary>
        /// Set while CreateImg runs, because bitmapHeight is assigned before its pixels are filled;
        /// the size-change handler skips redrawing until it is cleared.
        /// </summary>
        bool isImgCreating = false;

        System.Windows.Forms.Timer timerLocation;
        int timeCtr;

        /// <summary>
        /// Picture box size at the last open or resize; the ratio of the new size to this one
        /// scales the selection frame.
        /// </summary>
        Size oldPictSize;

        /// <summary>
        /// The filter receives this form, and its MouseDown flag is kept in step by the mouse
        /// handlers so that MainForm_Activated can skip repainting during a drag.
        /// </summary>
        KBMessageFilter keybMsgFilter;


        #region Constructeur


        public MainForm()
        {
            InitializeComponent();

            // The filter added here is removed again in MainForm_FormClosing.
            keybMsgFilter = new KBMessageFilter(this);
            Application.AddMessageFilter(keybMsgFilter);

            // The header grid shows an empty GeoidHeader and stays disabled until a file has been
            // loaded.
            gridHeader = new GeoidHeader();
            HeaderGrid.SelectedObject = gridHeader;
            
            IniScaleData();
            GetAllCoast();
            VisibleProgressBar(false);
            toolStripStatusLabelLongitudeLabel.Visible = false;
            toolStripStatusLabelLongitudeValue.Visible = false;
            toolStripStatusLabelLatitudeLabel.Visible = false;
            toolStripStatusLabelLatitudeValue.Visible = false;
            HeaderGrid.Enabled = false;

            // The scale labels use GeneralSettings.MetersPerUnits and UnitLabel, so any settings
            // change rebuilds them for the loaded grid.
            GeneralSettings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(GeneralSettings_PropertyChanged);
       }
        #endregion

        public FrameSelectionIntoControl SelectionIntoPicture
        {
            get { return this.selectionIntoPicture; }
            set { this.selectionIntoPicture = value; }
        }

        public bool SelectionActivated
        {
            get { return this.selectionActivated; }
            set { this.selectionActivated = value; }
        }

        public void LeaveClick()
        {
            // Raises a left-button MouseUp at (0,0) on the form, which runs MainForm_MouseUp;
            // MainForm_Deactivate calls this so a drag ends when the window loses focus.
            this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        private void GetAllCoast()
        {
            try
            {
                // Builds the Polyline whose TablePoly and Pts arrays DisplayCoast walks; a failure
                // is shown in a message box and start-up continues.
                polyline = new Polyline();
            }
            catch (Exception oException)
            {
                MessageBox.Show(oException.Message, Resources.WindowError);
            }
        }

        private void IniScaleData()
        {
            // Labels stay blank until a grid is loaded and DisplayScale fills them.
            this.level0.Text = string.Empty;
            this.level1.Text = string.Empty;
            this.level2.Text = string.Empty;
            this.level3.Text = string.Empty;
            this.level4.Text = string.Empty;
            this.level5.Text = string.Empty;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The selection frame needs the created picture box, so it is made at load; after that
            // only Open is enabled, because no grid exists yet.
            selectionIntoPicture = new FrameSelectionIntoControl(this.pictureBoxHeightImage);
            this.pictureBoxColorScale.Image = ColorMap.PictureScale;
            ActiveFonction(false, true);
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On first use the dialog starts in the application's folder under the common program
            // files, if that folder exists; later opens keep the dialog's own directory.
            if (string.IsNullOrEmpty(openFileDialog1.InitialDirectory)) 
            {
                string commonProgramFiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Fentera\Geoids");
                if (Directory.Exists(commonProgramFiles))
                {
                    openFileDialog1.InitialDirectory = commonProgramFiles;
                }
            }

            openFileDialog1.Title = Resources.TitleOpen;
            openFileDialog1.DefaultExt = string.Empty;
            openFileDialog1.FileName = string.Empty;
            openFileDialog1.Filter = Resources.OpenFilter;
            openFileDialog1.FilterIndex = 1;

            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // All commands, Open included, are disabled while loading. The old selection
                    // is dropped because its bounds belong to the previous grid.
                    ActiveFonction(false, false);
                    this.Cursor = Cursors.WaitCursor;

                    GridSelection.SelectedObject = null;
                    SelectionCancel();
                    // Closes the data stream of a previous load that failed; the grid on display
                    // is released only once a new one replaces it. Its temporary file is deleted
                    // only for non-GEO input, because for a .geo file TmpFile is the user's own file.
                    if (commonStreamTmp!=null && commonStreamTmp.TmpFile != null && commonStreamTmp.TmpFile != string.Empty && commonStreamTmp.DataStream != null)
                    {
                        commonStreamTmp.DataStream.Close();
                        if (commonStreamTmp.FileType != TypeOfFile.GEO)
                        {
                            File.Delete(commonStreamTmp.TmpFile);
                        }
                    }

                    // The upper-cased extension chooses the reader, so case does not matter; any
                    // other extension throws, and the catch below reports it.
                    switch (Path.GetExtension(this.openFileDialog1.FileName).ToUpper())
                    {
                        case ".GEO":
                            {
                                if (this.commonStreamTmp != null)
                                {
                                    commonStreamTmp.Dispose();
                                }
                                commonStreamTmp = new GeoFile();
                                break;
                            }
                        case ".GSF":
                            {
                                if (this.commonStreamTmp!=null)
                                {
                                    commonStreamTmp.Dispose();
                                }
                                commonStreamTmp = new GsfFile();
                                break;
                            }
                        case ".CSV":
                            {
                                if (this.commonStreamTmp != null)
                                {
                                    commonStreamTmp.Dispose();
                                }
                                commonStreamTmp = new CsvFile();
                                break;
                            }
                        default:
                            {
                                throw new Exception(Resources.BadExtension);
                            }
                    }

                    this.commonStreamTmp.FileName = this.openFileDialog1.FileName;
                    VisibleProgressBar(true);
                    DisplayMessageInProgressBar(Resources.ReadData);
                    this.ProgressBar.Value = 0;
                    commonStreamTmp.ScaleIncrementProgressbar = 0;

                    // OpenFile reads the grid while advancing the progress bar and returns a list
                    // of ints that is handed to SaveInGeo for the conversion.
                    List<int> listHtSelected = commonStreamTmp.OpenFile(this.ProgressBar);
                    // DoEvents lets the status strip and progress bar repaint between long steps
                    // that run on the UI thread.
                    System.Windows.Forms.Application.DoEvents();

                    // Non-GEO input goes through MaximizeArea and is then written as a .geo file
                    // with a unique name in the temp folder. The file is kept in TmpFile so it can
                    // be deleted on the next open or on close.
                    if (commonStreamTmp.FileType != TypeOfFile.GEO)
                    {
                        commonStreamTmp.Header.MaximizeArea();

                        commonStreamTmp.TmpFile = Path.GetTempPath() + "Valnotix_" + Guid.NewGuid().ToString() + ".geo";

                        DisplayMessageInProgressBar(Resources.Mapping);
                        commonStreamTmp.SaveInGeo(commonStreamTmp.TmpFile, listHtSelected, false, true, this.ProgressBar);
                    }
                    else
                    {
                        // A .geo input needs no conversion; the opened file itself is recorded as
                        // TmpFile.
                        commonStreamTmp.TmpFile = this.openFileDialog1.FileName;
                    }

                    System.Windows.Forms.Application.DoEvents();

                    // The colour scale must exist before CreateImg, which asks colorScale for the
                    // colour of each pixel.
                    GetColorScale(commonStreamTmp);
                    CreateImg(commonStreamTmp);
                    System.Windows.Forms.Application.DoEvents();

                    this.Text = Application.ProductName + " - " + Path.GetFileName(this.openFileDialog1.FileName);

                    // The grid shown until now is released, and commonStreamTmp lets go of the new
                    // one, so that the next open cannot close it before its own grid is read.
                    CommonStream previousStream = this.commonStream;
                    this.commonStream = commonStreamTmp;
                    this.commonStreamTmp = null;
                    if (previousStream != null)
                    {
                        previousStream.Dispose();
                        if (previousStream.FileType != TypeOfFile.GEO)
                        {
                            File.Delete(previousStream.TmpFile);
                        }
                    }
                    InitialisationHeaderGrid();
                    ActiveFonction(true, true);
                    HeaderGrid.Enabled = true;
                }
                catch (Exception ex)
                {
                    // On failure the previous grid, if any, stays current and its scale labels and
                    // header are restored; otherwise only Open is enabled.
                    MessageBox.Show(ex.Message, Resources.WindowError);
                    if (commonStream != null)
                    {
                        GetColorScale(this.commonStream);
                        InitialisationHeaderGrid();
                        ActiveFonction(true, true);
                    }
                    else
                    {
                        ActiveFonction(false, true);
                    }
                }
                finally
                {
                    VisibleProgressBar(false);
                    this.Cursor = Cursors.Arrow;
                    // Records the picture size as the baseline for scaling the selection frame in
                    // pictureBoxHeightImage_SizeChanged.
                    this.oldPictSize = this.pictureBoxHeightImage.Size;
                }
            }
            else
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void InitialisationHeaderGrid()
        {
            // Fills the header grid from the current stream and resets headerSelection with
            // SelectAll; the lookup dialog takes its default centre point from headerSelection.
            gridHeader.IniInfo(ref this.commonStream);
            HeaderGrid.SelectedObject = gridHeader;
            HeaderGrid.Refresh();
            headerSelection.SelectAll(gridHeader);

        }
        
        /// <summary>
        /// Handles MouseDown on both the picture box and the form. It shows the clicked position in
        /// degrees when an image exists and drops any existing selection. A new frame starts at the
        /// click only for the left button while commands are enabled (displaySelection).
        /// </summary>
        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            keybMsgFilter.MouseDown = true;

            if (this.pictureGeodataTransl != null)
            {
                GeoPoint geoPoint = pictureGeodataTransl.PictureCoordinateToGeodataCoordinate(e.Location);
                FieldLatConverter pFieldLatConverter = new FieldLatConverter();
                toolStripStatusLabelLatitudeValue.Text = pFieldLatConverter.ConvertToString(CommonStream.ConvertRadToDeg(geoPoint.Lat));
                FieldLongConverter pFieldLongConverter = new FieldLongConverter();
                toolStripStatusLabelLongitudeValue.Text = pFieldLongConverter.ConvertToString(CommonStream.ConvertRadToDeg(geoPoint.Long));
            }


            SelectionCancel();

            if((e.Button == MouseButtons.Left) && displaySelection)
            {
                selectionIntoPicture.StartSelection(e.Location);
                this.SelectionActivated = true;
                GridSelection.Visible = false;
            }

        }

        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A click that did not start a drag sets Deactivated, so the paint triggered by
                // Refresh redraws the frame state.
                if (this.SelectionActivated == false)
                {
                    this.SelectionIntoPicture.Deactivated = true;
                }

                this.Refresh();
                this.SelectionActivated = false;
            }

            keybMsgFilter.MouseDown = false;
        }

        private void CancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the selection and redraws the coastlines over the picture as it is now.
            SelectionCancel();
            DisplayCoast();
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Title = Resources.TitleSave;
            saveFileDialog1.Filter = Resources.SaveFilter;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = string.Empty;


            if (this.saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Writing .geo requires the header to pass DataIsCorrect; .gsf output skips
                    // this check.
                    if (!this.gridHeader.DataIsCorrect() && Path.GetExtension(saveFileDialog1.FileName).ToLower() == ".geo")
                    {
                        throw new Exception(Resources.NoDataCorrect);
                    }

                    ActiveFonction(false, false);

                    this.Cursor = Cursors.WaitCursor;
                    VisibleProgressBar(true);
                    DisplayMessageInProgressBar(Resources.CurrentSave);
                    // Progress spans the whole int range, with each grid point adding
                    // ScaleIncrementProgressbar. For example, 2881 by 1441 points is 4,151,521,
                    // and int.MaxValue / 4,151,521 gives 517 per point.
                    ProgressBar.Maximum = int.MaxValue;
                    commonStream.ScaleIncrementProgressbar = ProgressBar.Maximum / (commonStream.Header.NbPointLat * commonStream.Header.NbPointLong);
                    commonStream.ValueProgress = 0;

                    // The header is widened with MaximizeArea and renamed after the chosen file
                    // before writing; the selection argument false makes the writer use the full
                    // grid.
                    commonStream.Header.MaximizeArea();
                    commonStream.Header.NomGeoid = Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName);

                    switch (Path.GetExtension(saveFileDialog1.FileName).ToLower())
                    {
                        case ".geo":
                            {
                                commonStream.SaveInGeo(this.saveFileDialog1.FileName, null, false, false, this.ProgressBar);
                                break;
                            }
                        case ".gsf":
                            {
                                commonStream.SaveInGsf(this.saveFileDialog1.FileName, false, this.ProgressBar);
                                break;
                            }
                        default:
                            {
                                throw new Exception(Resources.BadExtension);
                            }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.WindowError);
                }
                finally
                {
                    VisibleProgressBar(false);
                    this.Cursor = Cursors.Arrow;
                    // Commands are re-enabled after every attempt, including a failed one.
                    ActiveFonction(true, true);
                }
            }
            else
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void SaveSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Title = Resources.TitleSaveSelection;
            saveFileDialog1.Filter = Resources.SaveFilter;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = string.Empty;

            if (this.saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Same header check as the full save.
                    if (!this.gridHeader.DataIsCorrect() && Path.GetExtension(saveFileDialog1.FileName).ToLower() == ".geo")
                    {
                        throw new Exception(Resources.NoDataCorrect);
                    }
                    this.Cursor = Cursors.WaitCursor;
                    ActiveFonction(false, false);
                    // CreateHeader gives the selection a fresh header with the descriptive fields
                    // of the full grid. The name falls back to the output file name when the
                    // source has none.
                    CreateHeader();
                    if (commonStream.HeaderSelection.NomGeoid == null)
                    {
                        commonStream.HeaderSelection.NomGeoid = Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName);
                    }
                    VisibleProgressBar(true);
                    DisplayMessageInProgressBar(Resources.CurrentSave);
                    ProgressBar.Maximum = int.MaxValue;
                    commonStream.ValueProgress = 0;
                    
                    // Sets the selection header's bounds, point counts and window from the frame,
                    // passing the picture size so pixel positions can be related to the grid,
                    // before either writer is called with its selection flag set.
                    selectionIntoPicture.CreateListeHtSel(ref commonStream, this.pictureBoxHeightImage.Width, this.pictureBoxHeightImage.Height, ProgressBar);
                   
                    switch (Path.GetExtension(saveFileDialog1.FileName).ToLower())
                    {
                        case ".geo":
                            {                                
                                commonStream.SaveInGeo(this.saveFileDialog1.FileName, null, true, false, this.ProgressBar);
                                break;
                            }
                        case ".gsf":
                            {
                                commonStream.SaveInGsf(this.saveFileDialog1.FileName, true, this.ProgressBar);
                                break;
                            }
                        default:
                            {
                                throw new Exception(Resources.BadExtension);
                            }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.WindowError);
                }
                finally
                {
                    VisibleProgressBar(false);
                    // The selection is cancelled after every attempt, so saving another selection
                    // needs a new drag.
                    this.SelectionCancel();
                    this.Cursor = Cursors.Arrow;
                    ActiveFonction(true, true);
                }
            }
            else
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void VisibleProgressBar(bool visible)
        {
            // The progress bar and its message share the status strip with the coordinate labels,
            // so showing one set hides the other.
            ProgressBar.Visible = visible;
            TypeProgress.Visible = visible;
            toolStripStatusLabelLongitudeLabel.Visible = !visible;
            toolStripStatusLabelLongitudeValue.Visible = !visible;
            toolStripStatusLabelLatitudeLabel.Visible = !visible;
            toolStripStatusLabelLatitudeValue.Visible = !visible; 
        }

        private void SelectionCancel()
        {
            // Ends the picture frame, hides the selection grid and disables both selection-save
            // commands; runs before every new drag, open or cancel.
            if (selectionIntoPicture != null)
            {
                selectionIntoPicture.EndSelection();
            }
            GridSelection.Visible = false;
            this.toolStripButtonSaveAs.Enabled = false;
            this.saveSelectionToolStripMenuItem.Enabled = false;
        }

        private void GetColorScale(CommonStream pcommonStream)
        {
            float max = pcommonStream.Header.MaxHeight, min = pcommonStream.Header.MinHeight;
            // The new ColorScale spans the header's minimum to maximum height; DisplayScale then
            // rewrites the labels.
            colorScale = new ColorScale(min,max);
            DisplayScale(pcommonStream);
        }

        private void DisplayScale(CommonStream pcommonStream)
        {
            CalculateDisplayScale(pcommonStream);

            // level0 shows the maximum, level1 to level4 step down by the pitch from ScalePitch,
            // and level5 shows the minimum, each divided by 1000 and by MetersPerUnits. For
            // example, with max 85000, pitch 30000 and 1 metre per unit, the values are 85, 55,
            // 25, -5 and -35, then the minimum, before formatting.
            int pas = colorScale.ScalePitch(pcommonStream.Header.MinHeight, pcommonStream.Header.MaxHeight);

            this.level0.Text = ((double)pcommonStream.Header.MaxHeight / 1000 / GeneralSettings.MetersPerUnits).ToString(Header.FormatDeci("#0", Header.DisplayDecimal)) + " " + GeneralSettings.UnitLabel;
            this.level1.Text = (((double)pcommonStream.Header.MaxHeight - pas) / 1000 / GeneralSettings.MetersPerUnits).ToString(Header.FormatDeci("#0", Header.DisplayDecimal)) + " " + GeneralSettings.UnitLabel;
            this.level2.Text = (((double)pcommonStream.Header.MaxHeight - pas * 2) / 1000 / GeneralSettings.MetersPerUnits).ToString(Header.FormatDeci("#0", Header.DisplayDecimal)) + " " + GeneralSettings.UnitLabel;
            this.level3.Text = (((double)pcommonStream.Header.MaxHeight - pas * 3) / 1000 / GeneralSettings.MetersPerUnits).ToString(Header.FormatDeci("#0", Header.DisplayDecimal)) + " " + GeneralSettings.UnitLabel;
            this.level4.Text = (((double)pcommonStream.Header.MaxHeight - pas * 4) / 1000 / GeneralSettings.MetersPerUnits).ToString(Header.FormatDeci("#0", Header.DisplayDecimal)) + " " + GeneralSettings.UnitLabel;
            this.level5.Text = (pcommonStream.Header.MinHeight / 1000d / GeneralSettings.MetersPerUnits).ToString(Header.FormatDeci("#0", Header.DisplayDecimal)) + " " + GeneralSettings.UnitLabel;
        }

       private void CreateImg(CommonStream pcommonStream)
        { 
             // The bitmap is built by sampling the grid, with htID walking the row-major list of
             // NbPointLong by NbPointLat heights. Any exception is rethrown as the wrong-format
             // message that the open handler shows, and the previous grid's bitmap is put back.
             Bitmap previousBitmap = bitmapHeight;
             try
            {
                int i = 0, j = 0;
                isImgCreating = true;
                Color pixelColor = new Color();

                int ctrMessagePointId = 1;

                // Compression starts when the grid has more points than a square whose side is
                // half the primary screen's working width. For example, width 1920 gives 960 and a
                // limit of 921,600; a 2881 by 1441 grid (4,151,521 points) gets rate
                // (int)(2881/960 + 0.5) = 3.
                double screenLimit = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2d;
                int dataLimit = pcommonStream.Header.NbPointLong * pcommonStream.Header.NbPointLat;

                int compressPictureRate = 1;
                if (dataLimit > screenLimit * screenLimit)
                {
                    compressPictureRate = (int)(pcommonStream.Header.NbPointLong / screenLimit + 0.5);  //Le 0.5 permet d'arrondir l'entier.
                }

                // A narrow, tall grid can pass the limit while NbPointLong / screenLimit rounds to
                // 0; the rate is then kept at 1.
                if (compressPictureRate == 0) { compressPictureRate = 1; }

                int modul;
                // modul is NbPointLong mod rate, the columns a compressed row never reaches. With
                // 2881 and 3 it is 1, and the bitmap is 960 by 480.
                Math.DivRem(pcommonStream.Header.NbPointLong, compressPictureRate, out modul);
                int pointLongComp = pcommonStream.Header.NbPointLong / compressPictureRate;  //Nombre de points compressés en longitude.
                int pointLatComp = pcommonStream.Header.NbPointLat / compressPictureRate;  //Nombre de points compressés en latitude.

                bitmapHeight = new Bitmap(pointLongComp, pointLatComp); //réduction de la taille de l'image à afficher.

                int htID = 0;

                DisplayMessageInProgressBar(Resources.CreatePicture);

                for (j = 0; j < pointLatComp; j++)
                {
                    for (i = 0; i < pointLongComp; i++)
                    {

                        if (pcommonStream.MapHeight(htID) == CommonStream.CGNSSGeoidBadHeight)
                        {
                            pixelColor = Color.FromArgb(255,255,255); //Création de l'image blanc s'il n'y a pas de point.
                        }
                        else
                        {
                            pixelColor = this.colorScale.GetColorForValue(pcommonStream.MapHeight(htID));

                        }

                        bitmapHeight.SetPixel(i, j, pixelColor);
                        // Each pixel stands for rate by rate grid points, so progress advances by
                        // rate squared times twice the per-point increment.
                        pcommonStream.ValueProgress += ((2 * pcommonStream.ScaleIncrementProgressbar) * compressPictureRate * compressPictureRate);
                        htID = htID + compressPictureRate;

                        // This break leaves only the inner loop; the outer loop still runs through
                        // all pointLatComp rows.
                        if (htID >= dataLimit)
                        {
                            break;  //Arrêt de la boucle à la fin du tableau des hauteurs.
                        }

                        // The bar and DoEvents run only when htID passes 1000 × ctrMessagePointId,
                        // and that counter grows by 2, so roughly once every 2000 indices. The bar
                        // stops at its maximum when a reader's estimate of the work falls short.
                        if ((htID > ctrMessagePointId * 100 * 10)) //pour la barre de progression.
                        {
                            this.ProgressBar.Value = (int)Math.Min(pcommonStream.ValueProgress, this.ProgressBar.Maximum);
                            System.Windows.Forms.Application.DoEvents();
                            ctrMessagePointId = ctrMessagePointId + 2;
                        }
                    }
                    // After a row, htID has grown by rate × pointLongComp. Adding (rate-1) ×
                    // NbPointLong + modul lands on the first column rate rows further down. For
                    // example, 3 × 960 = 2880, plus 2 × 2881 + 1 = 5763, gives 8643 = 3 × 2881.
                    htID = htID + ((compressPictureRate - 1) * pcommonStream.Header.NbPointLong + modul); //Saut de boucle dans le tableau des hauteurs réduit.
                }

                this.pictureBoxHeightImage.Image = bitmapHeight;


                // The translator works from the header and the picture box; ComputeScales runs
                // here and again whenever the picture size changes.
                pictureGeodataTransl = new PictureGeodataTranslator(pcommonStream.Header, this.pictureBoxHeightImage);
                pictureGeodataTransl.Picture = pictureBoxHeightImage;

                pictureGeodataTransl.ComputeScales();
                this.Invalidate();

                // Coastlines go onto a scaled copy, so bitmapHeight keeps the plain heights.
                DisplayCoast();
            }
            catch
            {
                bitmapHeight = previousBitmap;
                throw new Exception(Resources.WrongFormat);
            }
            finally
            {
                VisibleProgressBar(false);
                this.isImgCreating = false;
            }
        }

        private void DisplayMessageInProgressBar(string actionmessage)
        {
            this.TypeProgress.Text = actionmessage;
            // Refreshing the strip shows the message at once, because the UI thread stays busy
            // with the work that follows.
            this.statusStrip1.Refresh();
        }

        private void CreateHeader()
        {
            // The selection header starts empty except for the date and the description, mode,
            // name and reserved field copied from the full grid's header.
            commonStream.HeaderSelection = new Header();
            commonStream.HeaderSelection.Date = DateTime.Now.ToString("dd/MM/yy HH:mm:ss");
            commonStream.HeaderSelection.Description = commonStream.Header.Description;
            commonStream.HeaderSelection.Nmode = commonStream.Header.Nmode;
            commonStream.HeaderSelection.NomGeoid = commonStream.Header.NomGeoid;
            commonStream.HeaderSelection.Reserved2 = commonStream.Header.Reserved2;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox ab = new AboutBox();
            ab.ShowDialog();
            ab.Dispose();
            if (selectionIntoPicture != null)
            {
                selectionIntoPicture.Deactivated = true;
            }
            this.Refresh();
        }

        /// <summary>
        /// Opens TestForm for the loaded grid with a starting latitude and longitude in radians. By
        /// default these are the centre of headerSelection. From the picture's context menu they
        /// are the geographic point under the menu's top-left corner, converted through the picture
        /// box. The frame is redrawn afterwards, even after an error.
        /// </summary>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (commonStream != null)
            {
                try
                {
                    TestForm testForm = new TestForm(commonStream);
                    testForm.latitudeInRadians = headerSelection.CenterLatitude;
                    testForm.longitudeInRadians = headerSelection.CenterLongitude;
                    if (sender is ToolStripMenuItem)
                    {
                        ToolStripMenuItem clickedMenu = sender as ToolStripMenuItem;
                        // Only the picture's context-menu item has a ContextMenuStrip owner; the
                        // menu-bar item and the toolbar button keep the centre point.
                        if (clickedMenu.Owner is ContextMenuStrip)
                        {
                            ContextMenuStrip contextMenu = clickedMenu.Owner as ContextMenuStrip;
                            System.Drawing.Point menuLocation = new System.Drawing.Point(0,0);
                            System.Drawing.Point screenMenuLocation = contextMenu.PointToScreen(menuLocation);
                            System.Drawing.Point sourceControlLocation = pictureBoxHeightImage.PointToClient(screenMenuLocation);
                            GeoPoint geoPoint = pictureGeodataTransl.PictureCoordinateToGeodataCoordinate(sourceControlLocation);
                            testForm.latitudeInRadians = geoPoint.Lat;
                            testForm.longitudeInRadians = geoPoint.Long;
                        }
                    }
                    testForm.ShowDialog();
                    testForm.Dispose();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.WindowError);
                }
                finally
                {
                    if (selectionIntoPicture != null)
                    {
                        selectionIntoPicture.Deactivated = true;
                    }
                    this.Refresh();
                }
            }
        }
       
        private void quitterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        
        /// <summary>
        /// Scales the current picture to the picture box size and draws the coastlines on it.
        /// TablePoly[k] to TablePoly[k+1] bounds polyline k in Pts. A converted point equal to
        /// Point.Empty ends the current run. Each run of two or more points is drawn with
        /// DrawLines; a whole ring is closed by its own last point, which repeats its first.
        /// </summary>
        private void DisplayCoast()
        {
            Bitmap map = new Bitmap(this.pictureBoxHeightImage.Image, this.pictureBoxHeightImage.Width, this.pictureBoxHeightImage.Height);
            Graphics g = Graphics.FromImage(map);

            Brush lineBrush = Brushes.Black;
            Pen linePen = new Pen(lineBrush);

            // A zero-width pen draws one-pixel lines whatever the graphics scale.
            linePen.Width = 0;

            Point[] polyPt;
            List<Point> listPt = new List<Point>();

            for (int k = 0; k < 268; k++)
            {
                for(int j = polyline.TablePoly[k]; j < polyline.TablePoly[k+1]; j++)
                {
                    GeoPoint currentGeoPoint = new GeoPoint(polyline.Pts[j].Y, polyline.Pts[j].X);
                    System.Drawing.Point currentPictPoint = pictureGeodataTransl.GeodataCoordinateToPictureCoordinate(currentGeoPoint);

                    if (!currentPictPoint.IsEmpty)
                    {
                        listPt.Add(currentPictPoint);
                    }
                    else
                    {
                        if (listPt.Count > 1)
                        {
                            polyPt = new Point[listPt.Count];
                            listPt.CopyTo(polyPt);
                            listPt.Clear();
                            g.DrawLines(linePen, polyPt);
                        }
                    }
                }
                // The last run is drawn at the end of each polyline, so runs never join across
                // polylines.
                if (listPt.Count > 1)
                {
                    polyPt = new Point[listPt.Count];
                    listPt.CopyTo(polyPt);
                    listPt.Clear();
                    g.DrawLines(linePen, polyPt);
                }
            }
            linePen.Dispose();
            g.Dispose();
            pictureBoxHeightImage.Image = map;
        }

        private void splitContainerPicturing_Panel2_SizeChanged(object sender, EventArgs e)
        {
            CalculateDisplayScale(commonStream);
        }

        private void CalculateDisplayScale(CommonStream pcommonStream)
        {
            // Spaces level1 to level4 at fifths of the main split container's right panel, centred
            // on each mark; level0 and level5 keep their designer positions. For example, a height
            // of 500 puts the marks at 100, 200, 300 and 400, minus half a label height.
            int ecartScale;
            ecartScale = (splitContainerMain.Panel2.Size).Height / 5;

             this.level1.Top  = ecartScale-(level1.Size.Height /2);

             this.level2.Top = (ecartScale * 2) - (level2.Size.Height / 2);
             this.level3.Top = (ecartScale * 3) - (level3.Size.Height / 2);
             this.level4.Top = (ecartScale * 4) - (level4.Size.Height / 2);
        }

        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            // Deactivated is a one-shot request: Paint clears it, repaints the whole form and
            // draws the frame again. The nested paint sees the flag cleared, so it does not
            // repeat.
            if (SelectionActivated)
                selectionIntoPicture.Draw();
            if (selectionIntoPicture != null)
            {
                if (selectionIntoPicture.Deactivated)
                {
                    selectionIntoPicture.Deactivated = false;
                    this.Refresh();
                    selectionIntoPicture.Draw();
                }
            }
            statusStrip1.Refresh();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {           
            // Only temporary files from converted input are deleted; for a .geo input TmpFile is
            // the opened file.
            if (commonStream != null && commonStream.TmpFile != null && commonStream.TmpFile != string.Empty)
            {
                if (commonStream.DataStream!=null)
                {
                    commonStream.DataStream.Close();
                }
                if (commonStream.FileType != TypeOfFile.GEO)
                {
                    File.Delete(commonStream.TmpFile);
                }
            }
        }

        /// <summary>
        /// actived controls saving, the lookup and new drags (displaySelection). Selection saving
        /// also needs GridSelection to be visible. openIsActived controls Open separately, so Open
        /// can stay enabled while no grid is loaded.
        /// </summary>
        private void ActiveFonction(bool actived, bool openIsActived) 
        {
            this.toolStripButtonSave.Enabled = actived;
            if (GridSelection.Visible && actived!=false)
            {
                this.toolStripButtonSaveAs.Enabled = actived;
                this.saveSelectionToolStripMenuItem.Enabled = actived;
            }
            else
            {
                this.toolStripButtonSaveAs.Enabled = false;
                this.saveSelectionToolStripMenuItem.Enabled = false;
            }
            this.toolStripButtonCompute.Enabled = actived;
            this.saveToolStripMenuItem.Enabled = actived;
            this.temToolStripMenuItem.Enabled = actived;
            this.toolStripMenuItem2.Enabled = actived;
            this.displaySelection = actived;

            this.toolStripButtonOpen.Enabled = openIsActived;
            this.openToolStripMenuItem.Enabled = openIsActived;
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            // While the filter reports the mouse as held, activation skips the frame reset and the
            // repaint.
            if (keybMsgFilter.MouseDown) { return; }

            if (selectionIntoPicture != null)
                selectionIntoPicture.Deactivated = true;

            this.Refresh();
        }

        private void MainForm_Move(object sender, EventArgs e)
        {
            // Debounces window moves: the timer is created once, and every move resets the
            // countdown to 4 ticks of 40 ms, so the frame is repositioned about 160 ms after the
            // last move.
            if (timerLocation == null)
            {
                this.timerLocation = new System.Windows.Forms.Timer();
                timerLocation.Interval = 40;
                timerLocation.Tick += new EventHandler(timerLocation_Tick);
                timerLocation.Start();
            }
            this.timeCtr = 4;
        }

        private void pictureBoxHeightImage_SizeChanged(object sender, EventArgs e)
        {
            // Puts back the coastline-free bitmap, recomputes the translator's scales and redraws
            // coastlines; this is skipped while CreateImg is running.
            if (this.bitmapHeight != null && !this.isImgCreating)
            {
                this.pictureBoxHeightImage.Image = bitmapHeight;

                pictureGeodataTransl.ComputeScales();
                this.Invalidate();
                DisplayCoast();
            }

            if (selectionIntoPicture != null)
            {
                selectionIntoPicture.Deactivated = true;

                if (commonStream != null && commonStream.HeaderSelection != null)
                {
                    // The frame is scaled by the new picture size over the old one. For example,
                    // width 800 to 1000 gives 1.25, so a 200-pixel frame becomes 250. Its top-left
                    // is then placed at the pixel of the stored west/north corner.
                    double widthRate = (double)this.pictureBoxHeightImage.Width / (double)this.oldPictSize.Width;
                    double heightRate = (double)this.pictureBoxHeightImage.Height / (double)this.oldPictSize.Height;

                    selectionIntoPicture.ResizeSelection(new System.Drawing.Size((int)Math.Round(selectionIntoPicture.Selection.Size.Width * widthRate), (int)Math.Round(selectionIntoPicture.Selection.Size.Height * heightRate)), false);

                    selectionIntoPicture.MoveSelection(pictureGeodataTransl.GeodataCoordinateToPictureCoordinate(new GeoPoint(selectionGrid.WestLongitude, selectionGrid.NorthLatitude)), true);
                    
                }

                this.oldPictSize = this.pictureBoxHeightImage.Size;
            }
            
            this.Refresh();
        }

        private void timerLocation_Tick(object sender, EventArgs e)
        {
            this.timeCtr--;
            // After the countdown the timer is stopped, disposed and cleared so the next move
            // creates a new one; the frame then returns to its stored geographic corner.
            if (this.timeCtr <= 0)
            {
                timerLocation.Stop();
                timerLocation.Dispose();
                this.timerLocation = null;

                
                if (selectionIntoPicture != null)
                {
                    selectionIntoPicture.Deactivated = true;

                    if (commonStream != null && commonStream.HeaderSelection != null)
                    {
                        selectionIntoPicture.MoveSelection(pictureGeodataTransl.GeodataCoordinateToPictureCoordinate(new GeoPoint(selectionGrid.WestLongitude, selectionGrid.NorthLatitude)), true);
                    }

                }

                this.Refresh();
            }
        }

        private void pictureBoxHeightImage_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the pointer's latitude and longitude once an image exists. During a drag it
            // resizes the frame and turns its top-left and bottom-right pixels into the geographic
            // corners of selectionGrid. A positive GetFileSize result is shown and enables
            // selection saving; otherwise the selection is cancelled. Exceptions during the drag
            // update are ignored.
            if (pictureGeodataTransl != null)
            {
                GeoPoint geoPoint = pictureGeodataTransl.PictureCoordinateToGeodataCoordinate(e.Location);
                FieldLatConverter pFieldLatConverter = new FieldLatConverter();
                this.toolStripStatusLabelLatitudeValue.Text = pFieldLatConverter.ConvertToString(CommonStream.ConvertRadToDeg(geoPoint.Lat));
                FieldLongConverter pFieldLongConverter = new FieldLongConverter();
                this.toolStripStatusLabelLongitudeValue.Text = pFieldLongConverter.ConvertToString(CommonStream.ConvertRadToDeg(geoPoint.Long));
            }
            if (SelectionActivated)
            {
                try
                {

                    selectionIntoPicture.DragUpdate(e.Location);

                    GeoPoint geoUp = pictureGeodataTransl.PictureCoordinateToGeodataCoordinate(new System.Drawing.Point(selectionIntoPicture.GetSelection().X, selectionIntoPicture.GetSelection().Y));
                    GeoPoint geoDown = pictureGeodataTransl.PictureCoordinateToGeodataCoordinate(new System.Drawing.Point(selectionIntoPicture.GetSelection().X + selectionIntoPicture.GetSelection().Width, selectionIntoPicture.GetSelection().Y + selectionIntoPicture.GetSelection().Height));

                    selectionGrid = selectionIntoPicture.GetLatLongSelection(geoUp, geoDown);

                    // A fresh HeaderSelection is set on every drag move; the resize and move
                    // handlers reposition the frame only when it is non-null.
                    this.commonStream.HeaderSelection = new Header();

                    double fileSize = selectionIntoPicture.GetFileSize(commonStream, this.pictureBoxHeightImage.Width, this.pictureBoxHeightImage.Height);
                    
                    if (fileSize > 0)
                    {
                        GridSelection.Visible = true;
                        selectionGrid.FileSize = fileSize.ToString();

                        this.toolStripButtonSaveAs.Enabled = true;
                        this.saveSelectionToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        this.SelectionCancel();

                        this.toolStripButtonSaveAs.Enabled = false;
                        this.saveSelectionToolStripMenuItem.Enabled = false;
                    }

                    // headerSelection takes the geographic rectangle and is shown in
                    // GridSelection; the lookup dialog also reads its centre.
                    headerSelection.SelectRectangle(selectionGrid);
                    GridSelection.SelectedObject = headerSelection;
                    GridSelection.Refresh();

                    this.Refresh();
                }
                catch
                {
                }
            }
        }

        private void pictureBoxHeightImage_Resize(object sender, EventArgs e)
        {

            if (this.bitmapHeight != null && !this.isImgCreating)
            {
                this.pictureBoxHeightImage.Image = bitmapHeight;

                pictureGeodataTransl.Picture = pictureBoxHeightImage;

                this.Invalidate();
                DisplayCoast();
            }
            System.Windows.Forms.Application.DoEvents();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the message filter that the constructor added.
            System.Windows.Forms.Application.RemoveMessageFilter(keybMsgFilter);
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            this.LeaveClick();
        }

        private void GeneralSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Rebuilds the scale labels with the new unit settings, but only when a grid is
            // loaded.
            if (commonStream != null)
            {
                DisplayScale(commonStream);
            }
        }
    }
}
