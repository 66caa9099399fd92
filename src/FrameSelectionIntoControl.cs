/*
 * Tracks a rubber-band rectangle that the user drags over a picture control and turns it into a
 * grid range of a CommonStream. The rectangle is kept in screen coordinates and drawn as a
 * reversible dashed frame, so every redraw first draws the old frame again to erase it.
 * StartSelection, DragUpdate and EndSelection run in that order during a drag, and MoveSelection
 * and ResizeSelection change it afterwards. GetLatLongSelection must run before CreateListeHtSel
 * or GetFileSize, because both do nothing until it has set latLongselection. Those two map pixels
 * to grid indices through CalculateLatLongSelection, and CreateListeHtSel writes the resulting
 * bounds into HeaderSelection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Geoids
{
    public class FrameSelectionIntoControl
    {
        /// <summary>
        /// Fixed byte count added to every size estimate, on top of 4 bytes per grid point.
        /// </summary>
        private const int SizeHeader = 119;

        /// <summary>
        /// Screen coordinates; Rectangle.Empty means nothing is drawn or selected.
        /// </summary>
        Rectangle selection = new Rectangle();
        Control control;
        Point selectionStartPoint;
        /// <summary>
        /// Stays null until GetLatLongSelection runs, which gates CreateListeHtSel and GetFileSize.
        /// </summary>
        Selection latLongselection;

        /// <summary>
        /// When set, the next EndSelection erases the frame but keeps the rectangle, then clears
        /// this flag.
        /// </summary>
        bool deactivated;

        public FrameSelectionIntoControl(Control control)
        {
            this.control = control;
        }

        public Rectangle Selection
        {
            get { return this.selection; }
            set { this.selection = value; }
        }

        public bool Deactivated
        {
            get { return deactivated; }
            set { deactivated = value; }
        }

        public void StartSelection(Point startPoint)
        {
            // Erases any frame still on screen before a new drag begins. The start point is stored
            // in screen coordinates and is not clamped.
            EndSelection();
            selectionStartPoint = control.PointToScreen(startPoint);

        }

        public void DragUpdate(Point dragPoint)
        {
            // The reversible frame is drawn again at the same place to erase it before the
            // rectangle changes.
            if (selection != Rectangle.Empty)
                Draw();

            // The drag point is clamped to the control's Left/Right/Top/Bottom before conversion,
            // so the frame cannot grow past those bounds.
            Point dragPointTmp = this.ReplaceIntoControl(dragPoint);
            dragPointTmp = control.PointToScreen(dragPointTmp);

            Point topLeft = new Point(dragPointTmp.X < selectionStartPoint.X ? dragPointTmp.X : selectionStartPoint.X,
                                      dragPointTmp.Y < selectionStartPoint.Y ? dragPointTmp.Y : selectionStartPoint.Y);

            Point bottomRight = new Point(dragPointTmp.X < selectionStartPoint.X ? selectionStartPoint.X : dragPointTmp.X,
                                          dragPointTmp.Y < selectionStartPoint.Y ? selectionStartPoint.Y : dragPointTmp.Y);

            // The corners are ordered so dragging in any direction gives a positive size. The +1
            // makes both corners inclusive, so a click with no drag still gives a 1x1 rectangle.
            selection = new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X + 1, bottomRight.Y - topLeft.Y + 1);
            Draw();
        }

        public void EndSelection()
        {
            if (selection != Rectangle.Empty)
            {
                Draw();
                if (!this.Deactivated)
                {
                    selection = Rectangle.Empty;
                }
                this.Deactivated = false;
            }
        }

        public Rectangle GetSelection()
        {
            // Converts the stored screen location back to the control's client coordinates and
            // keeps the size.
            return new Rectangle(control.PointToClient(selection.Location), selection.Size);
        }

        /// <summary>
        /// Calcul of the selection
        /// </summary>
        public Selection GetLatLongSelection(GeoPoint geoCoordStart, GeoPoint geoCoordEnd)
        {
            // A fresh Selection is returned even when nothing is selected. It is then left with
            // default values, yet it still enables the methods below.
            latLongselection = new Selection();
            if (selection != Rectangle.Empty)
            {
                latLongselection.NorthLatitude = geoCoordStart.Lat;
                latLongselection.WestLongitude = geoCoordStart.Long;
                latLongselection.SouthLatitude = geoCoordEnd.Lat;
                latLongselection.EastLongitude = geoCoordEnd.Long;
            }
            return latLongselection;
        }

        public void CreateListeHtSel(ref CommonStream commonStream, int picturewidth, int pictureheight, ToolStripProgressBar progressbar)
        {
            Rectangle rectSel = this.GetSelection();
            if (this.latLongselection != null)
            {
                int startXTmp, endXTmp, startYTmp, endYTmp;
                // Maps the client-pixel rectangle to inclusive grid indices along longitude (X)
                // and latitude (Y).
                rectSel = FrameSelectionIntoControl.CalculateLatLongSelection(commonStream, picturewidth, pictureheight, rectSel, out startXTmp, out endXTmp, out startYTmp, out endYTmp);

                double westLong = CommonStream.ConvertRadToDeg(commonStream.Header.WestLong);
                double northLat = CommonStream.ConvertRadToDeg(commonStream.Header.NorthLat);
                double stepLong = CommonStream.ConvertRadToDeg(commonStream.Header.LongStep);
                double stepLat = CommonStream.ConvertRadToDeg(commonStream.Header.LatStep);

                // Each bound is the header origin minus index times step, rounded to the nearest
                // 1/36000 of a degree and then converted back to radians.
                int left = (int)Math.Round((westLong - startXTmp * stepLong) * 36000d);
                int right = (int)Math.Round((westLong - endXTmp * stepLong) * 36000d);
                int top = (int)Math.Round((northLat - startYTmp * stepLat) * 36000d);
                int bottom = (int)Math.Round((northLat - endYTmp * stepLat) * 36000d);

                commonStream.HeaderSelection.WestLong = CommonStream.ConvertDegToRad(left / 36000d);
                commonStream.HeaderSelection.EastLong = CommonStream.ConvertDegToRad(right / 36000d);
                commonStream.HeaderSelection.NorthLat = CommonStream.ConvertDegToRad(top / 36000d);
                commonStream.HeaderSelection.SouthLat = CommonStream.ConvertDegToRad(bottom / 36000d);

                // Wraps or clamps the new west and east longitudes into [-π, π].
                FrameSelectionIntoControl.ControlCoordinate(commonStream);

                // Index ranges are inclusive, so counts add 1. For example, indices 200..302 give
                // 103 points.
                commonStream.HeaderSelection.NbPointLat = (short)(endYTmp - startYTmp + 1);
                commonStream.HeaderSelection.NbPointLong = (short)(endXTmp - startXTmp + 1);

                // Progress-bar units per processed point, so the bar reaches Maximum after every
                // point.
                commonStream.ScaleIncrementProgressbar = (double)progressbar.Maximum / (commonStream.HeaderSelection.NbPointLat * commonStream.HeaderSelection.NbPointLong);

                commonStream.HeaderSelection.PointStartLong = startXTmp;
                // End indices are stored exclusive (+1), ready for half-open loops.
                commonStream.HeaderSelection.PointEndLong = endXTmp + 1;
                commonStream.HeaderSelection.PointStartLat = startYTmp;
                commonStream.HeaderSelection.PointEndLat = endYTmp + 1;
                // Integer division truncates to whole KB. For 100x100 points: (119 + 40000) / 1024
                // = 39.
                commonStream.HeaderSelection.FileSize = ((FrameSelectionIntoControl.SizeHeader + commonStream.HeaderSelection.NbPointLat * commonStream.HeaderSelection.NbPointLong * 4) / 1024).ToString();
            }
        }

        public double GetFileSize(CommonStream commonStream, int picturewidth, int pictureheight)
        {
            Rectangle rectSel = this.GetSelection();
            double size;
            if (this.latLongselection != null)
            {
                int startXTmp, endXTmp, startYTmp, endYTmp;
                rectSel = FrameSelectionIntoControl.CalculateLatLongSelection(commonStream, picturewidth, pictureheight, rectSel, out startXTmp, out endXTmp, out startYTmp, out endYTmp);
                // Uses index differences without the +1, so the estimate counts one row and one
                // column fewer than CreateListeHtSel.
                size = (endYTmp - startYTmp) * (endXTmp - startXTmp) * 4d;
                // A product of 2 or less returns 0. For example, differences 10x10 give 400 + 119
                // = 519 bytes, about 0.507 KB, which rounds to 1. A product of 3 gives 131 bytes,
                // which is 0.13.
                if ((endYTmp - startYTmp) * (endXTmp - startXTmp) > 2)
                {
                    if (((FrameSelectionIntoControl.SizeHeader + size) / 1024.0) > 0.5)
                    {
                        return Math.Round(((FrameSelectionIntoControl.SizeHeader + size) / 1024.0), 0);
                    }
                    return Math.Round(((FrameSelectionIntoControl.SizeHeader + size) / 1024.0), 2);
                }
                return 0;
            }
            return 0;
        }

        public void Draw()
        {
            // Inverts the screen pixels along the frame, so drawing the same rectangle twice
            // restores the screen. That is why every change draws before and after.
            ControlPaint.DrawReversibleFrame(selection, control.BackColor, FrameStyle.Dashed);
        }

        public void MoveSelection(Point newPos, bool boolRedraw)
        {
            // Keeps the size and clamps the new location. The old frame is not erased here, so a
            // caller that has not drawn it away leaves it on screen.
            Size selectionSize = selection.Size;
            Point pNewPos = this.ReplaceIntoControl(newPos);
            pNewPos = control.PointToScreen(pNewPos);
            selection = new Rectangle(pNewPos, selectionSize);
            if (boolRedraw)
                Draw();
        }

        public void ResizeSelection(Size newSize, bool boolRedraw)
        {
            Point selectionLocation = selection.Location;
            // Keeps the screen location and takes the new size as given, with no clamping.
            selection = new Rectangle(selectionLocation, newSize);
            if (boolRedraw)
                Draw();
        }

        /// <summary>
        /// Test of correct coordinates
        /// </summary>
        private static void ControlCoordinate(CommonStream commonStream)
        {
            // Only when the header's west exceeds its east, so the grid crosses ±π, are
            // out-of-range longitudes shifted by 2π. The clamps below then apply in every case.
            if (commonStream.Header.WestLong > commonStream.Header.EastLong)
            {
                if (commonStream.HeaderSelection.WestLong < (-Math.PI))
                    commonStream.HeaderSelection.WestLong += 2 * Math.PI;
                if (commonStream.HeaderSelection.WestLong > (Math.PI))
                    commonStream.HeaderSelection.WestLong -= 2 * Math.PI;
                if (commonStream.HeaderSelection.EastLong < (-Math.PI))
                    commonStream.HeaderSelection.EastLong += 2 * Math.PI;
                if (commonStream.HeaderSelection.EastLong > (Math.PI))
                    commonStream.HeaderSelection.EastLong -= 2 * Math.PI;
            }
            if (commonStream.HeaderSelection.WestLong < (-Math.PI))
                commonStream.HeaderSelection.WestLong = (-Math.PI);
            if (commonStream.HeaderSelection.WestLong > (Math.PI))
                commonStream.HeaderSelection.WestLong = (Math.PI);
            if (commonStream.HeaderSelection.EastLong < (-Math.PI))
                commonStream.HeaderSelection.EastLong = (-Math.PI);
            if (commonStream.HeaderSelection.EastLong > (Math.PI))
                commonStream.HeaderSelection.EastLong = (Math.PI);
        }

        private static Rectangle CalculateLatLongSelection(CommonStream commonStream, int picturewidth, int pictureheight, Rectangle rectSel, out int pointStartLong, out int pointEndLong, out int pointStartLat, out int pointEndLat)
        {
            double ratioLong, ratioLat;

            // Grid intervals per pixel. For example, 1201 points over 600 pixels gives 2.0.
            ratioLong = (commonStream.Header.NbPointLong - 1d) / picturewidth;
            ratioLat = (commonStream.Header.NbPointLat - 1d) / pictureheight;

            // The start rounds half up through truncate(+0.5), and a negative edge maps to index
            // 0.
            if (rectSel.X >= 0)
                pointStartLong = (int)(Math.Truncate(rectSel.X * ratioLong + 0.5));
            else
                pointStartLong = 0;

            // An end inside the picture truncates. With ratio 2.0, X = 100 and Width = 51, this
            // gives a start of 200 and an end of 302. An end at or past the edge maps to about
            // NbPointLong - 1.
            if (rectSel.X + rectSel.Width < picturewidth)
                pointEndLong = (int)(Math.Truncate((rectSel.X + rectSel.Width) * ratioLong));
            else
                pointEndLong = (int)Math.Round(picturewidth * ratioLong);

            if (rectSel.Y >= 0)
                pointStartLat = (int)Math.Truncate(rectSel.Y * ratioLat + 0.5);
            else
                pointStartLat = 0;

            if (rectSel.Y + rectSel.Height < pictureheight)
                pointEndLat = (int)(Math.Truncate((rectSel.Y + rectSel.Height) * ratioLat));
            else
                pointEndLat = (int)Math.Round(pictureheight * ratioLat);

            // The rectangle comes back unchanged, and the results travel through the out
            // parameters.
            return rectSel;
        }

        private Point ReplaceIntoControl(Point inputPoint)
        {
            int x = inputPoint.X;
            int y = inputPoint.Y;
            // Left/Right/Top/Bottom are the control's bounds in its parent's coordinates, and the
            // point is clamped to them inclusively.
            if (x < control.Left)
                x = control.Left;
            if (x > control.Right)
                x = control.Right;
            if (y < control.Top)
                y = control.Top;
            if (y > control.Bottom)
                y = control.Bottom;
            return new Point(x, y);
        }

    }

}
