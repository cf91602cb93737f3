using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using SoldeVex.Utilities;
using log4net;

namespace SoldeVex.Windows.Utilities {
    public class FormUtilities {

        // Log4Net logger for use by the library
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Target signatures for Control.Invoke when a dialog request has to be marshalled onto the
        /// owning form's UI thread.
        /// </summary>
        private delegate DialogResult OnMessage1(IWin32Window win32WindowI, String text, MessageBoxButtons mbb, MessageBoxIcon icon);
        private delegate DialogResult OnMessage2(IWin32Window win32WindowI, String text, MessageBoxButtons mbb, MessageBoxIcon icon, MessageBoxDefaultButton defButton);

        public FormUtilities() { }

        /// <summary>
        /// Returns the text from the Win32 interface, using the reflection
        /// to the Control class in order to access possibly internal windows
        /// </summary>
        /// <param name="win32WindowI">The Window of the Win32 type</param>
        /// <returns>The window text, or an empty string if we failed</returns>
        public static String GetWin32Text(IWin32Window win32WindowI) {
            // Any failure, including a null window whose Handle cannot be read, is swallowed so
            // the caller always gets a caption string.
            try { 
                // A non-Control owner such as TemporaryOwner is resolved through its handle; if no
                // managed control owns that handle, c is null and the catch returns "".
                Control c = win32WindowI as Control ?? Control.FromHandle(win32WindowI.Handle);
                return c.Text;
            } catch { }
            return "";
        }

        /// <summary>
        /// We make sure we don't update hte UI on a non-UI controlled thread
        /// </summary>
        private static DialogResult Message(IWin32Window win32WindowI, String text, MessageBoxButtons mbb, MessageBoxIcon icon) {
            // Only a Form owner is checked, so a plain Control or TemporaryOwner passed from a
            // worker thread is not marshalled here.
            if (win32WindowI is Form && (win32WindowI as Form).InvokeRequired)
                return (DialogResult) (win32WindowI as Form).Invoke(new OnMessage1(Message), new object[] { win32WindowI, text, mbb, icon });

            // A null owner falls back to the unowned overload; the caption then comes from the
            // catch in GetWin32Text and is "".
            return win32WindowI != null ?
                MessageBox.Show(win32WindowI, text, GetWin32Text(win32WindowI), mbb, icon) :
                MessageBox.Show(text, GetWin32Text(win32WindowI), mbb, icon);
        }

        private static DialogResult Message(IWin32Window win32WindowI, String text, MessageBoxButtons mbb, MessageBoxIcon icon, MessageBoxDefaultButton defButton) {
            if (win32WindowI is Form && (win32WindowI as Form).InvokeRequired)
                return (DialogResult) (win32WindowI as Form).Invoke(new OnMessage2(Message), new object[] { win32WindowI, text, mbb, icon, defButton });

            // Unlike the four-argument overload, this one has no null branch and passes the owner
            // straight to MessageBox.Show.
            return MessageBox.Show(win32WindowI, text, GetWin32Text(win32WindowI), mbb, icon, defButton);
        }

