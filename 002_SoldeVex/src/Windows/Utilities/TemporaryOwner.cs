using System;
using System.Windows.Forms;

namespace SoldeVex.Windows.Utilities {
    /// <summary>
    /// This is a temporary owning holding class when passing forms around, 
    /// wrapping a window handle in order to own forms created from a thread 
    /// without access to the active child window.
    /// </summary>
    /// 
    public class TemporaryOwner : IWin32Window {
        protected IntPtr m_hwndPtr;

        // default C'tor
        public TemporaryOwner(int hwnd) {
            this.m_hwndPtr = new IntPtr(hwnd);
        }

        IntPtr IWin32Window.Handle {
            get {
                return this.m_hwndPtr;
            }
        }
    }
}
