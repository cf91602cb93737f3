using System;
using System.Collections;
using System.Windows.Forms;
using SoldeVex.Utilities;

namespace SoldeVex.Windows.Utilities {

    /// <summary>
    /// This class can be used to sort any arbitrary list view. The constructor will parse the column headers for all columns
    /// that have the Tag property set. This determines how any given sub columns in that row are sorted. If the Tag is not set
    /// the given column will not be sorted. Otherwise we assume the Tag is set to one of the following keywords:
    /// "string", "int", "double", "datetime", "datetime/string" or "radioCheck" (the latter is not sorted).
    /// Normally we can just use the native ListView Sort() method, in which there is no way to distinguish
    /// the alternate data types. We need to override this behavior for different kinds of sorts.
    /// So to use use this class in any ListView, do:
    /// 
    ///    ListViewColumnSort m_cOrders;
    /// 
    /// Then after the controls initialization (in our example, after listView_Orders is created in the 
    /// InitializeComponent() method), do:
    /// 
    ///    m_cOrders = new ListViewColumnSort(listView_Orders);
    ///    
    /// The constructor attaches itself to the ListView's ColumnClick event, so all your ListViewColumns
    /// will sort according to their corresponding type.
    /// 
    /// If you need to force a given order, for example when doing a "gross" sort and then a "net" sort, call:
    /// 
    ///     m_cOrders.ListViewColumnClick(sender, e, SortOrder.Ascending); for the first column and first pass, then, eg:
    ///
    ///     m_cOrders.ListViewColumnClick(sender, e, SortOrder.Descending);  for the second column and second pass
    ///
    /// The ListViewItemComparer overrides are self explanatory...
  
    /// </summary>
    public class ListViewColumnSort {
        protected ListView m_listView = null;
        protected int m_lastColumn = -1;

        /// <summary>
        /// Here we store all the unique comparers associated with our list view
        /// </summary>
        private Hashtable m_hashtable = new Hashtable();

        public ListViewColumnSort(ListView listView) {
            m_listView = listView;
            m_listView.ColumnClick += new ColumnClickEventHandler(ListViewColumnClick);

            // Comparers are keyed by header text, so two columns with the same text make
            // Hashtable.Add throw. A tag not in the list, and "radioCheck", store null, which
            // leaves that column unsortable.
            foreach (ColumnHeader c in listView.Columns) {
                String tag = c.Tag as string;
                if (Str.IsValid(tag)) {
                    ListViewItemComparer lvic = null;
                    switch (tag) {
                        case "string":
                            lvic = new ListViewItemComparer();
                            break;
                        case "int":
                            lvic = new ListViewIntegerComparer();
                            break;
                        case "double":
                            lvic = new ListViewDoubleComparer();
                            break;
                        case "datetime":
                            lvic = new ListViewDateTimeComparer();
                            break;
                        case "datetime/string":
                            lvic = new ListViewDateTimeStringComparer();
                            break;
                        case "radioCheck":
                            break;
                    }
                    m_hashtable.Add(c.Text, lvic);
                }
            }
        }

        public void ListViewColumnClick(object sender, ColumnClickEventArgs e) {
            ListViewColumnClick(sender, e, SortOrder.None);
        }

        public void ListViewColumnClick(object sender, ColumnClickEventArgs e, SortOrder sortOrder) {
            ListView listView = sender as ListView;
            // Clicks are looked up by header text, not by index, which is why each header's text
            // has to be unique.
            String key = listView.Columns[e.Column].Text;
            if (Str.IsValid(key)) {
                ListViewItemComparer lvic = m_hashtable[key] as ListViewItemComparer;
                if (lvic != null) {
                    Cursor.Current = Cursors.WaitCursor;
                    lvic.Column = e.Column;
                    // With SortOrder.None the comparer flips its own direction on each click. Each
                    // comparer keeps its own state, so the first click on any column sorts it
                    // ascending.
                    lvic.SortOrder = sortOrder != SortOrder.None ? sortOrder : lvic.NewSortOrder();
                    listView.ListViewItemSorter = lvic;
                    listView.Sort();
                    m_lastColumn = e.Column;
                    Cursor.Current = Cursors.Default;
                }
            }
        }
    }

    public class ListViewItemComparer : IComparer {
        protected int m_column = 0;
        protected SortOrder m_sortOrder = SortOrder.None;

        public ListViewItemComparer() { }

        public SortOrder NewSortOrder() {
            // None and Descending both become Ascending.
            m_sortOrder = m_sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            return m_sortOrder;
        }

