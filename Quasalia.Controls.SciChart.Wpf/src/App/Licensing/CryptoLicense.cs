/*
 * Carries a license status, an error and two timestamps in an event-argument type, and defines a
 * hidden Windows Forms control that holds one LicenseData and paints a fixed label. Assembly code
 * fills the internal fields; outside code reads only status and error.
 */
using System;
using System.IO.Compression;
using System.ComponentModel;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing;

namespace App.Licensing {
    public class StatusEventArgs : EventArgs {
        internal Exception error;

        internal LicenseStatus status;

        internal DateTime createdAt;

        internal DateTime expiresAt;

        /// <summary>
        /// Internal, so only code in this assembly can create instances.
        /// </summary>
        internal StatusEventArgs() {
        }

        public LicenseStatus Status {
            get {
                return this.status;
            }
        }

        public Exception Error {
            get {
                return this.error;
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    class LicenseControl : System.Windows.Forms.Control {
        /// <summary>
        /// Created once per control; the property always returns this same instance.
        /// </summary>
        private LicenseData licenseData = new LicenseData();

        public LicenseControl() {
        }

        [Browsable(false)]
        public LicenseData LicenseData {
            get {
                return this.licenseData;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // The newline splits the label into two lines, drawn from the top-left corner.
            e.Graphics.DrawString("CryptoLicense\nControl", this.Font, SystemBrushes.WindowText, new PointF(0f, 0f));
        }
    }
}
