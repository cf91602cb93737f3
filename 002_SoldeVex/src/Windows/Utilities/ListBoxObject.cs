/*
 * Pairs a display label with any object so a list control, which shows each item's ToString,
 * displays the label while the code keeps the object.
 */
using System;

namespace SoldeVex.Windows.Utilities {
    public class ListBoxObject {

        private string m_listBoxLabel = "";
        private object m_object = null;

        public ListBoxObject(String listBoxLabel, object obj)  {
            m_listBoxLabel = listBoxLabel;
            m_object = obj;
        }

        public object ItemObject {
            get { return m_object; }
            // The object can be swapped later, but the label stays fixed after construction.
            set { m_object = value; }
        }

        public String ListBoxLabel {
            get { return m_listBoxLabel; }
        }

        // we need to override the display!
        public override string ToString() {
            return m_listBoxLabel;
        }
    }
}
