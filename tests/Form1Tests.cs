/*
 * Checks that each click of Button2 moves Button1 to the next FlatStyle, wrapping from System back
 * to Flat.
 */
using System.Windows.Forms;
using Xunit;

public class Form1Tests
{
	[Fact]
	public void Button2CyclesButton1ThroughTheFourStyles ()
	{
		using (var form = new Style.Form1 ()) {
			// PerformClick only raises Click on a visible, enabled button.
			form.Show ();
			var button1 = (Button)form.Controls["Button1"];
			var button2 = (Button)form.Controls["Button2"];
			foreach (var style in new[] { FlatStyle.Flat, FlatStyle.Popup, FlatStyle.Standard, FlatStyle.System, FlatStyle.Flat }) {
				button2.PerformClick ();
				Assert.Equal (style, button1.FlatStyle);
			}
		}
	}
}
