using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SoldeVex.Bahnplan {
    public partial class BplDlgBildtypEditor : Form, IExtendedChild {

        private RegistryEntry m_regApplEntry = null;
        private readonly BplGleisTyp m_bplGleisTyp;
        private bool m_fLoaded = false;

        public RegistryEntry RegistryEntry {
            set { m_regApplEntry = value; }
        }

        public BplDlgBildtypEditor( BplGleisTyp bplGleisTyp) {

            InitializeComponent();
            m_bplGleisTyp = bplGleisTyp;
            labelBildTyp.Text = bplGleisTyp.Nummer + " " + bplGleisTyp.Zusatz;
        }

        public PointF[] BplBildpunkte {
            get {
                Hashtable nudPoints = new Hashtable();
                foreach ( Control ctrl in panelBildpunkte.Controls) {
                    if (ctrl is NumericUpDown nud) {
                        if ( nud.Visible ) {
                            // Reduces e.g. "numericUpDownY3" to "Y3", the key read below.
                            string name = nud.Name.Replace( "numericUpDown", null );
                            nudPoints[ name ] = nud.Value;
                        }
                    }
                }

                List<PointF> points = new List<PointF>();
                int n = 0;
                while ( true ) {
                    string key = "X" + n.ToString();
                    // Hidden rows are left out of the table, so the loop stops at the first hidden
                    // index. The array holds only the points of visible rows, in index order.
                    if ( nudPoints[ key ] == null )
                        break;
                    float x = (float)Math.Round( (decimal)nudPoints[ "X" + n.ToString() ], 1 );
                    float y = (float)Math.Round( (decimal)nudPoints[ "Y" + n.ToString() ], 1 );
                    points.Add( new PointF( x, y ) );
                    n++;
                }
                return points.ToArray();
            }
        }

        #region Konstanten

        private static readonly string s_regRoot = @"BildtypEditor\";
        private static readonly string s_regWinSize = s_regRoot + "Window size";

        #endregion

        #region Event handling

        private void BplDlgBildtypEditor_Load( object sender, EventArgs e ) {

            try {
                if ( m_regApplEntry != null ) {
                    // Stored as "Top,Left,Width,Height". Only Top and Left are restored, and only
                    // when all four fields are present.
                    string entry = m_regApplEntry.GetValue( s_regWinSize, null );
                    if ( Str.IsValid( entry ) ) {
                        string[] v = entry.Split( ',' );
                        if ( v.Length == 4 ) {
                            Top = Convert.ToInt32( v[ 0 ] );
                            Left = Convert.ToInt32( v[ 1 ] );
                        }
                    }
                }

                BplBildTyp bildtyp = m_bplGleisTyp.BplBildTyp;

                pictureBox.Image = bildtyp.Image;
                for ( int n = 0; n < bildtyp.Bildpunkte.Length; n++ ) {

                    // Rounded values must fit the fields' range of 0 to 2000.
                    PointF point = bildtyp.Bildpunkte[ n ];

                    ( panelBildpunkte.Controls[ "labelPunkt" + n.ToString() ] as Label ).Text = m_bplGleisTyp.BplPunktarten[ n ].ToString() + ":";
                    ( panelBildpunkte.Controls[ "numericUpDownX" + n.ToString() ] as NumericUpDown ).Value = (decimal)( Math.Round( (double)point.X, 1 ) );
                    ( panelBildpunkte.Controls[ "numericUpDownY" + n.ToString() ] as NumericUpDown ).Value = (decimal)( Math.Round( (double)point.Y, 1 ) );
                }

                int? top = null;
                int i = bildtyp.Bildpunkte.Length;
                // Hides every row from the first index without a point up to the last existing
                // label. With three points, rows 3 and 4 are hidden.
                while ( true ) {
                    Control label = panelBildpunkte.Controls[ @"labelPunkt" + i.ToString() ];
                    if ( label == null )
                        break;
                    label.Hide();
                    panelBildpunkte.Controls[ @"numericUpDownX" + i.ToString() ].Hide();
                    panelBildpunkte.Controls[ @"numericUpDownY" + i.ToString() ].Hide();
                    if ( !top.HasValue )
                        top = panelBildpunkte.Controls[ @"numericUpDownY" + i.ToString() ].Top;
                    i++;
                }
                panelBildpunkte.Controls[ "numericUpDownX0" ].Select();

                // Shrinks the form to end 10 px below the top of the first hidden row. With that
                // row at 116 and the panel 176 high, Height drops by 50. Under Mono the panels of
                // the split container are not laid out again after the scaling to the font, so the
                // panel is laid out first; else it is too high by the buttons' panel and the form
                // shrinks by that much more, cutting off the rows that should stay.
                splitContainerMain.PerformLayout();
                if ( top.HasValue )
                    Height -= panelBildpunkte.Height - top.Value - 10;
            } catch {
            }
            m_fLoaded = true;
        }

        private void BplDlgBildtypEditor_FormClosing( object sender, FormClosingEventArgs e ) {
        }

        private void BplDlgBildtypEditor_FormClosed( object sender, FormClosedEventArgs e ) {
            // The field order must match the parsing in Load.
            m_regApplEntry?.SetValue( s_regWinSize, String.Format( "{0},{1},{2},{3}", Top, Left, Width, Height ) );
        }

        private void NumericUpDown_ValueChanged( object sender, EventArgs e ) {
            // Values set in code during Load raise no event. Every later change is reported, also a
            // typed value that takes effect only when the field loses the focus (e.g. to OK).
            if ( m_fLoaded )
                BplOnEvent?.Invoke( this, new BplEventArgs( "Bildpunkt", new Object[] { m_bplGleisTyp.BplBildTyp, BplBildpunkte } ) );
        }
        #endregion

    }
}
