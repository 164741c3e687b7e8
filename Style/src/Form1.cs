/*
 * A Windows Forms window with two buttons, where each click on the second button steps the first
 * button's flat style through Flat, Popup, Standard and System in turn. The Button2 property
 * setter attaches the Click handler whenever a button is assigned, so the assignment in
 * InitializeComponent is what wires the cycle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Style
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private Button _Button1;
		private Button _Button2;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Counts the style steps and starts at 0, so the first click moves it to 1 and selects
		/// Flat.
		/// </summary>
		private int i;

		internal virtual Button Button2 {
			[
				MethodImpl(MethodImplOptions.Synchronized)
			]
			set {
				if (_Button2 != null) {
					// Unhooking the previous button keeps a replaced button from still advancing
					// the cycle.
					_Button2.Click -= Button2_Click;
				}
				_Button2 = value;
				if (_Button2 != null) {
					_Button2.Click += Button2_Click;
				}
			}

			get {
				return _Button2;
			}
		}

		public static void Main () {
			Application.Run (new Form1 ());
		}

		internal virtual Button Button1 {
			[
				MethodImpl(MethodImplOptions.Synchronized)
			]
			set {
				// Button1 gets no event wiring because it only shows the chosen style.
				_Button1 = value;
			}

			get {
				return _Button1;
			}
		}

		public Form1 () {
			InitializeComponent ();
		}

		protected override void Dispose (bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent () {
			Button1 = new Button ();
			Button2 = new Button ();
			this.SuspendLayout ();
			Button1.Location = new Point (92, 92);
			Button1.Name = "Button1";
			Button1.TabIndex = 0;
			Button1.Text = "Button1";
			Button2.Location = new Point (172, 208);
			Button2.Name = "Button2";
			Button2.TabIndex = 1;
			Button2.Text = "Button2";
			this.AutoScaleBaseSize = new Size (5, 12);
			this.ClientSize = new Size (292, 266);
			this.Controls.AddRange (new Control[] { Button2, Button1 });
			this.Name = "Form1";
			this.Text = "Form1";
			this.ResumeLayout (false);
		}

		private void Button2_Click (object sender, EventArgs e) {
			FlatStyle myStyle = FlatStyle.Standard;
			i++;
			// After 4 the counter wraps to 1, so the fifth click selects Flat again.
			if (i > 4) {
				i = 1;
			}
			switch (i) {
				case 1:
					myStyle = FlatStyle.Flat;
					break;
				case 2:
					myStyle = FlatStyle.Popup;
					break;
				case 3:
					myStyle = FlatStyle.Standard;
					break;
				case 4:
					myStyle = FlatStyle.System;
					break;
			}
			Button1.FlatStyle = myStyle;
		}
	}
}
