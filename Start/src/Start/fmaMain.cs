/*
 * Empty Windows Forms window; InitializeComponent sets its size and title.
 */
using System.Windows.Forms;
using Common;

namespace Start {
	public partial class fmaMain : Form {
		public fmaMain() {
			InitializeComponent();
		}
	}
}
