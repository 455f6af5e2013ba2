using System;
using System.Windows.Forms;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The command preferences: whether a checkout is reserved. The choice made in the dialog
	/// holds until the next Reset.
	/// </summary>
	public class ClearCasePreferencesMgr
	{
		private static readonly ClearCasePreferencesMgr s_instance = new ClearCasePreferencesMgr();

		private bool m_reserved = true;

		public static ClearCasePreferencesMgr GetInstance()
		{
			return s_instance;
		}

		public bool GetReserved()
		{
			return m_reserved;
		}

		public void Reset()
		{
			m_reserved = true;
		}

		/// <summary>
		/// Shows the modal preferences dialog for the command; OK keeps the choice, Cancel drops it.
		/// </summary>
		public void Show( CShpSCCCOMMAND command )
		{
			using ( Form dialog = new Form() )
			using ( CheckBox reserved = new CheckBox() )
			using ( Button ok = new Button() )
			using ( Button cancel = new Button() )
			{
				dialog.Text = command + " options";
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterScreen;
				dialog.ClientSize = new System.Drawing.Size( 260, 90 );
				reserved.Text = "Reserved";
				reserved.Checked = m_reserved;
				reserved.SetBounds( 12, 12, 200, 24 );
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds( 92, 54, 75, 24 );
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds( 173, 54, 75, 24 );
				dialog.Controls.AddRange( new Control[] { reserved, ok, cancel } );
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				if ( dialog.ShowDialog() == DialogResult.OK )
				{
					m_reserved = reserved.Checked;
				}
			}
		}
	}
}