        public static void Alert(IWin32Window form, String text) {
            Message(form, text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        public static void Alert(IWin32Window form, Exception ex) {
            Alert(form, ex.Message);
        }

        public static void Info(IWin32Window form, String text) {
            Message(form, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// fOK chooses the default button: true makes OK the default, false makes Cancel the
        /// default.
        /// </summary>
        public static Boolean OKCancel(IWin32Window form, String text, Boolean fOK = true) {
            return Message(form, text, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, fOK ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.OK;
        }

        public static Boolean OKCancel(IWin32Window form, Exception ex) {
            return OKCancel(form, ex.Message, true);
        }

        public static DialogResult YesNoCancel(IWin32Window form, String text) {
            return Message(form, text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static DialogResult YesNoCancel(IWin32Window form, String text, MessageBoxDefaultButton defButton) {
            return Message(form, text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, defButton);
        }

        public static Boolean Ask(IWin32Window form, String text, Boolean fDefault) {
            // Returns true only for Yes; closing the box counts as No.
            return Message(form, text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, fDefault ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        public static Boolean Ask(IWin32Window form, String text) {
            return Ask(form, text, true);
        }

        /// <summary>
        /// Walks up from the control itself, so a control whose own Name matches is returned before
        /// any ancestor.
        /// </summary>
        public static Control ParentFromName(Control control, String name) {
            while (control != null) {
                if (control.Name == name)
                    return control;

                control = control.Parent;
            }
            return null;
        }

        /// <summary>
        /// Descendants are returned depth first, with each child's own children ahead of the child;
        /// parent itself is never included.
        /// </summary>
        public static Control[] ControlsFromParent(Control parent, Type[] typesToIgnore = null) {
            List<Control> controls = new List<Control>();

            foreach (Control control in parent.Controls)
                FindControls(controls, control, typesToIgnore);

            return controls.ToArray();
        }

        /// <summary>
        /// fIgnore being set means the control matches an ignored type
        /// and is skipped. Matching uses exact type equality, so subclasses of an ignored type are
        /// still added. Children of an ignored control are still collected.
        /// </summary>
        private static void FindControls(List<Control> controls, Control parent, Type[] typesToIgnore) {
            if (parent != null) {
                foreach (Control c in parent.Controls)
                    FindControls(controls, c, typesToIgnore);
            }

            bool fIgnore = false;
            if (typesToIgnore != null) {
                Type controlType = parent.GetType();
                foreach (Type t in typesToIgnore)
                    if (controlType == t) {
                        fIgnore = true;
                        break;
                    }
            }

            if (!fIgnore)
                controls.Add(parent);
        }

        public static Boolean RadioButtonFromTag(Control parentControl, String tagContents) {
            // Only direct children are searched, not nested containers, and the first RadioButton
            // whose tag matches wins.
            foreach (Control control in parentControl.Controls)
                if (control is RadioButton) {
                    String s = (control as RadioButton).Tag as string;

                    if (Str.IsValidEqual(s, tagContents)) {
                        (control as RadioButton).Checked = true;
                        return true;
                    }
                }

            return false;
        }

        /// <summary>
        /// This returns the RadioButton tag contents for the currently checked RadioButton
        /// of null if none defined
        /// </summary>
        /// <param name="parentControl"></param>
        /// <returns></returns>
        public static String RadioButtonToTag(Control parentControl) {
            RadioButton rb = RadioButtonChecked(parentControl);
            return rb != null ? rb.Tag as string : null;
        }

        /// <summary>
        /// This returns the currently checked RadioButton
        /// or null if none defined
        /// </summary>
        /// <param name="parentControl"></param>
        /// <returns></returns>
        public static RadioButton RadioButtonChecked(Control parentControl) {
            // Direct children only; if several are checked, the first in the Controls order is
            // returned.
            foreach (Control control in parentControl.Controls)
                if (control is RadioButton && (control as RadioButton).Checked)
                    return control as RadioButton;

            return null;
        }

        public static ListViewItem SelectedListViewItem(ListView listView) {
            // Null is returned for no selection and also for a multiple selection.
            if (listView != null && listView.SelectedItems != null && listView.SelectedItems.Count == 1)
                return listView.SelectedItems[0];

            return null;
        }

        public static DateTime? DateTimeDialog(System.Windows.Forms.Form parentForm, DateTime? dtmOnStartUp, String hintText) {
            using (var dialog = new DlgDateTime(dtmOnStartUp, hintText)) {
                if (dialog.ShowDialog(parentForm) == DialogResult.OK)
                    return dialog.DateTime;
            }

            return null;
        }

        public static void CenterCursor(Control control) {
            if (control != null) {
                int xLocation = control.Width / 2;
                int yLocation = control.Height / 2;
                Cursor.Position = control.PointToScreen(new System.Drawing.Point(xLocation, yLocation));
            }
        }

        /// <summary>
        /// This inserts a new combo box item into a sorted combo that contains integers starting at element 0. 
        /// If there's a match we return the index to the match, otherwise the index of the inserted item,
        /// or -1 if it was not inserted.
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="value"></param>
        public static int ComboBoxSortedInsertInt32(ComboBox comboBox, Int32 value, bool fDuplicates) {
            // The match is by exact display text, so "5" and "05" are treated as different values.
            int index = comboBox.FindStringExact(value.ToString());
            if (index == -1) {
                try {
                    // Inserts before the first item that is numerically larger; a value larger
                    // than every item, or an empty combo, is appended. A non-numeric item throws,
                    // the loop stops, and -1 is returned.
                    for (int i = 0; i < comboBox.Items.Count; i++) {
                            if (Convert.ToInt32(comboBox.Items[i]) > value) {
                            comboBox.Items.Insert(index = i, value.ToString());
                            break;
                        }
                    }
                    if (index == -1) index = comboBox.Items.Add(value.ToString());
                }
                catch {
                }
            }
            return index;
        }

        public static int ComboBoxSortedInsertInt32(ComboBox comboBox, Int32 value) {
            return ComboBoxSortedInsertInt32(comboBox, value, false);
        }

        /// <summary>
        /// This will adjust the given form's position and width and height by the given values only if those values 
        /// can fit within an existing screen.
        /// Posx and Posy will be adjusted so the form will show on any existing screen
        /// </summary>
        /// <param name="form"></param>
        /// <param name="posx"></param>
        /// <param name="posy"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void AdjustPositionAndSize(Form form, int posx, int posy, int width, int height) {
            try {
                // The union of all screen bounds is used, so gaps between monitors of unequal size
                // still count as usable area.
                Screen[] screens = Screen.AllScreens;
                int screenCount = screens == null ? 0 : screens.Length;

                if (screenCount > 0) {
                    Screen screen = Screen.AllScreens[0];
                    int left = screen.Bounds.Left;
                    int right = screen.Bounds.Right;
                    int top = screen.Bounds.Top;
                    int bottom = screen.Bounds.Bottom;

                    if (screenCount > 1) {
                        for (int idx = 1; idx < screenCount; idx++) {
                            screen = Screen.AllScreens[idx];
                            int newLeft = screen.Bounds.Left;
                            int newRight = screen.Bounds.Right;
                            int newTop = screen.Bounds.Top;
                            int newBottom = screen.Bounds.Bottom;

                            if (newLeft < left) left = newLeft;
                            if (newRight > right) right = newRight;
                            if (newTop < top) top = newTop;
                            if (newBottom > bottom) bottom = newBottom;
                        }
                    }

                    // size is limited to the size of the display(s)
                    if (width > right - left)
                        width = right - left;

                    if (height > bottom - top)
                        height = bottom - top;

                    // update form width/height if necessary
                    if (width != form.Width || height != form.Height) {
                        // Setting Size on a maximized or minimized form would not take effect, so
                        // the form is restored to Normal first.
                        if (form.WindowState == FormWindowState.Maximized || form.WindowState == FormWindowState.Minimized)
                            form.WindowState = FormWindowState.Normal;

                        form.Size = new Size(width, height);
                    }

                    // ensure the form is always visible by on screen(s) by adjusting the position
                    if (posx + width - 150 < left) posx = left - width + 150;
                    if (posx + 50 > right) posx = right - 50;
                    if (posy < top) posy = top;
                    if (posy + 50 > bottom) posy = bottom - 50;

                    form.Location = new Point(posx, posy);

                } else {
                    // With no screen information, or on any exception, the placement is left to
                    // Windows.
                    form.StartPosition = FormStartPosition.WindowsDefaultLocation;
                }
            }
            catch {
                form.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
        }

        public static void Noop() {

        }

        /// <summary>
        /// attempt to set the splitter distance of the given splitContainer to the given value. if the valu
        /// causes the splitter to fall outside its boundaries, we ignore the set.
        /// </summary>
        /// <param name="splitContainer"></param>
        /// <param name="splitterDistance"></param>
        public static void SetSplitterDistance(SplitContainer splitContainer, string splitterDistance) {
            try {
                SetSplitterDistance(splitContainer,Str.ToInt32(splitterDistance));
            } catch (Exception ex) {
                log.Warn(ex);
            }
        }

        /// <summary>
        /// attempt to set the splitter distance of the given splitContainer to the given value. if the valu
        /// causes the splitter to fall outside its boundaries, we ignore the set.
        /// </summary>
        /// <param name="splitContainer"></param>
        /// <param name="splitterDistance"></param>
        public static void SetSplitterDistance(SplitContainer splitContainer, int splitterDistance) {
            try {
                // A Horizontal orientation stacks the panels vertically, so height is the measured
                // dimension.
                bool fVertical = splitContainer.Orientation == Orientation.Horizontal;
                int size = fVertical ? splitContainer.Height : splitContainer.Width;
                switch (splitContainer.FixedPanel) {
                    case FixedPanel.Panel1:
                        int minSize = splitContainer.Panel1MinSize;
                        // Panel1 keeps at least its minimum size.
                        if (splitterDistance >= minSize) splitContainer.SplitterDistance = splitterDistance;
                        break;
                    case FixedPanel.Panel2:
                        int panel2MinSize = splitContainer.Panel2MinSize;
                        // Panel2 keeps at least its minimum size.
                        if (splitterDistance < (size - panel2MinSize)) splitContainer.SplitterDistance = splitterDistance;
                        break;
                    default:
                        // Without a fixed panel, the splitter must stay at least 20 px from each
                        // edge. Example: size=300 accepts 20 through 280.
                        if (splitterDistance >= 20 && splitterDistance <= size - 20) splitContainer.SplitterDistance = splitterDistance;
                        break;
                }
            } catch (Exception ex) {
                log.Warn(ex);
            }
        }
    }
}