        public SortOrder SortOrder {
            set { m_sortOrder = value; }
        }

        public int Column {
            set { m_column = value; }
        }

        public virtual int Compare(object x, object y) {
            // This is an ordinal-culture String.Compare on the display text, so "10" sorts before
            // "9".
            return m_sortOrder == SortOrder.Ascending ?
                String.Compare((x as ListViewItem).SubItems[m_column].Text, (y as ListViewItem).SubItems[m_column].Text) :
                String.Compare((y as ListViewItem).SubItems[m_column].Text, (x as ListViewItem).SubItems[m_column].Text);
        }
    }

    public class ListViewIntegerComparer : ListViewItemComparer {
        public ListViewIntegerComparer() { }

        public override int Compare(object x, object y) {
            String strX = (x as ListViewItem).SubItems[m_column].Text;
            String strY = (y as ListViewItem).SubItems[m_column].Text;
            try {
                // Empty text or "-" always sorts first in ascending order. If both sides are
                // empty, the result is not symmetric.
                if (strX == "-" || !Str.IsValid(strX))
                    return m_sortOrder == SortOrder.Ascending ? -1 : 1;

                if (strY == "-" || !Str.IsValid(strY))
                    return m_sortOrder == SortOrder.Ascending ? 1 : -1;

                // Subtraction is used, so values far apart, such as int.MinValue versus a positive
                // number, can overflow and flip the sign. Parse errors make the pair compare as
                // equal.
                return m_sortOrder == SortOrder.Ascending ?
                    Convert.ToInt32((x as ListViewItem).SubItems[m_column].Text) - Convert.ToInt32((y as ListViewItem).SubItems[m_column].Text) :
                    Convert.ToInt32((y as ListViewItem).SubItems[m_column].Text) - Convert.ToInt32((x as ListViewItem).SubItems[m_column].Text);

            } catch {
                return 0;
            }
        }
    }

    public class ListViewDoubleComparer : ListViewItemComparer {
        public ListViewDoubleComparer() { }

        public override int Compare(object x, object y) {
            String strX = (x as ListViewItem).SubItems[m_column].Text;
            String strY = (y as ListViewItem).SubItems[m_column].Text;
            try {
                if (strX == "-" || !Str.IsValid(strX))
                    return m_sortOrder == SortOrder.Ascending ? -1 : 1;

                if (strY == "-" || !Str.IsValid(strY))
                    return m_sortOrder == SortOrder.Ascending ? 1 : -1;

                // Math.Sign keeps small fractional differences from truncating to 0.
                return m_sortOrder == SortOrder.Ascending ?
                    Math.Sign(Convert.ToDouble((x as ListViewItem).SubItems[m_column].Text) - Convert.ToDouble((y as ListViewItem).SubItems[m_column].Text)) :
                    Math.Sign(Convert.ToDouble((y as ListViewItem).SubItems[m_column].Text) - Convert.ToDouble((x as ListViewItem).SubItems[m_column].Text));

            } catch {
                return 0;
            }
        }
    }

    public class ListViewDateTimeComparer : ListViewItemComparer {
        public ListViewDateTimeComparer() { }

        /// <summary>
        /// This could just be an Integer comparison
        /// </summary>
        public override int Compare(object x, object y) {
            try {
                // Text that is not a date throws, and the pair compares equal through the catch.
                int result = DateTime.Compare(Convert.ToDateTime((x as ListViewItem).SubItems[m_column].Text), Convert.ToDateTime((y as ListViewItem).SubItems[m_column].Text));
                return m_sortOrder == SortOrder.Ascending ? result : -result;

            } catch { }
            return 0;
        }
    }

    public class ListViewDateTimeStringComparer : ListViewItemComparer {
        public ListViewDateTimeStringComparer() { }

        public override int Compare(object x, object y) {
            String strX = (x as ListViewItem).SubItems[m_column].Text;
            String strY = (y as ListViewItem).SubItems[m_column].Text;
            try {
                DateTime dtLHS, dtRHS;
                // If either side fails to parse, the pair is treated as equal. Any order other
                // than Descending sorts ascending.
                if (DateTime.TryParse(strX, out dtLHS) && DateTime.TryParse(strY, out dtRHS))
                    return (dtLHS != dtRHS) ? ((dtLHS < dtRHS) == (m_sortOrder != SortOrder.Descending) ? -1 : 1) : 0;

            } catch { }
            return 0;
        }
    }
}
