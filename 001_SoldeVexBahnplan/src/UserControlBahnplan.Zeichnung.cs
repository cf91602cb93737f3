/*
 * Paints the track plan into a picture box. The Paint handler passes the control's whole area to
 * BplDraw, which stacks its layers in a fixed order: crosshair, grid, objects, tracks, connection
 * mark, rotation marker, gap markers, index cells, labels and measurement lines. Later layers
 * cover earlier ones. BplDraw temporarily shifts the center of the shared BplGraphTransform or
 * sets a rotation parameter on it, and resets both before the gap markers and labels are drawn.
 * The file also holds the designer layout, a public data bundle for the plan, mouse handler
 * delegate types and the file dialog filter.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SoldeVex.Utilities;
using SoldeVex.Mathematics;

using log4net;

#endregion

namespace SoldeVex.Bahnplan
{
    #region UserControlBahnplan

    public partial class UserControlBahnplan : UserControl, IExtendedChild
    {

        #region Gleis Zeichnung

        private void PictureBoxDraw_Paint(object sender, PaintEventArgs e)
        {
            Control control = sender as Control;
            // Draws from 0,0 over the sender's full size with this control's own transform and
            // options. Because of this, BplDraw can also be called with another Graphics,
            // transform or pixel area.
            BplDraw(e.Graphics, m_bplGraphTransform, 0, 0, control.Width, control.Height, m_bplOptionen);
        }

        /// <summary>
        /// x, y, width and height give the target pixel rectangle. A null transform draws nothing
        /// at all.
        /// </summary>
        public void BplDraw(Graphics g, BplGraphTransform bplGraphTransform, int x, int y, int width, int height, BplOptionen optionen)
        {
            if (bplGraphTransform == null)
                return;

            // The helper pen is half the line factor but at least 1 wide: a factor of 4 gives 2,
            // and a factor of 1 gives 1.
            Pen penHelp = new Pen(Color.YellowGreen, Math.Max(1.0f, optionen.Linienfaktor / 2.0f));
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            #region Fadenkreuz

            if (m_fDrawFadenkreuz)
            {
                // The crosshair runs through the center of the area: with x = 0 and width = 600,
                // the vertical line lies at 300.
                int xlocal = x + (width / 2);
                int xbr = x + width;
                int ylocal = y + (height / 2);
                int ybr = y + height;
                g.DrawLine(penHelp, new Point(xlocal, y), new Point(xlocal, ybr));
                g.DrawLine(penHelp, new Point(x, ylocal), new Point(xbr, ylocal));
            }

            #endregion

            #region Gitternetz

            // A spacing of 0 disables the grid. Otherwise the spacing is divided by 1000 into
            // world units, so 500 gives lines every 0.5.
            if (m_gitternetzAbstand != 0)
            {
                // {x, + y} = NW; width = E; height = S

                double deltaX = m_gitternetzAbstand / 1000.0;

                // Pixel corners are mapped to world coordinates. World Y grows upward, so NW has
                // the larger Y.
                Koordinaten koordNW = bplGraphTransform.Scaled(x, y);
                Koordinaten koordSE = bplGraphTransform.Scaled(x + width, y + height);

                // East-West
                double restNW = (koordNW.X % deltaX + deltaX) % deltaX;
                // The (a % d + d) % d form keeps the remainder non-negative for negative
                // coordinates, rounding down to a grid line. For X = -1.2 and d = 0.5: -1.2 % 0.5
                // = -0.2, then 0.3, so xNW = -1.5.
                double xNW = koordNW.X - restNW;
                double restSE = koordSE.X % deltaX;
                // Rounds past the east edge to the next line. For X = 2.3 and d = 0.5: the
                // remainder is 0.3, so xSE = 2.0 + 0.5 = 2.5.
                double xSE = koordSE.X - restSE + deltaX;
                // North-South
                restNW = koordNW.Y % deltaX;
                // Rounds the top edge up past the window. For Y = 10.2 and d = 0.5: yNW = 10.0 +
                // 0.5 = 10.5.
                double yNW = koordNW.Y - restNW + deltaX;
                restSE = (koordSE.Y % deltaX + deltaX) % deltaX;
                // Rounds the bottom edge down, with a non-negative remainder as for xNW.
                double ySE = koordSE.Y - restSE;


                // Vertical lines step east across the padded range. Each world point is mapped
                // back to pixels by the double overload of Scaled.
                for (double stop = xNW; stop <= xSE; stop += deltaX)
                {
                    var point1 = bplGraphTransform.Scaled(stop, yNW);
                    var point2 = bplGraphTransform.Scaled(stop, ySE);
                    g.DrawLine(penHelp, point1, point2);
                }

                // Beachten, dass die NW-Koordinate macht ein größeres y hat als die SE-Koordinate:
                for (double stop = yNW; stop >= ySE; stop -= deltaX)
                {
                    // Horizontal lines step downward from yNW to ySE.
                    var point1 = bplGraphTransform.Scaled(xNW, stop);
                    var point2 = bplGraphTransform.Scaled(xSE, stop);
                    g.DrawLine(penHelp, point1, point2);
                }
            }
            // The helper pen serves only the crosshair and the grid, so it is released here.
            penHelp.Dispose();

            #endregion

            #region Gleise und Zusatzinformationen

            #region Zeichenvorarbeiten

            // Line widths are 1 pixel on screen. For other page units they scale by the
            // transform's resolution relative to the screen resolution: for example, 600 against
            // 96 gives 6.25.
            float width1pixel = (g.PageUnit == GraphicsUnit.Display) ? 1.0f : (float) (bplGraphTransform.BplCurrentResolution / Bpl.ScreenResolution);
            float penWidthNetto = m_penGleise.Width;

            BplObjektgrafik bplObjektgrafik = 
                new BplObjektgrafik(g, width1pixel, m_penObjekte, m_penPoints, m_colorAuswahl, m_colorMarkiert, m_colorHilfszeichnungen, m_colorSondergleise, optionen);

            // Objects are drawn before the tracks, so tracks paint over them.
            foreach (BplObjekt bplObjekt in m_bplObjektListe)
                bplObjekt.Draw(bplObjektgrafik, bplGraphTransform);

            // The scaled track pen is created per call and disposed at the end.
            Pen penGleiseScaled = new Pen(m_penGleise.Color, penWidthNetto * width1pixel);


            BplGleisgrafik bplGleisgrafik = 
                new BplGleisgrafik(g, width1pixel, penGleiseScaled, m_penBalken, m_fDrawLaengen, m_colorAuswahl, m_colorMarkiert, m_colorHilfszeichnungen, m_colorSondergleise, optionen)
                               {
                                   Bildvorrangmodus = this.m_fDrawGleiseAlsBilder && (bplGraphTransform.ScaleNumber <= optionen.GleisAlsBildAnzeigenAb),
                                   GleisnummernVerschieben = this.m_fGleisnummernVerschieben
                               };

            // Es ergibt sich an dieser Stelle die Aufgabe, ein sog. Gleisbild-Drehen-Zentrum anpassen zu können.
            Koordinaten oldCenter = null;
            // A set picture center shifts the transform's center by that offset, and the rotation
            // parameter is then not applied. The shift affects the tracks and the connection mark,
            // and is undone below.
            if (m_koordGleisbildCenter != null)
            {
                oldCenter = bplGraphTransform.Center;
                bplGraphTransform.Center = new Koordinaten(oldCenter.X - m_koordGleisbildCenter.X, oldCenter.Y - m_koordGleisbildCenter.Y);
            }
            else if (m_gleisbildDrehenParameter != null)
            {
                bplGraphTransform.SetGleisbildDrehenParameter(m_gleisbildDrehenParameter);

            }

            #endregion

            // In image mode every track draws its picture first. The normal Draw pass below still
            // runs over all tracks.
            if (bplGleisgrafik.Bildvorrangmodus)
            {
                foreach (BplGleis bplGleis in m_bplGleisliste)
                    bplGleis.DrawBild(bplGleisgrafik, bplGraphTransform);
            }

            foreach (BplGleis bplGleis in m_bplGleisliste)
                bplGleis.Draw(bplGleisgrafik, bplGraphTransform);

            #region AnschlusspunktZeichen

            if (m_bplAnschlusspunkt != null)
            {
                // A red circle with an 8-pixel radius, drawn while any center shift is still
                // active.
                PointF pt = bplGraphTransform.Scaled(m_bplAnschlusspunkt.X, m_bplAnschlusspunkt.Y);
                Pen penEllipse = new Pen(Brushes.Red, 2.0f);
                float ellipseSize = 8.0f;
                RectangleF rectangleE = new RectangleF(pt.X - ellipseSize, pt.Y - ellipseSize, 2.0f * ellipseSize, 2.0f * ellipseSize);

                g.DrawEllipse(penEllipse, rectangleE);
                penEllipse.Dispose();
            }

            #endregion

            // Das Drehparameter wieder zurücksetzen.
            if (oldCenter != null)
                bplGraphTransform.Center = oldCenter;

            // The center was restored just above. The marker is a red cross with arms 50 pixels
            // long: thick from 5 to 50 pixels, thin within 5 pixels of the point.
            if (m_gleisbildDrehenParameter != null)
            {
                Pen p = new Pen(Brushes.Red, 3.0f);
                var pt1 = bplGraphTransform.Scaled(m_gleisbildDrehenParameter.X, m_gleisbildDrehenParameter.Y);
                var pt2 = new PointF(pt1.X - 50.0f, pt1.Y);
                var pt3 = new PointF(pt1.X - 5.0f, pt1.Y);
                g.DrawLine(p, pt2, pt3);
                pt2 = new PointF(pt1.X + 5.0f, pt1.Y);
                g.DrawLine(Pens.Red, pt2, pt3);
                pt3 = new PointF(pt1.X + 50.0f, pt1.Y);
                g.DrawLine(p, pt2, pt3);
                pt2 = new PointF(pt1.X, pt1.Y - 50.0f);
                pt3 = new PointF(pt1.X, pt1.Y - 5.0f);
                g.DrawLine(p, pt2, pt3);
                pt2 = new PointF(pt1.X, pt1.Y + 5.0f);
                g.DrawLine(Pens.Red, pt2, pt3);
                pt3 = new PointF(pt1.X, pt1.Y + 50.0f);
                g.DrawLine(p, pt2, pt3);
                p.Dispose();

                // Clearing the parameter means the gap markers, index, labels and measurements are
                // drawn without it.
                bplGraphTransform.SetGleisbildDrehenParameter(null);
            }
            
            #region Gleispunktlücken
            
            if (this.m_fZeigeGleispunktluecken)
                this.DrawGleispunktluecken(g, bplGraphTransform);
            
            #endregion

            #region GraphIndex

            // Nur den Graph-Index anzeigen
            if (m_fDrawGraphIndex)
                DrawIndex(g, bplGraphTransform);

            #endregion

            #endregion

            #region Beschriftung

            // Labels learn whether the scale number is at or below the object-point threshold.
            bool fVisible = bplGraphTransform.ScaleNumber <= optionen.ObjektpunkteAnzeigenAb;

            if (m_fMaßstabszahlAnzeigen)
            {
                // The scale number is rounded to a whole number for display: 87.4 shows as 87.
                m_textMaßstabszahl.Text = Math.Round(bplGraphTransform.ScaleNumber, 0).ToString();
                m_textMaßstabszahl.Draw(bplGleisgrafik, bplGraphTransform, fVisible);
            }

            foreach (BplText bplBeschriftung in m_bplBeschriftungen)
            {
                // The labels use bplGleisgrafik, which is why that object is disposed only at the
                // end.
                bplBeschriftung.Draw(bplGleisgrafik, bplGraphTransform, fVisible);
            }

            #endregion

            #region Messungen

            float radius = 2.5f;
            Color colorLine = Color.DarkGreen;
            Pen penMesslinie = new Pen(colorLine, 2.0f);
            Brush brushPoint = new SolidBrush(colorLine);
            Font font = new Font(FontFamily.GenericSansSerif, 8);

            foreach (BplMessung bplMessung in m_bplMessungen)
            {
                BplMesspunkt[] messpunkte = bplMessung.Points;
                // Hidden or empty measurements are skipped. A single point draws only its dot.
                if (!bplMessung.Visible || messpunkte.Length == 0)
                    continue;

                // pt always holds the previous point, so each pass draws one segment from it to
                // pt2.
                PointF pt = bplGraphTransform.Scaled(messpunkte[0].X, messpunkte[0].Y);
                g.FillEllipse(brushPoint, pt.X - radius, pt.Y - radius, 2.0f * radius, 2.0f * radius);
                for (int i = 1; i < bplMessung.Points.Length; i++)
                {
                    PointF pt2 = bplGraphTransform.Scaled(messpunkte[i].X, messpunkte[i].Y);
                    g.FillEllipse(brushPoint, pt2.X - radius, pt2.Y - radius, 2.0f * radius, 2.0f * radius);

                    g.DrawLine(penMesslinie, pt, pt2);

                    Coordinates.RUEResult rue = messpunkte[i - 1].RichtungswinkelUndEntfernung(messpunkte[i]);
                    // The distance between consecutive points is multiplied by 1000 before
                    // formatting.
                    string str = Str.ToString(1000.0 * rue.Strecke, 1);

                    // The text follows the segment direction plus 90. Angles strictly between 90
                    // and 270 get another 180 so the text never reads upside down: a direction of
                    // 120 gives 210, which becomes 390.
                    float angle = (float) rue.Grad + 90;
                    if (angle > 90 && angle < 270)
                        angle += 180;
                    // The label sits at the segment's midpoint.
                    bplObjektgrafik.DrawString(str, font, brushPoint, new PointF((pt.X + pt2.X) / 2.0f, (pt.Y + pt2.Y) / 2.0f), angle, 2);

                    pt = pt2;
                }
            }
            // Every GDI object created in this method is released here, after the last layer that
            // uses it.
            penGleiseScaled.Dispose();
            bplGleisgrafik.Dispose();
            bplObjektgrafik.Dispose();
            penMesslinie.Dispose();
            brushPoint.Dispose();
            font.Dispose();

            #endregion
        }

        /// <summary>
        /// For each track in the gap list, every non-null entry at index i marks track point i with
        /// a 15-pixel red square centered on it. Each array is index-aligned with BplGleispunkte. A
        /// null list draws nothing.
        /// </summary>
        private void DrawGleispunktluecken(Graphics g, BplGraphTransform bplGraphTransform)
        {
            if (this.BahnplanData.Gleispunktluecken != null)
            {
                float groesse = 15;
                foreach (Pair<BplGleis, double?[]> gl in this.BahnplanData.Gleispunktluecken)
                {
                    for (int i = 0; i < gl.Second.Length; i++)
                    {
                        if (gl.Second[i] != null)
                        {
                            var gp = gl.First.BplGleispunkte[i];
                            PointF pt = bplGraphTransform.Scaled(gp.X, gp.Y);
                            g.DrawRectangle(Pens.Red, pt.X - groesse/2, pt.Y - groesse/2, groesse, groesse);
                        }
                    }
                }
            }
        }

        private void DrawIndex(Graphics g, BplGraphTransform bplGraphTransform)
        {
            if (m_bplGrafischerIndex != null)
            {
                Rectangle rect = bplGraphTransform.WindowExtent;
                // The window corners are converted to world coordinates to bound the cell query.
                Koordinaten koordNW = bplGraphTransform.Scaled(rect.X, rect.Y);
                Koordinaten koordNE = bplGraphTransform.Scaled(rect.Right, rect.Y);
                Koordinaten koordSE = bplGraphTransform.Scaled(rect.Right, rect.Bottom);
                Koordinaten koordSW = bplGraphTransform.Scaled(rect.X, rect.Bottom);
                double xMin = Math.Min(koordSW.X, koordSE.X);
                double yMin = Math.Min(koordNW.Y, koordSW.Y);
                double xMax = Math.Max(koordNW.X, koordNE.X);
                double yMax = Math.Max(koordNE.Y, koordSE.Y);

                BplGrafischerIndex.Cell[] cells = m_bplGrafischerIndex.FindCells(xMin, yMin, xMax, yMax);
                if (cells != null)
                {
                    Font font = new Font("Arial", 6.0f);
                    Pen p = Pens.Black;
                    foreach (BplGrafischerIndex.Cell c in cells)
                        if (c != null)
                        {
                            // World Y grows upward, so a cell's YMin maps to the lower screen
                            // edge. Hence the height is pLeftTop.Y minus pRightBottom.Y, and the
                            // rectangle starts at pRightBottom.Y.
                            PointF pLeftTop = bplGraphTransform.Scaled(c.XMin, c.YMin);
                            PointF pRightBottom = bplGraphTransform.Scaled(c.XMax, c.YMax);
                            float w = pRightBottom.X - pLeftTop.X;
                            float h = pLeftTop.Y - pRightBottom.Y;
                            g.DrawRectangle(p, pLeftTop.X, pRightBottom.Y, w, h);
                            if (m_fDrawGraphIndexCountPerCell && c.ItemList != null)
                            {
                                string str = c.ItemList.Count.ToString();
                                SizeF sizef = g.MeasureString(str, font);
                                // The count is drawn only if it fits inside the cell. It is placed
                                // 1 pixel right of the lower-left corner and lifted by the text
                                // height rounded.
                                if (sizef.Width < w && sizef.Height < h)
                                {
                                    pLeftTop.X = pLeftTop.X + 1;
                                    pLeftTop.Y = pLeftTop.Y - (int)(sizef.Height + 0.5f);
                                    g.DrawString(str, font, Brushes.Black, pLeftTop);
                                }
                            }
                        }
                    // Pens.Black is a shared stock pen, so only the font is disposed.
                    font.Dispose();
                }
            }
        }
        #endregion

        private void SplitContainerBahnplan_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Records when the splitter was moved.
            m_dtmChanged = DateTime.Now;
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainerBahnplan = new System.Windows.Forms.SplitContainer();
            this.splitContainerTools = new System.Windows.Forms.SplitContainer();
            this.tabControlGleise = new System.Windows.Forms.TabControl();
            this.tabPageMetall = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelMetall = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageCGleis = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelCGleis = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageKunststoff = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelKunststoff = new System.Windows.Forms.FlowLayoutPanel();
            this.labelTools = new System.Windows.Forms.Label();
            this.splitContainerEditor = new System.Windows.Forms.SplitContainer();
            this.pictureBoxDraw = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBahnplan)).BeginInit();
            this.splitContainerBahnplan.Panel1.SuspendLayout();
            this.splitContainerBahnplan.Panel2.SuspendLayout();
            this.splitContainerBahnplan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTools)).BeginInit();
            this.splitContainerTools.Panel1.SuspendLayout();
            this.splitContainerTools.Panel2.SuspendLayout();
            this.splitContainerTools.SuspendLayout();
            this.tabControlGleise.SuspendLayout();
            this.tabPageMetall.SuspendLayout();
            this.tabPageCGleis.SuspendLayout();
            this.tabPageKunststoff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEditor)).BeginInit();
            this.splitContainerEditor.Panel1.SuspendLayout();
            this.splitContainerEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDraw)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerBahnplan
            // 
            this.splitContainerBahnplan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBahnplan.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerBahnplan.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBahnplan.Name = "splitContainerBahnplan";
            // 
            // splitContainerBahnplan.Panel1
            // 
            this.splitContainerBahnplan.Panel1.Controls.Add(this.splitContainerTools);
            // 
            // splitContainerBahnplan.Panel2
            // 
            this.splitContainerBahnplan.Panel2.Controls.Add(this.splitContainerEditor);
            this.splitContainerBahnplan.Size = new System.Drawing.Size(826, 470);
            this.splitContainerBahnplan.SplitterDistance = 234;
            this.splitContainerBahnplan.TabIndex = 0;
            this.splitContainerBahnplan.TabStop = false;
            this.splitContainerBahnplan.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainerBahnplan_SplitterMoved);
            // 
            // splitContainerTools
            // 
            this.splitContainerTools.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTools.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerTools.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTools.Name = "splitContainerTools";
            this.splitContainerTools.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTools.Panel1
            // 
            this.splitContainerTools.Panel1.Controls.Add(this.tabControlGleise);
            // 
            // splitContainerTools.Panel2
            // 
            this.splitContainerTools.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerTools.Panel2.Controls.Add(this.labelTools);
            this.splitContainerTools.Size = new System.Drawing.Size(234, 470);
            this.splitContainerTools.SplitterDistance = 418;
            this.splitContainerTools.TabIndex = 0;
            this.splitContainerTools.TabStop = false;
            // 
            // tabControlGleise
            // 
            this.tabControlGleise.Controls.Add(this.tabPageMetall);
            this.tabControlGleise.Controls.Add(this.tabPageCGleis);
            this.tabControlGleise.Controls.Add(this.tabPageKunststoff);
            this.tabControlGleise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlGleise.Location = new System.Drawing.Point(0, 0);
            this.tabControlGleise.Name = "tabControlGleise";
            this.tabControlGleise.SelectedIndex = 0;
            this.tabControlGleise.Size = new System.Drawing.Size(232, 416);
            this.tabControlGleise.TabIndex = 4;
            // 
            // tabPageMetall
            // 
            this.tabPageMetall.Controls.Add(this.flowLayoutPanelMetall);
            this.tabPageMetall.Location = new System.Drawing.Point(4, 22);
            this.tabPageMetall.Name = "tabPageMetall";
            this.tabPageMetall.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMetall.Size = new System.Drawing.Size(224, 390);
            this.tabPageMetall.TabIndex = 0;
            this.tabPageMetall.Text = "M";
            this.tabPageMetall.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanelMetall
            // 
            this.flowLayoutPanelMetall.BackColor = System.Drawing.SystemColors.Window;
            this.flowLayoutPanelMetall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelMetall.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanelMetall.Name = "flowLayoutPanelMetall";
            this.flowLayoutPanelMetall.Size = new System.Drawing.Size(218, 384);
            this.flowLayoutPanelMetall.TabIndex = 3;
            // 
            // tabPageCGleis
            // 
            this.tabPageCGleis.Controls.Add(this.flowLayoutPanelCGleis);
            this.tabPageCGleis.Location = new System.Drawing.Point(4, 22);
            this.tabPageCGleis.Name = "tabPageCGleis";
            this.tabPageCGleis.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCGleis.Size = new System.Drawing.Size(224, 390);
            this.tabPageCGleis.TabIndex = 1;
            this.tabPageCGleis.Text = "C";
            this.tabPageCGleis.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanelCGleis
            // 
            this.flowLayoutPanelCGleis.BackColor = System.Drawing.SystemColors.Window;
            this.flowLayoutPanelCGleis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelCGleis.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanelCGleis.Name = "flowLayoutPanelCGleis";
            this.flowLayoutPanelCGleis.Size = new System.Drawing.Size(218, 384);
            this.flowLayoutPanelCGleis.TabIndex = 4;
            // 
            // tabPageKunststoff
            // 
            this.tabPageKunststoff.Controls.Add(this.flowLayoutPanelKunststoff);
            this.tabPageKunststoff.Location = new System.Drawing.Point(4, 22);
            this.tabPageKunststoff.Name = "tabPageKunststoff";
            this.tabPageKunststoff.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageKunststoff.Size = new System.Drawing.Size(224, 390);
            this.tabPageKunststoff.TabIndex = 2;
            this.tabPageKunststoff.Text = "K";
            this.tabPageKunststoff.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanelKunststoff
            // 
            this.flowLayoutPanelKunststoff.BackColor = System.Drawing.SystemColors.Window;
            this.flowLayoutPanelKunststoff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelKunststoff.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanelKunststoff.Name = "flowLayoutPanelKunststoff";
            this.flowLayoutPanelKunststoff.Size = new System.Drawing.Size(218, 384);
            this.flowLayoutPanelKunststoff.TabIndex = 4;
            // 
            // labelTools
            // 
            this.labelTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTools.Location = new System.Drawing.Point(0, 0);
            this.labelTools.Name = "labelTools";
            this.labelTools.Size = new System.Drawing.Size(232, 46);
            this.labelTools.TabIndex = 0;
            // 
            // splitContainerEditor
            // 
            this.splitContainerEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEditor.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerEditor.Location = new System.Drawing.Point(0, 0);
            this.splitContainerEditor.Name = "splitContainerEditor";
            this.splitContainerEditor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerEditor.Panel1
            // 
            this.splitContainerEditor.Panel1.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerEditor.Panel1.Controls.Add(this.pictureBoxDraw);
            // 
            // splitContainerEditor.Panel2
            // 
            this.splitContainerEditor.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerEditor.Panel2Collapsed = true;
            this.splitContainerEditor.Size = new System.Drawing.Size(588, 470);
            this.splitContainerEditor.SplitterDistance = 417;
            this.splitContainerEditor.TabIndex = 0;
            this.splitContainerEditor.TabStop = false;
            // 
            // pictureBoxDraw
            // 
            this.pictureBoxDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxDraw.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxDraw.Name = "pictureBoxDraw";
            this.pictureBoxDraw.Size = new System.Drawing.Size(586, 468);
            this.pictureBoxDraw.TabIndex = 0;
            this.pictureBoxDraw.TabStop = false;
            this.pictureBoxDraw.SizeChanged += new System.EventHandler(this.PictureBoxDraw_SizeChanged);
            this.pictureBoxDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBoxDraw_Paint);
            this.pictureBoxDraw.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PictureBoxDraw_MouseDoubleClick);
            this.pictureBoxDraw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxDraw_MouseDown);
            this.pictureBoxDraw.MouseHover += new System.EventHandler(this.PictureBoxDraw_MouseHover);
            this.pictureBoxDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxDraw_MouseMove);
            this.pictureBoxDraw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBoxDraw_MouseUp);
            this.pictureBoxDraw.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PictureBoxDraw_PreviewKeyDown);
            // 
            // UserControlBahnplan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerBahnplan);
            this.Name = "UserControlBahnplan";
            this.Size = new System.Drawing.Size(826, 470);
            this.splitContainerBahnplan.Panel1.ResumeLayout(false);
            this.splitContainerBahnplan.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBahnplan)).EndInit();
            this.splitContainerBahnplan.ResumeLayout(false);
            this.splitContainerTools.Panel1.ResumeLayout(false);
            this.splitContainerTools.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTools)).EndInit();
            this.splitContainerTools.ResumeLayout(false);
            this.tabControlGleise.ResumeLayout(false);
            this.tabPageMetall.ResumeLayout(false);
            this.tabPageCGleis.ResumeLayout(false);
            this.tabPageKunststoff.ResumeLayout(false);
            this.splitContainerEditor.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEditor)).EndInit();
            this.splitContainerEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDraw)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Public Structs and Classes

        #region BplBahnplanData

        /// <summary>
        /// Plain bundle of public plan fields. Gleispunktluecken pairs each track with per-point
        /// values, which DrawGleispunktluecken uses. SelectedItems is recomputed from the control
        /// on every read, so it needs UserControlBahnplan to be set.
        /// </summary>
        public class BplBahnplanData
        {
            public UserControlBahnplan UserControlBahnplan;

            public BplGleisgruppe[] Gleisgruppen;

            public string Filename;

            public string Maßstabszahl;

            public Pair<BplGleis, double?[]>[] Gleispunktluecken;

            public bool ShowGrafischerIndex;

            public bool ShowTeileliste;

            public bool ShowGleislängen;

            /// <summary>
            /// Dotted ids ("Gleis.17", "Objekt.18") of the selected tracks and objects of UserControlBahnplan.
            /// </summary>
            public string[] SelectedItems => UserControlBahnplan.BplSelectedItems();
        }

        #endregion

        #endregion

        private delegate bool BplMouseButtonDownHandler(object sender, MouseEventArgs e);

        private delegate bool BplMouseButtonUpHandler(object sender, MouseEventArgs e);

        private delegate bool BplMouseHoverHandler(object sender, EventArgs e);

        private delegate bool BplMouseMoveHandler(object sender, MouseEventArgs e);

        #region Constants

        /// <summary>
        /// Description and pattern pairs separated by pipes, in the FileDialog.Filter format.
        /// </summary>
        private static readonly string s_bplFileFilter = "Bahnplan Datei (*.bpl)|*.bpl|Alle Dateien (*.txt)|*.txt";

        #endregion
    }

    #endregion

}
